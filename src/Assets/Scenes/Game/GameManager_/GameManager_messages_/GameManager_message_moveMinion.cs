/*
 * Builds a moveMinion game message that carries the current user's id, then copies the minion id,
 * target location and index from the given struct. It serializes the message to JSON and sends it
 * over the WebSocket.
 */
using Kernel.ServerCommunication.WebSocket_Messages.GAME;

namespace Assets.Scenes.Game.GameManager_.GameManager_messages_
{
    class GameManager_message_moveMinion
    {
        public void send(GameManager_message_moveMinion_struct gameManager_Message_moveMinion_struct)
        {
            var messageObj = new GAME_moveMinion();
            messageObj.userId = ClientMetadata.userInfo.guid;
            messageObj.wherefromType = Kernel.WEB_SOCKET_WHEREFROM_TYPE.game;
            messageObj.operationType = Kernel.GAME_OPERATION_TYPE.moveMinion;
            messageObj.minionId = gameManager_Message_moveMinion_struct.minionId;
            messageObj.newLocation = gameManager_Message_moveMinion_struct.newLocation;
            messageObj.newLocationIndex = gameManager_Message_moveMinion_struct.newLocationIndex;

            API.SendWebSocket(Kernel.JSON.serialize(messageObj));
        }
    }
}
