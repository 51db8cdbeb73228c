/*
 * Fills the deck detail view for one deck: the hero's avatar, health and salary line and
 * description, three helper avatars, and one tile per card showing its count. The scene objects it
 * writes to are looked up once, at construction, from a dictionary keyed by name. Each render call
 * first destroys the card tiles made by the previous call. It then hides both panels when the deck
 * is null, and otherwise shows them and rebuilds the hero, helper and card views. Card tiles are
 * clones of a template, named after the card's Guid, parented under the cards content object and
 * kept in a list so the next render can remove them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Kernel.Deck_;
using Assets.Scenes.BeforeGame.BeforeGame_Manager_.BEHAVIOR;
using Kernel.Deck_.Hero_;
using Kernel.Deck_.Helper_;
using Kernel.Deck_.Card_;
using System.Linq;
using Object = UnityEngine.Object;


namespace Assets.Scenes.BeforeGame.BeforeGame_Manager_.VIEW
{

    public class BeforeGame_DeckInfo
    {

        GameObject infoPanel;
        GameObject avatarHero;
        GameObject characteristicsHero;
        GameObject descriptionHero;
        GameObject helperFirst;
        GameObject helperSecond;
        GameObject helperThird;
        GameObject cardsPanel;
        GameObject cardsContent;
        GameObject cardTemplate;
        /// <summary>
        /// Tiles created by the latest render; it stays null until a non-null deck is first
        /// rendered, and removeAllCardTiles treats null as nothing to remove.
        /// </summary>
        List<GameObject> cardTiles;

        /// <summary>
        /// Any key missing from the dictionary leaves its field null rather than throwing; only the
        /// two panels are null-checked later, and the other objects are used unchecked when a
        /// non-null deck is rendered.
        /// </summary>
        public BeforeGame_DeckInfo(Dictionary<string, GameObject> prefabs)
        {
            infoPanel = prefabs.ContainsKey("infoPanel") ? prefabs["infoPanel"] : null;
            avatarHero = prefabs.ContainsKey("avatarHero") ? prefabs["avatarHero"] : null;
            characteristicsHero = prefabs.ContainsKey("characteristicsHero") ? prefabs["characteristicsHero"] : null;
            descriptionHero = prefabs.ContainsKey("descriptionHero") ? prefabs["descriptionHero"] : null;
            helperFirst = prefabs.ContainsKey("helperFirst") ? prefabs["helperFirst"] : null;
            helperSecond = prefabs.ContainsKey("helperSecond") ? prefabs["helperSecond"] : null;
            helperThird = prefabs.ContainsKey("helperThird") ? prefabs["helperThird"] : null;

            cardsPanel = prefabs.ContainsKey("cardsPanel") ? prefabs["cardsPanel"] : null;
            cardsContent = prefabs.ContainsKey("cardsContent") ? prefabs["cardsContent"] : null;
            cardTemplate = prefabs.ContainsKey("cardTemplate") ? prefabs["cardTemplate"] : null;
            
          
        }

        public void render(Deck deck)
        {
            // Old tiles are removed before the null check, so rendering a null deck also empties
            // the card list besides hiding the panels.
            removeAllCardTiles();

            if(deck == null)
            {
                changeVisibilityDeckInfo(false);
                return;
            }
            changeVisibilityDeckInfo(true);
            renderHeroHelpersInfo(deck.hero, deck.helpers);
            renderCardTiles(deck.cards, deck.cardCountMapById);
        }

  
        void changeVisibilityDeckInfo(bool value)
        {
            if(cardsPanel != null)
            {
                cardsPanel.SetActive(value);
            }
            if(infoPanel != null)
            {
                infoPanel.SetActive(value);
            }
           
           
        }

        void renderHeroHelpersInfo(Deck_Hero hero, Dictionary<Guid, Deck_Helper> helpers)
        {
            
            // Avatars are loaded from a Resources folder by a path built from the name;
            // Resources.Load returns null for a missing asset, which leaves the Image without a
            // sprite.
            string avatarPath = "Images/CardAvatars/" + hero.getAvatar();
            avatarHero.GetComponent<Image>().sprite = Resources.Load<Sprite>(avatarPath);

            string characteristics = "Здоровье " + hero.getHealth() + " Мифрил " + hero.getSalary();
            characteristicsHero.GetComponent<Text>().text = characteristics;

            string description = hero.getDisplayName() + "\n" + hero.getDescription();
            descriptionHero.GetComponent<Text>().text = description;
            // Helpers are taken by position in the key list, so the deck must hold at least three
            // helpers or the indexing below throws; any helpers after the third are not shown.
            List<Guid> helperIds = helpers.Keys.ToList();
            string helperFirstPath = "Images/CardAvatars/" + helpers[helperIds[0]].getAvatar();
            helperFirst.GetComponent<Image>().sprite = Resources.Load<Sprite>(helperFirstPath);

            string helperSecondPath = "Images/CardAvatars/" + helpers[helperIds[1]].getAvatar();
            helperSecond.GetComponent<Image>().sprite = Resources.Load<Sprite>(helperSecondPath);

            string helperThirstPath = "Images/CardAvatars/" + helpers[helperIds[2]].getAvatar();
            helperThird.GetComponent<Image>().sprite = Resources.Load<Sprite>(helperThirstPath);
        }

        void renderCardTiles(Dictionary<Guid,Deck_Card> cards, Dictionary<Guid, int> cardCountMapById)
        {
            // A fresh list replaces the one just cleared by removeAllCardTiles.
            cardTiles = new List<GameObject>();
            foreach(Guid cardId in cards.Keys)
            {
                var card = cards[cardId];
                // A card that has no entry in the count map is shown with a quantity of 0 instead
                // of failing the lookup.
                var cardCount = cardCountMapById.ContainsKey(cardId) ? cardCountMapById[cardId] : 0;
    
                var cardTile = getFilledCardTemplate(card, cardCount);
                cardTile.gameObject.transform.SetParent(cardsContent.transform);
                cardTiles.Add(cardTile);
            }
        }

        void removeAllCardTiles()
        {
            if (cardTiles == null)
            {
                return;
            }

            foreach (var cardTile in cardTiles)
            {
                // Unity defers the actual destruction to the end of the frame, so the old tiles
                // still sit under the content object while the new ones are added.
                Object.Destroy(cardTile);
            }
            cardTiles.Clear();
        }


        GameObject getFilledCardTemplate(Deck_Card deckCard, int quantity)
        {
            var template = MonoBehaviour.Instantiate(cardTemplate);
            template.name = deckCard.getId().ToString();

            // Transform.Find with a plain name searches only direct children, so the template
            // needs children named Title and Quantity, each with a Text, plus an Image on its
            // root.
            var Title = template.transform.Find("Title");
            Title.gameObject.GetComponent<Text>().text = deckCard.getDisplayName();

            var Quantity = template.transform.Find("Quantity");
            Quantity.gameObject.GetComponent<Text>().text = quantity.ToString();

            string avatarPath = "Images/CardAvatars/" + deckCard.getAvatarName();
            template.GetComponent<Image>().sprite = Resources.Load<Sprite>(avatarPath);
          

            return template;
        }
    }
}
