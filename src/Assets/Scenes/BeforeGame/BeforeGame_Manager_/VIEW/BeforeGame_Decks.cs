/*
 * Builds the deck tiles of the deck selection view and marks which deck is selected. render
 * destroys the earlier tiles and clones a template for each deck, setting the tile's name to the
 * deck's Guid and filling in its title and hero avatar. It then updates the text that shows the
 * number of decks. setActiveDeck matches tile names back to Guids, turns on the Border child of
 * the chosen tile only, and stores the choice in ClientMetadata.beforeGame_selectedDeckId.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Kernel.Deck_;
using Assets.Scenes.BeforeGame.BeforeGame_Manager_.BEHAVIOR;

namespace Assets.Scenes.BeforeGame.BeforeGame_Manager_.VIEW
{

    public class BeforeGame_Decks
    {

        GameObject decksContent;
        GameObject deckTemplate;
        List<GameObject> deckTiles;
        GameObject numberDecks;

        public BeforeGame_Decks(Dictionary<string, GameObject> prefabs)
        {
            // With a null dictionary every field keeps its null default.
            if(prefabs == null)
            {
                return;
            }
            decksContent = prefabs.ContainsKey("decksContent") ? prefabs["decksContent"] : null;
            deckTemplate = prefabs.ContainsKey("decksDeckTemplate") ? prefabs["decksDeckTemplate"] : null;
            numberDecks = prefabs.ContainsKey("numberDecks") ? prefabs["numberDecks"] : null;
        }

        public void setActiveDeck(Guid deckId)
        {
            // Before the first render there are no tiles to mark, and the selected deck is not
            // stored either.
            if (deckTiles == null)
            {
                return;
            }
            foreach (var deckTile in deckTiles)
            {
                // This depends on getFilledDeckTemplate naming each tile with its deck's Guid
                // string; the Guid constructor throws on any name that is not one.
                var igDeckActive = new Guid(deckTile.name) == deckId;
                deckTile.transform.Find("Border").gameObject.SetActive(igDeckActive);
            }
            ClientMetadata.beforeGame_selectedDeckId = deckId;
        }

        public void render(Dictionary<Guid, Deck> decksByDeckId)
        {
            // The old tiles are destroyed first, so repeated renders do not pile up duplicate
            // tiles under decksContent.
            removeAll();

            deckTiles = new List<GameObject>();
            foreach (var deckId in decksByDeckId.Keys)
            {
                var deck = decksByDeckId[deckId];
                var deckTile = getFilledDeckTemplate(deck);
                deckTile.gameObject.transform.SetParent(decksContent.transform);
                deckTiles.Add(deckTile);
            }

            // The count comes from the dictionary, so it matches the tiles just built; three
            // decks, for example, show the number 3.
            numberDecks.GetComponent<Text>().text = $"Количество колод: {decksByDeckId.Count}";
        }


        GameObject getFilledDeckTemplate(Deck deck)
        {
            var template = MonoBehaviour.Instantiate(deckTemplate);
            template.name = deck.info.getDeckId().ToString();
            
            var Title = template.transform.Find("Title");
            Title.gameObject.GetComponent<Text>().text = deck.info.getDisplayName();

          
            string avatarPath = "Images/CardAvatars/" + deck.hero.getAvatar();
            var Avatar = template.transform.Find("Avatar");
            Avatar.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(avatarPath);


            return template;
        }

        void removeAll()
        {
            if (deckTiles == null)
            {
                return;
            }

            foreach (var deckTile in deckTiles)
            {
                UnityEngine.Object.Destroy(deckTile);
            }
            deckTiles.Clear();
        }
    }
}
