/*
 * Draws the local player's hand face up under the myHand object, with cards keyed by deck card id.
 * rerender destroys every card and rebuilds the hand in the order of the new hand list. Each
 * card's card id comes from the new id map, and its substitute data comes from the given callback.
 * Each card is created with the CardsInHand_I_BEHAVIOR script. After each change, the cards are
 * laid out on an arc centered below the hand.
 */
using System;
using System.Collections.Generic;
using Assets.Scenes.Game.GameManager_.BEHAVIOR.canvas.CardsInHand;
using Kernel;
using UnityEngine;

namespace Assets.Scenes.Game.GameManager_.VIEW.canvas.CardsInHand
{
    class CardsInHand_I : MonoBehaviour
    {
        private GameObject hand;
        private CardFactory cardModel;
        /// <summary>
        /// Add throws if the same deck card id appears twice in the hand list.
        /// </summary>
        private Dictionary<Guid, GameObject> cards;  // <deckCardId, GameObject>


        public CardsInHand_I(Dictionary<string, GameObject> prefabs)
        {
            hand = prefabs.ContainsKey("myHand") ? prefabs["myHand"] : null;

            cardModel = new CardFactory(CardSide.face, 0.4f);
            cards = new Dictionary<Guid, GameObject>();
        }


        public void rerender(Guid deckId, FUNC__GENERIC1___GENERIC2<CardFactory_Substitute, Guid> getMoreCardInfo_Data, List<Guid> oldValue, List<Guid> newValue, Dictionary<Guid, Guid> oldList, Dictionary<Guid, Guid> newList)
        {
            removeAll();
            foreach (var deckCardId in newValue)
            {
                // This uses return, not continue, so the first deck card without a mapping ends
                // the rebuild and later cards are not drawn.
                if (
                    !newList.ContainsKey(deckCardId)
                    )
                    return;
                var cardId = newList[deckCardId];

                // The callback is called once for each card drawn.
                var substitute = getMoreCardInfo_Data(deckCardId);
                addMyCard(deckId, cardId, deckCardId, substitute);
            }
        }

        private bool addMyCard(Guid deckId, Guid cardId, Guid deckCardId, CardFactory_Substitute substitute)
        {
            var id = ID.getNewId("MyCard", deckCardId.ToString());
            var cardObj = cardModel.getCardByCardInfo<CardsInHand_I_BEHAVIOR>(deckId, cardId, id, substitute);
            cardObj.transform.parent = hand.transform;
            var locPos = cardObj.transform.localPosition;
            var cardheight = cardModel.getHeightFull();
            // The card is lowered by half of its full height, the opposite direction from the
            // enemy hand.
            cardObj.transform.localPosition = new Vector3(locPos.x, locPos.y - (cardheight / 2), locPos.z);

            cards.Add(deckCardId, cardObj);

            reviewPositionMyCards();

            // It always returns true.
            return true;
        }
        private void removeAll()
        {
            foreach (var obj in cards.Values)
            {
                UnityEngine.Object.Destroy(obj);
            }
            cards.Clear();
        }

        /// <summary>
        /// The key is a deck card id, because the cards map is keyed that way; a missing key throws
        /// KeyNotFoundException.
        /// </summary>
        public void removeMyCard(Guid cardId)
        {
            UnityEngine.Object.Destroy(cards[cardId]);
            cards.Remove(cardId);
            reviewPositionMyCards();
        }
        private void reviewPositionMyCards()
        {
            float R = 200;
            float shiftDegrees = 120;
            float deltaDegrees = shiftDegrees / (cards.Count + 1);
            float cardDegrees = shiftDegrees;

            var totalCenter = hand.transform.position;
            // The arc's center is 200 units below the hand, and y is mirrored below, so the cards
            // curve upward toward the hand.
            totalCenter.y -= R;
            bool isNeedInvert = true;

            foreach (GameObject card in cards.Values)
            {
                cardDegrees += deltaDegrees;
                if (cardDegrees >= 180)
                {
                    isNeedInvert = false;
                    // Angles of 180 or more wrap by -360, and the tilt sign flips for the rest.
                    // With 3 cards the angles are 150, -180 and -150. The tilts are 30 inverted to
                    // -30, then 0, then 30, so the z angles are -30, 0 and 30.
                    cardDegrees -= 360;
                }

                // расчет положения Назначаем позиции карте
                Vector3 coordinate;  // объявляю координаты
                coordinate.x = totalCenter.x + R * Mathf.Sin(cardDegrees * Mathf.Deg2Rad);
                coordinate.y = totalCenter.y - R * Mathf.Cos(cardDegrees * Mathf.Deg2Rad);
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
                var lyambda = Convert.ToSingle(90 - (Math.Asin(x_okr_ / r_okr)) * 180 / Math.PI);
                lyambda = isNeedInvert ? lyambda * -1 : lyambda;
                // выставление наклона
                Vector3 rotationVector;  // объявляю вектор поворота
                rotationVector.x = 0;
                rotationVector.y = 0;
                rotationVector.z = lyambda;
                card.transform.eulerAngles = rotationVector;  // Назначаю вектор поворота карте
            }
        }
    }
}
