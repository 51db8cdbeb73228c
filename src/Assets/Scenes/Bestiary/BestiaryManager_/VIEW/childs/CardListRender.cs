/*
 * Fills the bestiary list with small face-up cards for every card in a deck and keeps them in
 * cardsInList so they can be destroyed or filtered later. render adds cards without removing old
 * ones, so the manager clears before each render. filterList hides cards whose name text lacks the
 * typed text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scenes.Bestiary.BestiaryManager_.VIEW.childs
{
    public class CardListRender : MonoBehaviour
    {
        private GameObject cardListContent;
        private CardFactory cardModel;
        private List<GameObject> cardsInList;

        public CardListRender(Dictionary<string, GameObject> components)
        {
            this.cardListContent = components.ContainsKey("cardListContent") ? components["cardListContent"] : null;
            this.cardModel = new CardFactory(CardSide.face, 0.4f);
            this.cardsInList = new List<GameObject>();
        }

        public void render(Guid deckId)
        {
            // Null means no user info or an unknown deck, and the list is left empty.
            List<Guid> cardIds = getCardIds(deckId);
            if (cardIds == null) return;

            foreach (var cardId in cardIds)
            {
                // Each card is named by its GUID string and gets a CardBehavior, which reads that
                // name back when clicked.
                GameObject card = this.cardModel.getCardByCardInfo<BestiaryManager_.BEHAVIOR.CardBehavior>(
                    deckId,
                    cardId,
                    cardId.ToString()
                );

                card.transform.parent = this.cardListContent.transform;

                this.cardsInList.Add(card);
            }
        }

        private List<Guid> getCardIds(Guid deckId)
        {
            if (ClientMetadata.userInfo == null) return null;

            Dictionary<Guid, Kernel.Deck_.Deck> decks = ClientMetadata.userInfo.decks.value;
            if (!decks.ContainsKey(deckId)) return null;

            return decks[deckId].cards.Keys.ToList();
        }

        public void clear()
        {
            foreach (GameObject card in this.cardsInList)
            {
                GameObject.Destroy(card);
            }

            this.cardsInList.Clear();
        }

        public void filterList(string filterValue)
        {
            // An empty filter shows every card; filterValue must not be null, because Equals is
            // called on it.
            if (filterValue.Equals(""))
            {
                foreach (GameObject card in this.cardsInList)
                {
                    card.SetActive(true);
                }
            }
            else
            {
                foreach (GameObject card in this.cardsInList)
                {
                    // Does a case-insensitive substring test on the Text of the card's child named
                    // name; for example, filter AB shows a card named Crab and hides one named
                    // Reed.
                    bool isContains = card.transform.Find("name").gameObject.GetComponent<Text>().text.ToLower().Contains(filterValue.ToLower());
                    card.SetActive(isContains);
                }
            }
        }
    }
}
