/*
 * Turns a click on a deck tile into a deck selection by parsing the tile's GameObject name as the
 * deck's Guid.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scenes.BeforeGame.BeforeGame_Manager_.BEHAVIOR
{
    public class BeforeGame_DeckTile_BEHAVIOR : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData e)
        {
            BeforeGame_Manager.selectDeck(new Guid(name));
        }

    }
}
