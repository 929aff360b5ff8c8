// Stands in for BestHTTP's WebSocket client (BestHTTP.WebSocket.WebSocket) over System.Net.WebSockets.
// As in BestHTTP, the callbacks run on the engine's frame loop: HTTPUpdateDelegator, a hidden
// component, calls HTTPManager.OnUpdate each frame, which raises what the sockets received.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using UnityEngine;

namespace BestHTTP
{
    public static class HTTPManager
    {
        private static readonly ConcurrentQueue<Action> callbacks = new ConcurrentQueue<Action>();
        private static HTTPUpdateDelegator delegator;

        internal static void Enqueue(Action callback)
        {
            callbacks.Enqueue(callback);
        }

        internal static void CheckDelegator()
        {
            if (delegator == null)
            {
                var go = new GameObject("HTTP Update Delegator");
                UnityEngine.Object.DontDestroyOnLoad(go);
                delegator = go.AddComponent<HTTPUpdateDelegator>();
            }
        }

        public static void OnUpdate()
        {
            Action callback;
            while (callbacks.TryDequeue(out callback))
            {
                callback();
            }
        }
    }

    public class HTTPUpdateDelegator : MonoBehaviour
    {
        private void Update()
        {
            HTTPManager.OnUpdate();
        }
    }
}

namespace BestHTTP.WebSocket.Frames
{
    public class WebSocketFrameReader
    {
    }
}

namespace BestHTTP.WebSocket.Extensions
{
}

namespace BestHTTP.Extensions
{
}

namespace BestHTTP.WebSocket
{
    public class WebSocket
    {
        public OnWebSocketOpenDelegate OnOpen;
        public OnWebSocketMessageDelegate OnMessage;
        public OnWebSocketClosedDelegate OnClosed;
        public OnWebSocketErrorDelegate OnError;

        private readonly Uri uri;
        private readonly ClientWebSocket socket = new ClientWebSocket();
        private readonly SemaphoreSlim sendLock = new SemaphoreSlim(1, 1);

        public WebSocketStates State { get; private set; }

        public bool IsOpen
        {
            get { return State == WebSocketStates.Open; }
        }

        public WebSocket(Uri uri)
        {
            this.uri = uri;
            State = WebSocketStates.Unknown;
        }

        public async void Open()
        {
            HTTPManager.CheckDelegator();
            State = WebSocketStates.Connecting;
            try
            {
                await socket.ConnectAsync(uri, CancellationToken.None);
            }
            catch (Exception ex)
            {
                Fail(ex);
                return;
            }
            HTTPManager.Enqueue(() =>
            {
                State = WebSocketStates.Open;
                OnOpen?.Invoke(this);
            });
            var buffer = new byte[8192];
            var message = new List<byte>();
            try
            {
                while (true)
                {
                    WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        ushort code = (ushort)(result.CloseStatus ?? WebSocketCloseStatus.NormalClosure);
                        string reason = result.CloseStatusDescription;
                        HTTPManager.Enqueue(() =>
                        {
                            State = WebSocketStates.Closed;
                            OnClosed?.Invoke(this, code, reason);
                        });
                        return;
                    }
                    message.AddRange(new ArraySegment<byte>(buffer, 0, result.Count));
                    if (result.EndOfMessage)
                    {
                        // Every message is decoded as UTF-8 text and raised through OnMessage,
                        // binary ones included; BestHTTP's WebSocket hands binary messages to
                        // OnBinary, which this stub lacks.
                        string text = Encoding.UTF8.GetString(message.ToArray());
                        message.Clear();
                        HTTPManager.Enqueue(() => OnMessage?.Invoke(this, text));
                    }
                }
            }
            catch (Exception ex)
            {
                Fail(ex);
            }
        }

        public async void Send(string message)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(message);
            await sendLock.WaitAsync();
            try
            {
                await socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
            }
            catch (Exception ex)
            {
                Fail(ex);
            }
            finally
            {
                sendLock.Release();
            }
        }

        public async void Close()
        {
            State = WebSocketStates.Closing;
            try
            {
                await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
            }
            catch (Exception ex)
            {
                Fail(ex);
            }
        }

        private void Fail(Exception ex)
        {
            HTTPManager.Enqueue(() =>
            {
                if (State == WebSocketStates.Closed)
                {
                    return;
                }
                State = WebSocketStates.Closed;
                OnError?.Invoke(this, ex);
            });
        }
    }
}
