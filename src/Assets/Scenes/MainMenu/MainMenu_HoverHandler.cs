/*
 * On pointer enter, the font of the child object named "Text" grows by 4 points, and on pointer
 * exit it shrinks by 4. The size returns to its starting value only when enter and exit events
 * come in pairs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scenes.MainMenu
{
    class MainMenu_HoverHandler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public void OnPointerEnter(PointerEventData eventData)
        {
            // при наведении мыши на кнопку, размер шрифта изменится
            gameObject.transform.Find("Text").GetComponent<Text>().fontSize += 4;
        }
        public void OnPointerExit(PointerEventData eventData)
        {
            gameObject.transform.Find("Text").GetComponent<Text>().fontSize -= 4;
        }
    }
}
