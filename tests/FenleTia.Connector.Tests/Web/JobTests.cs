// Documentation and logfile jobs queued through the API run in Hangfire, pass the vendor
// stand-in's plan check only when the test allows it, and upload to it.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using static FenleTia.Connector.Tests.Web.WebService;

namespace FenleTia.Connector.Tests.Web
{
    /// <summary>
    /// Drives the jobs through the HTTP API of the shared service from WebService. Results are read
    /// from history rows and from the Vendor server's recorded uploads.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// These are the status ids the history rows report in generationStatuses and
        /// logfileGenerationStatuses.
        /// </summary>
        private const int Success = 1, Error = 2, Running = 3;

        /// <summary>Polls the connection's history until the status row has left Running.</summary>
        private static JToken WaitFor(string historyPath, string idName, int statusId, string statusName)
        {
            // The stopwatch bounds polling at 120 seconds. After that the row is returned while
            // still Running, so the test fails on its status check instead of waiting forever.
            var watch = Stopwatch.StartNew();
            while (true)
            {
                // Single throws unless exactly one history row has this status id.
                var row = Get(historyPath).Single(x => (int)x[idName] == statusId);
                if ((int)row[statusName] != Running || watch.Elapsed > TimeSpan.FromSeconds(120)) return row;
                Thread.Sleep(500);
            }
        }

        private static JToken Generate(int connectionId)
        {
            // The POST only queues the job and returns its status id, so completion has to be
            // polled for.
            var statusId = (int)Post($"api/generate/{connectionId}")["generationStatusId"];
            return WaitFor($"api/generate/connection/{connectionId}/history", "generationStatusId", statusId, "generationStatuses");
        }

        private static JToken GenerateLogfiles(int connectionId)
        {
            var statusId = (int)Post($"api/generateLogfiles/{connectionId}")["logfileGenerationStatusId"];
            return WaitFor($"api/generateLogfiles/connection/{connectionId}/logfilehistory", "logfileGenerationStatusId", statusId, "logfileGenerationStatuses");
        }

        private static int Create(string apiKey, int connectionType, string connectionString)
        {
            // The Unique name keeps this connection apart from those other tests create in the
            // same service database.
            return (int)Post("api/connections", NewConnection(Unique("Job"), apiKey, connectionType, connectionString))["connectionId"];
        }

        private static JArray UploadedObjects(string apiKey)
        {
            // Each test uses a Unique key, so exactly one documentation upload is expected; a
            // second one would make Single throw.
            var upload = Vendor.Uploads.Single(x => x.ApiKey == apiKey && x.Action == "ProcessPADocumentation");
            return (JArray)JObject.Parse(upload.Body)["Objects"];
        }

        private static bool Has(JArray objects, string logicalName, string name)
        {
            return objects.Any(x => (string)x["LogicalName"] == logicalName && (string)x["Name"] == name);
        }

        /// <summary>Runs a documentation job for a new connection allowed by the plan and checks the model uploaded.</summary>
        private static void AssertModelUploaded(string key, int connectionType, string connectionString)
        {
            // This must come before Generate; without it the plan check fails, as
            // WithoutThePlanBothJobsEndInError shows.
            Vendor.AllowDocumentationGeneration(key);

            var row = Generate(Create(key, connectionType, connectionString));

            // The history row's message becomes the failure text, so a job error shows why it
            // failed.
            Assert.AreEqual(Success, (int)row["generationStatuses"], (string)row["message"]);
            var objects = UploadedObjects(key);
            Assert.That(Has(objects, "TM1.Cube", "Sales") && Has(objects, "TM1.Dimension", "Region"), objects.ToString());
        }

        [Test]
        public void FileConnectionUploadsTheDataFolderModel()
        {
            var folder = TempFolder();
            // Empty files are enough here, because the assertion expects only the cube Sales and
            // the dimension Region from this folder.
            File.WriteAllText(Path.Combine(folder, "Region.dim"), "");
            File.WriteAllText(Path.Combine(folder, "Sales.cub"), "");

            AssertModelUploaded(Unique("file-key"), 0, folder);
        }

        [Test]
        public void RestConnectionUploadsTheServerModel()
        {
            AssertModelUploaded(Unique("rest-key"), 3, Tm1.Url);
        }

        [Test]
        public void LogfilesAreUploadedAndTheNextRunAsksForTheDelta()
        {
            var key = Unique("log-key");
            Vendor.AllowLogfileGeneration(key);
            var id = Create(key, 3, Tm1.Url);
            // The key in the message text tells this test's log line apart from lines other tests
            // add to the shared Tm1 server.
            Tm1.AddMessage("INFO", "TM1.Server", "first " + key);

            var first = GenerateLogfiles(id);
            Assert.AreEqual(Success, (int)first["logfileGenerationStatuses"], (string)first["message"]);
            StringAssert.Contains("first " + key, Vendor.Uploads.Last(x => x.ApiKey == key).Body);
            // After the first run, the connection must have stored a non-empty messageLogDeltaUrl
            // for the next run to use.
            Assert.IsNotEmpty((string)Get($"api/connections/{id}")["planningAnalyticsConnection"]["messageLogDeltaUrl"]);

            Tm1.AddMessage("INFO", "TM1.Server", "second " + key);
            var second = GenerateLogfiles(id);
            Assert.AreEqual(Success, (int)second["logfileGenerationStatuses"], (string)second["message"]);
            var upload = Vendor.Uploads.Last(x => x.ApiKey == key).Body;
            StringAssert.Contains("second " + key, upload);
            // The second upload must not repeat the first message, which shows the second run read
            // only the log entries after the stored delta.
            StringAssert.DoesNotContain("first " + key, upload);
        }

        [Test]
        public void UnreachableServiceEndsBothJobsInError()
        {
            var body = JObject.FromObject(NewConnection(Unique("Job"), Unique("offline-key"), 3, Tm1.Url));
            // FreePort gives a port nothing listens on, so every call the service makes to this
            // URL fails.
            body["fenletiaServerUrl"] = $"http://127.0.0.1:{StandIns.Loopback.FreePort()}";
            var id = (int)Post("api/connections", body)["connectionId"];

            Assert.AreEqual(Error, (int)Generate(id)["generationStatuses"]);
            Assert.AreEqual(Error, (int)GenerateLogfiles(id)["logfileGenerationStatuses"]);
        }

        [Test]
        public void WithoutThePlanBothJobsEndInError()
        {
            // The key is never allowed through Vendor, so the plan check refuses both jobs.
            var id = Create(Unique("no-plan"), 3, Tm1.Url);

            var generation = Generate(id);
            var logfiles = GenerateLogfiles(id);

            Assert.AreEqual(Error, (int)generation["generationStatuses"]);
            Assert.AreEqual("Something went wrong when generating your documentation, details as follows: Plan limits exceeded.", (string)generation["message"]);
            Assert.AreEqual(Error, (int)logfiles["logfileGenerationStatuses"]);
            Assert.AreEqual("Something went wrong when generating your logfiles, details as follows: Plan limits exceeded.", (string)logfiles["message"]);
            // Unique prefixes keys with no-plan, so this confirms that neither refused job
            // uploaded anything.
            Assert.IsFalse(Vendor.Uploads.Any(x => x.ApiKey.StartsWith("no-plan")));
        }
    }
}
