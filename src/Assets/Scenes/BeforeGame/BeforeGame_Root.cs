/*
 * Scene entry point for the pre-game screen. On Awake the inspector-assigned UI objects are
 * grouped into a two-level dictionary keyed by view helper and object name. That dictionary is
 * handed to BeforeGame_Manager.createObj, which builds the views, draws the deck list and
 * registers socket callbacks. On application quit the socket is closed through the same manager.
 */
using Assets.Scenes.BeforeGame.BeforeGame_Manager_;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scenes.BeforeGame
{
    class BeforeGame_Root : MonoBehaviour
    {
        /// <summary>
        /// Each serialized field is set in the Unity inspector; an unassigned one reaches the view
        /// helpers as null.
        /// </summary>
        [SerializeField] private GameObject decksContent; //Region decks
        [SerializeField] private GameObject decksTemplate;
        [SerializeField] private GameObject numberDecks;


        [SerializeField] private GameObject infoPanel; //Region deckInfo
        [SerializeField] private GameObject avatarHero;
        [SerializeField] private GameObject characteristicsHero;
        [SerializeField] private GameObject descriptionHero;
        [SerializeField] private GameObject helperFirst;
        [SerializeField] private GameObject helperSecond;
        [SerializeField] private GameObject helperThird;
        [SerializeField] private GameObject cardsPanel;
        [SerializeField] private GameObject cardsContent;
        [SerializeField] private GameObject cardTemplate;

        [SerializeField] private GameObject largeCard;
        [SerializeField] private GameObject panelChoiceDeck;

        [SerializeField] private GameObject choiceOpponentButton;
        [SerializeField] private GameObject searchOpponent;
        /// <summary>
        /// Awake runs before any Start method in the scene, so the static manager is ready by then.
        /// </summary>
        void Awake()
        {
            Dictionary<string, Dictionary<string, GameObject>> objRepository = new Dictionary<string, Dictionary<string, GameObject>>();

            Dictionary<string, GameObject> decksWindow = new Dictionary<string, GameObject>();
            decksWindow.Add("decksContent", decksContent);
            // The key is decksDeckTemplate, which differs from the field name, so lookups must use
            // this key.
            decksWindow.Add("decksDeckTemplate", decksTemplate);
            decksWindow.Add("numberDecks", numberDecks);
            // Each group key must match what BeforeGame_ViewDistributor reads, or that helper gets
            // null.
            objRepository.Add("decks", decksWindow);

            Dictionary<string, GameObject> deckInfoWindow = new Dictionary<string, GameObject>();
            deckInfoWindow.Add("infoPanel", infoPanel); //Add panel info
            deckInfoWindow.Add("avatarHero", avatarHero);
            deckInfoWindow.Add("characteristicsHero", characteristicsHero);
            deckInfoWindow.Add("descriptionHero", descriptionHero);
            deckInfoWindow.Add("helperFirst", helperFirst);
            deckInfoWindow.Add("helperSecond", helperSecond);
            deckInfoWindow.Add("helperThird", helperThird);
            deckInfoWindow.Add("cardsPanel", cardsPanel); //Add panel cards

            deckInfoWindow.Add("cardsContent", cardsContent);
            deckInfoWindow.Add("cardTemplate", cardTemplate);
            objRepository.Add("deckInfo", deckInfoWindow);

            Dictionary<string, GameObject> largeCardWindow = new Dictionary<string, GameObject>();
            largeCardWindow.Add("largeCard", largeCard);
            // panelChoiceDeck goes into both this group and canvasElements, so two helpers share
            // the same object.
            largeCardWindow.Add("panelChoiceDeck", panelChoiceDeck);
            objRepository.Add("moreInfoCard", largeCardWindow);

            Dictionary<string, GameObject> canvasElements = new Dictionary<string, GameObject>();
            canvasElements.Add("searchOpponent", searchOpponent);
            canvasElements.Add("choiceOpponentButton", choiceOpponentButton);
            canvasElements.Add("panelChoiceDeck", panelChoiceDeck);
            objRepository.Add("canvasElements", canvasElements);



            // All groups must be filled before this call, since the distributor reads them once
            // while constructing the views.
            BeforeGame_Manager.createObj(objRepository);


        }

        /// <summary>
        /// Goes through BeforeGame_Manager, so createObj must already have run.
        /// </summary>
        private void OnApplicationQuit()
        {
            BeforeGame_Manager.closeWebSocket();
        }

    }
}
