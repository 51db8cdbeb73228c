/*
 * Holds the deck editor's six view parts and builds each one from its own group of scene objects.
 * The constructor looks up each group by key in the repository and passes the inner dictionary, or
 * null when the key is absent, to that part's constructor. The group keys here must match the ones
 * DeckEditor_Root fills in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scenes.DeckEditor.DeckEditor_Manager_.VIEW
{
    public class DeckEditor_ViewDistributor : MonoBehaviour
    {

        /// <summary>
        /// The manager reaches every view through these public fields.
        /// </summary>
        public DeckEditor_Decks decks;
        public DeckEditor_Cards cards;
        public DeckEditor_MoreInfoCard moreInfoCard;
        public DeckEditor_CanvasElements canvasElements;
        public DeckEditor_DeckCards deckCards;
        public DeckEditor_Infographics infographics;

        public DeckEditor_ViewDistributor(Dictionary<string, Dictionary<string, GameObject>> prefabReporitory)
        {
            // decks
            var decksPrefabs = prefabReporitory.ContainsKey("decks") ? prefabReporitory["decks"] : null;
            decks = new DeckEditor_Decks(decksPrefabs);

            // cards
            var cardsPrefabs = prefabReporitory.ContainsKey("cards") ? prefabReporitory["cards"] : null;
            cards = new DeckEditor_Cards(cardsPrefabs);

            // moreInfoCard
            var moreInfoCardPrefabs = prefabReporitory.ContainsKey("moreInfoCard") ? prefabReporitory["moreInfoCard"] : null;
            moreInfoCard = new DeckEditor_MoreInfoCard(moreInfoCardPrefabs);

            // canvasElements
            var canvasElementsPrefabs = prefabReporitory.ContainsKey("canvasElements") ? prefabReporitory["canvasElements"] : null;
            canvasElements = new DeckEditor_CanvasElements(canvasElementsPrefabs);

            // cardDecks
            var deckCardsPrefabs = prefabReporitory.ContainsKey("deckCards") ? prefabReporitory["deckCards"] : null;
            deckCards = new DeckEditor_DeckCards(deckCardsPrefabs);

            // infographics
            var infographicsPrefabs = prefabReporitory.ContainsKey("infographics") ? prefabReporitory["infographics"] : null;
            infographics = new DeckEditor_Infographics(infographicsPrefabs);
        }

    }
}
