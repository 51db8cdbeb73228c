/*
 * Collects the deck editor's scene objects, assigned in the Inspector, and hands them to the
 * manager when the scene loads. Awake groups them into a two-level dictionary: the outer key names
 * a view part and the inner key names an object within it. It then calls
 * DeckEditor_Manager.createObj, which builds the views and renders the deck list and the first
 * card page at once. The view constructors match both key levels as exact strings, so renaming a
 * key on either side leaves that view's field null.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scenes.DeckEditor.DeckEditor_Manager_;

namespace Assets.Scenes.DeckEditor
{
    public class DeckEditor_Root : MonoBehaviour
    {
        /// <summary>
        /// Container that receives the deck tiles, and the tile template cloned for each deck.
        /// </summary>
        [SerializeField] GameObject decksContent;
        [SerializeField] GameObject decksTemplate;

        /// <summary>
        /// Card browser container, plus the page label and the paging buttons.
        /// </summary>
        [SerializeField] GameObject cardsContent;
        [SerializeField] GameObject pageText;
        [SerializeField] GameObject leftPageButton;
        [SerializeField] GameObject rightPageButton;

        [SerializeField] GameObject popUpMoreInfoCard;
        [SerializeField] GameObject cardСontainer;
        [SerializeField] GameObject card;
        [SerializeField] GameObject selectCardPanel;

        [SerializeField] GameObject selectDeckPanel;
        [SerializeField] GameObject viewCardDeckPanel;

        /// <summary>
        /// Template and container for the list of the deck being built, and the label that shows
        /// the card total.
        /// </summary>
        [SerializeField] GameObject cardTemplate;
        [SerializeField] GameObject cardContentTile;
        [SerializeField] GameObject countCards;

        /// <summary>
        /// Bars for mana costs 1 to 7, in this order; the infographic view indexes them by
        /// position.
        /// </summary>
        [SerializeField] GameObject infographicFirst;
        [SerializeField] GameObject infographicSecond;
        [SerializeField] GameObject infographicThird;
        [SerializeField] GameObject infographicFourth;
        [SerializeField] GameObject infographicFifth;
        [SerializeField] GameObject infographicSixth;
        [SerializeField] GameObject infographicSeventh;

        void Awake()
        {
            Dictionary<string, Dictionary<string, GameObject>> prefabReporitory = new Dictionary<string, Dictionary<string, GameObject>>();
            prefabReporitory.Add("decks", new Dictionary<string, GameObject>() {
                { "decksParent", decksContent },
                { "decksDeckTemplate", decksTemplate }
            });
            prefabReporitory.Add("cards", new Dictionary<string, GameObject>() {
                { "cardsParent", cardsContent },
                { "pageText", pageText },
                { "leftPageButton", leftPageButton },
                { "rightPageButton", rightPageButton }
            });
            prefabReporitory.Add("moreInfoCard", new Dictionary<string, GameObject>() {
                { "popUpMoreInfoCard", popUpMoreInfoCard },
                { "cardСontainer", cardСontainer },
                { "card", card },
                { "selectCardPanel", selectCardPanel }
            });
            prefabReporitory.Add("canvasElements", new Dictionary<string, GameObject>() {
                { "selectDeckPanel", selectDeckPanel },
                { "viewCardDeckPanel", viewCardDeckPanel }
            });
            prefabReporitory.Add("deckCards", new Dictionary<string, GameObject>() {
                { "cardTemplate", cardTemplate },
                { "cardContentTile", cardContentTile },
                { "countCards", countCards }
            });
            prefabReporitory.Add("infographics", new Dictionary<string, GameObject>() {
                { "infographicFirst", infographicFirst },
                { "infographicSecond", infographicSecond },
                { "infographicThird", infographicThird },
                { "infographicFourth", infographicFourth },
                { "infographicFifth", infographicFifth },
                { "infographicSixth", infographicSixth },
                { "infographicSeventh", infographicSeventh }
            });

            // This call comes last, after every group is in place, because createObj renders
            // immediately.
            DeckEditor_Manager.createObj(prefabReporitory);
        }
    }
}
