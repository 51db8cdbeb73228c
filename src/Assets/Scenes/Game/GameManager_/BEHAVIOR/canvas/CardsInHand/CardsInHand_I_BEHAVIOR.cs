/*
 * Handles pointer events on a card in hand, whose object name encodes its type and Guid. Hovering
 * shows details for that card, and leaving removes them. A click plays the card only when its type
 * is MyCard and the current step phase is protection; enemy cards, and clicks in any other phase,
 * are ignored.
 */
using Kernel;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using static Kernel.GAME_PHASE_TYPE;

namespace Assets.Scenes.Game.GameManager_.BEHAVIOR.canvas.CardsInHand
{
    public class CardsInHand_I_BEHAVIOR : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        private Dictionary<string, string> getIdInfo() { return Kernel.ID.getIdInfo(transform.name);  }

        public void OnPointerClick(PointerEventData e)
        {
            Dictionary<string, string> idInfo = getIdInfo();
            string type = idInfo.ContainsKey("Type") ? idInfo["Type"] : "";
            if (type.Equals("EnemyCard")) { return; }
            if (type.Equals("MyCard") && GameManager.stateMachine.stepPhaseI == protection)
            {
                GameManager.playCard(idInfo["Guid"]);
            }
        }
        public void OnPointerEnter(PointerEventData e)
        {
            GameManager.showMoreInfoAboutMyCard(getIdInfo()["Guid"]);
        }
        public void OnPointerExit(PointerEventData e)
        {
            GameManager.destroyMoreInfo();
        }

    }
}
