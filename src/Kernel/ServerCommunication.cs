/*
 * Request and reply shapes for sign-in, registration and the user-settings update. Every reply
 * carries a Message with a MESSAGE_TYPE and a description, and only the sign-in reply adds user
 * data: the user's guid, decks keyed by deck id, languages, localization and settings.
 */
using System;
using System.Collections.Generic;
using Kernel.Deck_;

namespace Kernel.ServerCommunication
{
    // сообщение ответа сервера
    public class Message
    {
        public MESSAGE_TYPE type;
        public string description;
    }
}

namespace Kernel.ServerCommunication.AUTHORIZATION_
{
    public class AUTHORIZATION_Input
    {
        public string login;
        public string password;
        public string version;
    }

    public class AUTHORIZATION_Output
    {
        public Message message;
        public AUTHORIZATION_Output_UserInfo userInfo;
    }

    public class AUTHORIZATION_Output_UserInfo
    {
        public Guid guid;
        public AUTHORIZATION_Output_UserInfo_Decks decks;
        public Dictionary<Guid, string> languages;
        public Dictionary<string, string> localization;
        public Dictionary<string, string> settings;
    }

    public class AUTHORIZATION_Output_UserInfo_Decks
    {
        public Dictionary<Guid, Deck> value;
        /// <summary>
        /// Display names for creature types; Deck_Card.activityTypes holds keys of this map.
        /// </summary>
        public Dictionary<string, string> creatureTypeDisplayNameMap;
    }
}

namespace Kernel.ServerCommunication.REGISTRATION_
{
    public class REGISTRATION_Input
    {
        public string nick;
        public string login;
        public string password;
        public string firstName;
        public string lastName;
    }

    public class REGISTRATION_Output
    {
        public Message message;
    }
}

namespace Kernel.ServerCommunication.UPDATE_USER_SETTINGS_
{
    public class UPDATE_USER_SETTINGS_Input
    {
        public Guid userId;
        /// <summary>
        /// newSettings has the same string-to-string shape as the settings in the sign-in reply.
        /// </summary>
        public Dictionary<string, string> newSettings;
    }

    public class UPDATE_USER_SETTINGS_Output
    {
        public Message message;
    }
}
