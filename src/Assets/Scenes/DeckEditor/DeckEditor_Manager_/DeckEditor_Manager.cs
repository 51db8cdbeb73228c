/*
 * Static entry point of the deck editor: it builds the view layer from the scene's object groups,
 * holds the edit-mode flag, and turns each user action into a change to the deck being built plus
 * the matching view updates. createObj must run first, because every other method uses VIEW and
 * deckConfigurator. switchToEditDeckMode must run before addCardDeck or removeCardDeck, because it
 * creates the shared card-count map they change. The card browser shows the deck returned for
 * ClientMetadata.undeadGuid, both on first render and when paging.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Kernel.Deck_.Card_;
using Assets.Scenes.DeckEditor.DeckEditor_Manager_.VIEW;
using UnityEngine.SceneManagement;

namespace Assets.Scenes.DeckEditor.DeckEditor_Manager_
{
    public static class DeckEditor_Manager
    {
        /// <summary>
        /// Set true by switchToEditDeckMode, and false by createObj and selectDeckMode.
        /// </summary>
        public static Boolean isEditDeckMode;

        private static DeckEditor_ViewDistributor VIEW;
        private static DeckEditor_Manager_DeckConfigurator deckConfigurator;

        public static void createObj(Dictionary<string, Dictionary<string, GameObject>> prefabReporitory)
        {
            isEditDeckMode = false;

            VIEW = new DeckEditor_ViewDistributor(prefabReporitory);
            deckConfigurator = new DeckEditor_Manager_DeckConfigurator();

            // первоначальный вывод колод с открытой колодой
            VIEW.decks.render(ClientMetadata.userInfo.decks.value);  

            // первоначальный вывод карт не открытой колоды
            var deck = ClientMetadata.getDeckByDeckId(ClientMetadata.undeadGuid);
            VIEW.cards.render(deck);

        }
        public static void renderRight()
        {
            var deck = ClientMetadata.getDeckByDeckId(ClientMetadata.undeadGuid);
            // Paging moves the card view's own start offset, and the deck is fetched again on each
            // turn rather than cached.
            VIEW.cards.renderRight(deck);
        }
        public static void renderLeft()
        {
            var deck = ClientMetadata.getDeckByDeckId(ClientMetadata.undeadGuid);
            VIEW.cards.renderLeft(deck);
        }
        public static void switchToEditDeckMode()
        {
            isEditDeckMode = true;
            // Starting the configurator replaces the shared count map with an empty one, so each
            // entry into edit mode begins a new, empty deck.
            deckConfigurator.start();
            VIEW.canvasElements.editDeckMode();
        }
        public static void selectDeckMode()
        {
            isEditDeckMode = false;
            VIEW.canvasElements.selectDeckMode();
        }
        public static void addCardDeck(Guid cardId)
        {
            deckConfigurator.addOne(cardId);
            // The count map is updated first, so the deck list is rebuilt from the counts that
            // already include this change.
            VIEW.deckCards.renderCardDeck(DeckEditor_Manager_DeckConfigurator.newDeck, cardId);
            VIEW.infographics.changingGraphDisplay(cardId, true);
        }
        public static void removeCardDeck(Guid cardId)
        {
            deckConfigurator.removeOne(cardId);
            VIEW.deckCards.removeCardDeck(DeckEditor_Manager_DeckConfigurator.newDeck, cardId);
            VIEW.infographics.changingGraphDisplay(cardId, false);
        }

        public static void createWindowMoreInfoCard(Guid cardId)
        {
            VIEW.moreInfoCard.createWindowMoreInfoCard(cardId);
        }
        public static void createTemporaryMoreInfoCard(Guid cardId)
        {
            VIEW.moreInfoCard.createTemporaryMoreInfoCard(cardId);
        }
        public static void dectroyMoreInfoCard()
        {
            VIEW.moreInfoCard.destroyMoreInfoCard();
        }
        public static void onClickBackButton()
        {
            SceneManager.LoadScene("Scenes/MainMenu/MainMenu");
        }
    }
}
