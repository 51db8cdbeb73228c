/*
 * Builds a selectMinion game message that carries the current user's id and the chosen minion id,
 * serializes it to JSON and sends it over the WebSocket.
 */
using System;
using Kernel.ServerCommunication.WebSocket_Messages.GAME;

namespace Assets.Scenes.Game.GameManager_.GameManager_messages_
{
    class GameManager_message_selectMinion
    {
        public void send(Guid minionId)
        {
            var messageObj = new GAME_selectMinion();
            messageObj.userId = ClientMetadata.userInfo.guid;
            messageObj.wherefromType = Kernel.WEB_SOCKET_WHEREFROM_TYPE.game;
            messageObj.operationType = Kernel.GAME_OPERATION_TYPE.selectMinion;
            messageObj.minionId = minionId;

            API.SendWebSocket(Kernel.JSON.serialize(messageObj));
        }
    }
}
