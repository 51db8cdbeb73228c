/*
 * Shows the phase button with the attack or protection sprite loaded from Resources, or hides the
 * button during the wait phase.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scenes.Game.GameManager_.VIEW.canvas.Controls
{
    class PhaseButton_VIEW
    {
        private GameObject phaseButton;

        private string attackImage = "Game_Image/Controls/PhaseButton/attackButton";
        private string protectionImage = "Game_Image/Controls/PhaseButton/protectionButton";

        public PhaseButton_VIEW(Dictionary<string, GameObject> prefabs)
        {
            // This is null if the prefab is missing; every show method then uses it directly.
            phaseButton = prefabs.ContainsKey("phaseButton") ? prefabs["phaseButton"] : null;
        }


        public void showAttackPhase()
        {
            phaseButton.SetActive(true);
            phaseButton.GetComponent<Image>().sprite = Resources.Load<Sprite>(attackImage);
        }
        public void showProtectionPhase()
        {
            phaseButton.SetActive(true);
            phaseButton.GetComponent<Image>().sprite = Resources.Load<Sprite>(protectionImage);
        }
        public void showWaitPhase()
        {
            phaseButton.SetActive(false);
        }
    }
}
