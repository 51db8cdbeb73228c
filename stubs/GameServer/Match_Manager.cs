// A stand-in for the game's server: the WebSocket /game, its matchmaking queue and the rooms of two players,
// played by the rules that the client shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Kernel;
using Kernel.Deck_;
using Kernel.Deck_.Card_;
using Kernel.ServerCommunication.WebSocket_Messages.GAME;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_classes;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Entities_;
using Kernel.ServerCommunication.WebSocket_Messages.MATCHMAKING;

public static class Match_Manager
{
    private class Envelope
    {
        public WEB_SOCKET_WHEREFROM_TYPE wherefromType;
        public int operationType;
    }

    private class ChangeNumberValue
    {
        public string sign;
        public int shift;
    }

    private class Connection
    {
        public WebSocket socket;
        public SemaphoreSlim sending = new SemaphoreSlim(1);
    }

    private class Player
    {
        public Guid userId;
        public Connection connection;
        public Deck deck;
        public GameToClient_PlayerI state;
        public List<Guid> drawPile = new List<Guid>();
        public Room room;
    }

    private class Room
    {
        public Player[] players;
        public GameToClient_Effects effects = new GameToClient_Effects();
        public Player winner;

        public Player other(Player player) { return players[0] == player ? players[1] : players[0]; }
    }

    private static List<Player> queue = new List<Player>();
    private static Dictionary<Guid, Player> playersByUserId = new Dictionary<Guid, Player>();
    private static readonly object sync = new object();

    public static async Task serve(WebSocket socket)
    {
        var connection = new Connection { socket = socket };
        var buffer = new byte[8192];
        try
        {
            while (socket.State == WebSocketState.Open)
            {
                using (var message = new MemoryStream())
                {
                    WebSocketReceiveResult result;
                    do
                    {
                        result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                        message.Write(buffer, 0, result.Count);
                    }
                    while (!result.EndOfMessage);

                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                        break;
                    }
                    List<KeyValuePair<Connection, string>> replies;
                    lock (sync) { replies = handle(connection, Encoding.UTF8.GetString(message.ToArray())); }
                    foreach (KeyValuePair<Connection, string> reply in replies) { await send(reply.Key, reply.Value); }
                }
            }
        }
        catch (WebSocketException) { }
        finally
        {
            lock (sync) { queue.RemoveAll(player => player.connection == connection); }
        }
    }

    private static async Task send(Connection connection, string message)
    {
        await connection.sending.WaitAsync();
        try
        {
            if (connection.socket.State != WebSocketState.Open) { return; }
            await connection.socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(message)), WebSocketMessageType.Text, true, CancellationToken.None);
        }
        catch (WebSocketException) { }
        finally
        {
            connection.sending.Release();
        }
    }

    private static List<KeyValuePair<Connection, string>> handle(Connection connection, string text)
    {
        var replies = new List<KeyValuePair<Connection, string>>();
        Envelope envelope = JSON.deserialize<Envelope>(text);
        if (envelope.wherefromType == WEB_SOCKET_WHEREFROM_TYPE.SERVERROOM_TO_SOCKETSERVER)
        {
            matchmaking(connection, JSON.deserialize<MATCHMAKING>(text), replies);
            return replies;
        }

        Player player = null;
        bool accepted = false;
        switch ((GAME_OPERATION_TYPE)envelope.operationType)
        {
            case GAME_OPERATION_TYPE.changePhase:
                var changePhaseMessage = JSON.deserialize<GAME_changePhase>(text);
                player = playing(changePhaseMessage.userId);
                accepted = player != null && changePhase(player);
                break;
            case GAME_OPERATION_TYPE.playCard:
                var playCardMessage = JSON.deserialize<GAME_playCard>(text);
                player = playing(playCardMessage.userId);
                accepted = player != null && playCard(player, playCardMessage);
                break;
            case GAME_OPERATION_TYPE.selectMinion:
                var selectMinionMessage = JSON.deserialize<GAME_selectMinion>(text);
                player = playing(selectMinionMessage.userId);
                accepted = player != null && selectMinion(player, selectMinionMessage.minionId);
                break;
            case GAME_OPERATION_TYPE.moveMinion:
                var moveMinionMessage = JSON.deserialize<GAME_moveMinion>(text);
                player = playing(moveMinionMessage.userId);
                accepted = player != null && moveMinion(player, moveMinionMessage);
                break;
        }
        if (!accepted) { return replies; }
        foreach (Player each in player.room.players)
        {
            replies.Add(new KeyValuePair<Connection, string>(each.connection, JSON.serialize(stateFor(each))));
        }
        return replies;
    }

    // игрок комнаты, в которой ещё никто не победил
    private static Player playing(Guid userId)
    {
        if (!playersByUserId.ContainsKey(userId)) { return null; }
        Player player = playersByUserId[userId];
        return player.room.winner == null ? player : null;
    }

    /* - - - - - - - - - - - - - - подбор соперника - - - - - - - - - - - - - - */

    private static void matchmaking(Connection connection, MATCHMAKING message, List<KeyValuePair<Connection, string>> replies)
    {
        queue.RemoveAll(player => player.userId == message.userId);
        if (message.operationType != MATCHMAKING_OPERATION_TYPE.USER_ADD_TO_MATCHMAKING) { return; }
        if (!ServerData.data.decks.ContainsKey(message.deckId)) { return; }

        queue.Add(newPlayer(message.userId, ServerData.data.decks[message.deckId], connection));
        if (queue.Count < 2) { return; }

        var room = new Room { players = new Player[] { queue[0], queue[1] } };
        queue.RemoveRange(0, 2);
        room.players[0].state.phase = GAME_PHASE_TYPE.protection;
        foreach (Player player in room.players)
        {
            player.room = room;
            playersByUserId[player.userId] = player;
        }
        foreach (Player player in room.players)
        {
            var ready = new MATCHMAKING
            {
                userId = player.userId,
                wherefromType = WEB_SOCKET_WHEREFROM_TYPE.SERVERROOM_TO_SOCKETSERVER,
                operationType = MATCHMAKING_OPERATION_TYPE.GAMEROOM_IS_READY,
                deckId = player.state.selectedDeckId,
                enemyId = room.other(player).userId,
                firstGameToClient = stateFor(player)
            };
            replies.Add(new KeyValuePair<Connection, string>(player.connection, JSON.serialize(ready)));
        }
    }

    // колода раскладывается картами колоды, по id на копию; четыре из них в руке
    private static Player newPlayer(Guid userId, Deck deck, Connection connection)
    {
        var player = new Player { userId = userId, deck = deck, connection = connection };
        player.state = new GameToClient_PlayerI
        {
            phase = GAME_PHASE_TYPE.wait,
            health = deck.hero.getHealth(),
            money = deck.hero.getSalary(),
            selectedDeckId = deck.info.getDeckId()
        };
        foreach (KeyValuePair<Guid, int> cardCount in deck.cardCountMapById)
        {
            Deck_Card card = deck.cards[cardCount.Key];
            bool isSpell = card.getType() == "spell";
            for (int i = 0; i < cardCount.Value; i++)
            {
                Guid deckCardId = Guid.NewGuid();
                player.state.cardIdByDeckCardId[deckCardId] = card.getId();
                player.state.cardStore[deckCardId] = new GameToClient_Entity_Card
                {
                    cost = Convert.ToInt32(card.getPrices().Split(' ')[1]),
                    damage = isSpell ? -1 : Convert.ToInt32(card.getDamage()),
                    health = isSpell ? -1 : Convert.ToInt32(card.getHealth())
                };
                player.drawPile.Add(deckCardId);
            }
        }
        for (int i = 0; i < 4; i++) { drawCard(player); }
        return player;
    }

    private static void drawCard(Player player)
    {
        if (player.drawPile.Count == 0) { return; }
        player.state.handCards.Add(player.drawPile[0]);
        player.drawPile.RemoveAt(0);
    }

    private static GameToClient stateFor(Player player)
    {
        Room room = player.room;
        Player enemy = room == null ? null : room.other(player);
        var state = new GameToClient { playerI = player.state, effects = room == null ? new GameToClient_Effects() : room.effects };
        if (enemy != null)
        {
            state.playerEnemy = new GameToClient_PlayerEnemy
            {
                phase = enemy.state.phase,
                health = enemy.state.health,
                money = enemy.state.money,
                handCardsCount = enemy.state.handCards.Count,
                minionsOnField = enemy.state.minionsOnField,
                selectedMinionId = enemy.state.selectedMinionId,
                selectedDeckId = enemy.state.selectedDeckId
            };
        }
        state.whoIsWin = room == null || room.winner == null ? WHO_IS_TYPE.isNo : room.winner == player ? WHO_IS_TYPE.isYou : WHO_IS_TYPE.isEnemy;
        return state;
    }

    /* - - - - - - - - - - - - - - ходы - - - - - - - - - - - - - - */

    private static bool playCard(Player player, GAME_playCard message)
    {
        GameToClient_PlayerI state = player.state;
        if (state.phase == GAME_PHASE_TYPE.wait || !state.handCards.Contains(message.deckCardId)) { return false; }
        IGameToClient_Entity_Card card = state.cardStore[message.deckCardId];
        if (state.money < card.cost) { return false; }

        state.money -= card.cost;
        state.handCards.Remove(message.deckCardId);
        if (card.damage < 0) { return true; }

        Guid cardId = state.cardIdByDeckCardId[message.deckCardId];
        var minion = new GameToClient_Entity_Minion
        {
            entityId = message.deckCardId,
            cardId = cardId,
            location = message.field_location,
            locationIndex = message.field_locationIndex,
            isActive = false,
            damage = card.damage,
            health = card.health
        };
        List<Deck_Card_Skill> skills = ServerData.data.skills.ContainsKey(cardId) ? ServerData.data.skills[cardId] : new List<Deck_Card_Skill>();
        foreach (Deck_Card_Skill skill in skills)
        {
            Guid effectId = Guid.NewGuid();
            player.room.effects.value[effectId] = new GameToClient_Effect { userId = player.userId, parentEntityId = minion.entityId, skill = skill };
            minion.effectIdsWorkingForMe.Add(effectId);
            if (skill.getName() == Deck_Card_Skill_Name.ability) { continue; }

            ChangeNumberValue change = JSON.deserialize<ChangeNumberValue>(skill.getValue());
            int shift = change.sign == "minus" ? -change.shift : change.shift;
            if (skill.getName() == Deck_Card_Skill_Name.attack) { minion.damage += shift; } else { minion.health += shift; }
        }
        state.minionsOnField[minion.entityId] = minion;
        return true;
    }

    private static bool selectMinion(Player player, Guid minionId)
    {
        if (minionId != Guid.Empty && !player.state.minionsOnField.ContainsKey(minionId)) { return false; }
        player.state.selectedMinionId = minionId;
        return true;
    }

    private static bool moveMinion(Player player, GAME_moveMinion message)
    {
        GameToClient_PlayerI state = player.state;
        if (state.phase == GAME_PHASE_TYPE.wait || !state.minionsOnField.ContainsKey(message.minionId)) { return false; }
        var minion = (GameToClient_Entity_Minion)state.minionsOnField[message.minionId];
        minion.location = message.newLocation;
        minion.locationIndex = message.newLocationIndex;
        state.selectedMinionId = Guid.Empty;
        return true;
    }

    // защита -> атака; атака -> бодрые миньоны линии портала бьют героя соперника, ход переходит
    private static bool changePhase(Player player)
    {
        GameToClient_PlayerI state = player.state;
        if (state.phase == GAME_PHASE_TYPE.wait) { return false; }
        if (state.phase == GAME_PHASE_TYPE.protection)
        {
            state.phase = GAME_PHASE_TYPE.attack;
            return true;
        }

        Player enemy = player.room.other(player);
        foreach (IGameToClient_Entity_Minion minion in state.minionsOnField.Values)
        {
            if (minion.isActive && minion.location == ENTITY_ON_FIELD_LOCATION_TYPE.second) { enemy.state.health -= minion.damage; }
        }
        if (enemy.state.health <= 0) { player.room.winner = player; }

        state.phase = GAME_PHASE_TYPE.wait;
        state.selectedMinionId = Guid.Empty;
        enemy.state.phase = GAME_PHASE_TYPE.protection;
        enemy.state.money = enemy.deck.hero.getSalary();
        drawCard(enemy);
        foreach (IGameToClient_Entity_Minion minion in enemy.state.minionsOnField.Values) { ((GameToClient_Entity_Minion)minion).isActive = true; }
        return true;
    }
}
