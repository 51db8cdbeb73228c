/*
 * Switches the deck editor between the deck selection panel and the card view panel. Both panels
 * are taken from a prefab dictionary by key, and each mode method shows one panel and hides the
 * other.
 */
using Kernel.Deck_.Card_;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class DeckEditor_CanvasElements
{
    private GameObject selectDeckPanel;
    private GameObject viewCardDeckPanel;

    public DeckEditor_CanvasElements(Dictionary<string,GameObject> prefabs)
    {
        // A null dictionary leaves both panels null, so the mode methods need a dictionary that
        // holds both keys.
        if (prefabs == null)
            return;
        selectDeckPanel = prefabs.ContainsKey("selectDeckPanel") ? prefabs["selectDeckPanel"] : null;
        viewCardDeckPanel = prefabs.ContainsKey("viewCardDeckPanel") ? prefabs["viewCardDeckPanel"] : null;
    }

    public void editDeckMode()
    {
        selectDeckPanel.SetActive(false);
        viewCardDeckPanel.SetActive(true);
    }

    public void selectDeckMode()
    {
        selectDeckPanel.SetActive(true);
        viewCardDeckPanel.SetActive(false);
    }
}
