using System;
using System.Collections.Generic;
using System.Linq;
using BestHTTP.WebSocket;
using LitJson;
using MoreMountains.Tools;
using UnityEngine;

namespace LanleFen
{
    /// <summary>
    /// The link to the game server: sends CS messages as {"event": name, "data": fields} over a
    /// WebSocket, and hands each SC message it receives to the SC type named by its event, whose
    /// OnData then runs on the frame loop. Events with no SC type are dropped.
    /// </summary>
    public class LanleFenClient : Singleton<LanleFenClient>
    {
        /// <summary>
        /// The game server's address; by default the server on this machine.
        /// </summary>
        public static string ServerUrl = "ws://127.0.0.1:8090/";

        private static Dictionary<string, Type> scTypes;

        private WebSocket webSocket;

        public Action OnConnected = () => { };
        public Action OnDisconnected = () => { };

        public static bool IsConnected
        {
            get { return _instance != null && _instance.webSocket != null && _instance.webSocket.IsOpen; }
        }

        // The link is opened when the start creates the client, and closed with it.
        private void Start()
        {
            Connect();
        }

        private void OnDestroy()
        {
            Disconnect();
        }

        public void Connect()
        {
            webSocket = new WebSocket(new Uri(ServerUrl));
            webSocket.OnOpen = socket =>
            {
                Send(new CSInitSession());
                OnConnected();
            };
            webSocket.OnMessage = (socket, message) => Dispatch(message);
            webSocket.OnClosed = (socket, code, message) => OnDisconnected();
            webSocket.OnError = (socket, ex) =>
            {
                Debug.LogWarning("Game server: " + ex.Message);
                OnDisconnected();
            };
            webSocket.Open();
        }

        public void Disconnect()
        {
            if (webSocket != null)
            {
                webSocket.Close();
            }
        }

        /// <summary>
        /// False when there is no open link to the server, so nothing was sent.
        /// </summary>
        public bool Send(CSMessage message)
        {
            if (!IsConnected)
            {
                return false;
            }
            var writer = new JsonWriter();
            writer.WriteObjectStart();
            writer.WritePropertyName("event");
            writer.Write(message.GetEvent());
            writer.WritePropertyName("data");
            JsonMapper.ToJson(message, writer);
            writer.WriteObjectEnd();
            webSocket.Send(writer.ToString());
            return true;
        }

        private void Dispatch(string text)
        {
            if (scTypes == null)
            {
                scTypes = typeof(SCMessage).Assembly.GetTypes()
                    .Where(t => t.IsSubclassOf(typeof(SCMessage)) && !t.IsAbstract)
                    .ToDictionary(t => ((SCMessage)Activator.CreateInstance(t)).GetEvent());
            }
            JsonData json = JsonMapper.ToObject(text);
            Type type;
            if (!json.ContainsKey("event") || !scTypes.TryGetValue((string)json["event"], out type))
            {
                return;
            }
            var message = (SCMessage)JsonMapper.ToObject(json.ContainsKey("data") ? json["data"].ToJson() : "{}", type);
            message.OnData();
        }
    }
}
