/*
 * Keeps a bar chart of how many cards of each mana cost are in the deck being built, with seven
 * bars for costs 1 to 7. On each add or remove it reads the card's cost from its price string and
 * picks the matching bar. It then reads the current count back from that bar's Count text, steps
 * it by one, and writes the result to both the slider and the text. The count lives only in the UI
 * text, so that text must hold an integer before the first change.
 */
using Kernel;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scenes.DeckEditor.DeckEditor_Manager_.VIEW
{
    public class DeckEditor_Infographics
    {
        private GameObject infographicFirst;
        private GameObject infographicSecond;
        private GameObject infographicThird;
        private GameObject infographicFourth;
        private GameObject infographicFifth;
        private GameObject infographicSixth;
        private GameObject infographicSeventh;

        private List<GameObject> infographics;

        public DeckEditor_Infographics(Dictionary<string, GameObject> prefabs)
        {
            infographicFirst = prefabs.ContainsKey("infographicFirst") ? prefabs["infographicFirst"] : null;
            infographicSecond = prefabs.ContainsKey("infographicSecond") ? prefabs["infographicSecond"] : null;
            infographicThird = prefabs.ContainsKey("infographicThird") ? prefabs["infographicThird"] : null;
            infographicFourth = prefabs.ContainsKey("infographicFourth") ? prefabs["infographicFourth"] : null;
            infographicFifth = prefabs.ContainsKey("infographicFifth") ? prefabs["infographicFifth"] : null;
            infographicSixth = prefabs.ContainsKey("infographicSixth") ? prefabs["infographicSixth"] : null;
            infographicSeventh = prefabs.ContainsKey("infographicSeventh") ? prefabs["infographicSeventh"] : null;

            // List order fixes the mapping: element 0 is cost 1, and element 6 is cost 7 and
            // above.
            infographics = new List<GameObject> {
                infographicFirst,
                infographicSecond,
                infographicThird,
                infographicFourth,
                infographicFifth,
                infographicSixth,
                infographicSeventh
            };
        }

        public void changingGraphDisplay(Guid cardId, Boolean isActionTypeAdding)
        {
            Kernel.Deck_.Deck deck = ClientMetadata.getDeckByDeckId(ClientMetadata.undeadGuid);
            Kernel.Deck_.Card_.Deck_Card deckCard = deck.cards.ContainsKey(cardId) ? deck.cards[cardId] : null;
            var prices = deckCard.getPrices();
            if (string.IsNullOrEmpty(prices)) { return; };
            string manaCost = prices.Split(' ')[1];
            int manaCostIndex = string.IsNullOrEmpty(manaCost) ? -1 : Convert.ToInt32(manaCost);
            // Cards without a price string, or with an empty cost token, leave the chart
            // unchanged.
            if (manaCostIndex < 0) { return; };
            // Costs are clamped into the range 1 to 7, so a cost of 9 lands on the seventh bar and
            // a cost of 0 on the first.
            if(manaCostIndex > 7) { manaCostIndex = 7; };
            if(manaCostIndex < 1) { manaCostIndex = 1; };
            var count = Convert.ToInt32(infographics[manaCostIndex - 1].transform.Find("Count").gameObject.GetComponent<Text>().text);
            if (isActionTypeAdding) { count++; } else { count--;  }
            infographics[manaCostIndex - 1].transform.Find("Scale").gameObject.GetComponent<Slider>().value = count;
            infographics[manaCostIndex - 1].transform.Find("Count").gameObject.GetComponent<Text>().text = count.ToString();
        }

    }
}
