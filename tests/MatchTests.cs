/*
 * Drives the game client through deck choice, matchmaking and play, using Host to click, hover,
 * type and run frames and Game to sign in, open scenes, read texts and poll with until. Most match
 * tests start with startMatch, which queues the client and then creates an Opponent with another
 * deck so the server pairs the two. From there a test acts for both sides, the client through UI
 * object paths and the Opponent through its messages, and waits for each side's state to change.
 * The other tests build game-state objects by hand and call GameManager, state-machine or
 * MoreInfoCard methods directly, with no match. Object names such as "MyCard~" carry an id after
 * the tilde, which ID.getIdInfo reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assets.common.API;
using Assets.Scenes.Game.GameManager_;
using Assets.Scenes.Game.GameManager_.GameManager_StateMachine_;
using Kernel;
using Kernel.Deck_.Card_;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_classes;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Effects_;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Entities_;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
    /// <summary>
    /// Deck id used only inside UI paths under "Decks/", to select that deck and to find its
    /// border.
    /// </summary>
    private static readonly string plants = "3c4ca930-0222-4344-91a8-4fe0d3e81c5b";

    /// <summary>
    /// Leaves the client signed in on the deck-choice scene with this deck selected; both
    /// startMatch and the deck-panel test begin here.
    /// </summary>
    private static void chooseDeck()
    {
        Game.signIn();
        Game.open("Canvas/StartGame", ClientMetadata.sceneName_BeforeGame);
        Host.click("Decks/" + plants);
    }

    // клиент ищет соперника первым и начинает в защите
    private static Opponent startMatch()
    {
        chooseDeck();
        Host.click("Canvas/ChoiceOpponent");
        // Frames run before the Opponent exists, so the client is in the queue before the second
        // player joins.
        Host.runFrames(5);
        var opponent = new Opponent(ClientMetadata.undeadGuid);
        // Waits for both sides: the client must reach the game scene and the Opponent must hold
        // its first state, which stays null until its receive loop stores a message.
        Game.until(() => Host.sceneName == ClientMetadata.sceneName_Game && opponent.state != null);
        Host.runFrames(2);
        return opponent;
    }

    /// <summary>
    /// Counts active transforms under Canvas whose names start with the prefix, since
    /// GetComponentsInChildren skips inactive ones by default; with four cards in hand,
    /// count("MyCard~") is 4.
    /// </summary>
    private static int count(string prefix) { return Host.find("Canvas").GetComponentsInChildren<Transform>().Count(t => t.name.StartsWith(prefix)); }

    [Fact]
    public void choosingADeckShowsItsHeroHelpersAndCards()
    {
        chooseDeck();
        Assert.Equal("Количество колод: 2", Game.text("NumberDecks"));
        Assert.NotNull(Host.find("Decks/" + plants + "/Border"));
        Assert.Equal("Здоровье 20 Мифрил 6", Game.text("InfoPanel/CharacteristicsHero"));
        Assert.Equal("Images/CardAvatars/a1000001_helper_3", Host.find("InfoPanel/HelperThird").GetComponent<Image>().sprite.name);
        Assert.Equal("4", Game.text("CardsPanel/Cards/a1000001-0000-4000-8000-000000000001/Quantity"));
        Assert.NotNull(Host.find("Canvas/ChoiceOpponent"));

        // Hovering a card builds its detail view under PanelChoiceDeck, and leaving it removes
        // that view, so the later find returns null.
        Host.enter("CardsPanel/Cards/a1000001-0000-4000-8000-000000000003");
        Assert.Equal("Дуб-страж", Game.text("PanelChoiceDeck/a1000001-0000-4000-8000-000000000003/name"));
        Host.exit("CardsPanel/Cards/a1000001-0000-4000-8000-000000000003");
        Assert.Null(Host.find("PanelChoiceDeck/a1000001-0000-4000-8000-000000000003"));
    }

    [Fact]
    public void searchShowsTheSpinnerAndCancelReturnsToTheMainMenuOutOfTheQueue()
    {
        chooseDeck();
        Host.click("Canvas/ChoiceOpponent");
        Host.runFrames(5);
        Assert.Null(Host.find("Canvas/PanelChoiceDeck"));
        // A z angle other than zero after five frames shows the spinner has turned.
        Assert.NotEqual(0, Host.find("SearchOpponent/Spinner").transform.eulerAngles.z);

        Host.click("SearchOpponent/Cancel");
        Game.until(() => Host.sceneName == ClientMetadata.sceneName_MainMenu);
        // Had the cancel left the client in the queue, this first opponent would be paired with it
        // and receive a message within the wait.
        using (var first = new Opponent(ClientMetadata.undeadGuid))
        {
            Host.wait(0.3);
            Assert.Equal(0, first.received);
            using (var second = new Opponent(ClientMetadata.plantsGuid))
            {
                // One message for each opponent shows that the two were paired with each other and
                // not with the client.
                Game.until(() => first.received == 1 && second.received == 1);
            }
        }
    }

    [Fact]
    public void webSocketAnswersALostAndAnUnreachableServerWithFalseAndASendStaysQuiet()
    {
        Game.signIn();
        string uri = "wss://" + Environment.GetEnvironmentVariable("GAME_SERVER") + "/game";
        var socket = new WebSocket();
        bool? connected = null;
        // Connent runs on a worker task; the test expects it to keep running while connected and
        // to end once the server is gone, which the Wait below checks.
        Task receiving = Task.Run(() => socket.Connent(uri, value => connected = value));
        Game.until(() => connected == true);
        Game.withoutServer(() =>
        {
            Assert.True(receiving.Wait(5000));
            Assert.False(connected);
            // Send on the lost socket must return without throwing, since an exception would come
            // out of Wait and fail the test.
            Task.Run(() => socket.Send("{}")).Wait();

            // Reset so the next assertion sees only the new socket's callback; otherwise the
            // earlier false would pass whatever the new socket does.
            connected = null;
            Task.Run(() => new WebSocket().Connent(uri, value => connected = value)).Wait();
            Assert.False(connected);
        });
    }

    [Fact]
    public void aMatchIsPlayedCardsMinionsTilesAndPhases()
    {
        using (Opponent opponent = startMatch())
        {
            // Both sides open with four cards in hand.
            Assert.Equal(4, count("MyCard~"));
            Assert.Equal(4, count("EnemyCard~"));
            Assert.Equal("20", Game.text("EnemyHero/Health"));
            Assert.Equal("Game_Image/Controls/PhaseButton/protectionButton", Host.find("Canvas/PhaseButton").GetComponent<Image>().sprite.name);

            // The first card in hand is played; the Guid in its name is also the Guid of the
            // minion it becomes, which gives the minion path.
            string card = Host.find("Canvas").GetComponentsInChildren<Transform>().First(t => t.name.StartsWith("MyCard~")).name;
            string minion = "Field/MyMinion~" + ID.getIdInfo(card)["Guid"];
            Host.enter(card);
            Assert.Equal("Росток", Game.text("MoreInfo/moreInfoCard/name"));
            Host.exit(card);
            Host.click(card);
            Game.until(() => Host.find(minion) != null);
            // Playing the card takes mithril from 6, the hero's starting value on the deck panel,
            // to 5, and the new minion shows a sleep marker.
            Assert.Equal("5", Game.text("MyHero/Mithril"));
            Assert.NotNull(Host.find(minion + "/sleep"));

            // The first click ends the client's protection, so the Opponent sees its enemy in
            // attack; the second ends the attack and hands protection to the Opponent.
            Host.click("Canvas/PhaseButton");
            Game.until(() => opponent.state.playerEnemy.phase == GAME_PHASE_TYPE.attack);
            Host.click("Canvas/PhaseButton");
            Game.until(() => opponent.state.playerI.phase == GAME_PHASE_TYPE.protection);
            // The Opponent plays the last card in its hand to its first line at index 0, then
            // changes phase twice so the turn returns to the client.
            Guid zombie = opponent.state.playerI.handCards.Last();
            opponent.playCard(zombie, ENTITY_ON_FIELD_LOCATION_TYPE.first, 0);
            opponent.changePhase();
            opponent.changePhase();
            // The turn is back once the phase button exists again and the client's minion has lost
            // its sleep marker.
            Game.until(() => Host.find("Canvas/PhaseButton") != null && Host.find(minion + "/sleep") == null);

            Host.enter("Field/EnemyMinion~" + zombie + "/picture");
            Assert.Equal("Зомби\n-1 Урон", Game.text("MoreInfo/moreInfoCard/effectsCreature/text"));
            Host.exit("Field/EnemyMinion~" + zombie + "/picture");

            // In protection, selecting the minion shows tile choices; clicking portal tile 0 moves
            // it, which the Opponent's state reports as the second line.
            Host.click(minion + "/picture");
            Game.until(() => Host.find("Field/camp~TilesOfTheChoice") != null && Host.find(minion + "/activeIndicator") != null);
            Host.click("portal~TilesOfTheChoice/tile~0");
            Game.until(() => opponent.state.playerEnemy.minionsOnField.Values.Single().location == ENTITY_ON_FIELD_LOCATION_TYPE.second);
            Assert.Equal(1.9f, Host.find(minion).transform.position.z);

            Host.click("Canvas/PhaseButton");
            Game.until(() => opponent.state.playerEnemy.phase == GAME_PHASE_TYPE.attack);
            // In attack, selecting the minion on the portal line offers only portal tiles; a
            // second click deselects it and the tiles disappear.
            Host.click(minion + "/picture");
            Game.until(() => Host.find("Field/portal~TilesOfTheChoice") != null && Host.find(minion + "/activeIndicator") != null);
            Assert.Null(Host.find("Field/camp~TilesOfTheChoice"));
            Host.click(minion + "/picture");
            Game.until(() => Host.find("Field/portal~TilesOfTheChoice") == null);

            // Ending the attack with that minion on the portal line takes the enemy hero from 20
            // to 19 health.
            Host.click("Canvas/PhaseButton");
            Game.until(() => Game.text("EnemyHero/Health") == "19");

            // Closing asks for confirmation in a modal window, and its first button leaves for the
            // main menu.
            Host.click("Canvas/CloseButton");
            Assert.Equal("Выйти из игры", Game.text("ModalWindow/Title"));
            Host.click("ModalWindow/Buttons/FirstButton");
            Game.until(() => Host.sceneName == ClientMetadata.sceneName_MainMenu);
        }
    }

    [Fact]
    public void theLoserSeesTheDefeatFormAndAClickReturnsToTheMainMenu()
    {
        using (Opponent opponent = startMatch())
        {
            // Up to ten turns: the client passes both phases without playing, while the Opponent
            // plays creatures to its portal line and passes.
            for (int turn = 0; turn < 10 && Host.sceneName == ClientMetadata.sceneName_Game; turn++)
            {
                Host.click("Canvas/PhaseButton");
                Host.runFrames(3);
                Host.click("Canvas/PhaseButton");
                Game.until(() => opponent.state.playerI.phase == GAME_PHASE_TYPE.protection);
                opponent.playTurn();
                // Stop waiting when the match has ended, or when the Opponent is waiting and the
                // client's state machine is back in protection for the next turn.
                Game.until(() => Host.sceneName == ClientMetadata.sceneName_EndMatch ||
                    opponent.state.playerI.phase == GAME_PHASE_TYPE.wait && GameManager.stateMachine.stepPhaseI == GAME_PHASE_TYPE.protection);
            }
            Assert.Equal(ClientMetadata.sceneName_EndMatch, Host.sceneName);
            // whoIsWin is read from the Opponent's last state, so isYou means the Opponent won and
            // the client lost.
            Assert.Equal(WHO_IS_TYPE.isYou, opponent.whoIsWin);
            Assert.NotNull(Host.find("Canvas/LoseForm"));
            Assert.Null(Host.find("Canvas/WinForm"));
            Host.click("Canvas/LoseForm");
            Game.until(() => Host.sceneName == ClientMetadata.sceneName_MainMenu);
        }
    }

    [Fact]
    public void aCardIsNotPlayedWithoutEnoughMithril()
    {
        using (Opponent opponent = startMatch())
        {
            // Money is zeroed on the client's own player state, so only the client's check can
            // stop the card.
            var state = (GameToClient_PlayerI)GameManager.stateMachine.I.player;
            state.money = 0;
            int received = opponent.received;
            Host.click(Host.find("Canvas").GetComponentsInChildren<Transform>().First(t => t.name.StartsWith("MyCard~")).name);
            Host.wait(0.3);
            // An unchanged count means the click sent nothing that made the server push a new
            // state to the Opponent.
            Assert.Equal(received, opponent.received);

            Host.click("Canvas/PhaseButton");
            Host.click("Canvas/PhaseButton");
            Game.until(() => opponent.state.playerI.phase == GAME_PHASE_TYPE.protection);
            received = opponent.received;
            // ToList takes a snapshot of the hand, because each play replaces the state and its
            // hand while the loop runs.
            foreach (Guid deckCardId in opponent.state.playerI.handCards.ToList()) { opponent.playCard(deckCardId, ENTITY_ON_FIELD_LOCATION_TYPE.first, 0); }
            opponent.playCard(opponent.state.playerI.handCards.Last(), ENTITY_ON_FIELD_LOCATION_TYPE.first, 1);
            // After four messages arrive, a further 0.3 seconds lets any extra message show up;
            // exactly four and one card left in hand mean some plays were turned down.
            Game.until(() => opponent.received >= received + 4);
            Host.wait(0.3);
            Assert.Equal(received + 4, opponent.received);
            Assert.Equal(1, opponent.state.playerI.handCards.Count);
        }
    }

    /// <summary>
    /// Builds an active minion with a fresh id at the given line and index.
    /// </summary>
    private static GameToClient_Entity_Minion minion(ENTITY_ON_FIELD_LOCATION_TYPE location, int index)
    {
        return new GameToClient_Entity_Minion { entityId = Guid.NewGuid(), location = location, locationIndex = index, isActive = true };
    }

    [Fact]
    public void firstFreeCampPlaceSkipsTakenPlacesAndAFullLineHasNone()
    {
        Game.signIn();
        // A state machine created without a server; each case swaps in a new player whose field
        // holds only the given minions.
        var I = new GameManager_StateMachine_PlayerI(null, ClientMetadata.plantsGuid);
        Func<List<GameToClient_Entity_Minion>, int> firstFree = minions =>
        {
            I.player = new GameToClient_PlayerI { minionsOnField = minions.ToDictionary(m => m.entityId, m => (IGameToClient_Entity_Minion)m) };
            return I.getFirstFreePositionInCamp();
        };
        // Examples: an empty camp gives 0; camp minions at 0, 1 and 3 give 2; a minion on the
        // second line takes no camp place, giving 0; camp places 0 through 6 all taken give -1.
        Assert.Equal(0, firstFree(new List<GameToClient_Entity_Minion>()));
        Assert.Equal(2, firstFree(new[] { 0, 1, 3 }.Select(i => minion(ENTITY_ON_FIELD_LOCATION_TYPE.first, i)).ToList()));
        Assert.Equal(0, firstFree(new List<GameToClient_Entity_Minion> { minion(ENTITY_ON_FIELD_LOCATION_TYPE.second, 0) }));
        Assert.Equal(-1, firstFree(Enumerable.Range(0, 7).Select(i => minion(ENTITY_ON_FIELD_LOCATION_TYPE.first, i)).ToList()));
    }

    [Fact]
    public void campMinionsCannotBeChosenInAttackAndSleepingOnesNever()
    {
        using (Opponent opponent = startMatch())
        {
            GameToClient_Entity_Minion camp = minion(ENTITY_ON_FIELD_LOCATION_TYPE.first, 0);
            GameToClient_Entity_Minion portal = minion(ENTITY_ON_FIELD_LOCATION_TYPE.second, 0);
            GameToClient_Entity_Minion asleep = minion(ENTITY_ON_FIELD_LOCATION_TYPE.second, 1);
            asleep.isActive = false;
            // Replaces the client's player with three minions: one in camp, one on the portal line
            // and one asleep on the portal line.
            GameManager.stateMachine.I.player = new GameToClient_PlayerI
            {
                minionsOnField = new[] { camp, portal, asleep }.ToDictionary(m => m.entityId, m => (IGameToClient_Entity_Minion)m)
            };

            // A camp minion is available in protection but not in attack, a portal minion is
            // available in attack, and an inactive minion is never active.
            GameManager.stateMachine.stepPhaseI = GAME_PHASE_TYPE.protection;
            Assert.True(GameManager.getIsAvailableMyMinion(camp.entityId));
            GameManager.stateMachine.stepPhaseI = GAME_PHASE_TYPE.attack;
            Assert.False(GameManager.getIsAvailableMyMinion(camp.entityId));
            Assert.True(GameManager.getIsAvailableMyMinion(portal.entityId));
            Assert.False(GameManager.getIsActiveMyMinionOnFieldByMinionId(asleep.entityId));
        }
    }

    [Fact]
    public void effectTextsShowPlusAndMinusShiftsAndAbilities()
    {
        Game.signIn();
        Guid entityId = Guid.NewGuid();
        Guid cardId = new Guid("a1000001-0000-4000-8000-000000000005");
        // Attack and health skills hold JSON with a sign and a shift; the ability skill holds a
        // bare name.
        var skills = new[]
        {
            new Deck_Card_Skill { name = Deck_Card_Skill_Name.attack, value = "{\"sign\":\"plus\",\"shift\":2}" },
            new Deck_Card_Skill { name = Deck_Card_Skill_Name.hp, value = "{\"sign\":\"minus\",\"shift\":1}" },
            new Deck_Card_Skill { name = Deck_Card_Skill_Name.ability, value = "flying" }
        };
        // Each effect gets a fresh key, belongs to the signed-in user and is attached to the same
        // entity.
        var effects = skills.ToDictionary(skill => Guid.NewGuid(), skill => (IGameToClient_Effect)new GameToClient_Effect { userId = ClientMetadata.userInfo.guid, parentEntityId = entityId, skill = skill });
        // The template has a Text child named "text", the path read back at the end.
        GameObject effectsTemplate = new GameObject("effects");
        new GameObject("text").AddComponent<Text>().transform.SetParent(effectsTemplate.transform);
        GameObject root = new GameObject("root");
        var moreInfoCard = new MoreInfoCard(new Dictionary<string, GameObject> { { "root", root }, { "effectsCreatureTemplate", effectsTemplate } });

        // Every effect is listed as working for the player, and the id lambdas all map to the same
        // card.
        moreInfoCard.createMoreInfoCard(ClientMetadata.plantsGuid, cardId, effects, new GameManager_MoreCardInfo_Data { effectIdsWorkingForMe = effects.Keys.ToList() },
            () => ClientMetadata.plantsGuid, () => ClientMetadata.undeadGuid, id => cardId, id => cardId);

        string text = root.transform.Find("moreInfoCard/effectsCreature/text").GetComponent<Text>().text;
        // Each effect shows as the card name over its line, such as "+2" or "-1" with a stat word
        // or an ability text, with dashed lines between effects.
        Assert.Equal("Мухоловка\n+2 Урон\n------------\nМухоловка\n-1 Здоровье\n------------\nМухоловка\nЛетающее существо", text);
    }
}
