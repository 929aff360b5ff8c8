// Stands in for the game server: answers the LanleFen messages the client sends (session start with
// the player's code and the client config, league top and own league, league score, league reward
// check, account update) over WebSocket on 127.0.0.1, keeping what it is sent in memory. Messages are
// {"event": name, "data": {...}}.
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
        // The client config sent at each session start.
        private readonly JsonObject config = new JsonObject { ["configData"] = new JsonObject(), ["extConfigData"] = new JsonObject { ["minLevelShowInter"] = 5, ["percentShowInter"] = 20 } };
        // The last code given to a new player.
        private int lastCode;
        // Monday 00:00 after the server's start, by its clock: when the week ends.
        private DateTime weekEnd = NextMonday(DateTime.Now);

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
        /// Ends the week once its Monday 00:00 has passed on the server's clock.
        /// </summary>
        public void Tick(DateTime now)
        {
            if (now >= weekEnd)
            {
                EndWeek();
                weekEnd = NextMonday(now);
            }
        }

        private static DateTime NextMonday(DateTime now)
        {
            return now.Date.AddDays(7 - ((int)now.DayOfWeek + 6) % 7);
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
                    // The connection's player is the one its session start names.
                    if ((string)request["event"] == "cs_init_session")
                    {
                        code = Session((int?)data["code"] ?? 0);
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

        // A first run holds no code: a new player gets the next one.
        private int Session(int code)
        {
            lock (gate)
            {
                lastCode = Math.Max(lastCode, code);
                return code == 0 ? ++lastCode : code;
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
                        return new[] { Reply("sc_init_session", new JsonObject { ["code"] = code }), Reply("sc_client_config", (JsonObject)config.DeepClone()) };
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

        // The league's rows by score, the asking player's among them (with no score yet, last);
        // each row's rank change is counted from the last answer, and its name, avatar, pilot rank
        // and max level come from the player's last account snapshot.
        private JsonArray Rows(int type, int code)
        {
            var rows = new JsonArray();
            int rank = 0;
            Dictionary<int, int> league = League(type);
            IEnumerable<KeyValuePair<int, int>> entries = league.ContainsKey(code) ? league : league.Append(new KeyValuePair<int, int>(code, 0));
            foreach (KeyValuePair<int, int> entry in entries.OrderByDescending(x => x.Value))
            {
                rank++;
                int last;
                int change = lastRanks[type].TryGetValue(entry.Key, out last) ? last - rank : 0;
                lastRanks[type][entry.Key] = rank;
                JsonObject account;
                Accounts.TryGetValue(entry.Key, out account);
                JsonNode client = account?["clientData"];
                JsonNode user = client?["extClientData"]?["data"];
                rows.Add(new JsonObject { ["code"] = entry.Key, ["name"] = (string)client?["name"] ?? "Pilot " + entry.Key, ["idAvatar"] = (int?)user?["userInfo"]?["idAvatar"] ?? 0, ["maxLevel"] = (int?)user?["maxLevel"] ?? 0, ["pilotRank"] = (int?)user?["userInfo"]?["pilotRank"] ?? 0, ["rankChange"] = change, ["score"] = entry.Value, ["rank"] = rank });
            }
            return rows;
        }

        private static JsonObject Reply(string name, JsonObject data)
        {
            return new JsonObject { ["event"] = name, ["data"] = data };
        }
    }
}
