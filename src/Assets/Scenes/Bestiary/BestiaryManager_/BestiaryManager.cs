/*
 * Static coordinator for the bestiary: it holds the view helpers and the selected deck id,
 * switches between the plants and undead decks, shows one card's details, and forwards filter text
 * to the list. createObj must run first, and it opens with the plants deck.
 */
using Assets.Scenes.Bestiary.BestiaryManager_.VIEW;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scenes.Bestiary.BestiaryManager_
{
    static class BestiaryManager
    {
        private static BestiaryViewDistributor VIEW;
        public static Guid selectedDeckId;

        public static void createObj(Dictionary<string, Dictionary<string, GameObject>> components)
        {
            VIEW = new BestiaryViewDistributor(components);

            selectedDeckId = ClientMetadata.plantsGuid;
            BestiaryManager.changeDeckToList("plants");
        }

        public static void showInfoByCardId(string cardId)
        {
            VIEW.cardInfoRender.clear();

            Guid cardGuid = new Guid(cardId);
            VIEW.cardInfoRender.fillInfoSide(selectedDeckId, cardGuid);
        }

        public static void changeDeckToList(string deckName)
        {
            // An unknown deck name keeps the previously selected deck, yet the list and info panel
            // are still cleared and the list is redrawn.
            if (deckName == null) return;

            if (deckName == "plants") selectedDeckId = ClientMetadata.plantsGuid;
            if (deckName == "undead") selectedDeckId = ClientMetadata.undeadGuid;

            VIEW.cardListRender.clear();
            VIEW.cardInfoRender.clear();

            VIEW.cardListRender.render(selectedDeckId);
        }

        public static void filterCardList(string text)
        {
            VIEW.cardListRender.filterList(text);
        }
    }
}
