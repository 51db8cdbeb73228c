/*
 * Advances the game phase on click, but only when the event system reports no UI object under
 * pointer 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scenes.Game.GameManager_.BEHAVIOR.canvas.Controls
{
    public class PhaseButton_BEHAVIOR : MonoBehaviour, IPointerClickHandler
    {

        public void OnPointerClick(PointerEventData e)
        {
            if (!EventSystem.current.IsPointerOverGameObject(0))
            {
                GameManager.changePhase();
            }
        }


    }
}
