/*
 * Holds the opponent's latest player data and redraws the opponent's hand size, minions and
 * selected minion. Each part of the view gets the old and new values, and only then is the new
 * data stored. The lookup methods read the stored data.
 */
using System;
using System.Collections.Generic;
using Assets.Scenes.Game.GameManager_.VIEW;
using Kernel;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Entities_;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Players;

namespace Assets.Scenes.Game.GameManager_.GameManager_StateMachine_
{
    class GameManager_StateMachine_PlayerEnemy
    {
        private ViewDistributor VIEW;

        public Guid deckId;
        /// <summary>
        /// Null until the first rerender with real data; the lookup methods index into it without a
        /// null check.
        /// </summary>
        public IGameToClient_PlayerEnemy player;


        public GameManager_StateMachine_PlayerEnemy(ViewDistributor VIEW, Guid deckId, IGameToClient_PlayerEnemy player)
        {
            this.VIEW = VIEW;
            this.deckId = deckId;
            this.player = player;
        }


        /// <summary>
        /// A null player on either side counts as empty: zero cards, no minions and the dummy id
        /// for the selection.
        /// </summary>
        public void rerender(IGameToClient_PlayerEnemy newPlayer)
        {
            //***** cards in hand
            var oldValue_handCardsCount = player == null ? 0 : player.handCardsCount;
            var newValue_handCardsCount = newPlayer == null ? 0 : newPlayer.handCardsCount;
            // Only the number of cards is passed for the enemy hand, not the card identities.
            VIEW.cardsInHand_Enemy.rerender(oldValue_handCardsCount, newValue_handCardsCount);

            //***** minions
            var oldValue = player == null ? new Dictionary<Guid, IGameToClient_Entity_Minion>() : player.minionsOnField;
            var newValue = newPlayer == null ? new Dictionary<Guid, IGameToClient_Entity_Minion>() : newPlayer.minionsOnField;
            VIEW.minionsOnField_Enemy.rerender(deckId, oldValue, newValue);

            //***** selected minion
            var old = player == null ? ID.dummyGuid : player.selectedMinionId;
            var _new = newPlayer == null ? ID.dummyGuid : newPlayer.selectedMinionId;
            // The view receives both the previous and the current selected id so it can compare
            // them.
            VIEW.minionsOnField_Enemy.reviewSelectedMinion(old, _new);

            // The data is replaced only after all three comparisons have used the old copy.
            this.player = newPlayer;
        }

        public Guid getCardIdByMinionId(Guid minionId)
        {
            // The Dictionary indexer throws KeyNotFoundException if the id is not on the enemy's
            // field.
            var minion = player.minionsOnField[minionId];
            return minion.cardId;
        }
        public GameManager_MoreCardInfo_Data getMoreCardInfo_Data_Minion(Guid minionId)
        {
            var minion = player.minionsOnField[minionId];
            // The minion's damage and health are passed as text.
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
    }
}
