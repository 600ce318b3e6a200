// GameServer: a stand-in for the game's server, NOT the real server. It answers the HTTP paths the
// client in 001_api calls so that the client can run. All data
// (accounts, profiles, sessions, queued events) is kept in memory; when a state file is given, the
// accounts are also written to it after each request and read back at the next start.
//
// Usage: GameServer.exe [prefix [statefile]]   (default http://127.0.0.1:9000/, the address in Constants.cs)
// It stops when its standard input closes or on Ctrl+C.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>One player account: its id, the profile as last saved, and its pending events.</summary>
    class Account
    {
        public string UserId;
        public JToken Profile = new JObject();
        public readonly List<JObject> Events = new List<JObject>();
    }

    /// <summary>What a handler answers: HTTP status, JSON text, and an optional session id to set.</summary>
    class Reply
    {
        public int Status = 200;
        public string Body = "{}";
        public string SessionId;
        public Reply(string body) { Body = body; }
        public Reply(int status, string body) { Status = status; Body = body; }
    }

    class Server
    {
        // The client cuts the time out of {"time":"..."} by position and parses it with this format.
        const string TimeFormat = "yyyy-MM-ddTHH:mm:ss";
        const string CookieName = "PLAY_SESSION";

        readonly Dictionary<string, Account> accountsByLogin = new Dictionary<string, Account>(); // "gst:<deviceId>" or "fbk:<token>"
        readonly Dictionary<string, Account> accountsById = new Dictionary<string, Account>();
        readonly Dictionary<string, Account> sessions = new Dictionary<string, Account>();       // PLAY_SESSION value -> account
        int nextUserId = 1, nextEventId = 1;
        readonly Random random = new Random();

        /// <summary>The accounts, their logins, profiles and pending events, as JSON.</summary>
        public string SaveState()
        {
            var accounts = new JArray(accountsById.Values.Select(a => new JObject
            {
                ["userId"] = a.UserId,
                ["logins"] = new JArray(accountsByLogin.Where(kv => kv.Value == a).Select(kv => kv.Key)),
                ["profile"] = a.Profile,
                ["events"] = new JArray(a.Events),
            }));
            return new JObject { ["nextUserId"] = nextUserId, ["nextEventId"] = nextEventId, ["accounts"] = accounts }.ToString(Formatting.None);
        }

        public void LoadState(string text)
        {
            var state = Parse(text);
            nextUserId = (int)state["nextUserId"];
            nextEventId = (int)state["nextEventId"];
            foreach (JObject a in state["accounts"])
            {
                var account = new Account { UserId = (string)a["userId"], Profile = a["profile"] };
                account.Events.AddRange(a["events"].Cast<JObject>());
                accountsById[account.UserId] = account;
                foreach (var login in a["logins"]) accountsByLogin[(string)login] = account;
            }
        }

        static string Now() { return DateTime.Now.ToString(TimeFormat, CultureInfo.InvariantCulture); }
        string NewEventId() { return "e" + nextEventId++; }

        static JObject Parse(string text)
        {
            // Dates stay strings and numbers keep their kind, so a stored profile comes back as sent.
            using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
                return (JObject)JToken.ReadFrom(reader);
        }

        static string Json(JToken token) { return token.ToString(Formatting.None); }

        public Reply Handle(string path, string query, string body, string cookieHeader)
        {
            switch (path)
            {
                case "api/ping/time": return new Reply("{\"time\":\"" + Now() + "\"}");
                case "api/auth/login": return Login(Parse(body));
                case "api/auth/logout": return Logout(Parse(body), cookieHeader);
                case "api/account/update": return WithAccount(cookieHeader, a => UpdateProfile(a, Parse(body)));
                case "api/account/events": return WithAccount(cookieHeader, a => new Reply(Json(new JObject { ["events"] = new JArray(a.Events) })));
                case "api/account/events/close": return WithAccount(cookieHeader, a => CloseEvent(a, (string)Parse(body)["eventId"]));
                case "api/users": return FindUsers(query);
                case "api/users/send": return SendEvent(Parse(body));
                case "api/actions/execute": return WithAccount(cookieHeader, a => StartTournament(a, Parse(body)));
                default: return new Reply(404, "{\"error\":\"unknown path\"}");
            }
        }

        /// <summary>Finds the session's account from the cookie; with no cookie, the last one that logged in.</summary>
        Account FindAccount(string cookieHeader)
        {
            string sid = null;
            foreach (var part in (cookieHeader ?? "").Split(';'))
            {
                var p = part.Trim();
                if (p.StartsWith(CookieName + "=")) { sid = p.Substring(CookieName.Length + 1); break; }
            }
            if (sid == null) return null;
            Account account;
            return sessions.TryGetValue(sid, out account) ? account : null;
        }

        Reply WithAccount(string cookieHeader, Func<Account, Reply> handler)
        {
            var account = FindAccount(cookieHeader);
            // 401 is what a real server answers for an unknown session; the client then logs in again.
            return account == null ? new Reply(401, "{\"error\":\"not logged in\"}") : handler(account);
        }

        Reply Login(JObject request)
        {
            string authType = (string)request["authType"];
            string deviceId = (string)request["deviceId"] ?? (string)request.SelectToken("authParams.uuid");
            string key;
            if (authType == "gst") key = "gst:" + deviceId;
            else if (authType == "fbk") key = "fbk:" + (string)request.SelectToken("authParams.authToken");
            else return new Reply(400, "{\"error\":\"unknown authType\"}");

            Account account;
            if (!accountsByLogin.TryGetValue(key, out account))
            {
                // The real server names a Facebook player "fb_" + the Facebook user id (the client's
                // const.fb_prefix, FriendsLogicHelper); the Facebook stand-in's token carries that id.
                string token = authType == "fbk" ? (string)request.SelectToken("authParams.authToken") ?? "" : "";
                string fbUserId = token.StartsWith("standin-token-") ? token.Substring("standin-token-".Length) : null;
                account = new Account { UserId = fbUserId != null && !accountsById.ContainsKey("fb_" + fbUserId) ? "fb_" + fbUserId : "u" + nextUserId++ };
                accountsByLogin[key] = account;
                accountsById[account.UserId] = account;
            }
            // The login event stays queued until closed or logged out: other devices of the same
            // account see it in their poll, and the client closes the older ones itself.
            account.Events.Add(new JObject
            {
                ["id"] = NewEventId(),
                ["type"] = 1,
                ["params"] = new JObject { ["time"] = Now(), ["uuid"] = deviceId ?? "" }
            });
            string sid = Guid.NewGuid().ToString("N");
            sessions[sid] = account;
            var reply = new JObject
            {
                ["account"] = new JObject
                {
                    ["userId"] = account.UserId,
                    ["profile"] = account.Profile,
                    ["events"] = new JArray(account.Events)
                }
            };
            return new Reply(Json(reply)) { SessionId = sid };
        }

        Reply Logout(JObject request, string cookieHeader)
        {
            var account = FindAccount(cookieHeader);
            string loginEventId = (string)request.SelectToken("loginEvent.id");
            if (account != null && loginEventId != null) account.Events.RemoveAll(e => (string)e["id"] == loginEventId);
            return new Reply("{}");
        }

        Reply UpdateProfile(Account account, JObject request)
        {
            var profile = request["profile"];
            if (!(profile is JObject)) return new Reply(400, "{\"error\":\"profile must be an object\"}");
            account.Profile = profile;
            string closeEvent = (string)request["closeEvent"];
            if (closeEvent != null) account.Events.RemoveAll(e => (string)e["id"] == closeEvent);
            return new Reply("{}");
        }

        Reply CloseEvent(Account account, string eventId)
        {
            account.Events.RemoveAll(e => (string)e["id"] == eventId);
            return new Reply("{}");
        }

        /// <summary>api/users?userIds[0]=a&amp;userIds[1]=b (brackets possibly percent-encoded): the known accounts.</summary>
        Reply FindUsers(string query)
        {
            var accounts = new JArray();
            foreach (var pair in query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq < 0) continue;
                string name = Uri.UnescapeDataString(pair.Substring(0, eq));
                string value = Uri.UnescapeDataString(pair.Substring(eq + 1));
                Account account;
                if (name.StartsWith("userIds") && accountsById.TryGetValue(value, out account))
                    accounts.Add(new JObject { ["userId"] = account.UserId, ["profile"] = account.Profile });
            }
            return new Reply(Json(new JObject { ["accounts"] = accounts }));
        }

        Reply SendEvent(JObject request)
        {
            string userId = (string)request["userId"];
            var evnt = request["event"] as JObject;
            if (evnt == null) return new Reply(400, "{\"error\":\"event must be an object\"}");
            Account target;
            if (userId != null && accountsById.TryGetValue(userId, out target))
            {
                evnt.Remove("id");
                evnt.AddFirst(new JProperty("id", NewEventId()));
                target.Events.Add(evnt);
            }
            else Console.WriteLine("  no user " + userId + ", event dropped");
            return new Reply("{}");
        }

        /// <summary>start_tournament: up to maxPlayers other players whose saved level is in [fromLevel, toLevel],
        /// named as the property names of a type-4 event's params (the client reads them from there).</summary>
        Reply StartTournament(Account caller, JObject request)
        {
            var action = request["action"] as JObject;
            if (action == null || (string)action["type"] != "start_tournament")
                return new Reply(400, "{\"error\":\"unknown action\"}");
            int maxPlayers, fromLevel, toLevel;
            int.TryParse((string)action.SelectToken("params.maxPlayers"), out maxPlayers);
            int.TryParse((string)action.SelectToken("params.fromLevel"), out fromLevel);
            if (!int.TryParse((string)action.SelectToken("params.toLevel"), out toLevel)) toLevel = int.MaxValue;
            string callerId = (string)request.SelectToken("account.userId") ?? caller.UserId;

            var opponents = new JObject();
            var candidates = accountsById.Values.Where(a => a != caller && a.UserId != callerId && a.Profile is JObject
                && a.Profile["level"] != null && a.Profile["level"].Type == JTokenType.Integer
                && (long)a.Profile["level"] >= fromLevel && (long)a.Profile["level"] <= toLevel).ToList();
            foreach (var a in candidates.OrderBy(a => random.Next()).Take(Math.Max(0, maxPlayers)))
                opponents[a.UserId] = (string)a.Profile["name"] ?? "";
            var evnt = new JObject { ["id"] = NewEventId(), ["type"] = 4, ["params"] = opponents };
            return new Reply(Json(new JObject { ["events"] = new JArray(evnt) }));
        }
    }

    static class Program
    {
        static int Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:9000/";
            if (!prefix.EndsWith("/")) prefix += "/";
            string basePath = new Uri(prefix.Replace("*", "localhost").Replace("+", "localhost")).AbsolutePath;

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            var stdinWatcher = new Thread(() =>
            {
                try { while (Console.In.ReadLine() != null) { } } catch (IOException) { }
                stop.Set();
            }) { IsBackground = true };
            stdinWatcher.Start();

            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            try { listener.Start(); }
            catch (Exception e) { Console.Error.WriteLine("GameServer: cannot listen on " + prefix + ": " + e.Message); return 1; }
            Console.WriteLine("GameServer stand-in listening on " + prefix);

            var server = new Server();
            string stateFile = args.Length > 1 ? args[1] : null;
            if (stateFile != null && File.Exists(stateFile)) server.LoadState(File.ReadAllText(stateFile));
            while (true)
            {
                var pending = listener.BeginGetContext(null, null);
                if (WaitHandle.WaitAny(new[] { pending.AsyncWaitHandle, stop }) == 1) break;
                HttpListenerContext context;
                try { context = listener.EndGetContext(pending); }
                catch (Exception e) { Console.Error.WriteLine("GameServer: " + e.Message); continue; }
                Serve(server, context, basePath);
                if (stateFile != null) File.WriteAllText(stateFile, server.SaveState());
            }
            listener.Close();
            Console.WriteLine("GameServer stand-in stopped");
            return 0;
        }

        static void Serve(Server server, HttpListenerContext context, string basePath)
        {
            var request = context.Request;
            string path = request.Url.AbsolutePath;
            if (path.StartsWith(basePath)) path = path.Substring(basePath.Length);
            path = path.Trim('/');
            Console.WriteLine(request.HttpMethod + " " + path);

            Reply reply;
            try
            {
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                reply = server.Handle(path, request.Url.Query, body, request.Headers["Cookie"]);
            }
            catch (Exception e) when (e is JsonException || e is InvalidCastException || e is ArgumentException)
            {
                Console.WriteLine("  bad request: " + e.Message);
                reply = new Reply(400, new JObject { ["error"] = e.Message }.ToString(Formatting.None));
            }
            catch (Exception e)
            {
                Console.WriteLine("  error: " + e);
                reply = new Reply(500, new JObject { ["error"] = e.Message }.ToString(Formatting.None));
            }

            var response = context.Response;
            try
            {
                response.StatusCode = reply.Status;
                response.ContentType = "application/json; charset=utf-8";
                if (reply.SessionId != null) response.AddHeader("Set-Cookie", "PLAY_SESSION=" + reply.SessionId + "; Path=/");
                var bytes = Encoding.UTF8.GetBytes(reply.Body);
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
            catch (Exception e) { Console.Error.WriteLine("GameServer: could not answer: " + e.Message); }
        }
    }
}
