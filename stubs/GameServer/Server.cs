// Stands in for the game server: answers the LanleFen messages the client sends (league top and own
// league, league score, league reward check, account update, client config) over WebSocket on
// 127.0.0.1, keeping what it is sent in memory. Messages are {"event": name, "data": {...}}.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public class Server
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly object gate = new object();

        // League scores by league type, then by account code.
        private readonly Dictionary<int, Dictionary<int, int>> scores = new Dictionary<int, Dictionary<int, int>>();
        // Ranks at the last answer, by league type and code, for the rank change.
        private readonly Dictionary<int, Dictionary<int, int>> lastRanks = new Dictionary<int, Dictionary<int, int>>();
        // League results not yet received, by code.
        private readonly Dictionary<int, JsonArray> rewards = new Dictionary<int, JsonArray>();
        // The last account snapshot sent, by code.
        public readonly Dictionary<int, JsonObject> Accounts = new Dictionary<int, JsonObject>();
        private static readonly int[] RewardGems = { 100, 75, 50 };

        public int Port { get; private set; }

        public static Server Start(int port)
        {
            var server = new Server { Port = port };
            server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.listener.Start();
            Task.Run(server.AcceptLoop);
            return server;
        }

        public void Stop()
        {
            listener.Close();
        }

        /// <summary>
        /// Ends the week: the top three of each league get their result, and the scores start again.
        /// </summary>
        public void EndWeek()
        {
            lock (gate)
            {
                foreach (KeyValuePair<int, Dictionary<int, int>> league in scores)
                {
                    List<KeyValuePair<int, int>> ranked = league.Value.OrderByDescending(x => x.Value).ToList();
                    for (int i = 0; i < ranked.Count && i < 3; i++)
                    {
                        if (!rewards.ContainsKey(ranked[i].Key))
                        {
                            rewards[ranked[i].Key] = new JsonArray();
                        }
                        rewards[ranked[i].Key].Add(new JsonObject { ["type"] = league.Key, ["rank"] = i + 1, ["name"] = "", ["gem"] = RewardGems[i], ["sent"] = false, ["date"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() });
                    }
                }
                scores.Clear();
                lastRanks.Clear();
            }
        }

        private async Task AcceptLoop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                if (!context.Request.IsWebSocketRequest)
                {
                    context.Response.StatusCode = 400;
                    context.Response.Close();
                    continue;
                }
                HttpListenerWebSocketContext ws = await context.AcceptWebSocketAsync(null);
                _ = Task.Run(() => Serve(ws.WebSocket));
            }
        }

        private async Task Serve(WebSocket socket)
        {
            int code = 0;
            var buffer = new byte[8192];
            var message = new List<byte>();
            try
            {
                while (socket.State == WebSocketState.Open)
                {
                    WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                        return;
                    }
                    message.AddRange(new ArraySegment<byte>(buffer, 0, result.Count));
                    if (!result.EndOfMessage)
                    {
                        continue;
                    }
                    JsonObject request = JsonNode.Parse(Encoding.UTF8.GetString(message.ToArray())).AsObject();
                    message.Clear();
                    JsonObject data = request["data"] as JsonObject ?? new JsonObject();
                    if (data["code"] != null)
                    {
                        code = (int)data["code"];
                    }
                    foreach (JsonObject reply in Answer((string)request["event"], data, code))
                    {
                        await socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(reply.ToJsonString())), WebSocketMessageType.Text, true, CancellationToken.None);
                    }
                }
            }
            catch (WebSocketException)
            {
            }
        }

        private IEnumerable<JsonObject> Answer(string name, JsonObject data, int code)
        {
            lock (gate)
            {
                switch (name)
                {
                    case "cs_league_score":
                        League((int)data["type"])[code] = (int)data["score"];
                        return new[] { Reply("sc_league_score_rsp", new JsonObject()) };
                    case "cs_your_league":
                    case "cs_leaderboard":
                        int type = (int)data["type"];
                        JsonArray rows = Rows(type, code);
                        int myRank = rows.Where(r => (int)r["code"] == code).Select(r => (int)r["rank"]).FirstOrDefault();
                        return name == "cs_your_league"
                            ? new[] { Reply("sc_your_league_rsp", new JsonObject { ["type"] = type, ["data"] = rows }) }
                            : new[] { Reply("sc_leaderboard_rsp", new JsonObject { ["type"] = type, ["myRank"] = myRank, ["myRankChange"] = 0, ["data"] = rows }) };
                    case "cs_check_reward":
                        if ((bool?)data["received"] == true)
                        {
                            rewards.Remove(code);
                            return new JsonObject[0];
                        }
                        JsonArray list = rewards.ContainsKey(code) ? (JsonArray)rewards[code].DeepClone() : new JsonArray();
                        return new[] { Reply("sc_check_reward_rsp", new JsonObject { ["personalLeagueResult"] = list }) };
                    case "cs_update_account":
                        Accounts[code] = (JsonObject)data.DeepClone();
                        return new[] { Reply("sc_update_account_rsp", new JsonObject { ["sequence"] = data["sequence"]?.DeepClone() ?? 0 }) };
                    case "cs_init_session":
                        return new[] { Reply("sc_init_session", new JsonObject()), Reply("sc_client_config", new JsonObject { ["configData"] = new JsonObject(), ["extConfigData"] = new JsonObject() }) };
                    default:
                        return new JsonObject[0];
                }
            }
        }

        private Dictionary<int, int> League(int type)
        {
            if (!scores.ContainsKey(type))
            {
                scores[type] = new Dictionary<int, int>();
                lastRanks[type] = new Dictionary<int, int>();
            }
            return scores[type];
        }

        // The league's rows by score; each row's rank change is counted from the last answer.
        private JsonArray Rows(int type, int code)
        {
            var rows = new JsonArray();
            int rank = 0;
            foreach (KeyValuePair<int, int> entry in League(type).OrderByDescending(x => x.Value))
            {
                rank++;
                int last;
                int change = lastRanks[type].TryGetValue(entry.Key, out last) ? last - rank : 0;
                lastRanks[type][entry.Key] = rank;
                rows.Add(new JsonObject { ["code"] = entry.Key, ["name"] = "Pilot " + entry.Key, ["idAvatar"] = 0, ["maxLevel"] = 0, ["pilotRank"] = 0, ["rankChange"] = change, ["score"] = entry.Value, ["rank"] = rank });
            }
            return rows;
        }

        private static JsonObject Reply(string name, JsonObject data)
        {
            return new JsonObject { ["event"] = name, ["data"] = data };
        }
    }
}
