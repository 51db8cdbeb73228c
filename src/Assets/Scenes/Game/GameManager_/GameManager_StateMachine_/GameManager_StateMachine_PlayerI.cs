/*
 * Holds the local player's latest data and redraws that player's minions, selected minion and
 * hand. rerender copies the previous values into locals, stores the new player, then passes
 * old/new pairs to the views. The hand view receives getMoreCardInfo_Data as a callback, and that
 * callback reads the newly stored player. Other methods look up card ids, in-game card data and
 * the first free slot in the first location.
 */
using System;
using System.Collections.Generic;
using Assets.Scenes.Game.GameManager_.VIEW;
using Kernel;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Entities_;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Players;

namespace Assets.Scenes.Game.GameManager_.GameManager_StateMachine_
{
    class GameManager_StateMachine_PlayerI
    {
        private ViewDistributor VIEW;

        public Guid deckId;
        public IGameToClient_PlayerI player;

        /// <summary>
        /// Filled once in the constructor from the selected deck's card count map.
        /// </summary>
        private Dictionary<Guid, int> cardsCountByCardId;  // это собирается при открытии сцены

        public GameManager_StateMachine_PlayerI(ViewDistributor VIEW, Guid deckId)
        {
            this.VIEW = VIEW;
            this.deckId = deckId;
            cardsCountByCardId = ClientMetadata.getDeckByDeckId(deckId).cardCountMapById;
        }


        public void rerender(IGameToClient_PlayerI newPlayer)
        {
            //***** selected minion
            var old = player == null ? new Dictionary<Guid, IGameToClient_Entity_Minion>() : player.minionsOnField;
            var selectedMinionId = player == null ? ID.dummyGuid : player.selectedMinionId;
            var oldValueHand = player == null ? new List<Guid>() : player.handCards;
            var oldValueCardIdByDeckCardId = player == null ? new Dictionary<Guid, Guid>() : player.cardIdByDeckCardId;
            // Stored before the view calls because the hand view calls getMoreCardInfo_Data, which
            // reads this.player. The old values were already copied into locals above.
            this.player = newPlayer;
            //***** minions
            var _new = newPlayer == null ? new Dictionary<Guid, IGameToClient_Entity_Minion>() : newPlayer.minionsOnField;
            VIEW.minionsOnField_I.rerender(deckId, old, _new);
            //***** selected minion
            var _selectedMinionId = newPlayer == null ? ID.dummyGuid : newPlayer.selectedMinionId;
            VIEW.minionsOnField_I.reviewSelectedMinion(selectedMinionId, _selectedMinionId);
            //***** cards in hand
            var newValueHand = newPlayer == null ? new List<Guid>() : newPlayer.handCards;
            var newValueCardIdByDeckCardId = newPlayer == null ? new Dictionary<Guid, Guid>() : newPlayer.cardIdByDeckCardId;
            // The method group becomes the delegate that the hand view calls once for each card it
            // builds.
            VIEW.cardsInHand_I.rerender(deckId, getMoreCardInfo_Data, oldValueHand, newValueHand, oldValueCardIdByDeckCardId, newValueCardIdByDeckCardId);
        }

        public Guid getCardIdByMinionId(Guid minionId)
        {
            var minion = player.minionsOnField[minionId];
            return minion.cardId;
        }
        public Guid getCardIdByEntityId(Guid entityId)
        {
            var cardIdByDeckCardId = player.cardIdByDeckCardId;
            if (!cardIdByDeckCardId.ContainsKey(entityId))
            {
                // A deck card id with no mapping gives the dummy id instead of an exception.
                return ID.dummyGuid;
            }
            return cardIdByDeckCardId[entityId];
        }

        public IGameToClient_Entity_Card getCardInGameInfoByDeckCardId(Guid deckCardId)
        {
            var cardStore = player.cardStore;
            if (!cardStore.ContainsKey(deckCardId))
            {
                // Returns null when the deck card is not in the card store.
                return null;
            }
            return cardStore[deckCardId];
        }
        public GameManager_MoreCardInfo_Data getMoreCardInfo_Data_Minion(Guid minionId)
        {
            var minion = player.minionsOnField[minionId];
            return new GameManager_MoreCardInfo_Data() {
                effectIdsWorkingForMe = minion.effectIdsWorkingForMe,
                damage = minion.damage.ToString(),
                health = minion.health.ToString(),
            };
        }

        public Guid getSelectedDeckId()
        {
            return player.selectedDeckId;
        }

        public GameManager_MoreCardInfo_Data getMoreCardInfo_Data(Guid deckCardId)  // for - cardInHand, cardInYu
        {
            // The deck card must be in the card store, because the result is dereferenced
            // directly.
            var card = getCardInGameInfoByDeckCardId(deckCardId);
            return new GameManager_MoreCardInfo_Data()
            {
                cost = card.cost.ToString(),
                damage = card.damage < 0 ? null : card.damage.ToString(),
                health = card.health < 0 ? null : card.health.ToString(),
                effectIdsWorkingForMe = card.effectIdsWorkingForMe,
            };
        }


        /// <summary>
        /// Returns the lowest index in the first location that no minion uses. For example, with
        /// indexes 0, 1 and 3 in use, the sorted scan matches 0 and 1, stops at 3 and returns 2.
        /// With no minions it returns 0.
        /// </summary>
        public int getFirstFreePositionInCamp()
        {
            var zanyatye = new List<int>();
            foreach (IGameToClient_Entity_Minion minion in (player == null ? new Dictionary<Guid, IGameToClient_Entity_Minion>() : player.minionsOnField).Values)
            {
                if (minion.location == Kernel.ENTITY_ON_FIELD_LOCATION_TYPE.first)
                {
                    zanyatye.Add(minion.locationIndex);
                }
            }

            // When the number of used indexes reaches locationIndexMax, it returns -1.
            if (zanyatye.Count == (Kernel.Constans.locationIndexMax))
            {
                return -1;
            }

            // Sorting is required because the scan stops at the first gap, which only works on
            // ascending indexes.
            zanyatye.Sort();
            var result = 0;
            foreach (int zanyatyePose in zanyatye)
            {
                if (zanyatyePose != result)
                {
                    break;
                }
                result += 1;
            }

            return result;
        }
    }
}
