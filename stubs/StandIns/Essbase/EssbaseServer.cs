// Stand-in for the Essbase Java-API bridge ("Q service") that Essbase.Clients talks to. The real
// service opens Essbase sessions and calls Java API methods on the objects it hands out by id; this
// plain HTTP server on loopback does the same on a tree of objects the caller gives it (method
// values, property name/value pairs and linked objects), with the routes of Essbase.Clients' IEssbaseApi:
//   GET  /q/essbase/ping
//   POST /q/essbase/session/create              {userName,password,...} -> {sessionId,objects}
//   POST /q/essbase/session/{sid}/value/{oid}   {methodName,methodParameters} -> {value}
//   POST /q/essbase/session/{sid}/linked/{oid}  {methodName,methodParameters} -> {sessionId,objects}
//   POST /q/essbase/session/{sid}/close         -> {result}
// Command line: StandIns.exe Essbase <port> <objects.json> [user password]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIns
{
    /// <summary>
    /// One Java API object of the service: what its methods return, its properties
    /// (getPropertyNames / getPropertyValueAny) and the objects its methods link to.
    /// </summary>
    public class EssbaseObject
    {
        public Guid Id { get; } = Guid.NewGuid();
        public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();
        public Dictionary<string, List<EssbaseObject>> Linked { get; } = new Dictionary<string, List<EssbaseObject>>();

        /// <summary>A method returning the value (null for a void method).</summary>
        public EssbaseObject Value(string method, object value)
        {
            Values[method] = value;
            return this;
        }

        public EssbaseObject Property(string name, string value)
        {
            Properties[name] = value;
            return this;
        }

        public EssbaseObject Link(string method, params EssbaseObject[] objects)
        {
            if (!Linked.TryGetValue(method, out var list)) Linked[method] = list = new List<EssbaseObject>();
            list.AddRange(objects);
            return this;
        }

        /// <summary>{"values":{method:value}, "properties":{name:value}, "linked":{method:[object]}}</summary>
        public static EssbaseObject FromJson(JObject json)
        {
            var obj = new EssbaseObject();
            foreach (var p in (json["values"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                obj.Value(p.Name, p.Value.Type == JTokenType.Null ? null : p.Value);
            foreach (var p in (json["properties"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                obj.Property(p.Name, (string)p.Value);
            foreach (var p in (json["linked"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                obj.Link(p.Name, p.Value.Children<JObject>().Select(FromJson).ToArray());
            return obj;
        }

        internal IEnumerable<EssbaseObject> Tree()
        {
            yield return this;
            foreach (var o in Linked.Values.SelectMany(x => x).SelectMany(x => x.Tree())) yield return o;
        }
    }

    public sealed class EssbaseServer : IDisposable
    {
        private readonly HttpListener _listener;
        private readonly Dictionary<Guid, Dictionary<Guid, EssbaseObject>> _sessions = new Dictionary<Guid, Dictionary<Guid, EssbaseObject>>();

        /// <summary>The objects a new session hands out (the Essbase servers).</summary>
        public List<EssbaseObject> Servers { get; } = new List<EssbaseObject>();

        /// <summary>When set, a session is only opened for this user and password.</summary>
        public string UserName { get; set; }
        public string Password { get; set; }

        /// <summary>Login requests received, in order.</summary>
        public List<JObject> Logins { get; } = new List<JObject>();

        public string Url { get; }

        public int OpenSessions { get { lock (_sessions) return _sessions.Count; } }

        public EssbaseServer(int port = 0)
        {
            if (port == 0) port = Loopback.FreePort();
            Url = $"http://127.0.0.1:{port}";
            _listener = Loopback.Listen(port, Answer);
        }

        public static IDisposable Run(string[] args)
        {
            if (args.Length < 2) throw new ArgumentException("usage: Essbase <port> <objects.json> [user password]");
            var server = new EssbaseServer(int.Parse(args[0]));
            var json = JToken.Parse(File.ReadAllText(args[1]));
            foreach (var o in json is JArray a ? a.Children<JObject>().ToList() : new List<JObject> { (JObject)json })
                server.Servers.Add(EssbaseObject.FromJson(o));
            if (args.Length >= 4)
            {
                server.UserName = args[2];
                server.Password = args[3];
            }
            Console.WriteLine("Essbase Q service stand-in on " + server.Url);
            return server;
        }

        private void Answer(HttpListenerContext ctx)
        {
            int status = 200;
            object reply;
            try
            {
                string body;
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                reply = Handle(ctx.Request.HttpMethod, ctx.Request.Url.AbsolutePath, body, ref status);
            }
            catch (Exception e)
            {
                status = 500;
                reply = new { error = e.Message };
            }
            Loopback.Reply(ctx, status, JsonConvert.SerializeObject(reply));
        }

        private object Handle(string verb, string path, string body, ref int status)
        {
            if (verb == "GET" && path == "/q/essbase/ping") return new { result = "OK" };

            if (verb == "POST" && path == "/q/essbase/session/create")
            {
                var login = JObject.Parse(body);
                lock (Logins) Logins.Add(login);
                // When UserName is unset, any user name and password open a session, unlike a real
                // Essbase server, which checks the credentials before handing out objects.
                if (UserName != null && ((string)login["userName"] != UserName || (string)login["password"] != Password))
                {
                    status = 401;
                    return new { error = "Cannot connect to Essbase: authentication failed" };
                }
                var sessionId = Guid.NewGuid();
                lock (_sessions) _sessions[sessionId] = Servers.SelectMany(x => x.Tree()).Distinct().ToDictionary(x => x.Id);
                return new { sessionId, objects = Servers.Select(x => x.Id).ToList() };
            }

            var m = Regex.Match(path, @"^/q/essbase/session/([0-9a-fA-F-]{36})/(close|value|linked)(?:/([0-9a-fA-F-]{36}))?$");
            if (verb != "POST" || !m.Success)
            {
                status = 404;
                return new { error = "No route " + verb + " " + path };
            }

            Dictionary<Guid, EssbaseObject> objects;
            var sid = Guid.Parse(m.Groups[1].Value);
            lock (_sessions)
            {
                if (!_sessions.TryGetValue(sid, out objects))
                {
                    status = 404;
                    return new { error = "Unknown session " + sid };
                }
                if (m.Groups[2].Value == "close")
                {
                    _sessions.Remove(sid);
                    return new { result = "Closed" };
                }
            }

            if (!m.Groups[3].Success || !objects.TryGetValue(Guid.Parse(m.Groups[3].Value), out var obj))
            {
                status = 404;
                return new { error = "Unknown object " + m.Groups[3].Value };
            }

            var call = JObject.Parse(body);
            var method = (string)call["methodName"];
            var parameters = (call["methodParameters"] as JArray)?.OrderBy(x => (int)x["order"]).Select(x => (string)x["parameterValue"]).ToList() ?? new List<string>();

            if (m.Groups[2].Value == "linked")
            {
                if (!obj.Linked.TryGetValue(method, out var linked)) throw new MissingMethodException("No linked objects for " + method);
                return new { sessionId = sid, objects = linked.Select(x => x.Id).ToList() };
            }

            // The Java API's property access of IEssBaseObject
            if (method == "getPropertyNames") return new { value = obj.Properties.Keys.ToList() };
            if (method == "getPropertyValueAny")
            {
                if (parameters.Count == 0 || !obj.Properties.TryGetValue(parameters[0], out var property))
                    throw new MissingMethodException("No property " + parameters.FirstOrDefault());
                return new { value = property };
            }
            // Apart from getPropertyValueAny, the method parameters are not used here, so a method
            // gives the same stored value whatever arguments it is sent. A Java API method reached
            // through the real service receives those arguments and can return different values
            // for different ones.
            if (!obj.Values.TryGetValue(method, out var value)) throw new MissingMethodException("No method " + method);
            return new { value };
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
