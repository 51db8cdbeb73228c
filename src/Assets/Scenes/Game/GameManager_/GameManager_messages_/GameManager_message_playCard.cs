/*
 * Builds a playCard game message that carries the current user's id and the deck card id. It
 * copies the field location and index from the struct, serializes the message to JSON and sends it
 * over the WebSocket.
 */
using Kernel.ServerCommunication.WebSocket_Messages.GAME;

namespace Assets.Scenes.Game.GameManager_.GameManager_messages_
{
    class GameManager_message_playCard
    {
        public void send(GameManager_message_playCard_struct gameManager_Message_PlayCard)
        {
            var messageObj = new GAME_playCard();
            messageObj.userId = ClientMetadata.userInfo.guid;
            messageObj.wherefromType = Kernel.WEB_SOCKET_WHEREFROM_TYPE.game;
            messageObj.operationType = Kernel.GAME_OPERATION_TYPE.playCard;
            messageObj.deckCardId = gameManager_Message_PlayCard.deckCardId;
            messageObj.field_location = gameManager_Message_PlayCard.location;
            messageObj.field_locationIndex = gameManager_Message_PlayCard.locationIndex;

            API.SendWebSocket(Kernel.JSON.serialize(messageObj));
        }
    }
}
