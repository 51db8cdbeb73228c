/*
 * Static facade for the pre-game scene: createObj builds the view objects and the socket handler,
 * and the other methods forward calls to them. All state is static, so createObj must run before
 * any other call, or VIEW and webSocketMananager are still null.
 */
using Assets.Scenes.BeforeGame.BeforeGame_Manager_.VIEW;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scenes.BeforeGame.BeforeGame_Manager_
{
    public static class BeforeGame_Manager
    {
        private static BeforeGame_ViewDistributor VIEW;
        private static BeforeGame_Manager_WebSocket webSocketMananager;
        public static void createObj(Dictionary<string, Dictionary<string, GameObject>> prefabReporitory)
        {
            VIEW = new BeforeGame_ViewDistributor(prefabReporitory);

            webSocketMananager = new BeforeGame_Manager_WebSocket();

            VIEW.decks.render(ClientMetadata.userInfo.decks.value);

            webSocketMananager.setCallBack();
        }

        public static void selectDeck(Guid deckId)
        {
            Kernel.Deck_.Deck deck = ClientMetadata.getDeckByDeckId(deckId);
            VIEW.deckInfo.render(deck);

            VIEW.decks.setActiveDeck(deckId);

            VIEW.canvasElements.setActiveChoiceOpponentButton();
        }

        /// <summary>
        /// Sends the add-to-matchmaking request, then replaces the deck-choice panel with the
        /// search view.
        /// </summary>
        public static void searchOpponent()
        {
            webSocketMananager.searchOpponent();

            VIEW.canvasElements.closePanelChoiceDeck();

            VIEW.canvasElements.openSearchOpponent();
        }

        public static void closeWebSocket()
        {
            webSocketMananager.closeWebSocket();
        }

        public static void showLargeCard(Guid cardId)
        {
            // The deck comes from the selection stored in ClientMetadata, not from a parameter, so
            // the hovered card is looked up in that deck.
            Guid selectedDeckId = ClientMetadata.beforeGame_selectedDeckId;
            VIEW.moreInfoCard.createMoreInfoCard(selectedDeckId, cardId);
        }

        public static void destroyLargeCard()
        {
            VIEW.moreInfoCard.destroyMoreInfoCard();
        }

    }
}
