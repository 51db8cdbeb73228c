/*
 * Turns UI input in the deck editor into calls on the static DeckEditor_Manager. A clicked card's
 * Guid is read from its GameObject name. A left click adds the card to the deck in edit mode and
 * otherwise opens its info window. A right click always opens the info window.
 */
using Assets.Scenes.DeckEditor.DeckEditor_Manager_;
using Kernel.Deck_.Card_;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class DeckEditor_ClickCard_BEHAVIOR : MonoBehaviour, IPointerClickHandler
{

    public void OnPointerClick(PointerEventData e)
    {
        Guid cardId = new Guid(gameObject.name);
        // Buttons other than left and right, such as the middle button, are ignored.
        switch (e.button)
        {
            case PointerEventData.InputButton.Left:
                if (DeckEditor_Manager.isEditDeckMode)
                {
                    DeckEditor_Manager.addCardDeck(cardId);
                }
                else
                {
                    DeckEditor_Manager.createWindowMoreInfoCard(cardId);
                }
                break;
            case PointerEventData.InputButton.Right:
                DeckEditor_Manager.createWindowMoreInfoCard(cardId);
                break;
        }
    }
}

/// <summary>
/// Forwards the editor's UI button events, such as paging, mode switches, back and closing the card
/// info, to the manager unchanged.
/// </summary>
public class DeckEditor_OnClickButtons_BEHAVIOR : MonoBehaviour
{
    public void renderRight()
    {
        DeckEditor_Manager.renderRight();
    }
    public void renderLeft()
    {
        DeckEditor_Manager.renderLeft();
    }

    public void switchToEditDeckMode()
    {
        DeckEditor_Manager.switchToEditDeckMode();
    }
    public void selectDeckMode()
    {
        DeckEditor_Manager.selectDeckMode();
    }
    public void onClickBackButton()
    {
        DeckEditor_Manager.onClickBackButton();
    }
    public void closeMoreCardInfo()
    {
        DeckEditor_Manager.dectroyMoreInfoCard();
    }

}
