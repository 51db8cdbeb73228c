/*
 * On click, asks the bestiary to show the card whose GUID string is this object's name.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scenes.Bestiary.BestiaryManager_.BEHAVIOR
{
    public class CardBehavior : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            BestiaryManager.showInfoByCardId(name);
        }
    }
}
