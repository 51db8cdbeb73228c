/*
 * Connects the pre-game scene to the matchmaking socket. setCallBack installs a receive handler
 * and a close handler, and searchOpponent sends a JSON request to join matchmaking with the
 * selected deck. The receive handler loads the game scene once the server reports a ready room,
 * and the close handler loads the main menu.
 */
using Assets.Scenes.BeforeGame.BeforeGame_Manager_.VIEW;
using Kernel;
using Kernel.ServerCommunication.WebSocket_Messages;
using Kernel.ServerCommunication.WebSocket_Messages.MATCHMAKING;
using UnityEngine.SceneManagement;

namespace Assets.Scenes.BeforeGame.BeforeGame_Manager_
{
    public class BeforeGame_Manager_WebSocket
    {
        public void setCallBack()
        {
            WebSocketCallBacks webSockCallBacks = new WebSocketCallBacks()
            {
                onReceivedCallback = this.onReceivedCallback,
                onCloseCallback = this.openMainMenu
            };

            API.SetWebSocketCallBack(webSockCallBacks);
        }

        public void closeWebSocket()
        {
            API.CloseWebSocket();
        }

        public void searchOpponent()
        {
            // Sends whatever deck id ClientMetadata currently holds as the selection.
            MATCHMAKING matchmakingInfo = new MATCHMAKING()
            {
                userId = ClientMetadata.userInfo.guid,
                wherefromType = WEB_SOCKET_WHEREFROM_TYPE.SERVERROOM_TO_SOCKETSERVER,
                operationType = MATCHMAKING_OPERATION_TYPE.USER_ADD_TO_MATCHMAKING,
                deckId = ClientMetadata.beforeGame_selectedDeckId
            };

            string strValue = JSON.serialize(matchmakingInfo);
            API.SendWebSocket(strValue);
        }

        private void onReceivedCallback(string value)
        {
            MATCHMAKING message = JSON.deserialize<MATCHMAKING>(value);
            // Every incoming text is parsed as a MATCHMAKING message; only GAMEROOM_IS_READY acts,
            // while the remove case and any other operation type are ignored.
            switch (message.operationType)
            {
                case MATCHMAKING_OPERATION_TYPE.USER_REMOVE_FROM_MATCHMAKING:
                    break;
                case MATCHMAKING_OPERATION_TYPE.GAMEROOM_IS_READY:
                    {
                        // The enemy id and firstGameToClient value are kept in static
                        // ClientMetadata, which outlives the scene load below.
                        ClientMetadata.enemyId = message.enemyId;
                        ClientMetadata.firstGameToClient = message.firstGameToClient;

                        this.openGameScene();

                        break;
                    }
            }
        }
        private void openGameScene()
        {
            SceneManager.LoadScene("Scenes/Game/Game");
        }

        /// <summary>
        /// The close flag is ignored; every close leads to the main menu.
        /// </summary>
        private void openMainMenu(bool value)
        {
            SceneManager.LoadScene("Scenes/MainMenu/MainMenu");
        }
    }
}
