/*
 * Draws the enemy's minions on the field. rerender destroys every figure and instantiates one per
 * minion in the new state, taking the avatar from the card data in ClientMetadata. Each figure is
 * filled by MinionOnField_MinionFactory with an id prefixed "EnemyMinion" and then placed by row
 * and index. The minions dictionary maps each entity id to its GameObject and is the only record
 * of what is shown. Layout mirrors MinionsOnField_I, with both rows on negative z.
 */
using System;
using System.Collections.Generic;
using Assets.Scenes.Game.GameManager_.VIEW.field;
using Kernel;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Entities_;
using UnityEngine;

namespace Assets.Scenes.Game.GameManager_.VIEW.field.MinionsOnField
{
    internal class MinionsOnField_Enemy : MonoBehaviour
    {
        private MinionOnField_MinionFactory minionFactory;

        private GameObject rootContainer;
        private GameObject figure;

        /// <summary>
        /// Keyed by entity id; Dictionary.Add throws if the same entity id appears twice in one
        /// rerender.
        /// </summary>
        private Dictionary<Guid, GameObject> minions = new Dictionary<Guid, GameObject>();

        /// <summary>
        /// A missing "root" or "figure" key leaves that field null, and addOne uses both.
        /// </summary>
        public MinionsOnField_Enemy(Dictionary<string, GameObject> prefabs)
        {
            this.minionFactory = new MinionOnField_MinionFactory();
            this.rootContainer = prefabs.ContainsKey("root") ? prefabs["root"] : null;
            this.figure = prefabs.ContainsKey("figure") ? prefabs["figure"] : null;
        }

        /// <summary>
        /// x decreases by 2.2 per index while y and z stay fixed per row. Example: first row, index
        /// 2 gives x = 6.65 - 4.4 = 2.25 and z = -4.7. Any other location goes to the origin.
        /// </summary>
        private Vector3 getNewPositionCoordinate(ENTITY_ON_FIELD_LOCATION_TYPE location, int locationIndex)
        {
            var firstLocationPosition = new Vector3(6.65f, 0.03f, -4.7f);
            var secondLocationPosition = new Vector3(6.65f, 0.03f, -1.9f);
            var step = 2.2f;
            var delta = locationIndex * step;

            switch (location)
            {
                case ENTITY_ON_FIELD_LOCATION_TYPE.first:
                    return new Vector3(firstLocationPosition.x - delta, firstLocationPosition.y, firstLocationPosition.z);
                case ENTITY_ON_FIELD_LOCATION_TYPE.second:
                    return new Vector3(secondLocationPosition.x - delta, secondLocationPosition.y, secondLocationPosition.z);
                default:
                    return new Vector3(0, 0, 0);
            }
        }

        public void addOne(Guid entityId, MinionOnFieldStruct minionOnFieldStruct)
        {
            // The figure is instantiated at the origin and only positioned once the factory has
            // filled it.
            var prefab = Instantiate(figure, new Vector3(0, 0, 0), Quaternion.identity);
            prefab.transform.SetParent(rootContainer.transform);

            // The "EnemyMinion" prefix is the type string GameManager.showMoreInfoAboutMinion
            // checks to pick the enemy side.
            var minionId = ID.getNewId("EnemyMinion", entityId.ToString());
            // создаем миньона
            minionFactory.fill(prefab, minionId, minionOnFieldStruct);

            // Sets the world position, so the result does not depend on rootContainer's own
            // transform.
            prefab.transform.position = getNewPositionCoordinate(minionOnFieldStruct.location, minionOnFieldStruct.locationIndex);

            minions.Add(entityId, prefab);
        }

        public void removeAll()
        {
            // Destroys each figure before clearing, so no GameObject stays in the scene without a
            // dictionary entry.
            foreach (var minion in minions.Values)
            {
                Destroy(minion);
            }

            minions.Clear();
        }

        /// <summary>
        /// Only newValue decides: each figure's "activeIndicator" child is shown exactly when its
        /// key equals newValue. A guid not on the field hides all of them.
        /// </summary>
        public void reviewSelectedMinion(Guid oldValue, Guid newValue)
        {
            foreach (var minionId in minions.Keys)
            {
                minions[minionId].transform.Find("activeIndicator").gameObject.SetActive(minionId == newValue);
            }
        }

        /// <summary>
        /// Rebuilds everything from newValue, so every update costs one destroy and one instantiate
        /// per minion. deckId must be the deck that the enemy's card ids belong to.
        /// </summary>
        public void rerender(Guid deckId, Dictionary<Guid, IGameToClient_Entity_Minion> oldValue, Dictionary<Guid, IGameToClient_Entity_Minion> newValue)
        {
            removeAll();

            foreach (var minion in newValue.Values)
            {
                var cardId = minion.cardId;
                var entityId = minion.entityId;
                // Looks up the card by deck and card id to get the avatar name for the figure.
                var _card = ClientMetadata.getCardByDeckIdCardId(deckId, cardId);

                var minionOnFieldStruct = new MinionOnFieldStruct()
                                          {
                                              avatarName = _card.getAvatarName(),
                                              locationIndex = minion.locationIndex,
                                              location = minion.location,

                                              isActive = minion.isActive,
                                              damage = minion.damage,
                                              health = minion.health,

                                              scriptBEHAVIOR =
                                                      typeof(Assets.Scenes.Game.GameManager_.BEHAVIOR.field.MinionOnField_BEHAVIOR),
                                          };

                addOne(entityId, minionOnFieldStruct);
            }
        }
    }
}
