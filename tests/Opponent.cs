/*
 * Plays the second side of a match over its own ClientWebSocket: the constructor connects to the
 * GAME_SERVER address, starts a background receive loop, and queues a fresh user id with the given
 * deck. The loop decodes each message and, under a lock, stores it as the latest state and raises
 * received. Tests read state, whoIsWin and received, and act through changePhase, playCard and
 * playTurn; playTurn reads state, so it needs a first message. Dispose disposes the socket.
 */
using System;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Kernel;
using Kernel.ServerCommunication.WebSocket_Messages.GAME;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_classes;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces;
using Kernel.ServerCommunication.WebSocket_Messages.MATCHMAKING;

// the second player of a match, played through Kernel's messages on its own WebSocket to the server stand-in
public class Opponent : IDisposable
{
    private readonly ClientWebSocket socket = new ClientWebSocket();
    private readonly object sync = new object();
    /// <summary>
    /// Written by the receive loop on a worker thread; the state property reads it under the same
    /// lock.
    /// </summary>
    private IGameToClient latest;
    public readonly Guid userId = Guid.NewGuid();
    /// <summary>
    /// Number of messages decoded so far; tests compare it before and after an action.
    /// </summary>
    public int received;

    public Opponent(Guid deckId)
    {
        // Blocks until the socket is connected; a failed connect comes out of Wait as an
        // exception.
        Task.Run(() => socket.ConnectAsync(new Uri("wss://" + Environment.GetEnvironmentVariable("GAME_SERVER") + "/game"), CancellationToken.None)).Wait();
        // The receive loop runs on the thread pool and is not awaited.
        Task.Run(receive);
        send(new MATCHMAKING { userId = userId, wherefromType = WEB_SOCKET_WHEREFROM_TYPE.SERVERROOM_TO_SOCKETSERVER, operationType = MATCHMAKING_OPERATION_TYPE.USER_ADD_TO_MATCHMAKING, deckId = deckId });
    }

    public IGameToClient state { get { lock (sync) { return latest; } } }

    /// <summary>
    /// isNo while latest is null or not a GameToClient.
    /// </summary>
    public WHO_IS_TYPE whoIsWin { get { lock (sync) { return latest is GameToClient ? ((GameToClient)latest).whoIsWin : WHO_IS_TYPE.isNo; } } }

    private async Task receive()
    {
        // Frames of one message are appended at offset count until EndOfMessage.
        var buffer = new byte[1 << 20];
        while (socket.State == WebSocketState.Open)
        {
            int count = 0;
            WebSocketReceiveResult result;
            do
            {
                result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer, count, buffer.Length - count), CancellationToken.None);
                count += result.Count;
            }
            while (!result.EndOfMessage);
            // A message that is not text, such as a close, ends the loop.
            if (result.MessageType != WebSocketMessageType.Text) { return; }
            string text = Encoding.UTF8.GetString(buffer, 0, count);
            // A message containing "firstGameToClient" is the matchmaking reply that carries the
            // first state; any other is read as GameToClient.
            IGameToClient state = text.Contains("firstGameToClient") ? JSON.deserialize<MATCHMAKING>(text).firstGameToClient : JSON.deserialize<GameToClient>(text);
            lock (sync) { latest = state; received++; }
        }
    }

    public void send(object message)
    {
        byte[] data = Encoding.UTF8.GetBytes(JSON.serialize(message));
        // Sent as one complete text message; the call blocks until the send finishes.
        Task.Run(() => socket.SendAsync(new ArraySegment<byte>(data), WebSocketMessageType.Text, true, CancellationToken.None)).Wait();
    }

    public void changePhase()
    {
        send(new GAME_changePhase { userId = userId, wherefromType = WEB_SOCKET_WHEREFROM_TYPE.game, operationType = GAME_OPERATION_TYPE.changePhase });
    }

    public void playCard(Guid deckCardId, ENTITY_ON_FIELD_LOCATION_TYPE location, int locationIndex)
    {
        send(new GAME_playCard { userId = userId, wherefromType = WEB_SOCKET_WHEREFROM_TYPE.game, operationType = GAME_OPERATION_TYPE.playCard, deckCardId = deckCardId, field_location = location, field_locationIndex = locationIndex });
    }

    // ход соперника: существа из руки, пока хватает мифрила, на линию портала, затем две смены фазы
    public void playTurn()
    {
        // The hand is copied first because each play leads to a new state.
        foreach (Guid deckCardId in state.playerI.handCards.ToList())
        {
            var card = state.playerI.cardStore[deckCardId];
            // Cards with negative damage, or costing more than the current money, are skipped;
            // money comes from the latest state, so it reflects earlier plays.
            if (card.damage < 0 || card.cost > state.playerI.money) { continue; }
            int before = received;
            // The next index equals the number of minions on the field; with two minions the card
            // goes to index 2.
            playCard(deckCardId, ENTITY_ON_FIELD_LOCATION_TYPE.second, state.playerI.minionsOnField.Count);
            // Waiting for a new message lets the next card see the updated money and field.
            Game.until(() => received > before);
        }
        changePhase();
        changePhase();
    }

    public void Dispose() { socket.Dispose(); }
}
