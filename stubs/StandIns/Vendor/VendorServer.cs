// Stand-in for the vendor documentation service at a connection's FenletiaServerUrl (the
// "/Agent/..." cloud routes and the "/QDService/api/v1//...(key)" local routes), which can't be had
// here. The plan checks are purchase checks: they answer 403 "not allowed" unless the caller of this
// stand-in has allowed them for the API key. The settings requests answer what the caller gave, and
// uploads are kept (gunzipped) in Uploads.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Newtonsoft.Json;

namespace StandIns
{
    public class VendorServer : IDisposable
    {
        public class Upload
        {
            /// <summary>ProcessPADocumentation, ProcessLogfilesForAgent or Automation/GeneratePA.</summary>
            public string Action { get; set; }
            public string ApiKey { get; set; }
            /// <summary>The body, gunzipped when it came with Content-Encoding gzip.</summary>
            public string Body { get; set; }
        }

        private readonly HttpListener _listener;
        private readonly HashSet<string> _documentationAllowed = new HashSet<string>();
        private readonly HashSet<string> _logfilesAllowed = new HashSet<string>();
        private readonly List<Upload> _uploads = new List<Upload>();

        /// <summary>Answer of RetrieveFileFilteringExpression; not found while null.</summary>
        public string FileFilteringExpression { get; set; }
        /// <summary>Answer of RetrieveUsesManualMappings.</summary>
        public bool UsesManualMappings { get; set; }
        /// <summary>Answer of RetrieveManualMappings (serialized as JSON).</summary>
        public object ManualMappings { get; set; } = new object[0];

        /// <summary>The base URL to give a connection as its FenletiaServerUrl.</summary>
        public string Url { get; }

        /// <summary>StandIns.exe Vendor [port] [file filtering expression]</summary>
        public static IDisposable Run(string[] args)
        {
            var server = new VendorServer(args.Length > 0 ? int.Parse(args[0]) : 0);
            if (args.Length > 1) server.FileFilteringExpression = args[1];
            Console.WriteLine("Vendor stand-in at " + server.Url);
            return server;
        }

        /// <summary>Listens on localhost; port 0 takes a free port.</summary>
        public VendorServer(int port = 0)
        {
            if (port == 0) port = Loopback.FreePort();
            Url = "http://localhost:" + port;
            _listener = Loopback.Listen(port, Handle);
        }

        /// <summary>Lets the plan check for documentation generation pass for this API key.</summary>
        public void AllowDocumentationGeneration(string apiKey)
        {
            lock (_documentationAllowed) _documentationAllowed.Add(apiKey);
        }

        /// <summary>Lets the plan check for logfile generation pass for this API key.</summary>
        public void AllowLogfileGeneration(string apiKey)
        {
            lock (_logfilesAllowed) _logfilesAllowed.Add(apiKey);
        }

        public IList<Upload> Uploads
        {
            get { lock (_uploads) return _uploads.ToList(); }
        }

        private static readonly Regex LocalRoute = new Regex(@"^/QDService/api/v1//(?<action>[A-Za-z/]+)\((?<key>[^)]*)\)$");

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var rawPath = request.RawUrl.Split('?')[0];

            string action, apiKey;
            var local = LocalRoute.Match(Uri.UnescapeDataString(rawPath));
            if (local.Success)
            {
                action = local.Groups["action"].Value;
                apiKey = local.Groups["key"].Value;
            }
            else if (rawPath.StartsWith("/Agent/"))
            {
                action = rawPath.Substring("/Agent/".Length);
                apiKey = HttpUtility.ParseQueryString(request.Url.Query)["rawToken"];
            }
            else
            {
                Loopback.Reply(context, 404, "Not found");
                return;
            }

            switch (request.HttpMethod + " " + action)
            {
                case "GET CheckPlanForDocumentationGenerationForCustomer":
                    lock (_documentationAllowed) PlanAnswer(context, apiKey != null && _documentationAllowed.Contains(apiKey));
                    return;
                case "GET CheckPlanForLogfileGenerationForCustomer":
                    lock (_logfilesAllowed) PlanAnswer(context, apiKey != null && _logfilesAllowed.Contains(apiKey));
                    return;
                case "GET RetrieveFileFilteringExpression":
                    if (FileFilteringExpression == null) Loopback.Reply(context, 404, JsonConvert.SerializeObject("No file filtering expression set."));
                    else Loopback.Reply(context, 200, JsonConvert.SerializeObject(FileFilteringExpression));
                    return;
                case "GET RetrieveUsesManualMappings":
                    Loopback.Reply(context, 200, JsonConvert.SerializeObject(UsesManualMappings));
                    return;
                case "GET RetrieveManualMappings":
                    Loopback.Reply(context, 200, JsonConvert.SerializeObject(ManualMappings));
                    return;
                case "POST ProcessPADocumentation":
                case "POST ProcessLogfilesForAgent":
                case "POST Automation/GeneratePA":
                    var body = ReadBody(request);
                    lock (_uploads) _uploads.Add(new Upload { Action = action, ApiKey = apiKey, Body = body });
                    Loopback.Reply(context, 200, JsonConvert.SerializeObject(true));
                    return;
                default:
                    Loopback.Reply(context, 404, JsonConvert.SerializeObject("Unknown request " + action));
                    return;
            }
        }

        private static void PlanAnswer(HttpListenerContext context, bool allowed)
        {
            if (allowed) Loopback.Reply(context, 200, JsonConvert.SerializeObject(true));
            else Loopback.Reply(context, 403, JsonConvert.SerializeObject("Your plan does not allow this."));
        }

        private static string ReadBody(HttpListenerRequest request)
        {
            Stream stream = request.InputStream;
            if (string.Equals(request.Headers["Content-Encoding"], "gzip", StringComparison.OrdinalIgnoreCase))
                stream = new GZipStream(stream, CompressionMode.Decompress);
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
        }
    }
}
