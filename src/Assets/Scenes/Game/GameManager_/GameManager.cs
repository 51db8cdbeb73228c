/*
 * Runs the match screen as one static hub. createObj registers the WebSocket handlers, builds the
 * view groups and the state machine, creates the outgoing message senders, and replays a stored
 * first server update. Each incoming string is deserialized into a GameToClient. A declared winner
 * switches to the end-match scene; any other update goes to the state machine, which drives the
 * views. The UI and input handlers read the players' state through stateMachine.I and
 * stateMachine.enemy, check it locally, and then send a request to the server or change the view.
 * All state is static, and the public methods read fields that createObj sets, so createObj has to
 * run first.
 */
using System;
using System.Collections.Generic;
using Assets.Scenes.Game.GameManager_.GameManager_StateMachine_;
using Assets.Scenes.Game.GameManager_.GameManager_messages_;
using Assets.Scenes.Game.GameManager_.VIEW;
using Kernel;
using Kernel.ServerCommunication.WebSocket_Messages;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_classes;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Entities_;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scenes.Game.GameManager_
{
    // задачи: 
    // 1) обрабатываем сообщения от сервера
    // 2) обрабатывам запросы UI 
    // 3) обрабатыем user inputs
    internal static class GameManager
    {
        /// <summary>
        /// Every view group, built once in createObj; the same instance is handed to the state
        /// machine, so both sides drive the same views.
        /// </summary>
        private static ViewDistributor VIEW;
        public static GameManager_StateMachine stateMachine;

        /// <summary>
        /// The senders are created once in createObj and reused for every request of their kind.
        /// </summary>
        private static GameManager_message_changePhase gameManager_message_changePhase;
        private static GameManager_message_playCard gameManager_Message_playCard;
        private static GameManager_message_selectMinion gameManager_message_selectMinion;
        private static GameManager_message_moveMinion gameManager_message_moveMinion;

        private static void SetCallBack()
        {
            // Wraps the two static handlers in the delegate types the API expects; after
            // registration every server message arrives in onReceivedCallback.
            var callback = new WebSocketCallBacks()
            {
                onReceivedCallback = new FUNC_VOID_STRING(onReceivedCallback),
                onCloseCallback = new FUNC_VOID_BOOLEAN(onCloseCallback)
            };

            API.SetWebSocketCallBack(callback);
        }

        private static void onReceivedCallback(string value)
        {
            // из стринги json формата нужно десериализовать GameToClient
            var gameToClient = JSON.deserialize<GameToClient>(value);

            // A winner value other than isNo takes priority, and such an update is never passed to
            // the state machine.
            var whoIsWin = gameToClient.whoIsWin;

            if (whoIsWin != WHO_IS_TYPE.isNo)
            {
                // отображаем сцену
                openEndMatchScene(whoIsWin);
            }
            else
            {
                // A normal update goes to the state machine as a whole, and it refreshes state and
                // views from it.
                stateMachine.start(gameToClient);
            }
        }

        private static void openEndMatchScene(WHO_IS_TYPE whoIsWin)
        {
            // Only isYou and isEnemy set matchEndWindow; any other non-isNo value leaves the
            // previous setting in ClientMetadata and the scene still loads.
            switch (whoIsWin)
            {
                case WHO_IS_TYPE.isYou:
                    ClientMetadata.matchEndWindow = MatchEndType.victory;
                    break;
                case WHO_IS_TYPE.isEnemy:
                    ClientMetadata.matchEndWindow = MatchEndType.defeat;
                    break;
            }

            // Unity loads scenes by path only when they are in the build settings, so this path
            // must match that entry.
            SceneManager.LoadScene("Scenes/EndMatch/EndMatch");
        }
        
        private static void onCloseCallback(bool value)
        {
        }

        /// <summary>
        /// Order matters here: VIEW has to exist before the state machine receives it, and the
        /// senders must exist before any handler sends. An update already stored in
        /// ClientMetadata.firstGameToClient is replayed, so the board renders without waiting for
        /// the next socket message. When none is stored, rendering starts with the first received
        /// update.
        /// </summary>
        public static void createObj(Dictionary<string, Dictionary<string, GameObject>> prefabs)
        {
            // инит WS 
            SetCallBack();

            // инит VIEW
            VIEW = new ViewDistributor(prefabs);

            // инит State Machine
            stateMachine = new GameManager_StateMachine(VIEW);

            // инит messages для отправки
            gameManager_message_changePhase = new GameManager_message_changePhase();
            gameManager_Message_playCard = new GameManager_message_playCard();
            gameManager_message_selectMinion = new GameManager_message_selectMinion();
            gameManager_message_moveMinion = new GameManager_message_moveMinion();

            var value = ClientMetadata.firstGameToClient;

            if (value == null) return;

            stateMachine.start(value);
        }

        public static void changePhase()
        {
            // The phase is sent exactly as the state machine holds it, and nothing is computed
            // here, so the server's reply decides what the new phase is.
            var nextStepPhaseI = stateMachine.stepPhaseI;

            // отправляем серверу сообщение, что нужно сменить фазу игры
            gameManager_message_changePhase.send(nextStepPhaseI);
        }

        /// <summary>
        /// Three checks come before anything is sent: a free slot in the camp, a known card for
        /// this deck card id, and enough money. Any failed check returns silently. For example,
        /// with money 3 and cost 4 no message goes out.
        /// </summary>
        public static void playCard(string deckCardId)
        {
            var freeLocationIndex = stateMachine.I.getFirstFreePositionInCamp();

            // A negative index is treated as no free slot.
            if (freeLocationIndex < 0) return;

            // new Guid throws FormatException on a malformed string, so the caller must pass a
            // valid id.
            var _deckCardId = new Guid(deckCardId);
            var cardInGameInfo = stateMachine.I.getCardInGameInfoByDeckCardId(_deckCardId);

            if (cardInGameInfo == null) return;

            // если у меня не хватает денег, ничего не делаем
            if (stateMachine.I.player.money < cardInGameInfo.cost) return;

            // отправляем серверу сообщение, что нужно послать карту
            GameManager_message_playCard_struct message = new GameManager_message_playCard_struct()
                                                          { deckCardId = _deckCardId, location = ENTITY_ON_FIELD_LOCATION_TYPE.first, locationIndex = freeLocationIndex };
            // The card is always requested for the first location at the first free index; nothing
            // is changed locally before the request.
            gameManager_Message_playCard.send(message);
        }

        public static void destroyMoreInfo()
        {
            // Removes the card detail view opened by either of the two show methods below.
            VIEW.moreInfoCard.destroyMoreInfoCard();
        }

        public static void showMoreInfoAboutMyCard(string deckCardId)
        {
            // Deck card ids come in as strings from the UI and are converted before every lookup
            // on the player.
            var _deckCardId = new Guid(deckCardId);
            
            var cardId = stateMachine.I.getCardIdByEntityId(_deckCardId);
            
            // собираем из IGameToClient_Player карты и игроков необходимые данные
            var moreCardInfo_data = stateMachine.I.getMoreCardInfo_Data(_deckCardId);

            // effects
            var effects = stateMachine.getEffects();

            // The deck comes from the pre-game selection in ClientMetadata, not from the state
            // machine. The lookup functions are passed as delegates so the view can resolve
            // further ids itself, and the enemy minion resolver is left null for cards of this
            // kind.
            VIEW.moreInfoCard.createMoreInfoCard(ClientMetadata.beforeGame_selectedDeckId, cardId, effects, moreCardInfo_data, stateMachine.I.getSelectedDeckId,
                                                 stateMachine.enemy.getSelectedDeckId, stateMachine.I.getCardIdByEntityId, null);
        }

        public static void showMoreInfoAboutMinion(string type, string minionId)
        {
            // The type string picks the side: "MyMinion" or "EnemyMinion", the same prefixes the
            // minion views give their figure ids. Any other string yields dummyGuid.
            var _minionId = new Guid(minionId);

            // мой или враг
            var cardId = type == "MyMinion" ? stateMachine.I.getCardIdByMinionId(_minionId)
                       : type == "EnemyMinion" ? stateMachine.enemy.getCardIdByMinionId(_minionId)
                       : ID.dummyGuid;
            var deckId = type == "MyMinion" ? stateMachine.I.deckId
                       : type == "EnemyMinion" ? stateMachine.enemy.deckId
                       : ID.dummyGuid;

            // An unknown side type, or a lookup that returns dummyGuid, ends the call before any
            // view is created.
            if (cardId == ID.dummyGuid || deckId == ID.dummyGuid) return;

            var moreCardInfoData = type == "MyMinion" ? stateMachine.I.getMoreCardInfo_Data_Minion(_minionId)
                                 : type == "EnemyMinion" ? stateMachine.enemy.getMoreCardInfo_Data_Minion(_minionId)
                                 : null;

            // effects
            var effects = stateMachine.getEffects();

            // Unlike the card case, the deck comes from the owning player in the state machine,
            // and both minion resolvers are passed.
            VIEW.moreInfoCard.createMoreInfoCard(deckId, cardId, effects, moreCardInfoData, stateMachine.I.getSelectedDeckId,
                                                 stateMachine.enemy.getSelectedDeckId,
                                                 stateMachine.I.getCardIdByMinionId,
                                                 stateMachine.enemy.getCardIdByMinionId);
        }

        public static bool getIsActiveMyMinionOnFieldByMinionId(Guid minionGuid)
        {
            var minionsOnField = stateMachine.I.player.minionsOnField;

            // An id that is not among the own minions reads as inactive instead of throwing.
            if (!minionsOnField.ContainsKey(minionGuid)) return false;

            return minionsOnField[minionGuid].isActive;
        }

        public static bool getIsAvailableMyMinion(Guid minionGuid)
        {
            var minionsOnField = stateMachine.I.player.minionsOnField;
            // Unknown ids get location NONE, so they always count as available.
            var mLocation = minionsOnField.ContainsKey(minionGuid) ? minionsOnField[minionGuid].location : ENTITY_ON_FIELD_LOCATION_TYPE.NONE;

            // Only one case is blocked: a minion in the first location during the attack phase.
            // Example: attack with first gives false, and protection with first gives true.
            if (stateMachine.stepPhaseI == GAME_PHASE_TYPE.attack && mLocation == ENTITY_ON_FIELD_LOCATION_TYPE.first)
            {
                return false;
            }

            return true;
        }

        public static void selectMinion(Guid minionGuid)
        {
            // The selection is only read here; the new one is sent to the server and never written
            // locally.
            var lastSelectMinionGuid = stateMachine.I.player.selectedMinionId;

            // если второй раз кликнули на того же миньон - выделение отменяем, убираем tiles во views, высылаем null
            if (!string.IsNullOrEmpty(lastSelectMinionGuid.ToString()) && lastSelectMinionGuid == minionGuid &&
                stateMachine.I.player.minionsOnField.ContainsKey(minionGuid))
            {
                // отправляем серверу сообщение, что нужно снять выделение
                gameManager_message_selectMinion.send(ID.dummyGuid);

                // Clicking the selected minion again, while it is still on the field, deselects
                // it: dummyGuid is sent and the tiles are hidden.
                VIEW.field.hidingTiles();

                return;
            }

            // Protection shows tiles with true and attack with false; other phases show no tiles,
            // but the selection is still sent.
            switch (stateMachine.stepPhaseI)
            {
                case GAME_PHASE_TYPE.protection:
                    VIEW.field.showTiles(true);
                    break;
                case GAME_PHASE_TYPE.attack:
                    VIEW.field.showTiles(false);
                    break;
            }

            // возвращаем миньон, чтобы показать views
            gameManager_message_selectMinion.send(minionGuid);
        }

        public static void moveMinion(ENTITY_ON_FIELD_LOCATION_TYPE whereTiles, int newPosition)
        {
            // выбранный миньон
            var selectedMinionId = stateMachine.I.player.selectedMinionId;

            // If the selected id is not among the own minions, nothing is moved and nothing is
            // sent.
            if (!stateMachine.I.player.minionsOnField.ContainsKey(selectedMinionId)) return;

            // The figure moves and the tiles hide at once, before the request goes out; a later
            // rerender rebuilds the field from server state.
            VIEW.minionsOnField_I.moveMinion(selectedMinionId, whereTiles, newPosition);
            VIEW.field.hidingTiles();

            // отправляем серверу сообщение, что нужно переместить миньона
            GameManager_message_moveMinion_struct message = new GameManager_message_moveMinion_struct()
                                                            {
                                                                minionId = selectedMinionId,
                                                                newLocation = whereTiles,
                                                                newLocationIndex = newPosition,
                                                            };
            gameManager_message_moveMinion.send(message);
        }

        public static void renderModalWindow()
        {
            // add modal window
            ModalFactory_Data modalFactory_Data = new ModalFactory_Data()
                                                  {
                                                      type = ModalWindowType.confirmation,
                                                      titleText = "Выйти из игры",
                                                      textWindow = "Вы уверены что хотите выйти из игры?",
                                                      firstAction = quitGame,
                                                  };

            // firstAction holds quitGame, so the modal can run it as its confirm action.
            VIEW.canvas.renderModalWindow(modalFactory_Data);
        }

        // событие из модалки
        private static void quitGame()
        {
            // Leaves the match by loading the main menu; the static fields above keep their values
            // until the next createObj.
            SceneManager.LoadScene("Scenes/MainMenu/MainMenu");
        }
    }
}
