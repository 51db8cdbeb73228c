/*
 * Draws the opponent's hand as back-side cards placed under the enemyHand object. rerender
 * destroys every card and builds the given number of new ones. After each card is added, all cards
 * are laid out again on an arc above the hand. Each card is tilted according to its place on the
 * arc.
 */
using System;
using System.Collections.Generic;
using Kernel;
using UnityEngine;

namespace Assets.Scenes.Game.GameManager_.VIEW.canvas.CardsInHand
{
    class CardsInHand_Enemy : MonoBehaviour
    {
        private GameObject hand;
        private CardFactory cardModel;
        private List<GameObject> cards;  // [a, b, c, ... ]


        public CardsInHand_Enemy(Dictionary<string, GameObject> prefabs)
        {
            // This is null if the prefab is missing; addOne and the layout then use hand.transform
            // directly.
            hand = prefabs.ContainsKey("enemyHand") ? prefabs["enemyHand"] : null;

            cardModel = new CardFactory(CardSide.shirt, 0.4f);
            cards = new List<GameObject>();
        }


        public void rerender(int oldValue, int newValue)
        {
            // The hand is rebuilt from scratch; only the new count decides how many cards appear.
            removeAll();
            for (int i = 0; i < newValue; i++)
            {
                // The loop index, as text, serves as the card's id for naming the object.
                addOne(Convert.ToString(i));
            }
        }


        private void addOne(string deckCardId)
        {
            var cardObj = cardModel.getCardByCardInfo(ID.dummyGuid, ID.dummyGuid, "", null);
            var id = ID.getNewId("EnemyCard", deckCardId);
            cardObj.name = id;
            cardObj.transform.parent = hand.transform;
            var locPos = cardObj.transform.localPosition;
            // The card is raised by half its height, relative to the hand.
            cardObj.transform.localPosition = new Vector3(locPos.x, locPos.y + (cardModel.getHeight() / 2), locPos.z);   // есть transform.parent = hand.transform, поэтому меняем localPosition

            cardObj.transform.localRotation = new Quaternion(0f, 0f, 180f, 0f);   // вот прикол, если сделать ротейт на 180 для cardObj, то спрайт всеравно будет копией переда карты, но перевернутой и всеравно будет смотреть на игрока

            cards.Add(cardObj);
            // The layout runs after every add, so the final positions come from the run after the
            // last card.
            reviewPositionEnemyCards();
        }
        private void removeAll()
        {
            foreach (var item in cards)
            {
                UnityEngine.Object.Destroy(item);
            }
            cards.Clear();
        }


        private void reviewPositionEnemyCards()
        {
            float R = 200;
            float shiftDegrees = 120;
            // Cards are spread evenly over the angles after 120 degrees. With 3 cards, delta is
            // 120/4 = 30, so the angles are 150, 180 and 210.
            float deltaDegrees = shiftDegrees / (cards.Count + 1);
            float cardDegrees = shiftDegrees;

            var totalCenter = hand.transform.position;
            // The arc's center is 200 units above the hand, so a card at 180 degrees sits exactly
            // at the hand's height.
            totalCenter.y += R;
            bool isNeedInvert = false;

            foreach (GameObject card in cards)
            {
                cardDegrees += deltaDegrees;
                if (cardDegrees >= 180)
                {
                    // The flag is never reset, so every card from the one at 180 degrees onward is
                    // tilted the other way.
                    isNeedInvert = true;
                }
                
                // расчет положения Назначаем позиции карте
                Vector3 coordinate;  // объявляю координаты
                coordinate.x = totalCenter.x + R * Mathf.Sin(cardDegrees * Mathf.Deg2Rad);
                coordinate.y = totalCenter.y + R * Mathf.Cos(cardDegrees * Mathf.Deg2Rad);
                coordinate.z = totalCenter.z;
                card.transform.position = coordinate;  // Назначаю позицию карте

                // расчет наклона
                var r_okr = Math.Sqrt(
                        Math.Pow(totalCenter.x - coordinate.x, 2) +
                        Math.Pow(totalCenter.y - coordinate.y, 2)
                    );
                var x_okr_ = Math.Sqrt(
                        Math.Pow(totalCenter.y - coordinate.y, 2)
                    );
                // The tilt is 90 minus the arc sine of vertical offset over radius, in degrees. At
                // 150 degrees the vertical offset is about 173.2 of 200, asin gives 60, and the
                // tilt is 30. At 180 degrees the tilt is 0, and at 210 degrees it is 30, which
                // becomes -30 after inversion.
                var lyambda = Convert.ToSingle(90 - (Math.Asin(x_okr_ / r_okr)) * 180 / Math.PI);
                lyambda = isNeedInvert ? lyambda * -1 : lyambda;
                // выставление наклона
                Vector3 rotationVector;  // объявляю вектор поворота
                rotationVector.x = 0;
                rotationVector.y = 0;
                // The tilt is added to a half turn, which gives z angles of 210, 180 and 150 for
                // the 3-card example.
                rotationVector.z = 180 + lyambda;
                card.transform.eulerAngles = rotationVector;  // Назначаю вектор поворота карте
            }
        }
    }
}
