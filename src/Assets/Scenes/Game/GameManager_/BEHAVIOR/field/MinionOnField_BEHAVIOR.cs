/*
 * Handles mouse input on a minion on the field, which is identified by the name of its parent
 * object. Hovering shows information about the minion, and leaving hides it. Clicks are gathered
 * for 0.2 seconds before being acted on, and only a single click selects the minion.
 */
using Kernel;
using System;
using System.Collections.Generic;
using UnityEngine;
using static Kernel.GAME_PHASE_TYPE;


namespace Assets.Scenes.Game.GameManager_.BEHAVIOR.field
{
    public class MinionOnField_BEHAVIOR : MonoBehaviour
    {
        /// <summary>
        /// Length of the window, in seconds, during which further clicks count toward the same
        /// gesture.
        /// </summary>
        float mouseTimerLimit = 0.2f; // 200 мс
        Boolean mouseClicksStarted;
        int mouseClicks;

        private Dictionary<string, string> getIdInfo() { return ID.getIdInfo(transform.parent.name); }

        public void OnMouseDown()
        {
            mouseClicks += 1;
            if (mouseClicksStarted) { return; }
            mouseClicksStarted = true;
            // Invoke finds onClick by name, so renaming that method stops clicks from being
            // handled.
            Invoke("onClick", mouseTimerLimit);
        }
        public void OnMouseEnter()
        {
            var idInfo = getIdInfo();
            String type = idInfo.ContainsKey("Type") ? idInfo["Type"] : "";
            String minionId = idInfo.ContainsKey("Guid") ? idInfo["Guid"] : "";
            GameManager.showMoreInfoAboutMinion(type, minionId);
        }
        public void OnMouseExit()
        {
            GameManager.destroyMoreInfo();
        }

        private void onClick()
        {
            handleMouseClick();
            // Resetting after handling opens a fresh window for the next click.
            mouseClicksStarted = false;
            mouseClicks = 0;
        }
        private void handleMouseClick()
        {
            if (GameManager.stateMachine.stepPhaseI == wait) { return; }
            var idInfo = getIdInfo();
            String type = idInfo.ContainsKey("Type") ? idInfo["Type"] : "";
            if (type.Equals("EnemyMinion")) { return; };
            String minionId = idInfo.ContainsKey("Guid") ? idInfo["Guid"] : "";

            // одиночный щелчек - сделать выбор миньена
            if (mouseClicks <= 1 && mouseClicks == 1)
            {
                Guid instanceId = new Guid(minionId);
                if (!GameManager.getIsActiveMyMinionOnFieldByMinionId(instanceId)) { return; };
                if (!GameManager.getIsAvailableMyMinion(instanceId)) { return; }
                GameManager.selectMinion(instanceId);
            }
        }
    }
}
