// Starts the program's service (AdminService.OnStart, as mono-service does) on a free port, with the
// vendor documentation stand-in and the TM1 REST stand-in, for the Web tests; stops it at the end.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using Hyperion.Owin.Web;
using Hyperion.Owin.Web.Repositories;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using StandIns;

namespace FenleTia.Connector.Tests.Web
{
    /// <summary>
    /// As a SetUpFixture, Start runs once before every test in this namespace and Stop runs once
    /// after all of them.
    /// </summary>
    [SetUpFixture]
    public class WebService
    {
        /// <summary>
        /// This is the shared service instance; Client, Vendor and Tm1 belong to the same fixture.
        /// </summary>
        private static AdminService _service;

        public static HttpClient Client { get; private set; }
        public static VendorServer Vendor { get; private set; }
        public static Tm1Server Tm1 { get; private set; }

        [OneTimeSetUp]
        public void Start()
        {
            Vendor = new VendorServer();
            // This is set before any test runs.
            Vendor.FileFilteringExpression = "CUB|DIM|PRO|CHO|RUX|VUE|SUB|CFG|QSON|ELE";
            // The Tm1 server loads its model from Tm1/model.json in the test output directory.
            Tm1 = Tm1Server.StartFromFile(Path.Combine(TestContext.CurrentContext.TestDirectory, "Tm1", "model.json"));
            // A fresh database, so the service creates its tables (other tests may have left one).
            File.Delete(BaseRepository.DatabaseLocation);
            _service = StartService(out var url);
            // Client targets localhost on the same port the service was started on.
            Client = new HttpClient { BaseAddress = new Uri(url) };
        }

        [OneTimeTearDown]
        public void Stop()
        {
            StopService(_service);
            // The null-conditional calls let Stop run even if Start failed part-way.
            Client?.Dispose();
            Vendor?.Dispose();
            Tm1?.Dispose();
        }

        /// <summary>Starts an AdminService with the app setting baseAddress on a free port; url is where it answers.</summary>
        public static AdminService StartService(out string url)
        {
            // The + host binds every address, while callers use the localhost form returned in
            // url.
            var port = Loopback.FreePort();
            SetAppSetting("baseAddress", $"http://+:{port}/");
            url = $"http://localhost:{port}/";
            var service = new AdminService(false);
            // TestStartup is non-public, so it is found and invoked through reflection with an
            // empty argument array.
            typeof(AdminService).GetMethod("TestStartup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, new object[] { new string[0] });
            return service;
        }

        public static void StopService(AdminService service)
        {
            // TestStop is likewise non-public and is invoked with no arguments.
            typeof(AdminService).GetMethod("TestStop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, null);
        }

        private static void SetAppSetting(string key, string value)
        {
            // Mono builds AppSettings anew at each read from the configuration it keeps.
            var system = typeof(ConfigurationManager).GetProperty("ConfigurationSystem", BindingFlags.Static | BindingFlags.NonPublic)?.GetValue(null);
            // When this Configuration object is reachable, the key is replaced inside it and the
            // method returns.
            if (system?.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(system) is Configuration configuration)
            {
                configuration.AppSettings.Settings.Remove(key);
                configuration.AppSettings.Settings.Add(key, value);
                return;
            }
            var settings = ConfigurationManager.AppSettings;
            // Otherwise the AppSettings collection is made writable by clearing the _readOnly
            // field of NameObjectCollectionBase, so the indexer assignment does not throw.
            var readOnly = typeof(NameObjectCollectionBase).GetField("_readOnly", BindingFlags.Instance | BindingFlags.NonPublic);
            readOnly.SetValue(settings, false);
            settings[key] = value;
        }

        public static (HttpStatusCode Status, JToken Body) Send(HttpMethod method, string path, object body = null)
        {
            // A content body is always sent: an empty string with no object, JSON otherwise, even
            // on GET and DELETE.
            var request = new HttpRequestMessage(method, path)
            {
                Content = new StringContent(body == null ? "" : JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")
            };
            using (var response = Client.SendAsync(request).Result)
            {
                var text = response.Content.ReadAsStringAsync().Result;
                JToken json = null;
                // An empty response gives null, and a body that is not JSON, such as HTML, is kept
                // as a string token.
                try { json = text.Length == 0 ? null : JToken.Parse(text); } catch (JsonException) { json = text; }
                return (response.StatusCode, json);
            }
        }

        public static JToken Get(string path)
        {
            var (status, body) = Send(HttpMethod.Get, path);
            // The path and the body go into the failure message, so an API error shows its
            // response.
            Assert.AreEqual(HttpStatusCode.OK, status, path + ": " + body);
            return body;
        }

        public static JToken Post(string path, object body = null)
        {
            var (status, json) = Send(HttpMethod.Post, path, body);
            Assert.AreEqual(HttpStatusCode.OK, status, path + ": " + json);
            return json;
        }

        /// <summary>A connection body as the admin console sends it; type 0 reads a folder, type 3 the TM1 REST API.</summary>
        public static object NewConnection(string name, string apiKey, int connectionType, string connectionString, bool documentationSchedule = false)
        {
            // Property names are written in the casing the API expects, and serialize as written.
            return new
            {
                name,
                type = "TM1",
                fenletiaServerUrl = Vendor.Url,
                fenletiaApiKey = apiKey,
                fenletiaIntegrationType = "Cloud",
                planningAnalyticsConnection = new
                {
                    connectionType,
                    connectionString,
                    userName = "Admin",
                    password = "",
                    authenticationType = 0
                },
                schedule = new { enabled = documentationSchedule, frequency = "Weekly", hour = 3, minute = 30, monday = true, scheduleType = "Documentation" },
                lfsaSchedule = new { enabled = false, scheduleType = "Logfiles" }
            };
        }

        /// <summary>
        /// The first 8 hex characters of a GUID are appended, so repeated runs against the shared
        /// database do not collide on names.
        /// </summary>
        public static string Unique(string name) => name + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>A new empty folder under the temp path, for file connections.</summary>
        public static string TempFolder()
        {
            // The folder is created empty and is not removed afterwards.
            var folder = Path.Combine(Path.GetTempPath(), "web-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
