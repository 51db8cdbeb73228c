/*
 * Recolours the hovered UI Text to afterMouseHoverColor when the pointer enters and back to
 * ownColor when it leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SettingsBehaviour_PointerActions : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

    public Color ownColor;
    public Color afterMouseHoverColor;
    public Color selectedColor;

    public void OnPointerEnter(PointerEventData eventData) {
        // The object under the pointer must carry a Text component.
        eventData.pointerEnter.GetComponent<UnityEngine.UI.Text>().color = afterMouseHoverColor;
    }

    public void OnPointerExit(PointerEventData eventData) {
        eventData.pointerEnter.GetComponent<UnityEngine.UI.Text>().color = ownColor;
    }
}
