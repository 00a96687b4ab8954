/*
 * Reads new message log entries for a connection and posts them as gzip-compressed JSON to the
 * connection's configured server, tracking progress in a LogfileStatus record. The full overload
 * first rejects Local integrations and non-PlanningAnalytics connection types, then asks the
 * server whether the customer's plan allows a run. It reads the encryption settings, decrypts the
 * connection password and reads entries from the stored delta URL, then saves the new delta URL.
 * After that it serializes and uploads the entries and marks the status Success. Most failure
 * paths set the status to Error with the exception message and rethrow, so the Hangfire job is
 * also marked failed.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.ComponentModel;
using System.IO.Compression;
using Hangfire;
using Hyperion.Owin.Web.Models;
using Hyperion.Owin.Web.Repositories;
using Hyperion.Helpers;
using Integration.Services.Api;
using Integration.Services.Api.Messages;
using Integration.Services.Clients.v1.Cubes;
using LogFileSearchAnalysisLib.Logstash;
using Newtonsoft.Json;
using NLog;
using RalroRex;
using RalroRex.Encryption;

namespace Hyperion.Owin.Web.Jobs
{
    /// <summary>
    /// Has no fields; every method builds its own repositories, so any fresh instance can run a
    /// queued call.
    /// </summary>
    public class LogfileGenerationJob
    {
        /// <summary>
        /// Initialises the progress of a logfile generation job
        /// </summary>
        [Queue("default"), DisplayName("{0}-{1}-Generating Logfiles for TM1")]
        public async Task GenerateLogfilesForTM1Async(int connectionId, string connectionName)
        {
            // This overload has no status record to start from, so it creates one with an empty
            // username and the controller's starting message, then passes the new ID to the full
            // overload.
            var start = new LogfileStatus
            {
                LogfileGenerationStatuses = LogfileGenerationStatuses.Running,
                ConnectionId = connectionId,
                LogfileGenerationDate = DateTime.UtcNow,
                ConnectionName = connectionName,
                Username = string.Empty,
                Message = "Preparing your logfiles"
            };

            var logfileGenerationStatusRepository = new LogfileGenerationStatusRepository();

            var status = logfileGenerationStatusRepository.Create(start);

            // Awaited, so any exception from the full overload also fails this job.
            await GenerateLogfilesForTM1Async(connectionId, connectionName, status.LogfileGenerationStatusId, string.Empty);
        }

        /// <summary>
        /// The display name is formatted from the first two arguments, so connection 7 named Sales
        /// appears as "7-Sales-Generating Logfiles for TM1". generationStatusId must name an
        /// existing record, because the loaded status is updated without a null check.
        /// </summary>
        [Queue("default"), DisplayName("{0}-{1}-Generating Logfiles for TM1")]
        public async Task GenerateLogfilesForTM1Async(int connectionId, string connectionName, int generationStatusId, string username = null, string password = null)
        {
            var connectionRepository = new ConnectionRepository();

            var connection = connectionRepository.Find(connectionId);

            // Both checks throw before the status record is loaded, so they leave that record as
            // it was.
            if (connection.FenletiaIntegrationType == IntegrationType.Local)
            {
                throw new Exception($"Logfile generation not supported for FenleTia Local connections.");
            }
            else if (connection.PlanningAnalyticsConnection.ConnectionType != (int) Hyperion.Contracts.PlanningAnalyticsConnectionType.PlanningAnalytics)
            {
                throw new Exception($"Logfile generation not supported for file based connections.");
            }

            var logfileGenerationStatusRepository = new LogfileGenerationStatusRepository();
            var status = logfileGenerationStatusRepository.Get(generationStatusId);

            Program.Logger.Info($"Logfile construction for connection {connectionName} started.");

            bool isLogfileGenerationAllowed;
            try
            {
                // The helper returns true only for a 200 OK reply, returns false for any other
                // status and throws when the request fails; a throw is recorded on the status here
                // and then rethrown.
                isLogfileGenerationAllowed = IsLogfileGenerationAllowed(connection.FenletiaIntegrationType, connection.FenletiaServerUrl, connection.FenletiaApiKey).Result;
            }
            catch (Exception e)
            {
                status.Message = $"Something went wrong when generating your logfiles, details as follows: {e.Message}";
                status.LogfileGenerationStatuses = LogfileGenerationStatuses.Error;
                logfileGenerationStatusRepository.Update(status);

                throw;
            }

            // Any non-OK answer from the plan check is reported as plan limits exceeded.
            if (!isLogfileGenerationAllowed)
            {
                var exception = "Plan limits exceeded.";
                status.Message = $"Something went wrong when generating your logfiles, details as follows: {exception}";
                status.LogfileGenerationStatuses = LogfileGenerationStatuses.Error;
                logfileGenerationStatusRepository.Update(status);

                Program.Logger.Fatal($"Failed to generate logfiles with the following error: {exception}");

                throw new Exception(exception);
            }

            // The timer covers only the credential setup and the log read; it stops before
            // serialization and upload, so the logged time excludes sending.
            var timer = new Stopwatch();
            timer.Start();

            // Get both the salt value from ServerConfig Repo
            var serverConfigRepository = new ServerConfigRepository();
            // Both settings are needed to decrypt the stored connection password; if either is
            // null or empty the run fails before any log is read.
            var salt = serverConfigRepository.FindByName("EncryptionSalt");
            var encryptionPassword = serverConfigRepository.FindByName("EncryptionPassword");

            if (string.IsNullOrEmpty(salt) || string.IsNullOrEmpty(encryptionPassword))
            {
                var e = new Exception($"Cannot generate logfiles. Encryption details not set.");
                status.Message = $"Something went wrong when generating your logfiles, details as follows: {e.Message}";
                status.LogfileGenerationStatuses = LogfileGenerationStatuses.Error;
                logfileGenerationStatusRepository.Update(status);

                Program.Logger.Fatal(e, "Failed to generate logfiles with the following error");

                throw e;
            }

            var logfileEntries = new List<MessageLogEntry>();

            // Decryption failures, log read errors and repository errors in this block all land in
            // the catch below, which marks the status Error.
            try
            {
                //Authenticate for communication with the TM1 server
                var auth = new AuthenticationDetails
                {
                    Type = (AuthenticationType)connection.PlanningAnalyticsConnection.AuthenticationType,
                    CamNamespace = connection.PlanningAnalyticsConnection.CamNamespace,
                    Password = AesEncryption.Decrypt(connection.PlanningAnalyticsConnection.Password, encryptionPassword + serverConfigRepository.GetFancyString(), salt, EncryptionType.v2),
                    Url = connection.PlanningAnalyticsConnection.ConnectionString,
                    Username = connection.PlanningAnalyticsConnection.UserName,
                    IgnoreSslErrors = connection.PlanningAnalyticsConnection.IgnoreCertificateErrors
                };

                // The log reader gets only the name and the delta URL, which records where the
                // previous read ended.
                var connectionForLogfiles = new Fenletia.Connections.Connection
                {
                    Name = connection.Name,
                    MessageLogDeltaUrl = connection.PlanningAnalyticsConnection.MessageLogDeltaUrl
                };

                var logApiInterpreter = new LogApiInterpreter(connectionForLogfiles, Program.Logger);

                // The new token is taken before the read, so messages logged during the read are
                // read again on the next run rather than skipped.
                var newDeltaUrl = logApiInterpreter.CreateNewDeltaUrl(auth);
                // The cast needs GetLogfiles to return a List<MessageLogEntry> at runtime; any
                // other type raises InvalidCastException, handled by the catch below.
                logfileEntries = (List<MessageLogEntry>)logApiInterpreter.GetLogfiles(auth);
                // The new delta URL is assigned and saved only after the read succeeds; if the
                // read throws, the stored URL is unchanged and the next run covers the same range
                // again.
                connection.PlanningAnalyticsConnection.MessageLogDeltaUrl = newDeltaUrl;

                connectionRepository.Update(connection);
            }
            catch (Exception e)
            {
                status.Message = $"Something went wrong when generating your logfiles, details as follows: {e.Message}";
                status.LogfileGenerationStatuses = LogfileGenerationStatuses.Error;
                logfileGenerationStatusRepository.Update(status);

                Program.Logger.Fatal(e, "Failed to generate logfiles with the following error");

                throw e;
            }

            timer.Stop();

            Program.Logger.Info($"Logfile construction for connection {connectionName} completed. Time elapsed: {timer.Elapsed.TotalSeconds}s");

            Program.Logger.Info($"Preparing to send logfiles to FenleTia {connection.FenletiaIntegrationType} for processing.");

            var serializer = new JsonSerializerSettings();
            serializer.Converters.Add(new Newtonsoft.Json.Converters.JavaScriptDateTimeConverter());
            serializer.NullValueHandling = NullValueHandling.Ignore;

            var logfiles = "";
            try
            {
                logfiles = JsonConvert.SerializeObject(logfileEntries, new xContextConverter());
            }
            catch (Exception e)
            {
                throw e;
            }

            // Example: a base ending in "/api/Agent" is cut to "/api", and the line below appends
            // "/Agent/ProcessLogfilesForAgent", so the path never doubles "/Agent". The trimmed
            // value is not saved, because the connection was last updated before this point.
            if (connection.FenletiaServerUrl.EndsWith("/Agent"))
                connection.FenletiaServerUrl = connection.FenletiaServerUrl.Remove(connection.FenletiaServerUrl.Length - "/Agent".Length); //remove the extra '/Agent' part button ensure the '/api' bit remains for all non-hetzner instances
            // EscapeDataString percent-encodes the API key, so characters such as '+' or '/'
            // survive in the query string.
            var url = connection.FenletiaServerUrl + "/Agent/ProcessLogfilesForAgent?rawToken=" + Uri.EscapeDataString(connection.FenletiaApiKey);

            var request = WebRequest.Create(url) as HttpWebRequest;

            if (request == null)
                throw new Exception("Failed to create web request");

            request.ContentType = "text/json";
            request.Method = HttpMethod.Post.Method;
            // Declares the body as gzip so the server knows to inflate what the GZipStream below
            // writes.
            request.Headers.Add(HttpRequestHeader.ContentEncoding, "gzip");
            // Authenticates as the account the process runs under.
            request.Credentials = CredentialCache.DefaultCredentials;

            byte[] byteData = UTF8Encoding.UTF8.GetBytes(logfiles);

            // 1,200,000 ms is 20 minutes, the same limit the plan check sets on its HttpClient.
            request.Timeout = 1200000;

            try
            {
                // The GZipStream must be disposed before the request stream closes and before
                // GetResponse, because disposal writes the gzip footer; without it the server
                // would get a truncated body.
                using (var postStream = request.GetRequestStream())
                {
                    using (var zipStream = new GZipStream(postStream, CompressionMode.Compress))
                    {
                        zipStream.Write(byteData, 0, byteData.Length);
                    }
                }

                Program.Logger.Info($"Post size is {request.ContentLength / 1048576}");

                // GetResponse sends the request and throws WebException for a non-success status;
                // on success the response body is not read, only a log line is written.
                using (var response = (HttpWebResponse)request.GetResponse())
                {

                    using (var reader = new StreamReader(response.GetResponseStream(), Encoding.Default))
                    {
                        Program.Logger.Info($"Sent to FenleTia {connection.FenletiaIntegrationType}");
                    }
                }
            }
            catch (WebException e)
            {
                // For HTTP error replies e.Response holds the server's answer and its body is
                // logged; for connection failures or timeouts it is null.
                if (e.Response != null)
                {
                    using (var reader = new StreamReader(e.Response.GetResponseStream()))
                    {
                        Program.Logger.Info("Response from server " + reader.ReadToEnd());
                    }
                }

                status.Message = $"Something went wrong when generating your logfiles, details as follows: {e.Message}";
                status.LogfileGenerationStatuses = LogfileGenerationStatuses.Error;
                logfileGenerationStatusRepository.Update(status);

                throw e;
            }
   
            // Reached only after the server accepted the upload without an error status.
            status.Message = $"Successfully generated your logfiles";
            status.LogfileGenerationStatuses = LogfileGenerationStatuses.Success;
            logfileGenerationStatusRepository.Update(status);
            
            Program.Logger.Info("Logfile generation complete.");
        }

        /// <summary>
        /// Check that the logfile generation plan quota has not been exceeded for the current customer.
        /// </summary>
        private async Task<bool> IsLogfileGenerationAllowed(IntegrationType integrationType, string fenletiaServerUrl, string fenletiaApiKey)
        {
            // The whole check is inside this try, so any failure, including a timeout or a
            // malformed URL, is rethrown as one exception with guidance text and the original as
            // inner exception.
            try
            {
                //remove the extra '/Agent' part button ensure the '/api' bit remains for all non-hetzner instances
                if (fenletiaServerUrl.EndsWith("/Agent")) fenletiaServerUrl = fenletiaServerUrl.Remove(fenletiaServerUrl.Length - "/Agent".Length);
                // Uses the same "/Agent" trimming as the upload, so both calls share one base
                // path.
                var url = fenletiaServerUrl + "/Agent/CheckPlanForLogfileGenerationForCustomer?rawToken=" + Uri.EscapeDataString(fenletiaApiKey);

                var authHandler = new HttpClientHandler { Credentials = CredentialCache.DefaultCredentials };

                using (var client = new HttpClient(authHandler))
                {
                    // 20 minutes, matching the upload timeout.
                    client.Timeout = new TimeSpan(0, 20, 0);
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.BaseAddress = new Uri(url);

                    var get = await client.GetAsync(url);

                    var response = await get.Content.ReadAsStringAsync();

                    // Only exactly 200 counts as allowed; other success codes such as 204 still
                    // fall through to false.
                    if (get.StatusCode == HttpStatusCode.OK)
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                var errorMessage = $"Could not retrieve plan settings for customer. This most likely means that the connector is unable to reach your connection on FenleTia {integrationType}. Please verify that you have provided the correct FenleTia Instance URL and that your API key is valid. If this persists, please contact support@vendor.example";
                Program.Logger.Fatal(errorMessage);

                // The guidance message is also the message the caller stores on the status record.
                throw new Exception(errorMessage, e);
            }
            // Reached for any non-OK status after the client has been disposed.
            return false;
        }
    }
}
