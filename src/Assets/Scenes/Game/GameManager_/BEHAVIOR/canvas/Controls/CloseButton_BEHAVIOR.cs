/*
 * Forwards every click on this object to GameManager.renderModalWindow.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scenes.Game.GameManager_.BEHAVIOR.canvas.Controls
{
    public class CloseButton_BEHAVIOR : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData e) { GameManager.renderModalWindow(); }
    }
}
