// A stand-in for the game's server: its users, kept in memory.
using System;
using System.Collections.Generic;
using Kernel;
using Kernel.ServerCommunication;
using Kernel.ServerCommunication.AUTHORIZATION_;
using Kernel.ServerCommunication.REGISTRATION_;
using Kernel.ServerCommunication.UPDATE_USER_SETTINGS_;

public static class Users_Manager
{
    private class User
    {
        public Guid guid;
        public string password;
        public Dictionary<string, string> settings;
    }

    private static Dictionary<string, User> usersByLogin;
    private static readonly object sync = new object();

    public static void createObj()
    {
        usersByLogin = new Dictionary<string, User>();
    }

    private static Message message(MESSAGE_TYPE type, string description)
    {
        return new Message { type = type, description = description };
    }

    // версию клиента сравнивать не с чем: заглушка её не проверяет
    public static AUTHORIZATION_Output authorization(AUTHORIZATION_Input input)
    {
        lock (sync)
        {
            string login = input.login ?? "";
            if (!usersByLogin.ContainsKey(login)) { return new AUTHORIZATION_Output { message = message(MESSAGE_TYPE.WARNING, "noMatches") }; }

            User user = usersByLogin[login];
            if (user.password != input.password) { return new AUTHORIZATION_Output { message = message(MESSAGE_TYPE.WARNING, "invalidCredentials") }; }

            ServerData data = ServerData.data;
            var userInfo = new AUTHORIZATION_Output_UserInfo
            {
                guid = user.guid,
                decks = new AUTHORIZATION_Output_UserInfo_Decks { value = data.decks, creatureTypeDisplayNameMap = data.creatureTypeDisplayNameMap },
                languages = data.languages,
                localization = data.localization,
                settings = new Dictionary<string, string>(user.settings)
            };
            return new AUTHORIZATION_Output { message = message(MESSAGE_TYPE.CONFIRMATION, ""), userInfo = userInfo };
        }
    }

    public static REGISTRATION_Output registration(REGISTRATION_Input input)
    {
        lock (sync)
        {
            if (usersByLogin.ContainsKey(input.login)) { return new REGISTRATION_Output { message = message(MESSAGE_TYPE.ERROR, "duplicateLogin") }; }

            usersByLogin[input.login] = new User
            {
                guid = Guid.NewGuid(),
                password = input.password,
                settings = new Dictionary<string, string>(ServerData.data.defaultSettings)
            };
            return new REGISTRATION_Output { message = message(MESSAGE_TYPE.OK, "") };
        }
    }

    public static UPDATE_USER_SETTINGS_Output updateUserSettings(UPDATE_USER_SETTINGS_Input input)
    {
        lock (sync)
        {
            foreach (User user in usersByLogin.Values)
            {
                if (user.guid != input.userId) { continue; }
                user.settings = new Dictionary<string, string>(input.newSettings);
                return new UPDATE_USER_SETTINGS_Output { message = message(MESSAGE_TYPE.CONFIRMATION, "") };
            }
            return new UPDATE_USER_SETTINGS_Output { message = message(MESSAGE_TYPE.WARNING, "noMatches") };
        }
    }
}
