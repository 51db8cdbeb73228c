/*
 * Lists the player's decks as tiles under the decks panel and marks one of them with a border.
 * render destroys the old tiles and builds one tile per deck from the template, naming each tile
 * after its deck id. setActiveDeck relies on that naming: it parses each tile name back into a
 * Guid and shows the Border child only on the tile that matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scenes.DeckEditor.DeckEditor_Manager_.VIEW
{
    public class DeckEditor_Decks
    {
        private GameObject parent;
        private GameObject deckTemplate;

        private List<GameObject> deckTiles = new List<GameObject>();

        public DeckEditor_Decks(Dictionary<string, GameObject> prefabs)
        {
            // Without a prefab group, the parent and template stay null.
            if (prefabs == null) { return; }

            parent = prefabs.ContainsKey("decksParent") ? prefabs["decksParent"] : null;
            deckTemplate = prefabs.ContainsKey("decksDeckTemplate") ? prefabs["decksDeckTemplate"] : null;
        }

        public void setActiveDeck(Guid deckId)
        {
            if(deckTiles == null) { return; }
            foreach (GameObject deckTile in deckTiles)
            {
                var deckId_ = new Guid(deckTile.name);
                bool isActive = (deckId_ == deckId);

                deckTile.transform.Find("Border").gameObject.SetActive(isActive);
            }
        }

        // Получает объект для рендеринга
        public void render(Dictionary<Guid, Kernel.Deck_.Deck> decksByDeckId)
        {
            removeAll();
            deckTiles = new List<GameObject>();

            foreach (Guid deckId in decksByDeckId.Keys)
            {
                var deck = decksByDeckId[deckId];

                GameObject deckTile = getFilledDeckTemplate(deck);
                deckTile.gameObject.transform.SetParent(parent.transform);
                deckTiles.Add(deckTile);
            }
        }

        private GameObject getFilledDeckTemplate(Kernel.Deck_.Deck deck)
        {
            GameObject newObject = UnityEngine.Object.Instantiate(deckTemplate);
            // The tile name must stay the plain Guid string, because setActiveDeck converts it
            // back with new Guid.
            newObject.name = deck.info.getDeckId().ToString();
            newObject.transform.Find("Title").gameObject.GetComponent<Text>().text = deck.info.getDisplayName();
            // Hero avatar image
            string avatarPath = $"Images/CardAvatars/{deck.hero.getAvatar()}";
            // The sprite is loaded from the Resources folder under Images/CardAvatars, keyed by
            // the hero's avatar value.
            newObject.transform.Find("Avatar").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(avatarPath);
            return newObject;
        }
        private void removeAll()
        {
            if (deckTiles == null) { return; }
            foreach (GameObject deckTile in deckTiles)
            {
                UnityEngine.Object.Destroy(deckTile);
            }
            deckTiles.Clear();
        }

    }
}
