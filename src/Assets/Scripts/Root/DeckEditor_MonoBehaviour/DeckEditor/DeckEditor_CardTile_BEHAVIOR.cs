/*
 * Handles pointer events on a card tile, whose GameObject name holds the card's Guid. Hovering
 * shows a temporary info card and leaving hides it. A click in edit mode removes the card from the
 * deck and closes the info card.
 */
using Assets.Scenes.DeckEditor.DeckEditor_Manager_;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class DeckEditor_CardTile_BEHAVIOR : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{

    public void OnPointerClick(PointerEventData e)
    {
        // The object name must parse as a Guid, or the Guid constructor throws a FormatException.
        Guid cardId = new Guid(gameObject.name);
        if (DeckEditor_Manager.isEditDeckMode)
        {
            DeckEditor_Manager.removeCardDeck(cardId);
            DeckEditor_Manager.dectroyMoreInfoCard();
        }

    }

    public void OnPointerEnter(PointerEventData e)
    {
        Guid cardId = new Guid(gameObject.name);
        DeckEditor_Manager.createTemporaryMoreInfoCard(cardId);
    }

    public void OnPointerExit(PointerEventData e)
    {
        DeckEditor_Manager.dectroyMoreInfoCard();
    }



}
