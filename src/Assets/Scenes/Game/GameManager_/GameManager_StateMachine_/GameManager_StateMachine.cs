/*
 * Applies each full game state from the server to the scene and keeps the last one it applied. The
 * first state that has both players creates the enemy wrapper and draws both heroes. Every call
 * then does the same steps: each player object compares its new data with the previous data and
 * redraws, the number panel is refreshed, and the phase button and field change only when the
 * local player's phase differs from the last one handled. The enemy wrapper exists only after that
 * first state, so the first state passed to start must include both players.
 */
using System;
using System.Collections.Generic;
using Assets.Scenes.Game.GameManager_.VIEW;
using Kernel;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Effects_;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Players;
using UnityEngine;

namespace Assets.Scenes.Game.GameManager_.GameManager_StateMachine_
{
    class GameManager_StateMachine
    {
        /// <summary>
        /// Last applied state; it is null until the first start call finishes, which lets the
        /// one-time setup block detect the first call. getEffects reads it.
        /// </summary>
        private IGameToClient state;
        private ViewDistributor VIEW;
        public GameManager_StateMachine_PlayerI I;
        /// <summary>
        /// Local player's phase as last handled. It starts at the enum default, so a first state
        /// whose phase equals that default does not trigger the switch below.
        /// </summary>
        public GAME_PHASE_TYPE stepPhaseI;
        public GameManager_StateMachine_PlayerEnemy enemy;
        private GAME_PHASE_TYPE stepPhaseEnemy;

        public GameManager_StateMachine(ViewDistributor VIEW)
        {
            this.VIEW = VIEW;
            state = null;
            stepPhaseI = default(GAME_PHASE_TYPE);
            stepPhaseEnemy = default(GAME_PHASE_TYPE);

            // The deck chosen before the game, read from the shared ClientMetadata.
            var deckId = ClientMetadata.beforeGame_selectedDeckId;
            I = new GameManager_StateMachine_PlayerI(VIEW, deckId);
        }

        public void start(IGameToClient newState)
        {
            {
                // стреляет только первый раз
                if (state == null && newState.playerI != null && newState.playerEnemy != null)
                {
                    // The enemy wrapper starts with a null player, so its first rerender compares
                    // against an empty hand, an empty field and the dummy selected id.
                    var deckIdEnemy = newState.playerEnemy.selectedDeckId;
                    enemy = new GameManager_StateMachine_PlayerEnemy(VIEW, deckIdEnemy, null);
                    VIEW.canvas.renderHeroes(ClientMetadata.beforeGame_selectedDeckId, deckIdEnemy);
                }
            }

            {
                // Each player object compares the new data with its stored copy, updates the view,
                // then stores the new data.
                I.rerender(newState.playerI);
                enemy.rerender(newState.playerEnemy);
            }

            {
                // Closes any open card detail panel, since its numbers may no longer match the new
                // state.
                VIEW.moreInfoCard.destroyMoreInfoCard();

                // Reads I.player and enemy.player, so it must run after both rerender calls have
                // stored the new data.
                changeAllNumberOnField();
            }

            {
                //***** phase buttons
                var phaseI = newState.playerI.phase;
                var phaseEnemy = newState.playerEnemy.phase;

                if (stepPhaseI != phaseI)  // чтобы срабатывало это лишь один раз при смене фаз
                {
                    // The enemy phase is recorded only here, when the local phase changes.
                    stepPhaseI = phaseI;
                    stepPhaseEnemy = phaseEnemy;

                    switch (phaseI)
                    {
                        case GAME_PHASE_TYPE.wait:  // wait
                            VIEW.phaseButton_VIEW.showWaitPhase();
                            VIEW.field.hidingTiles();
                            break;
                        case GAME_PHASE_TYPE.protection:  // protection
                            VIEW.phaseButton_VIEW.showProtectionPhase();
                            VIEW.field.showPortalArea();
                            break;
                        case GAME_PHASE_TYPE.attack:  // attack
                            VIEW.phaseButton_VIEW.showAttackPhase();
                            VIEW.field.hidingPortalArea();
                            VIEW.field.hidingTiles();
                            break;
                        // Any other phase leaves the button and field as they are.
                        default:
                            break;
                    }
                }
            }

            // Stored last, so the first-run check above still sees null for the whole of the first
            // call.
            state = newState;
        }

        // invoke
        public void changeAllNumberOnField()
        {
            // Gathers both players' health and money into one canvas call. It needs enemy to
            // exist.
            var allyHealth = I.player.health;
            var allyMoney = I.player.money;
            var enemyHealth = enemy.player.health;
            var enemyMoney = enemy.player.money;
            VIEW.canvas.changeAllNumbers(allyHealth, allyMoney, enemyHealth, enemyMoney);
        }
        public Dictionary<Guid, IGameToClient_Effect> getEffects()
        {
            // Returns the effects map of the last applied state. state is null before the first
            // start call.
            return state.effects.value;
        }
    }
}
