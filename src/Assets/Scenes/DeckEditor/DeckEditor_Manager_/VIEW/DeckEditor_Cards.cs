/*
 * Shows one page of a deck's cards in the browser panel, at most ten per page, with a page label
 * and left and right buttons. render destroys the previous tiles, takes the card ids in the order
 * the deck's dictionary yields them, and creates a face-up tile through CardFactory for each id on
 * the current page. The page is held as the index of its first card. renderLeft and renderRight
 * shift that index by one page, and rely on the buttons being hidden at the first and last page to
 * keep it in range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scenes.DeckEditor.DeckEditor_Manager_.VIEW
{
    public class DeckEditor_Cards
    {
        /// <summary>
        /// Number of cards per page, and the step added to or taken from start by each page turn.
        /// </summary>
        private const int distance = 10;
        private int start = 0;
        private int finish;

        private GameObject parent;
        private GameObject pageText;
        private GameObject leftPageButton;
        private GameObject rightPageButton;

        private List<Guid> cards = new List<Guid>();
        private List<GameObject> cardTiles = new List<GameObject>();

        private CardFactory cardFactory;

        public DeckEditor_Cards(Dictionary<string, GameObject> prefabs)
        {
            if (prefabs == null) { return; }

            parent = prefabs.ContainsKey("cardsParent") ? prefabs["cardsParent"] : null;
            pageText = prefabs.ContainsKey("pageText") ? prefabs["pageText"] : null;
            leftPageButton = prefabs.ContainsKey("leftPageButton") ? prefabs["leftPageButton"] : null;
            rightPageButton = prefabs.ContainsKey("rightPageButton") ? prefabs["rightPageButton"] : null;

            cardFactory = new CardFactory(CardSide.face, 0.4f);
        }

        public void renderRight(Kernel.Deck_.Deck deck)
        {
            start += distance;
            render(deck);
        }
        public void renderLeft(Kernel.Deck_.Deck deck)
        {
            start -= distance;
            render(deck);
        }
        public void render(Kernel.Deck_.Deck deck)
        {
            removeAll();
            cardTiles = new List<GameObject>();

            cards = deck.cards.Keys.ToList();
            // Example: 23 cards give (22 / 10) + 1 = 3 pages, and an empty deck still reports one
            // page. With start at 20 the current page is 3, and once finish is capped at 23 the
            // loop below covers indices 20 to 22.
            int countPage = cards.Count == 0 ? 1 : ((cards.Count - 1) / distance) + 1;
            int currentPage = start == 0 ? 1 : (start / distance) + 1;
            renderPageText(currentPage, countPage);
            changeVisibilityButtonPage(countPage, currentPage);

            finish = start + distance;
            if (cards.Count < finish) { finish = cards.Count; }

            for (int i = start; i < finish; i++) {
                Guid cId = cards[i];
                GameObject cardTile = cardFactory.getCardByCardInfo<DeckEditor_ClickCard_BEHAVIOR>(deck.info.getDeckId(), cId, cId.ToString(), null);
                cardTile.gameObject.transform.SetParent(parent.transform);
                cardTiles.Add(cardTile);
            }
        }

        private void changeVisibilityButtonPage(int countPage, int currentPage)
        {
            // The left button shows whenever the page is not the first; the right button shows
            // only while pages remain after the current one.
            leftPageButton.SetActive(start > 0 ? true : false);
            rightPageButton.SetActive(currentPage < countPage ? true : false);
        }
        private void renderPageText(int currentPage, int countPage) { 
            pageText.GetComponent<Text>().text = string.Format("Страница {0} из {1}", currentPage, countPage);
        }
        private void removeAll()
        {
            if (cardTiles == null) { return; }
            foreach (GameObject cardTile in cardTiles)
            {
                UnityEngine.Object.Destroy(cardTile);
            }
            cardTiles.Clear();
        }
    }
}
