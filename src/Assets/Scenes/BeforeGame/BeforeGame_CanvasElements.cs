/*
 * Holds three scene objects picked out of a name-keyed dictionary and toggles their visibility: it
 * reveals the opponent-choice button, swaps that button for the search panel, and hides the
 * deck-choice panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scenes.BeforeGame
{
    public class BeforeGame_CanvasElements
    {
        private GameObject choiceOpponentButton;
        private GameObject searchOpponent;
        private GameObject panelChoiceDeck;

        /// <summary>
        /// A key missing from prefabs leaves its field null, and the method that uses that field
        /// then throws when called.
        /// </summary>
        public BeforeGame_CanvasElements(Dictionary<string, GameObject> prefabs)
        {
            this.choiceOpponentButton = prefabs.ContainsKey("choiceOpponentButton") ? prefabs["choiceOpponentButton"] : null;
            this.searchOpponent = prefabs.ContainsKey("searchOpponent") ? prefabs["searchOpponent"] : null;

            this.panelChoiceDeck = prefabs.ContainsKey("panelChoiceDeck") ? prefabs["panelChoiceDeck"] : null;

        }

        public void setActiveChoiceOpponentButton()
        {
            choiceOpponentButton.SetActive(true);
        }

        public void openSearchOpponent()
        {
            choiceOpponentButton.SetActive(false);

            searchOpponent.SetActive(true);
        }

        public void closePanelChoiceDeck()
        {
            panelChoiceDeck.SetActive(false);
        }
    }
}
