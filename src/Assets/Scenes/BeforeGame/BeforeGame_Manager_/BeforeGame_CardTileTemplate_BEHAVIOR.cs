/*
 * Shows an enlarged card while the pointer hovers over the attached tile and removes it on exit.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scenes.BeforeGame.BeforeGame_Manager_
{
    public class BeforeGame_CardTileTemplate_BEHAVIOR : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public void OnPointerEnter(PointerEventData eventData)
        {
            // The tile's GameObject name must parse as a GUID, or the Guid constructor throws.
            BeforeGame_Manager.showLargeCard(new Guid(this.name));
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            BeforeGame_Manager.destroyLargeCard();
        }
    }
}
