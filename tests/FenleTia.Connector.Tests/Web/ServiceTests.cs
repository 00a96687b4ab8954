// The service's start-up and its HTTP API (connections, validation, history, admin console).
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Hangfire;
using Hangfire.Storage;
using Hyperion.Owin.Web.Repositories;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using static FenleTia.Connector.Tests.Web.WebService;

namespace FenleTia.Connector.Tests.Web
{
    /// <summary>
    /// Exercises the shared service's HTTP API, and one test starts and stops a second service
    /// instance. Recurring jobs are checked in Hangfire's current JobStorage under ids of the form
    /// connectionId-jobName.
    /// </summary>
    public class ServiceTests
    {
        private static bool HasRecurringJob(string id)
        {
            // The storage connection is disposed after the single query.
            using (var connection = JobStorage.Current.GetConnection())
                return connection.GetRecurringJobs().Any(x => x.Id == id);
        }

        private static string Cron(string id)
        {
            // Single throws if the recurring job is missing, so a failed schedule shows up as an
            // exception rather than a wrong cron.
            using (var connection = JobStorage.Current.GetConnection())
                return connection.GetRecurringJobs().Single(x => x.Id == id).Cron;
        }

        [Test]
        public void StartSeedsSettingsAndStopClosesTheServer()
        {
            // This is a second service on its own free port, separate from the shared one the
            // fixture started.
            var service = StartService(out var url);
            using (var client = new HttpClient { BaseAddress = new Uri(url) })
            {
                Assert.AreEqual(HttpStatusCode.OK, client.GetAsync("api/connections").Result.StatusCode);
                var config = new ServerConfigRepository();
                // Start-up seeds a 24-character EncryptionSalt and EncryptionPassword and a
                // PABatchSize of 10.
                Assert.AreEqual(24, config.FindByName("EncryptionSalt").Length);
                Assert.AreEqual(24, config.FindByName("EncryptionPassword").Length);
                Assert.AreEqual("10", config.FindByName("PABatchSize"));
                // WebService deleted the database before the shared service started, so exactly
                // eight migration rows are expected.
                Assert.AreEqual(8, new MigrationRepository().GetAll().Count());

                StopService(service);
                // Once stopped, nothing listens on the port, so the request must throw.
                Assert.Catch(() => client.GetAsync("api/connections").Wait());
            }
        }

        [Test]
        public void ConnectionsAreCreatedReadUpdatedAndDeleted()
        {
            var fileName = Unique("File");
            var restName = Unique("Rest");
            // Only the file connection asks for a documentation schedule, which is why it alone
            // gets a recurring job.
            var file = Post("api/connections", NewConnection(fileName, "key", 0, TempFolder(), documentationSchedule: true));
            var rest = Post("api/connections", NewConnection(restName, "key", 3, Tm1.Url));
            var fileId = (int)file["connectionId"];
            var restId = (int)rest["connectionId"];
            Assert.IsTrue(HasRecurringJob($"{fileId}-Generating Documentation"));

            var names = Get("api/connections").Select(x => (string)x["name"]).ToList();
            CollectionAssert.IsSupersetOf(names, new[] { fileName, restName });
            var read = Get($"api/connections/{restId}");
            // Tm1.Url is compared without its trailing slash.
            Assert.AreEqual(Tm1.Url.TrimEnd('/'), (string)read["planningAnalyticsConnection"]["connectionString"]);
            Assert.AreEqual(3, (int)read["planningAnalyticsConnection"]["connectionType"]);

            // A second connection of the same name, without a key or a valid server URL, is refused.
            var (status, errors) = Send(HttpMethod.Post, "api/connections", new { name = fileName, type = "TM1", fenletiaServerUrl = "not a url", fenletiaIntegrationType = "Cloud" });
            // The refused POST lists its errors under connection, then the field name, then
            // errors.
            Assert.AreEqual(HttpStatusCode.BadRequest, status);
            Assert.AreEqual($"A connection with the name {fileName} already exists.", (string)errors["connection"]["name"]["errors"][0]);
            Assert.AreEqual("Please enter your FenleTia API key.", (string)errors["connection"]["fenletiaApiKey"]["errors"][0]);
            Assert.AreEqual("Please enter a valid URL.", (string)errors["connection"]["fenletiaServerUrl"]["errors"][0]);

            var edited = (JObject)Get($"api/connections/{fileId}");
            edited["name"] = fileName + " renamed";
            // Turning the schedule off on update must remove the recurring job, as the check below
            // confirms.
            edited["schedule"]["enabled"] = false;
            Assert.AreEqual(HttpStatusCode.OK, Send(HttpMethod.Put, $"api/connections/{fileId}", edited).Status);
            Assert.AreEqual(fileName + " renamed", (string)Get($"api/connections/{fileId}")["name"]);
            Assert.IsFalse(HasRecurringJob($"{fileId}-Generating Documentation"));

            // The DELETE response body is the id of the deleted connection.
            Assert.AreEqual(restId, (int)Send(HttpMethod.Delete, $"api/connections/{restId}").Body);
            Assert.IsFalse(Get("api/connections").Any(x => (int)x["connectionId"] == restId));
        }

        [Test]
        public void ScheduleTimeIsConvertedToUtcInTheCron()
        {
            // In a half-hour zone the minute changes too: 12:30 in India (UTC+5:30) is 07:00 UTC.
            var tz = Environment.GetEnvironmentVariable("TZ");
            // Setting TZ and clearing TimeZoneInfo's cache makes the process read the new local
            // zone. The finally block undoes both steps.
            Environment.SetEnvironmentVariable("TZ", "Asia/Kolkata");
            TimeZoneInfo.ClearCachedData();
            try
            {
                var body = JObject.FromObject(NewConnection(Unique("Cron"), "key", 3, Tm1.Url));
                body["schedule"] = JObject.FromObject(new { enabled = true, frequency = "Weekly", hour = 12, minute = 30, monday = true, scheduleType = "Documentation" });
                body["lfsaSchedule"] = JObject.FromObject(new { enabled = true, frequency = "Monthly", hour = 12, minute = 30, day = 15, scheduleType = "Logfiles" });
                var id = (int)Post("api/connections", body)["connectionId"];
                // The cron fields are minute, hour, day of month, month and weekday: minute 0,
                // hour 7, and Monday as day 1.
                Assert.AreEqual("0 7 * * 1", Cron($"{id}-Generating Documentation"));
                // The monthly schedule keeps day 15, because 07:00 UTC is still the same day.
                Assert.AreEqual("0 7 15 * *", Cron($"{id}-Generating Logfiles for TM1"));
            }
            finally
            {
                // Restoring a null value removes TZ again, so later tests see the original zone.
                Environment.SetEnvironmentVariable("TZ", tz);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Test]
        public void ScheduleDayMovesWithTheUtcTime()
        {
            // 03:30 on Monday the 15th in Tokyo (UTC+9) is 18:30 UTC on Sunday the 14th.
            var tz = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "Asia/Tokyo");
            TimeZoneInfo.ClearCachedData();
            try
            {
                var body = JObject.FromObject(NewConnection(Unique("Cron"), "key", 3, Tm1.Url, documentationSchedule: true));
                body["lfsaSchedule"] = JObject.FromObject(new { enabled = true, frequency = "Monthly", hour = 3, minute = 30, day = 15, scheduleType = "Logfiles" });
                var id = (int)Post("api/connections", body)["connectionId"];
                // Sunday is weekday 0, so Monday's schedule moves back one day.
                Assert.AreEqual("30 18 * * 0", Cron($"{id}-Generating Documentation"));
                // The day of month moves from 15 to 14 along with the UTC time.
                Assert.AreEqual("30 18 14 * *", Cron($"{id}-Generating Logfiles for TM1"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", tz);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Test]
        public void ConnectionWithoutSchedulesOrListsIsCreatedAndUpdated()
        {
            var body = JObject.FromObject(NewConnection(Unique("Bare"), "key", 3, Tm1.Url));
            // Both schedule objects are removed, so creation is tested with neither present.
            body.Remove("schedule");
            body.Remove("lfsaSchedule");
            var id = (int)Post("api/connections", body)["connectionId"];

            var edited = (JObject)Get($"api/connections/{id}");
            // These lists are dropped from the body read back, so the update is tested without
            // them.
            edited.Remove("essbaseServerConfigurations");
            edited.Remove("planningConfigurations");
            edited["name"] = (string)edited["name"] + " renamed";
            Assert.AreEqual(HttpStatusCode.OK, Send(HttpMethod.Put, $"api/connections/{id}", edited).Status);
            Assert.AreEqual((string)edited["name"], (string)Get($"api/connections/{id}")["name"]);
        }

        [Test]
        public void ValidateChecksTheFolderOrLogsInToTm1()
        {
            // Type 0 validation succeeds only when the folder exists.
            Assert.IsTrue((bool)Post("api/connections/validate", new { connectionType = 0, configurationDirectory = TempFolder() }));
            Assert.IsFalse((bool)Post("api/connections/validate", new { connectionType = 0, configurationDirectory = "/no/such/folder" }));
            // Type 3 logs in to the shared Tm1 server: an empty password is accepted and a wrong
            // one is refused.
            Assert.IsTrue((bool)Post("api/connections/validate", new { connectionType = 3, connectionString = Tm1.Url, userName = "Admin", password = "", authenticationType = 0 }));
            Assert.IsFalse((bool)Post("api/connections/validate", new { connectionType = 3, connectionString = Tm1.Url, userName = "Admin", password = "wrong", authenticationType = 0 }));
        }

        [Test]
        public void HistoryListsGenerationAndLogfileRuns()
        {
            var id = (int)Post("api/connections", NewConnection(Unique("History"), "history-key", 3, Tm1.Url))["connectionId"];
            // Neither job is awaited; the history rows must exist as soon as the POST returns.
            var generation = (int)Post($"api/generate/{id}")["generationStatusId"];
            var logfiles = (int)Post($"api/generateLogfiles/{id}")["logfileGenerationStatusId"];

            Assert.IsTrue(Get("api/generate/history?currentPage=1&pageSize=100").Any(x => (int)x["generationStatusId"] == generation));
            // The connection is new, so its history holds exactly this one run.
            Assert.AreEqual(generation, (int)Get($"api/generate/connection/{id}/history").Single()["generationStatusId"]);
            Assert.IsTrue(Get("api/generateLogfiles/logfilehistory?currentPage=1&pageSize=100").Any(x => (int)x["logfileGenerationStatusId"] == logfiles));
            Assert.AreEqual(logfiles, (int)Get($"api/generateLogfiles/connection/{id}/logfilehistory?currentPage=1&pageSize=5").Single()["logfileGenerationStatusId"]);
        }

        [Test]
        public void AdminConsoleIsServedWithIndexFallback()
        {
            // The empty path serves the console's index page.
            var index = Client.GetAsync("").Result;
            Assert.AreEqual(HttpStatusCode.OK, index.StatusCode);
            StringAssert.Contains("<title>FenleTia Connector</title>", index.Content.ReadAsStringAsync().Result);

            // A client route with no matching file still answers 200 with HTML, which is the index
            // fallback.
            var route = Client.GetAsync("connections/edit/1").Result;
            Assert.AreEqual(HttpStatusCode.OK, route.StatusCode);
            Assert.AreEqual("text/html", route.Content.Headers.ContentType.MediaType);
        }
    }
}
