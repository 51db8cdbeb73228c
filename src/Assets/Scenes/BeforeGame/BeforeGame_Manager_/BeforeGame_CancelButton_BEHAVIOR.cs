/*
 * Closes the web socket through the before-game manager when the attached UI object is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scenes.BeforeGame.BeforeGame_Manager_
{
    public class BeforeGame_CancelButton_BEHAVIOR : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            BeforeGame_Manager.closeWebSocket();
        }
    }
}
