/*
 * Wraps ClientWebSocket for text messaging. Connent opens a connection, reports the result through
 * its callback, then stays in a receive loop. That loop assembles fragmented frames into whole
 * UTF-8 messages for the receive callback. Send writes one text message, and Close runs the
 * closing handshake and reports the outcome through the close callback. Messages that arrive while
 * no receive callback is set are dropped, so SetCallbacks is called before connecting.
 */
using Kernel;
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Assets.common.API
{
    public class WebSocket
    {
        /// <summary>
        /// Null until Connent runs. Send and Close both use it.
        /// </summary>
        private ClientWebSocket webSocket = null;

        private event FUNC_VOID_STRING onReceivedCallback = null;
        private event FUNC_VOID_BOOLEAN onCloseCallback = null;

        /// <summary>
        /// Replaces both callbacks. Either may be null, and null callbacks are skipped when
        /// invoked.
        /// </summary>
        public void SetCallbacks(WebSocketCallBacks webSocketCallBacks)
        {
            onReceivedCallback = webSocketCallBacks.onReceivedCallback;
            onCloseCallback = webSocketCallBacks.onCloseCallback;
        }

        /// <summary>
        /// The returned task completes only when the receive loop ends. Exceptions other than
        /// WebSocketException, such as UriFormatException for a malformed uri, reach the caller. A
        /// WebSocketException thrown while receiving is also caught here, so the callback can get
        /// false after true.
        /// </summary>
        public async Task Connent(string uri, FUNC_VOID_BOOLEAN onConnectCallback)
        {
            try
            {
                Uri serverUri = new Uri(uri);
                webSocket = new ClientWebSocket();

                await webSocket.ConnectAsync(serverUri, CancellationToken.None);

                onConnectCallback(true);
                await Receive();
            }
            catch (WebSocketException ex)
            {
                Debug.Log(ex);
                onConnectCallback(false);
            }
        }

        private async Task Receive()
        {
            // One 8192-byte buffer is reused, so a longer message arrives through several reads.
            ArraySegment<byte> buffer = new ArraySegment<byte>(new byte[8192]);

            while (webSocket.State == WebSocketState.Open)
            {
                WebSocketReceiveResult result = null;
                using (MemoryStream ms = new MemoryStream())
                {
                    // Appends each fragment until the frame that ends the message.
                    do
                    {
                        result = await webSocket.ReceiveAsync(buffer, CancellationToken.None);
                        ms.Write(buffer.Array, buffer.Offset, result.Count);
                    }
                    while (!result.EndOfMessage);

                    // Rewinds the stream so the reader starts at the first byte.
                    ms.Seek(0, SeekOrigin.Begin);
                    if (result.MessageType == WebSocketMessageType.Text)
                    {
                        using (StreamReader reader = new StreamReader(ms, Encoding.UTF8))
                        {
                            string message = reader.ReadToEnd();

                            if (onReceivedCallback != null)
                            {
                                onReceivedCallback(message);
                            }
                        } 
                        continue;
                    }
                    else if (result.MessageType == WebSocketMessageType.Close)
                    {
                        // Answers a close frame with Close. The socket then leaves the Open state
                        // and the loop stops.
                        await this.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Needs a prior Connent, because it uses webSocket directly. The whole string is sent as
        /// one final text frame.
        /// </summary>
        public async Task Send(string message) 
        {
            try
            {
                byte[] data = Encoding.UTF8.GetBytes(message);
                ArraySegment<byte> bytesToSend = new ArraySegment<byte>(data, 0, data.Length);
                await this.webSocket.SendAsync(bytesToSend, WebSocketMessageType.Text, true, CancellationToken.None);
            }
            catch(WebSocketException ex)
            {
                Debug.Log(ex);
            }
        }

        /// <summary>
        /// Does nothing if never connected. On success it disposes the socket and reports true. On
        /// a WebSocketException it reports false without disposing.
        /// </summary>
        public async Task Close()
        {
            if (webSocket == null) return;
            try
            {
                await this.webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                webSocket.Dispose();

                if (onCloseCallback != null)
                {
                    onCloseCallback(true);
                }
            }
            catch(WebSocketException ex)
            {
                Debug.Log(ex);
                if (onCloseCallback != null)
                {
                    onCloseCallback(false);
                }
            }
        }
    }
}
