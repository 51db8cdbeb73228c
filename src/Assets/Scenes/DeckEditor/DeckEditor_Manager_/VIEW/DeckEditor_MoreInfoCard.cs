/*
 * Shows an enlarged face-up card from the undead deck, either in a pop-up container opened by
 * createWindowMoreInfoCard or as a temporary card on the card-selection panel at a fixed offset.
 * The card field holds only the latest card object, and destroyMoreInfoCard removes that one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scenes.DeckEditor.DeckEditor_Manager_.VIEW
{
    public class DeckEditor_MoreInfoCard : MonoBehaviour
    {
        private GameObject popUpMoreInfoCard;
        private GameObject cardСontainer;
        private GameObject card;
        private GameObject selectCardPanel;

        private CardFactory cardFactory;


        public DeckEditor_MoreInfoCard(Dictionary<string, GameObject> prefabs)
        {
            // A null dictionary leaves every field null, including the factory, so later calls
            // would throw.
            if (prefabs == null) return;

            this.popUpMoreInfoCard = prefabs.ContainsKey("popUpMoreInfoCard") ? prefabs["popUpMoreInfoCard"] : null;
            this.cardСontainer = prefabs.ContainsKey("cardСontainer") ? prefabs["cardСontainer"] : null;
            this.card = prefabs.ContainsKey("card") ? prefabs["card"] : null;
            this.selectCardPanel = prefabs.ContainsKey("selectCardPanel") ? prefabs["selectCardPanel"] : null;

            cardFactory = new CardFactory(CardSide.face, 0.7f);
        }

        public void createWindowMoreInfoCard(Guid cardId)
        {
            activePopUpMoreInfoCard();
            createInfoCard(cardId);
            createMoreInfoCard(cardId, cardСontainer);
        }

        public void createTemporaryMoreInfoCard(Guid cardId)
        {
            createMoreInfoCard(cardId, selectCardPanel);

            reviewPositionLargeCard();
        }

        private void createMoreInfoCard(Guid cardId, GameObject parent)
        {
            // Always looks the card up in the undead deck and replaces the reference held in card.
            card = cardFactory.getCardByCardInfo(ClientMetadata.undeadGuid, cardId, cardId.ToString());
            card.gameObject.transform.SetParent(parent.transform);
        }
        public void destroyMoreInfoCard()
        {
            if (this.card == null) return;

            GameObject.Destroy(this.card);
            this.card = null;
        }

        private void reviewPositionLargeCard()
        {
            // This is set after parenting, so the offset is relative to selectCardPanel.
            this.card.transform.localPosition = new Vector3(130, 50, 0);
        }

        private void createInfoCard(Guid cardId)
        {
            Kernel.Deck_.Deck deck = ClientMetadata.getDeckByDeckId(ClientMetadata.undeadGuid);
            // Returns early when the undead deck lacks the card id.
            if (!deck.cards.ContainsKey(cardId)) return;

            Kernel.Deck_.Card_.Deck_Card deck_Card = deck.cards[cardId];
        }

        private void activePopUpMoreInfoCard()
        {
            popUpMoreInfoCard.SetActive(true);
        }
    }
}
