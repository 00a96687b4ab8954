// Stand-in for an IBM TM1 / Planning Analytics server's REST API (OData v4 under /api/v1/ and
// logout at /api/logout), for the Integration.Services clients on this machine. It serves a model given as JSON
// (see model.json beside this file): Cubes (with Views, Dimensions and Cells), Dimensions with
// Hierarchies, Subsets and Elements, Processes (tm1.ExecuteWithReturn), Chores,
// ActiveConfiguration, MessageLogEntries ($filter, !delta) and TailMessageLog(), ExecuteMDX
// (cellsets computed from the cube cells, see Tm1Mdx), $count as text/plain, $select, $expand,
// $top, $skip, $orderby. Basic and CAMNamespace logins are checked against "Logins" of the model;
// a login gets a TM1SessionId cookie with Path /api/; a failed login answers 401.
// Start: StandIns.exe Tm1 <port> <model.json>, or in-process with Tm1Server.Start(...).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIns
{
    public sealed class Tm1Server : IDisposable
    {
        private readonly HttpListener _listener;
        private readonly Dictionary<string, string> _sessions = new Dictionary<string, string>();
        private readonly object _lock = new object();

        /// <summary>The model served; changes made by requests (process runs, log entries) are kept here.</summary>
        private JObject Model { get; }

        /// <summary>Base URL of the REST API, e.g. http://127.0.0.1:PORT/api/v1/</summary>
        public string Url { get; }

        /// <summary>StandIns.exe Tm1 &lt;port&gt; &lt;model.json&gt;</summary>
        public static IDisposable Run(string[] args)
        {
            if (args.Length < 2)
                throw new ArgumentException("usage: StandIns.exe Tm1 <port> <model.json>");
            var server = StartFromFile(args[1], int.Parse(args[0]));
            Console.WriteLine("TM1 REST stand-in at " + server.Url);
            return server;
        }

        /// <summary>Starts on the given port (0: a free loopback port) serving the model in a JSON file.</summary>
        public static Tm1Server StartFromFile(string modelFile, int port = 0)
        {
            return Start(JObject.Parse(File.ReadAllText(modelFile)), port);
        }

        /// <summary>Starts on the given port (0: a free loopback port) serving a model.</summary>
        public static Tm1Server Start(JObject model, int port = 0)
        {
            return new Tm1Server(model, port == 0 ? Loopback.FreePort() : port);
        }

        private Tm1Server(JObject model, int port)
        {
            Model = model;
            Url = "http://127.0.0.1:" + port + "/api/v1/";
            _listener = Loopback.Listen(port, Answer);
        }

        public void Dispose()
        {
            try { _listener.Stop(); _listener.Close(); } catch (ObjectDisposedException) { }
        }

        private void Answer(HttpListenerContext ctx)
        {
            try
            {
                lock (_lock) Handle(ctx);
            }
            catch (Tm1Error e)
            {
                Loopback.Reply(ctx, e.Status, ErrorBody(e.Message));
            }
            catch (Exception e)
            {
                Loopback.Reply(ctx, 500, ErrorBody(e.Message));
            }
        }

        private static string ErrorBody(string message)
        {
            return new JObject { ["error"] = new JObject { ["code"] = "", ["message"] = message } }.ToString(Formatting.None);
        }

        private void Handle(HttpListenerContext ctx)
        {
            var raw = ctx.Request.RawUrl;
            var q = raw.IndexOf('?');
            var path = Uri.UnescapeDataString(q < 0 ? raw : raw.Substring(0, q));
            var query = q < 0 ? "" : raw.Substring(q + 1);

            if (!path.StartsWith("/api/", StringComparison.OrdinalIgnoreCase))
                throw new Tm1Error(404, "Resource not found: " + path);

            var user = Login(ctx);
            if (user == null)
            {
                ctx.Response.AddHeader("WWW-Authenticate", "Basic realm=\"TM1\"");
                throw new Tm1Error(401, "Failed to authenticate");
            }

            if (path.Equals("/api/logout", StringComparison.OrdinalIgnoreCase))
            {
                var cookie = ctx.Request.Cookies["TM1SessionId"];
                if (cookie != null) _sessions.Remove(cookie.Value);
                Loopback.Reply(ctx, 204, null);
                return;
            }

            if (!path.StartsWith("/api/v1/", StringComparison.OrdinalIgnoreCase))
                throw new Tm1Error(404, "Resource not found: " + path);

            var resource = path.Substring("/api/v1/".Length).TrimEnd('/');
            var options = Tm1OData.ParseOptions(query, '&');
            var body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            var method = ctx.Request.HttpMethod.ToUpperInvariant();

            var result = Dispatch(method, resource, options, body, user);
            if (result == null)
                Loopback.Reply(ctx, 204, null);
            else if (result.Type == JTokenType.Integer && resource.EndsWith("/$count"))
                Loopback.Reply(ctx, 200, result.ToString(), "text/plain; charset=utf-8");
            else if (result is JArray array)
                Loopback.Reply(ctx, 200, new JObject { ["@odata.context"] = "$metadata#" + resource, ["value"] = array }.ToString(Formatting.None));
            else
                Loopback.Reply(ctx, 200, result.ToString(Formatting.None));
        }

        private JToken Dispatch(string method, string resource, Dictionary<string, string> options, string body, string user)
        {
            if (resource.Equals("ExecuteMDX", StringComparison.OrdinalIgnoreCase) && method == "POST")
            {
                var mdx = (string)JObject.Parse(body)["MDX"];
                return new Tm1Mdx(Model).Execute(mdx);
            }

            if (resource.Equals("TailMessageLog()", StringComparison.OrdinalIgnoreCase) && method == "GET")
            {
                // The delta link holds the ID of the last entry; !delta answers what comes after it.
                return new JObject { ["value"] = "MessageLogEntries/!delta('" + LastEntryId() + "')" };
            }

            var segments = Tm1OData.Split(resource, '/');
            var last2 = segments.Last();
            if (method == "POST" && last2.Equals("tm1.ExecuteWithReturn", StringComparison.OrdinalIgnoreCase))
            {
                var process = Tm1OData.Navigate(Model, segments.Take(segments.Count - 1)) as JObject;
                if (process == null || segments.Count != 2 || !segments[0].StartsWith("Processes(", StringComparison.OrdinalIgnoreCase))
                    throw new Tm1Error(404, "Process not found");
                AddMessage("Info", "TM1.Process", "Process \"" + process["Name"] + "\" executed by user \"" + user + "\"");
                return new JObject { ["ProcessExecuteStatusCode"] = "CompletedSuccessfully" };
            }

            if (method != "GET")
                throw new Tm1Error(405, method + " is not served for " + resource);

            if (last2.Equals("$count", StringComparison.OrdinalIgnoreCase))
            {
                var collection = Tm1OData.Navigate(Model, segments.Take(segments.Count - 1)) as JArray;
                if (collection == null) throw new Tm1Error(400, "$count needs a collection");
                return new JValue(Tm1OData.Filter(collection, options).Count());
            }

            var delta = last2.StartsWith("!delta(", StringComparison.OrdinalIgnoreCase);
            var target = Tm1OData.Navigate(Model, delta ? segments.Take(segments.Count - 1) : segments);
            if (delta)
            {
                var token = Tm1OData.Key(last2);
                long after;
                if (!long.TryParse(token, out after)) throw new Tm1Error(400, "Invalid delta token " + token);
                target = new JArray(((JArray)target).Where(x => (long)x["ID"] > after));
            }

            if (target is JArray items)
                return Tm1OData.Query(Model, items, options);
            // A single entity of the root (ActiveConfiguration) holds complex values: served whole.
            if (target is JObject entity)
                return segments.Count == 1 && !options.ContainsKey("$select") && !options.ContainsKey("$expand")
                    ? entity.DeepClone()
                    : Tm1OData.Project(Model, entity, options);
            throw new Tm1Error(404, "Resource not found: " + resource);
        }

        private long LastEntryId()
        {
            return ((Model["MessageLogEntries"] as JArray) ?? new JArray()).Select(x => (long)x["ID"]).DefaultIfEmpty(0).Max();
        }

        /// <summary>Appends an entry to the message log, as the server does when something happens.</summary>
        public void AddMessage(string level, string logger, string message)
        {
            lock (_lock)
            {
                var log = Model["MessageLogEntries"] as JArray;
                if (log == null) Model["MessageLogEntries"] = log = new JArray();
                log.Add(new JObject
                {
                    ["ID"] = LastEntryId() + 1,
                    ["ThreadID"] = Thread.CurrentThread.ManagedThreadId,
                    ["SessionID"] = 0,
                    ["Level"] = level,
                    ["TimeStamp"] = DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'"),
                    ["Logger"] = logger,
                    ["Message"] = message
                });
            }
        }

        /// <summary>
        /// The user of the request: from a known TM1SessionId cookie, else from Basic or
        /// CAMNamespace credentials checked against the model's Logins (a new session and cookie).
        /// </summary>
        private string Login(HttpListenerContext ctx)
        {
            var cookie = ctx.Request.Cookies["TM1SessionId"];
            string known;
            if (cookie != null && _sessions.TryGetValue(cookie.Value, out known))
                return known;

            var header = ctx.Request.Headers["Authorization"];
            if (string.IsNullOrEmpty(header) || header.IndexOf(' ') < 0)
                return null;
            var scheme = header.Substring(0, header.IndexOf(' '));
            string decoded;
            try { decoded = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(scheme.Length + 1).Trim())); }
            catch (FormatException) { return null; }

            string name, password, ns = null;
            if (scheme.Equals("Basic", StringComparison.OrdinalIgnoreCase))
            {
                var i = decoded.IndexOf(':');
                if (i < 0) return null;
                name = decoded.Substring(0, i);
                password = decoded.Substring(i + 1);
            }
            else if (scheme.Equals("CAMNamespace", StringComparison.OrdinalIgnoreCase))
            {
                var i = decoded.IndexOf(':');
                var j = decoded.LastIndexOf(':');
                if (i < 0 || j == i) return null;
                name = decoded.Substring(0, i);
                password = decoded.Substring(i + 1, j - i - 1);
                ns = decoded.Substring(j + 1);
            }
            else
            {
                return null;
            }

            var login = ((Model["Logins"] as JArray) ?? new JArray()).OfType<JObject>().FirstOrDefault(x =>
                string.Equals((string)x["Name"], name, StringComparison.OrdinalIgnoreCase)
                && ((string)x["Password"] ?? "") == password
                && string.Equals((string)x["CAMNamespace"] ?? "", ns ?? "", StringComparison.OrdinalIgnoreCase));
            if (login == null)
                return null;

            var id = Guid.NewGuid().ToString("N");
            _sessions[id] = (string)login["Name"];
            ctx.Response.AddHeader("Set-Cookie", "TM1SessionId=" + id + "; Path=/api/; HttpOnly");
            return (string)login["Name"];
        }
    }

    /// <summary>An error answered with its HTTP status.</summary>
    internal class Tm1Error : Exception
    {
        public int Status { get; }

        public Tm1Error(int status, string message) : base(message)
        {
            Status = status;
        }
    }
}
