/*
 * Entry script of the game scene. In Awake it resizes the two screen halves, the hands and the
 * hero blocks to the current screen, then groups the inspector-assigned objects into named
 * dictionaries. It passes those dictionaries to GameManager.createObj, which builds every view
 * from them. The group and inner keys must match the lookups in ViewDistributor and in each view.
 * rootField is shared by the field and both minion views, and figure serves as the template for
 * both sides' minions. On application quit it closes the WebSocket.
 */
using System.Collections.Generic;
using Assets.Scenes.Game.GameManager_;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scenes.Game
{
    // задача этого скрипта - создать и инициализировать префабы игры
    public class GameRoot : MonoBehaviour
    {
        /// <summary>
        /// Public fields are assigned in the inspector; any left empty reach the views as null
        /// entries.
        /// </summary>
        public GameObject myHalf;
        public GameObject myHand;
        public GameObject enemyHalf;
        public GameObject enemyHand;

        public GameObject figure;

        public GameObject rootField;
        public GameObject rootCanvas;

        public GameObject prefabTilesOfTheChoice;
        public GameObject portalArea;

        public GameObject phaseButton;

        public GameObject myHero;
        public GameObject myHeroAvatar;
        public GameObject myHealth;
        public GameObject myMithril;

        public GameObject enemyHero;
        public GameObject enemyHeroAvatar;
        public GameObject enemyHealth;
        public GameObject enemyMithril;

        public GameObject canvas;

        /// <summary>
        /// Private but serialized, so it is still set in the inspector and reaches the card detail
        /// view under "effectsCreatureTemplate".
        /// </summary>
        [SerializeField] private GameObject effectsCreatureTemplate;

        private void Awake()
        {
            // первым делом расчитываем масштаб, этот метод масштабирует сразу prefabs
            scaleCalculation();

            // The outer key picks the view group in ViewDistributor, and the inner keys are read
            // by that group's view.
            var prefabs = new Dictionary<string, Dictionary<string, GameObject>>
            {
                {
                    "fieldElements",
                    new Dictionary<string, GameObject>
                    {
                        { "root", rootField },
                        { "tilesOfTheChoice", prefabTilesOfTheChoice },
                        { "portalArea", portalArea },
                    }
                },
                {
                    "MinionsOnField_I",
                    new Dictionary<string, GameObject>
                    {
                        { "root", rootField },
                        { "figure", figure }
                    }
                },
                {
                    "MinionsOnField_Enemy",
                    new Dictionary<string, GameObject>
                    {
                        { "root", rootField },
                        { "figure", figure }
                    }
                },
                {
                    "canvasElements",
                    new Dictionary<string, GameObject>
                    {
                        { "myHealth", myHealth },
                        { "myMithril", myMithril },
                        { "myHeroAvatar", myHeroAvatar },

                        { "enemyHealth", enemyHealth },
                        { "enemyMithril", enemyMithril },
                        { "enemyHeroAvatar", enemyHeroAvatar },

                        { "canvas", canvas },
                    }
                },
                {
                    "PhaseButton_VIEW",
                    new Dictionary<string, GameObject> {
                        { "phaseButton", phaseButton },
                    }
                },
                {
                    "CardsInHand_I",
                    new Dictionary<string, GameObject> {
                        { "myHand", myHand },
                    }
                },
                {
                    "CardsInHand_Enemy",
                    new Dictionary<string, GameObject> {
                        { "enemyHand", enemyHand },
                    }
                },
                {
                    "moreInfoCard",
                    new Dictionary<string, GameObject>
                    {
                        { "root", rootCanvas},
                        { "effectsCreatureTemplate", effectsCreatureTemplate},
                    }
                },
            };

            // дальше эти префабы передаются на GameManager
            GameManager_.GameManager.createObj(prefabs);
        }

        /// <summary>
        /// Sizes depend on Screen at Awake time, so the layout is not recomputed if the window is
        /// resized later.
        /// </summary>
        private void scaleCalculation()
        {
            // рассчет ширины одной половины в пикселях и ее сразу применяем
            var widthHalf = Screen.height / 2;

            var myHalfRectTransform = myHalf.GetComponent<RectTransform>();

            // A sizeDelta x of 0 keeps the width equal to the anchor span, so only the height is
            // set.
            myHalfRectTransform.sizeDelta = new Vector2(0, widthHalf);

            // The hero blocks are moved by half of this fixed width, and the hands are placed
            // relative to it.
            var widthMyHeroAvatar = 250f;

            var hero = myHero.transform.localPosition;
            myHero.transform.localPosition = new Vector3(hero.x + widthMyHeroAvatar / 2f, hero.y + widthMyHeroAvatar / 2f, hero.z);

            // Example: width 1920 and marginRight 20 give 1920 - 250 - 20 - 20 = 1630.
            var widthCanvas = Screen.width - widthMyHeroAvatar - ClientMetadata.marginRight - ClientMetadata.marginRight;
            var heightMyHeroAvatar = 112f;

            var myHandRectTransform = myHand.GetComponent<RectTransform>();
            myHandRectTransform.sizeDelta = new Vector2(widthCanvas, heightMyHeroAvatar);

            var pos = myHand.transform.localPosition;
            // Shifts the hand left by half its width plus the margin; with 1630 and 20 that is 835
            // units.
            myHand.transform.localPosition = new Vector3(pos.x - widthCanvas / 2f - ClientMetadata.marginRight, pos.y + heightMyHeroAvatar / 2f, pos.z);

            var enemyHalfRectTransform = enemyHalf.GetComponent<RectTransform>();

            enemyHalfRectTransform.sizeDelta = new Vector2(0, widthHalf);
            // Unlike the other steps, this sets the world position, placing the enemy half
            // directly above the own half.
            enemyHalfRectTransform.position = new Vector3(0, widthHalf, 0);

            var enemyHero_localPosition = enemyHero.transform.localPosition;
            // Mirrors the own hero offset: the same x shift, with y moved down instead of up.
            enemyHero.transform.localPosition = new Vector3(enemyHero_localPosition.x + widthMyHeroAvatar / 2f, enemyHero_localPosition.y - widthMyHeroAvatar / 2f, enemyHero_localPosition.z);

            var enemyHandRectTransform = enemyHand.GetComponent<RectTransform>();
            enemyHandRectTransform.sizeDelta = new Vector2(widthCanvas, heightMyHeroAvatar);

            var enemyHand_localPosition = enemyHand.transform.localPosition;
            // Mirrors the own hand placement, shifting down by half the hand height instead of up.
            enemyHand.transform.localPosition = new Vector3(enemyHand_localPosition.x - widthCanvas / 2f - ClientMetadata.marginRight, enemyHand_localPosition.y - heightMyHeroAvatar / 2f, enemyHand_localPosition.z);
        }
    
        /// <summary>
        /// Only runs when the application quits; loading another scene does not close the socket
        /// here.
        /// </summary>
        private void OnApplicationQuit()
        {
            // если пользователь закрывает окошко, закрываем ws соединение (важно!!!)
            API.CloseWebSocket();
        }
    }
}
