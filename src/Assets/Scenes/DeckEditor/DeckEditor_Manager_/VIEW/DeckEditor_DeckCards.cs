/*
 * Shows the deck being built in edit mode as a list of tiles, one per distinct card, each with its
 * copy count and mana cost. It also shows a running card total, coloured against the deck size
 * limit in Constans. Each add or remove destroys every tile and recreates them from the current
 * count map, looking up each card's details in the deck returned for ClientMetadata.undeadGuid.
 * The total is a separate counter moved by one per call, not recomputed from the map.
 */
using Kernel;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scenes.DeckEditor.DeckEditor_Manager_.VIEW
{
    public class DeckEditor_DeckCards
    {
        /// <summary>
        /// Running number of cards in the deck, changed by exactly one on each add or remove call.
        /// </summary>
        private int cardsCountInDeck;

        private GameObject cardTemplate;
        private GameObject cardContentTile;
        private GameObject countCards;

        private List<GameObject> cardTiles = new List<GameObject>();

        public DeckEditor_DeckCards(Dictionary<string, GameObject> prefabs)
        {
            cardTemplate = prefabs.ContainsKey("cardTemplate") ? prefabs["cardTemplate"] : null;
            cardContentTile = prefabs.ContainsKey("cardContentTile") ? prefabs["cardContentTile"] : null;
            countCards = prefabs.ContainsKey("countCards") ? prefabs["countCards"] : null;
        }

        public void renderCardDeck(Dictionary<Guid, int> newDeck, Guid cardId)
        {
            renderCardTile(newDeck);
            addCardsCount();
        }
        public void removeCardDeck(Dictionary<Guid, int> newDeck, Guid cardId)
        {
            renderCardTile(newDeck);
            removeCardsCount();
        }

        private void renderCardTile(Dictionary<Guid, int> newDeck)
        {
            // Clearing first means the rebuild leaves exactly one tile per card id in the map.
            removeAll();

            foreach (Guid newCardId in newDeck.Keys)
            {
                Kernel.Deck_.Deck deck = ClientMetadata.getDeckByDeckId(ClientMetadata.undeadGuid);
                Kernel.Deck_.Card_.Deck_Card deckCard = deck.cards.ContainsKey(newCardId) ? deck.cards[newCardId] : null;

                GameObject cardTile = getFilledCardTile(deckCard, newDeck[newCardId]);
                cardTile.gameObject.transform.SetParent(cardContentTile.transform);
                cardTiles.Add(cardTile);
            }
        }

        private void addCardsCount()
        {
            cardsCountInDeck++;
            countCards.transform.GetComponent<Text>().text = $"{cardsCountInDeck}/{Constans.cardsCountInDeck}";
            // For a limit N the label turns yellow below N, green at exactly N and red above it: N
            // - 1 cards show yellow, N show green, and N + 1 show red.
            if (cardsCountInDeck == Constans.cardsCountInDeck)
            {
                countCards.transform.GetComponent<Text>().color = Color.green;
            }
            else if (cardsCountInDeck > Constans.cardsCountInDeck)
            {
                countCards.transform.GetComponent<Text>().color = Color.red;
            }
            else
            {
                countCards.transform.GetComponent<Text>().color = Color.yellow;
            }
        }
        private void removeCardsCount()
        {
            // The same colour rules as addCardsCount apply after stepping down by one.
            cardsCountInDeck--;
            countCards.transform.GetComponent<Text>().text = $"{cardsCountInDeck}/{Constans.cardsCountInDeck}";
            if (cardsCountInDeck == Constans.cardsCountInDeck)
            {
                countCards.transform.GetComponent<Text>().color = Color.green;
            }
            else if(cardsCountInDeck > Constans.cardsCountInDeck)
            {
                countCards.transform.GetComponent<Text>().color = Color.red;
            }
            else
            {
                countCards.transform.GetComponent<Text>().color = Color.yellow;
            }
        }

        private void removeAll()
        {
            if (cardTiles == null) { return; }
            foreach(GameObject cardTile in cardTiles)
            {
                UnityEngine.Object.Destroy(cardTile);
            }
            cardTiles.Clear();
        }
        /// <summary>
        /// The template must have children named Title, Count and ManaCost, which Find locates by
        /// name.
        /// </summary>
        private GameObject getFilledCardTile(Kernel.Deck_.Card_.Deck_Card deckCard, int quantity)
        {
            GameObject newObject = UnityEngine.Object.Instantiate(cardTemplate);
            newObject.name = deckCard.getId().ToString();
            newObject.transform.Find("Title").gameObject.GetComponent<Text>().text = deckCard.getDisplayName();
            newObject.transform.Find("Count").gameObject.GetComponent<Text>().text = quantity.ToString();

            string prices = deckCard.getPrices();
            // The mana cost shown is the second space-separated token of the price string, or
            // blank when there is no price.
            string manaCost = string.IsNullOrEmpty(prices) ? "" : prices.Split(' ')[1];
            newObject.transform.Find("ManaCost").gameObject.GetComponent<Text>().text = manaCost;

            return newObject;
        }
    }
}
