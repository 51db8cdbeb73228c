/*
 * Carries the data of two game manager messages: playing a deck card into a field location and
 * slot index, and moving a minion to a new location and index.
 */
using Kernel;
using System;

namespace Assets.Scenes.Game.GameManager_.GameManager_messages_
{
    internal struct GameManager_message_playCard_struct
    {
        public System.Guid deckCardId;
        public ENTITY_ON_FIELD_LOCATION_TYPE location;
        public int locationIndex;
    }
    internal struct GameManager_message_moveMinion_struct
    {
        public Guid minionId;
        public ENTITY_ON_FIELD_LOCATION_TYPE newLocation;
        public int newLocationIndex;
    }
}
