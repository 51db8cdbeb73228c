/*
 * Builds a changePhase game message that carries the current user's id and the requested phase,
 * serializes it to JSON and sends it over the WebSocket.
 */
using Kernel.ServerCommunication.WebSocket_Messages.GAME;

namespace Assets.Scenes.Game.GameManager_.GameManager_messages_
{
    class GameManager_message_changePhase
    {
        public void send(Kernel.GAME_PHASE_TYPE newPhase)
        {
            var messageObj = new GAME_changePhase();
            messageObj.userId = ClientMetadata.userInfo.guid;
            messageObj.wherefromType = Kernel.WEB_SOCKET_WHEREFROM_TYPE.game;
            messageObj.operationType = Kernel.GAME_OPERATION_TYPE.changePhase;
            messageObj.phaseNow = newPhase;

            API.SendWebSocket(Kernel.JSON.serialize(messageObj));
        }
    }
}
