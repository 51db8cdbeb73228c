/*
 * Builds the four pre-game view helpers from one two-level dictionary, handing each helper the
 * inner dictionary stored under its own key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scenes.BeforeGame.BeforeGame_Manager_.VIEW
{
    public class BeforeGame_ViewDistributor
    {
        public BeforeGame_Decks decks;
        public BeforeGame_DeckInfo deckInfo;
        public BeforeGame_MoreInfoCard moreInfoCard;
        public BeforeGame_CanvasElements canvasElements;

        /// <summary>
        /// These group keys must match the ones BeforeGame_Root adds.
        /// </summary>
        public BeforeGame_ViewDistributor(Dictionary<string, Dictionary<string, GameObject>> prefabReporitory)
        {
            // A missing group key yields null rather than an empty dictionary, so the helper
            // constructor receives null; BeforeGame_CanvasElements, for one, calls ContainsKey on
            // it and would throw.
            Dictionary<string, GameObject> decks = prefabReporitory.ContainsKey("decks") ? prefabReporitory["decks"] : null;
            this.decks = new BeforeGame_Decks(decks);


            Dictionary<string, GameObject> deckInfo = prefabReporitory.ContainsKey("deckInfo") ? prefabReporitory["deckInfo"] : null;
            this.deckInfo = new BeforeGame_DeckInfo(deckInfo);

            Dictionary<string, GameObject> moreInfoCard = prefabReporitory.ContainsKey("moreInfoCard") ? prefabReporitory["moreInfoCard"] : null;
            this.moreInfoCard = new BeforeGame_MoreInfoCard(moreInfoCard);

            Dictionary<string, GameObject> canvasElements = prefabReporitory.ContainsKey("canvasElements") ? prefabReporitory["canvasElements"] : null;
            this.canvasElements = new BeforeGame_CanvasElements(canvasElements);
        }
    }
}
