/*
 * Runs documentation generation as a Hangfire background job for one stored connection, tracking
 * progress in a GenerationStatus record that moves from Running to Success or Error. The job
 * checks that encryption settings exist and asks the FenleTia server whether the customer's plan
 * allows generation. It then builds a Model in one of two ways, chosen by the connection type,
 * after fetching a file filtering expression and optional manual mapping rules from the same
 * server. Last, it serializes the model to JSON and posts it gzip-compressed to a FenleTia
 * endpoint. All helper requests share one URL convention: a trailing "/Agent" is trimmed, Cloud
 * puts the API key in a rawToken query string, and other types put it in parentheses in the path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Hangfire;
using Hyperion.Helpers;
using Hyperion.Owin.Web.Models;
using Hyperion.Owin.Web.Repositories;
using Integration.Services.Api;
using Microsoft.Owin.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using DordaTix.Interpreters;
using DordaTix.Interpreters.Api;
using Fenletia.Connections;
using TM1;
using RalroRex;using Encryption = RalroRex.Encryption;
using Notifications = RalroRex.Notifications;

namespace Hyperion.Owin.Web.Jobs
    {


    /// <summary>
    /// Holds no state: each method creates its own repositories and HTTP clients, so concurrent
    /// jobs share nothing through an instance.
    /// </summary>
    public class GenerationJob
    {

        /// <summary>
        /// Entry point that creates its own status record before running the job. The DisplayName
        /// pattern fills {0} with connectionId and {1} with connectionName, so connection 7 named
        /// "Sales" shows as "7-Sales-Generating Documentation".
        /// </summary>
        [Queue("default")]
        [DisplayName("{0}-{1}-Generating Documentation")]
        public async Task GenerateTM1Async(int connectionId, string connectionName)
        {

            // Seeds the tracking record in the Running state so a status is visible before any
            // remote call is made.
            var start = new GenerationStatus();
            start.GenerationStatuses = GenerationStatuses.Running;
            start.ConnectionId = connectionId;
            start.GenerationDate = DateTime.UtcNow;
            start.ConnectionName = connectionName;
            start.Username = "";
            start.Message = "Preparing your documentation";

            var generationStatusRepository = new GenerationStatusRepository();

            // Create returns the stored record; its generated GenerationStatusId is the key the
            // overload below uses to reload and update the same row.
            var status = generationStatusRepository.Create(start);
            // Delegates to the full overload with an empty username and the password left at its
            // default.
            await GenerateTM1Async(connectionId, connectionName, status.GenerationStatusId, "");
        }




        /// <summary>
        /// Sends the same plan-check request as IsDocumentGenerationAllowed and returns true only
        /// on HTTP 200; any other status code yields false, and any exception is logged and
        /// rethrown wrapped with a user-facing message.
        /// </summary>
        private async Task<bool> IsConnectionCreationAllowed(IntegrationType integrationType, string fenletiaServerUrl, string fenletiaApiKey)
        {
            try
            {
                if (fenletiaServerUrl.EndsWith("/Agent")) //this is a very common mistake which we can check here
                    fenletiaServerUrl = fenletiaServerUrl.Remove(fenletiaServerUrl.Length - "/Agent".Length);

                string url;
                // Only the Cloud type gets a request URL for the plan check; every other type
                // falls to the else branch.
                if (integrationType == IntegrationType.Cloud)
                {
                    // EscapeDataString percent-encodes the key so characters such as spaces or '&'
                    // cannot break the query string; a key "a b" is sent as "a%20b".
                    url = fenletiaServerUrl + "/Agent/CheckPlanForDocumentationGenerationForCustomer?rawToken=" + Uri.EscapeDataString(fenletiaApiKey);
                }
                else //QDService
                {
                    url = "";
                }

                // DefaultCredentials sends the identity the job process runs under, for servers
                // that use integrated authentication.
                HttpClientHandler authHandler = new HttpClientHandler
                {
                    Credentials = CredentialCache.DefaultCredentials
                };

                using (var client = new HttpClient(authHandler))
                {
                    // Twenty minutes, matching the timeout of the other FenleTia requests in this
                    // class.
                    client.Timeout = new TimeSpan(0, 20, 0);
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.BaseAddress = new Uri(url);
                    var get = await client.GetAsync(url);

                    var response = await get.Content.ReadAsStringAsync();

                    // The decision rests on the status code alone; the body is read but not
                    // inspected.
                    if (get.StatusCode == HttpStatusCode.OK)
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                string errorMessage = $"Could not retrieve plan settings for customer. This most likely means that the connector is unable to reach your connection on FenleTia {integrationType}. Please verify that you have provided the correct FenleTia Instance URL and that your API key is valid. If this persists, please contact support@docs-vendor.example";
                Program.Logger.Fatal(errorMessage);

                // The original exception is kept as InnerException, while callers see only the
                // friendlier message.
                throw new Exception(errorMessage, e);
            }
            return false;
        }
        

        
        
        
        /// <summary>
        /// Asks FenleTia whether the customer's plan permits documentation generation. Returns true
        /// on HTTP 200 and false on any other status; network or URI errors are logged as Fatal and
        /// rethrown wrapped with a message pointing at the instance URL and API key.
        /// </summary>
        private async Task<bool> IsDocumentGenerationAllowed(IntegrationType integrationType, string fenletiaServerUrl, string fenletiaApiKey)
        {
            try
            {
                if (fenletiaServerUrl.EndsWith("/Agent")) //this is a very common mistake which we can check here
                    fenletiaServerUrl = fenletiaServerUrl.Remove(fenletiaServerUrl.Length - "/Agent".Length);

                string url;
                if (integrationType == IntegrationType.Cloud)
                {
                    // The key is escaped before it is placed in the rawToken query parameter.
                    url = fenletiaServerUrl + "/Agent/CheckPlanForDocumentationGenerationForCustomer?rawToken=" + Uri.EscapeDataString(fenletiaApiKey);
                }
                else //QDService
                {
                    url = "";
                }

                HttpClientHandler authHandler = new HttpClientHandler
                {
                    Credentials = CredentialCache.DefaultCredentials
                };

                using (var client = new HttpClient(authHandler))
                {
                    client.Timeout = new TimeSpan(0, 20, 0);
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.BaseAddress = new Uri(url);
                    var get = await client.GetAsync(url);

                    var response = await get.Content.ReadAsStringAsync();

                    // A 403 or 500, for example, does not throw here; it makes the method return
                    // false, which the caller reports as "Plan limits exceeded."
                    if (get.StatusCode == HttpStatusCode.OK)
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                string errorMessage = $"Could not retrieve plan settings for customer. This most likely means that the connector is unable to reach your connection on FenleTia {integrationType}. Please verify that you have provided the correct FenleTia Instance URL and that your API key is valid. If this persists, please contact support@docs-vendor.example";
                Program.Logger.Fatal(errorMessage);

                // Wrapping replaces the low-level error text with the guidance message; the caller
                // copies e.Message into the status record.
                throw new Exception(errorMessage, e);
            }
            return false;
        }
        
            
        
        /// <summary>
        /// Fetches the connection's file filtering expression, a JSON string, from FenleTia. A
        /// non-200 reply leaves the result as the empty string; the callers treat an empty result
        /// as a failure, so both outcomes end the job with an error.
        /// </summary>
        private async Task<string> RetrieveFileFilteringExpressionAsync(IntegrationType integrationType, string fenletiaServerUrl, string fenletiaApiKey)
        {
            var fileFilteringExpression = "";
            try
            {
                var serializer = new JsonSerializerSettings();
                serializer.Converters.Add(new JavaScriptDateTimeConverter());
                serializer.NullValueHandling = NullValueHandling.Ignore;
                // Same "/Agent" trimming as the other helpers.
                if (fenletiaServerUrl.EndsWith("/Agent")) //this is a very common mistake which we can check here
                    fenletiaServerUrl = fenletiaServerUrl.Remove(fenletiaServerUrl.Length - "/Agent".Length);

                string url;
                if (integrationType == IntegrationType.Cloud)
                {
                    url = fenletiaServerUrl + "/Agent/RetrieveFileFilteringExpression?rawToken=" + Uri.EscapeDataString(fenletiaApiKey);
                }
                else //QDService
                {
                    // The QDService route places the escaped key inside parentheses in the path
                    // rather than in a query string.
                    url = fenletiaServerUrl + "/QDService/api/v1//RetrieveFileFilteringExpression(" + Uri.EscapeDataString(fenletiaApiKey) + ")";
                }
                HttpClientHandler authHandler = new HttpClientHandler
                {
                    Credentials = CredentialCache.DefaultCredentials
                };

                using (var client = new HttpClient(authHandler))
                {
                    client.Timeout = new TimeSpan(0, 20, 0);
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.BaseAddress = new Uri(url);
                    var get = await client.GetAsync(url);

                    var response = await get.Content.ReadAsStringAsync();

                    if (get.StatusCode == HttpStatusCode.OK)
                    {
                        // The body is a JSON string literal, so a reply of "\"a|b\"" deserializes
                        // to a|b.
                        fileFilteringExpression = JsonConvert.DeserializeObject<string>(response);
                        Program.Logger.Info($"Retrieved file filtering expression: {fileFilteringExpression}");
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from the request or from deserialization both end up here and are
                // rethrown with the advanced-settings message.
                string errorMessage = $"Could not retrieve advanced settings for connection. This most likely means that the connector is unable to reach your connection on FenleTia {integrationType}. Please verify that you have provided the correct FenleTia Instance URL and that your API key is valid. If this persists, please contact support@docs-vendor.example";
                Program.Logger.Fatal(errorMessage);

                throw new Exception(errorMessage, e);
            }
            return fileFilteringExpression;
        }


        /// <summary>
        /// Fetches whether the connection uses manual mappings, a JSON boolean. A non-200 reply
        /// yields false, so the caller then skips fetching mapping rules.
        /// </summary>
        private async Task<bool> RetrieveUsesManualMappingsAsync(IntegrationType integrationType, string fenletiaServerUrl, string fenletiaApiKey)
        {
            var includeUserDefinedVariables = false;
            try
            {
                var serializer = new JsonSerializerSettings();
                serializer.Converters.Add(new JavaScriptDateTimeConverter());
                serializer.NullValueHandling = NullValueHandling.Ignore;
                if (fenletiaServerUrl.EndsWith("/Agent")) //this is a very common mistake which we can check here
                    fenletiaServerUrl = fenletiaServerUrl.Remove(fenletiaServerUrl.Length - "/Agent".Length);

                string url;
                if (integrationType == IntegrationType.Cloud)
                {
                    // Cloud route passes the escaped key as the rawToken query value.
                    url = fenletiaServerUrl + "/Agent/RetrieveUsesManualMappings?rawToken=" + Uri.EscapeDataString(fenletiaApiKey);
                }
                else //QDService
                {
                    // QDService route embeds the escaped key in parentheses in the path.
                    url = fenletiaServerUrl + "/QDService/api/v1//RetrieveUsesManualMappings(" + Uri.EscapeDataString(fenletiaApiKey) + ")";
                }
                HttpClientHandler authHandler = new HttpClientHandler
                {
                    Credentials = CredentialCache.DefaultCredentials
                };

                using (var client = new HttpClient(authHandler))
                {
                    client.Timeout = new TimeSpan(0, 20, 0);
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.BaseAddress = new Uri(url);
                    var get = await client.GetAsync(url);

                    var response = await get.Content.ReadAsStringAsync();

                    if (get.StatusCode == HttpStatusCode.OK)
                    {
                        // A body of "true" or "false" deserializes to the matching bool; anything
                        // else throws and is reported by the catch below.
                        includeUserDefinedVariables = JsonConvert.DeserializeObject<bool>(response);
                        Program.Logger.Info($"Retrieved manual mappings flag: {includeUserDefinedVariables}");
                    }
                }
            }
            catch (Exception e)
            {
                string errorMessage = $"Could not retrieve manual mappings flag for connection. This most likely means that the connector is unable to reach your connection on FenleTia {integrationType}. Please verify that you have provided the correct FenleTia Instance URL and that your API key is valid. If this persists, please contact support@docs-vendor.example";
                Program.Logger.Fatal(errorMessage);

                throw new Exception(errorMessage, e);
            }
            return includeUserDefinedVariables;
        }

        
        /// <summary>
        /// Fetches the list of GlobalVarMappingRule entries for the connection. A non-200 reply
        /// returns an empty list instead of null.
        /// </summary>
        private async Task<List<GlobalVarMappingRule>> RetrieveManualMappingsAsync(IntegrationType integrationType, string fenletiaServerUrl, string fenletiaApiKey)
        {
            var manualMappings = new List<GlobalVarMappingRule>();
            try
            {
                var serializer = new JsonSerializerSettings();
                serializer.Converters.Add(new JavaScriptDateTimeConverter());
                serializer.NullValueHandling = NullValueHandling.Ignore;
                if (fenletiaServerUrl.EndsWith("/Agent")) //this is a very common mistake which we can check here
                    fenletiaServerUrl = fenletiaServerUrl.Remove(fenletiaServerUrl.Length - "/Agent".Length);

                string url;
                if (integrationType == IntegrationType.Cloud)
                {
                    // Cloud route uses the rawToken query parameter like the other helpers.
                    url = fenletiaServerUrl + "/Agent/RetrieveManualMappings?rawToken=" + Uri.EscapeDataString(fenletiaApiKey);
                }
                else //QDService
                {
                    // QDService route puts the escaped key in parentheses in the path.
                    url = fenletiaServerUrl + "/QDService/api/v1//RetrieveManualMappings(" + Uri.EscapeDataString(fenletiaApiKey) + ")";
                }
                HttpClientHandler authHandler = new HttpClientHandler
                {
                    Credentials = CredentialCache.DefaultCredentials
                };

                using (var client = new HttpClient(authHandler))
                {
                    client.Timeout = new TimeSpan(0, 20, 0);
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.BaseAddress = new Uri(url);
                    var get = await client.GetAsync(url);

                    var response = await get.Content.ReadAsStringAsync();

                    if (get.StatusCode == HttpStatusCode.OK)
                    {
                        // If the body is the JSON literal null, the list becomes null and the
                        // Count in the next log line throws, which the catch turns into the
                        // manual-mappings error.
                        manualMappings = JsonConvert.DeserializeObject<List<GlobalVarMappingRule>>(response);
                        Program.Logger.Info($"Retrieved manual mappings count: {manualMappings.Count}");
                    }
                }
            }
            catch (Exception e)
            {
                // Logged as Fatal and rethrown, so the caller's catch records the error on the
                // status.
                string errorMessage = $"Could not retrieve manual mappings for connection. This most likely means that the connector is unable to reach your connection on FenleTia {integrationType}. Please verify that you have provided the correct FenleTia Instance URL and that your API key is valid. If this persists, please contact support@docs-vendor.example";
                Program.Logger.Fatal(errorMessage);

                throw new Exception(errorMessage, e);
            }
            return manualMappings;
        }

        /// <summary>
        /// Full job body; the status record named by generationStatusId must already exist, because
        /// it is loaded and updated in place throughout. Most failure paths write the Error state
        /// and message to that record before rethrowing, so Hangfire also sees the job fail.
        /// </summary>
        [Queue("default")]
        [DisplayName("{0}-{1}-Generating Documentation")]
        public async Task GenerateTM1Async(int connectionId, string connectionName, int generationStatusId, string username = null, string password = null)
        {
            
            Program.Logger.Info($"Model construction for connection {connectionName} started.");

            // Times only model construction; the timer stops before serialization and upload.
            var timer = new Stopwatch();
            timer.Start();

            var generationStatusRepository = new GenerationStatusRepository();
            var serverConfigRepository = new ServerConfigRepository();

            var status = generationStatusRepository.Get(generationStatusId);

            // Both settings are needed to decrypt the stored Planning Analytics password in the
            // first branch below.
            var salt = serverConfigRepository.FindByName("EncryptionSalt");
            var encryptionPassword = serverConfigRepository.FindByName("EncryptionPassword");

            // Checked before any remote call, so missing settings fail fast without contacting
            // FenleTia.
            if (String.IsNullOrEmpty(salt) || String.IsNullOrEmpty(encryptionPassword))
            {
                var e = new Exception("Cannot generate documentation. Encryption details not set.");
                status.Message = $"Something went wrong when generating your documentation, details as follows: {e.Message}";
                status.GenerationStatuses = GenerationStatuses.Error;

                generationStatusRepository.Update(status);
                Program.Logger.Fatal(e, "Failed to generate documentation with the following error");

                throw e;
            }

            var connectionRepository = new ConnectionRepository();
            var connection = connectionRepository.Find(connectionId);

            bool isDocumentGenerationAllowed;
            try
            {
                // Result blocks until the check completes; an exception thrown inside the check
                // surfaces here wrapped in an AggregateException and is recorded by the catch
                // below.
                isDocumentGenerationAllowed = IsDocumentGenerationAllowed(connection.FenletiaIntegrationType, connection.FenletiaServerUrl, connection.FenletiaApiKey).Result;
            }
            catch (Exception e)
            {
                status.Message = $"Something went wrong when generating your documentation, details as follows: {e.Message}";
                status.GenerationStatuses = GenerationStatuses.Error;

                generationStatusRepository.Update(status);
                Program.Logger.Fatal(e, "Failed to generate documentation with the following error");

                throw;
            }
            // A false answer (any non-200 reply) is reported as a plan limit, not as a connection
            // error.
            if (!isDocumentGenerationAllowed)
            {
                var exception = "Plan limits exceeded.";
                status.Message = $"Something went wrong when generating your documentation, details as follows: {exception}";
                status.GenerationStatuses = GenerationStatuses.Error;
                generationStatusRepository.Update(status);
                Program.Logger.Fatal($"Failed to generate documentation with the following error: {exception}");
                throw new Exception(exception);
            }

            // Placeholder so the variable is assigned on every path; both branches below replace
            // it.
            Model currentModel = new Model();

            // Chooses between the interpreter-based build for the PlanningAnalytics connection
            // type and the DocumentationGenerator for every other type.
            if (connection.PlanningAnalyticsConnection.ConnectionType == (int)Hyperion.Contracts.PlanningAnalyticsConnectionType.PlanningAnalytics)
            {
                try
                {
                    var interp = new DordaTix.Interpreters.Api.Interpreter(Program.Logger, true);
                    string decryptedPassword = "";
                    try
                    {
                        // The decryption key is the configured password concatenated with
                        // GetFancyString(), combined with the configured salt; the stored value is
                        // treated as Base64 text.
                        decryptedPassword = RalroRex.Encryption.AesEncryption.Decrypt(connection.PlanningAnalyticsConnection.Password, encryptionPassword + serverConfigRepository.GetFancyString(), salt, Encryption.EncryptionType.Base64);

                    }
                    catch (Exception e)
                    {
                        Program.Logger.Fatal("Failure with reading password. Please contact support@docs-vendor.example.");
                        // The inner catch only adds a log line; the outer catch below then marks
                        // the status as Error.
                        throw e;
                    }
                    // Copies the connection's address, credentials, authentication type, namespace
                    // and SSL setting into the interpreter's authentication details, using the
                    // decrypted password.
                    var details = new AuthenticationDetails
                    {
                        Url = connection.PlanningAnalyticsConnection.ConnectionString,
                        Username = connection.PlanningAnalyticsConnection.UserName,
                        Password = decryptedPassword,
                        Type = (AuthenticationType)connection.PlanningAnalyticsConnection.AuthenticationType,
                        CamNamespace = connection.PlanningAnalyticsConnection.CamNamespace,
                        IgnoreSslErrors = connection.PlanningAnalyticsConnection.IgnoreCertificateErrors
                    };

                    var fileFilteringExpression = this.RetrieveFileFilteringExpressionAsync(connection.FenletiaIntegrationType, connection.FenletiaServerUrl, connection.FenletiaApiKey).Result;
                    // An empty expression, including the empty string returned on a non-200 reply,
                    // is treated as an unreachable connection.
                    if (fileFilteringExpression.Length < 1)
                    {
                        throw new Exception($"Could not retrieve advanced settings for connection. This most likely means that the connector is unable to reach your connection on FenleTia {connection.FenletiaIntegrationType}. Please verify that you have provided the correct FenleTia Instance URL and that your API key is valid. If this persists, please contact support@docs-vendor.example");
                    }

                    var includeUserDefinedVariables = this.RetrieveUsesManualMappingsAsync(connection.FenletiaIntegrationType, connection.FenletiaServerUrl, connection.FenletiaApiKey).Result;
                    var mappingRules = new List<GlobalVarMappingRule>();
                    // Mapping rules are fetched only when the flag is true; otherwise an empty
                    // list is passed to the build.
                    if (includeUserDefinedVariables)
                    {
                        mappingRules = this.RetrieveManualMappingsAsync(connection.FenletiaIntegrationType, connection.FenletiaServerUrl, connection.FenletiaApiKey).Result;
                    }
                    var paBatchSize = serverConfigRepository.FindByName("PABatchSize");
                    // The expression is split on '|' into separate entries, so "a|b|c" gives
                    // three, and "a||b" also gives three with an empty middle entry.
                    currentModel = interp.Build(details, connection.ToQDConnection(), fileFilteringExpression.Split('|'), includeUserDefinedVariables, mappingRules, false, new Notifications.ProgressReport(), null, "");
                }
                catch (Exception e)
                {
                    // Any failure in this branch, including decryption and the settings lookups,
                    // is recorded on the status and rethrown.
                    status.Message = $"Something went wrong when generating your documentation, details as follows: {e.Message}";
                    status.GenerationStatuses = GenerationStatuses.Error;

                    generationStatusRepository.Update(status);
                    Program.Logger.Fatal(e, "Failed to generate documentation with the following error");

                    throw e;
                }
            }
            else
            {
                // The progress report forwards its notifications to Program.Logger, so generation
                // progress appears in the job log.
                var docGenerator = new TM1.Generation.DocumentationGenerator(new Notifications.ProgressReport(new RalroRex.Common.Notifications.INotificationUpdateProvider[] { new Notifications.LoggerNotificationProviderInfo(Program.Logger) }));
                string fileFilteringExpression;
                try
                {
                    fileFilteringExpression = this.RetrieveFileFilteringExpressionAsync(connection.FenletiaIntegrationType, connection.FenletiaServerUrl, connection.FenletiaApiKey).Result;
                    // Same empty-expression rule as the other branch, but logged here before
                    // throwing.
                    if (fileFilteringExpression.Length < 1)
                    {
                        var message = $"Could not retrieve advanced settings for connection. This most likely means that the connector is unable to reach your connection on FenleTia {connection.FenletiaIntegrationType}. Please verify that you have provided the correct FenleTia Instance URL and that your API key is valid. If this persists, please contact support@docs-vendor.example";
                        Program.Logger.Fatal(message);
                        throw new Exception(message);
                    }
                }
                catch (Exception e)
                {
                    status.Message = $"Something went wrong when generating your documentation, details as follows: {e.Message}";
                    status.GenerationStatuses = GenerationStatuses.Error;

                    generationStatusRepository.Update(status);
                    // Rethrows with the original stack; the status was already marked as Error.
                    throw;
                }

                var includeUserDefinedVariables = this.RetrieveUsesManualMappingsAsync(connection.FenletiaIntegrationType, connection.FenletiaServerUrl, connection.FenletiaApiKey).Result;

                // Maps the stored connection onto the Fenletia connection type; the filtering
                // expression fetched above travels inside this object rather than as a separate
                // argument.
                var planningAnalyticsConnection = new Fenletia.Connections.Connection()
                {
                    Name = connection.Name,
                    Username = connection.PlanningAnalyticsConnection.UserName,
                    Password = connection.PlanningAnalyticsConnection.Password,
                    
                    CamNamespace = connection.PlanningAnalyticsConnection.CamNamespace,
                    UseQDPackage = false,
                    ConfigurationDirectory = connection.PlanningAnalyticsConnection.ConfigurationDirectory,
                    DataBaseDirectory = connection.PlanningAnalyticsConnection.ConnectionString,
                    FileFilteringExpression = fileFilteringExpression,
                    ConnectorType = connection.PlanningAnalyticsConnection.ConnectionType,
                    AuthenticationType = connection.PlanningAnalyticsConnection.AuthenticationType
                };

                try
                {
                    // A fixed local directory path is passed to the generator along with the
                    // connection and logger.
                    currentModel = await docGenerator.Generate(null, planningAnalyticsConnection, @"C:\Temp", Program.Logger);
                }
                catch (Exception ex)
                {
                    Program.Logger.Warn(ex, "Model generation has failed");
                    // Interpolating the exception itself stores its full ToString text, including
                    // the stack trace, unlike the other branches, which store only the message.
                    status.Message = $"Something went wrong when generating your documentation, details as follows: {ex}";
                    status.GenerationStatuses = GenerationStatuses.Error;

                    generationStatusRepository.Update(status);
                    throw ex;
                }
            }

            timer.Stop();

            // Elapsed time is logged in seconds, for example "12.5s".
            Program.Logger.Info($"Model construction for connection {connectionName} completed. Time elapsed: {timer.Elapsed.TotalSeconds}s");


            Program.Logger.Info($"Preparing to send model to FenleTia {connection.FenletiaIntegrationType} for generation.");

            var serializer = new JsonSerializerSettings();
            serializer.Converters.Add(new JavaScriptDateTimeConverter());
            serializer.NullValueHandling = NullValueHandling.Ignore;

            string model = "";
            try
            {
                // The xContextConverter is the only converter passed to this serialization.
                model = JsonConvert.SerializeObject(currentModel, new xContextConverter());
            }
            catch (Exception e)
            {
                status.Message = $"Something went wrong when generating your documentation, details as follows: {e.Message}";
                status.GenerationStatuses = GenerationStatuses.Error;

                generationStatusRepository.Update(status);
                Program.Logger.Fatal(e, "Failed to generate documentation with the following error");

                throw e;
            }
            // Trims "/Agent" on the connection object itself, so the URL used below matches the
            // helper requests.
            if (connection.FenletiaServerUrl.EndsWith("/Agent")) //this is a very common mistake which we can check here
                connection.FenletiaServerUrl = connection.FenletiaServerUrl.Remove(connection.FenletiaServerUrl.Length - "/Agent".Length);

            string url;
            if (connection.FenletiaIntegrationType == IntegrationType.Cloud)
            {
                // Cloud uploads go to ProcessPADocumentation with the key in the query string;
                // other types use the QDService GeneratePA route with the key in the path.
                url = connection.FenletiaServerUrl + "/Agent/ProcessPADocumentation?rawToken=" + Uri.EscapeDataString(connection.FenletiaApiKey);
            }
            else //QDService
            {
                url = connection.FenletiaServerUrl + "/QDService/api/v1//Automation/GeneratePA(" + Uri.EscapeDataString(connection.FenletiaApiKey) + ")";
            }

            // The cast yields null for schemes that do not produce an HttpWebRequest, which the
            // check below turns into an exception.
            var request = WebRequest.Create(url) as HttpWebRequest;
            //gzip setting
            if (request == null)
                throw new Exception("Failed to create web request");

            request.ContentType = "text/json";
            request.Method = HttpMethod.Post.Method;
            // Declares the body as gzip so the server decompresses it; this must match the
            // GZipStream used when writing.
            request.Headers.Add(HttpRequestHeader.ContentEncoding, "gzip");
            request.Credentials = CredentialCache.DefaultCredentials;

            // The JSON is encoded as UTF-8 bytes before compression.
            var byteData = Encoding.UTF8.GetBytes(model);
            request.Timeout = 3600000; // 1 hour (60 min * 60 sec * 1000 ms)
            Program.Logger.Info($"Timeout set to: {request.Timeout}");
            try
            {
                // The GZipStream must be disposed before GetResponse is called, because disposal
                // writes the final compressed block and closes the request body; otherwise the
                // server would receive a truncated stream.
                using (var postStream = request.GetRequestStream())
                {
                    using (var zipStream = new System.IO.Compression.GZipStream(postStream, System.IO.Compression.CompressionMode.Compress))
                    {
                        zipStream.Write(byteData, 0, byteData.Length);
                    }
                }
                // Dividing by 1,048,576 with integer arithmetic gives whole mebibytes, so
                // 5,242,880 bytes logs as 5.
                Program.Logger.Info($"Post size is {request.ContentLength / 1048576}");

                // For HttpWebRequest, an HTTP error status such as 400 or 500 makes GetResponse
                // throw a WebException, handled below; reaching the log line means the server
                // accepted the upload.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    using (var reader = new System.IO.StreamReader(response.GetResponseStream(), Encoding.Default))
                    {
                        Program.Logger.Info($"Sent to FenleTia {connection.FenletiaIntegrationType}");
                    }
                }
            }
            catch (WebException e)
            {
                // Response is null when no HTTP reply arrived, for example on a timeout; when
                // present, the server's error body is logged to help diagnose the rejection.
                if (e.Response != null)
                {
                    using (var reader = new System.IO.StreamReader(e.Response.GetResponseStream()))
                    {
                        Program.Logger.Info("Response from server " + reader.ReadToEnd());
                    }
                }
                status.Message = $"Something went wrong when generating your documentation, details as follows: {e.Message}";
                status.GenerationStatuses = GenerationStatuses.Error;

                generationStatusRepository.Update(status);
                Program.Logger.Fatal(e, "Failed to generate documentation with the following error");

                throw e;
            }
            // Reached only after the upload returned a success response; Success is the final
            // state written to the status record.
            status.Message = "Successfully generated your documentation";
            status.GenerationStatuses = GenerationStatuses.Success;

            generationStatusRepository.Update(status);
            Program.Logger.Info($"Model generation complete.");
        }

    }


}
