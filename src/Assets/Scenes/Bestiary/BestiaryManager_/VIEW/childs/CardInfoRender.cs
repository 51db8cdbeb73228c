/*
 * Shows one card's large preview and its description text on the bestiary's info side.
 * fillInfoSide builds a face-up preview from the card factory, places it under the preview parent
 * and fills the description from the user's deck data. clear hides the description and destroys
 * the preview, and the manager calls it before each fill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scenes.Bestiary.BestiaryManager_.VIEW.childs
{
    class CardInfoRender : MonoBehaviour
    {
        private GameObject cardPreviewParent;
        private CardFactory cardModel;
        private GameObject cardPreview;

        private GameObject cardDescription;

        public CardInfoRender(Dictionary<string, GameObject> prefabs)
        {
            this.cardPreviewParent = prefabs.ContainsKey("cardPreview") ? prefabs["cardPreview"] : null;
            cardModel = new CardFactory(CardSide.face, this.cardPreviewParent);

            this.cardDescription = prefabs.ContainsKey("cardDescription") ? prefabs["cardDescription"] : null;
        }

        public void fillInfoSide(Guid deckId, Guid cardId)
        {
            string namePreviewCard = "preview-" + cardId.ToString();
            GameObject preview = cardModel.getCardByCardInfo(deckId, cardId, namePreviewCard);

            // After parenting, the zero local position puts the preview at its parent's origin.
            preview.transform.parent = this.cardPreviewParent.transform;
            preview.transform.localPosition = new Vector3(0, 0, 0);

            // Kept so that clear can destroy it later.
            this.cardPreview = preview;

            string description = getDescription(deckId, cardId);
            this.cardDescription.GetComponent<Text>().text = description;
            this.cardDescription.SetActive(true);
        }

        /// <summary>
        /// Returns null when no user is loaded, the deck id is unknown, or the deck lacks the card;
        /// otherwise it asks the deck card for its description.
        /// </summary>
        private string getDescription(Guid deckId, Guid cardId)
        {
            if (ClientMetadata.userInfo == null) return null;

            Dictionary<Guid, Kernel.Deck_.Deck> decks = ClientMetadata.userInfo.decks.value;
            if (!decks.ContainsKey(deckId)) return null;

            Dictionary<Guid, Kernel.Deck_.Card_.Deck_Card> cards = decks[deckId].cards;
            if (!cards.ContainsKey(cardId)) return null;

            return cards[cardId].getDescription();
        }

        public void clear()
        {
            cardDescription.SetActive(false);
            if (this.cardPreview != null)
            {
                GameObject.Destroy(this.cardPreview);

                // Nulling the field makes a repeated clear skip the destroy.
                this.cardPreview = null;
            }
        }
    }
}
