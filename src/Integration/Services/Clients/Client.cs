/*
 * Provides the shared HTTP layer for typed TM1 REST clients, where T is the type each response
 * deserializes into. The constructor sets up one RestClient from the authentication details: the
 * base URL, a long timeout, certificate handling, and either NTLM, Basic or CAM credentials or a
 * cookie jar that is reused. The request methods (Get, Post, Patch, Count, Logout) send through
 * that RestClient and pass every response to CheckResponseCode. That method maps failures to a
 * Failures category, logs them and throws. JSON responses go through two Deserialize levels: the
 * first parses the text and the second turns an OData "value" array or a single object into a
 * sequence of T.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web;
using Integration.Services.Api;
using Integration.Services.Api.FailureReasons;
using Integration.Services.Api.Loggers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Authenticators;

namespace Integration.Services.Clients
{
    /// <summary>
    /// Base for all operations called on the TM1 REST API
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class Client<T>
    {
        /// <summary>
        /// Derived clients use this field directly to send their own requests with the same base
        /// URL, timeout, authentication and cookies.
        /// </summary>
        public RestClient RestClient;
        private readonly IQDLogger _logger;
        /// <summary>
        /// RestSharp timeouts are in milliseconds, so this is 30 minutes per request.
        /// </summary>
        private const int Timeout = 1800000;


        protected Client(AuthenticationDetails details)
        {
            // Changes the shared details object, so the trailing slash remains for any later
            // client built from the same details.
            if (!details.Url.EndsWith("/"))
            {
                details.Url += "/";
            }

            _logger = new IntegrationNLogger("");
            RestClient = new RestClient(details.Url) {Timeout = Timeout};

            // ServicePointManager settings are static, so they apply to all HTTP connections in
            // the process, not only to this client.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.DefaultConnectionLimit = 9999;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 |
                                                   SecurityProtocolType.Tls12;

            // When set, the callback accepts any server certificate. Otherwise it is cleared so
            // that default certificate validation applies.
            if (details.IgnoreSslErrors)
            {
                RestClient.RemoteCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => true;
            }
            else
            {
                RestClient.RemoteCertificateValidationCallback = null;
            }

            RestClient.AddDefaultHeader("Content-Type", "application/json");


            // Because && binds tighter than ||, this branch is taken for NTLM, or for Windows
            // authentication with an empty username. A Windows login that has a username falls
            // through to Basic below.
            if (details.Type == AuthenticationType.Ntlm || details.Type == AuthenticationType.Windows &&
                string.IsNullOrEmpty(details.Username))
            {
                RestClient.Authenticator = new NtlmAuthenticator();
                // Returning here skips the cookie jar setup, so NTLM clients do not share session
                // cookies through the details.
                return;
            }

            // A jar already present on the details means an earlier client has authenticated. This
            // client only reuses its cookies and adds no credentials.
            if (details.CookieJar != null)
            {
                RestClient.CookieContainer = details.CookieJar;
            }
            else
            {
                // The new jar is stored back on the details, so later clients built from them take
                // the reuse branch above.
                details.CookieJar = new CookieContainer();
                RestClient.CookieContainer = details.CookieJar;

                if (details.Type == AuthenticationType.Basic || details.Type == AuthenticationType.Windows)
                {
                    RestClient.Authenticator = new HttpBasicAuthenticator(details.Username,
                        details.Password);
                }

                if (details.Type == AuthenticationType.Cam)
                {
                    var val =
                        Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(details.Username + ":" + details
                            .Password + ":" + details.CamNamespace));

                    // The header value is the literal word CAMNamespace followed by the Base64 of
                    // "user:password:namespace" in UTF-8.
                    RestClient.AddDefaultHeader("Authorization", $"{"CAMNamespace"} {val}");
                }
            }
        }

        #region Helper methods

        /// <summary>
        /// Validation of responses
        /// </summary>
        /// <param name="response"></param>
        public void CheckResponseCode(IRestResponse response)
        {
            // In RestSharp a status of 0 means no HTTP response arrived, for example after a
            // transport or TLS failure. Any code of 300 or more, including redirects, is also
            // treated as a failure.
            if (response.StatusCode == 0 || (int) response.StatusCode >= 300)
            {
                string message;
                Failures exitCode;

                switch (response.StatusCode)
                {
                    case HttpStatusCode.BadRequest:
                        message = $"Bad request, {response.Content}";
                        exitCode = Failures.Other_Failures;
                        break;
                    case HttpStatusCode.Unauthorized:
                        message = $"User does not have access to this model, {response.Content}";
                        exitCode = Failures.Credential_Failures;
                        break;
                    case HttpStatusCode.Forbidden:
                        message = $"Access forbidden, {response.Content}";
                        exitCode = Failures.Credential_Failures;
                        break;
                    case HttpStatusCode.NotFound:
                        message = $"404 Resource not found, {response.Content}";
                        exitCode = Failures.Other_Failures;
                        break;
                    case HttpStatusCode.InternalServerError:
                        message = $"Internal server error, {response.Content}";
                        exitCode = Failures.Other_Failures;
                        break;
                    case HttpStatusCode.GatewayTimeout:
                        message = $"Proxy server error, {response.Content}";
                        exitCode = Failures.Connection_Timeout;
                        break;
                    // With no status code, the category is chosen from RestSharp's error message
                    // text: a TLS trust error maps to Certificate_Failures, a protocol violation
                    // to Network_Failures, and anything else to Other_Failures.
                    case 0:
                        if (response.ErrorMessage.Contains("Could not establish trust relationship for the SSL/TLS secure channel."))
                        {
                            message = "Could not establish trust relationship for the SSL/TLS secure channel.";
                            exitCode = Failures.Certificate_Failures;
                        }
                        else if (response.ErrorMessage.Contains("The server committed a protocol violation."))
                        {
                            message = "The server committed a protocol violation.";
                            exitCode = Failures.Network_Failures;
                        }
                        else
                        {
                            message = $"Something went wrong. Response content, {response.StatusCode} {response.Content}";
                            exitCode = Failures.Other_Failures;
                        }

                        break;
                    default:
                        message = $"Something went wrong. Response content, {response.StatusCode} {response.Content}";
                        exitCode = Failures.Other_Failures;
                        break;
                }

                // Callers receive an HttpException whose inner FailureException carries the
                // Failures category chosen above.
                _logger.Fatal(message);
                throw new HttpException("Request returned an unsuccessful status code.",
                    new FailureException(exitCode));
            }
        }

        #endregion

        #region API request methods

        /// <summary>
        /// Public GET used to get a list of results
        /// Can also be used to get a single object by querying the ID, 
        /// a list with the single item is returned because this is more useful for the user.
        /// </summary>
        /// <param name="query"></param>
        /// <param name="count"></param>
        /// <param name="batchSize"></param>
        /// <returns></returns>
        public IEnumerable<T> Get(string query, int? count = null, int? batchSize = null)
        {
            // Without both count and batchSize, the query is sent once as it is. With both, count
            // / batchSize + 1 requests are sent: count 25 and batchSize 10 give i = 0, 1 and 2,
            // with offsets 0, 10 and 20.
            IEnumerable<T> objs = new List<T>();

            if (count != null && batchSize != null)
            {
                var iterations = count / batchSize;
                for (var i = 0; i <= iterations; i++)
                {
                    // {0} receives the batch size and {1} the offset, for example
                    // "$top={0}&$skip={1}" becomes "$top=10&$skip=20" on the third pass.
                    var elementQuery = query
                        .Replace("{0}", batchSize.ToString())
                        .Replace("{1}", (i * batchSize).ToString());
                    // GetRequestObjects runs its request immediately inside the loop. Concat only
                    // chains the lists that have already been returned.
                    objs = objs.Concat(GetRequestObjects(elementQuery));
                }
            }
            else
            {
                objs = GetRequestObjects(query);
            }

            return objs;
        }

        /// <summary>
        /// Private GET used to get a list of results
        /// Can also be used to get a single object by querying the ID, 
        /// a list with the single item is returned because this is more useful for the user.
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        private IEnumerable<T> GetRequestObjects(string query)
        {
            // No status check is done here, because Deserialize calls CheckResponseCode first.
            var request = new RestRequest(query);
            request.AddHeader("Accept-Encoding", "gzip, deflate");
            var response = RestClient.Execute(request);

            return Deserialize(response);
        }

        /// <summary>
        /// Post to TM1 with no parameters
        /// </summary>
        /// <param name="query"></param>
        public void Post(string query)
        {
            var request = new RestRequest(query, Method.POST);
            request.AddHeader("Accept-Encoding", "gzip, deflate");
            request.RequestFormat = DataFormat.Json;
            // Sends an empty JSON body for actions that take no parameters.
            request.AddParameter("application/json; charset=utf-8", "", ParameterType.RequestBody);

            var response = RestClient.Execute(request);
            CheckResponseCode(response);
        }

        /// <summary>
        /// Post to TM1 with parameters
        /// </summary>
        /// <param name="query"></param>
        /// <param name="data"></param>
        public T Post(string query, object data)
        {
            var request = new RestRequest(query, Method.POST);
            request.AddHeader("Accept-Encoding", "gzip, deflate");
            request.RequestFormat = DataFormat.Json;
            // Null properties of data are left out of the JSON body rather than being sent as
            // null.
            request.AddParameter("application/json; charset=utf-8",
                JsonConvert.SerializeObject(data, Formatting.None, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                }), ParameterType.RequestBody);
            var response = RestClient.Execute(request);
            CheckResponseCode(response);
            // Deserialize checks the response again. First() throws InvalidOperationException if
            // the body deserializes to an empty "value" array.
            return Deserialize(response).First();
        }

        /// <summary>
        /// Patch to replace object
        /// </summary>
        /// <param name="query"></param>
        /// <param name="data"></param>
        public void Patch(string query, object data)
        {
            var request = new RestRequest(query, Method.PATCH);
            request.AddHeader("Accept-Encoding", "gzip, deflate");
            request.RequestFormat = DataFormat.Json;
            request.AddParameter("application/json; charset=utf-8",
                JsonConvert.SerializeObject(data, Formatting.None, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                }), ParameterType.RequestBody);
            var response = RestClient.Execute(request);
            CheckResponseCode(response);
        }

        #endregion

        #region Deserialization Helpers

        /// <summary>
        /// Top level method used to deserialize and convert API responses to objects
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        protected IEnumerable<T> Deserialize(IRestResponse response)
        {
            // A failing response throws here, before any JSON parsing is attempted.
            CheckResponseCode(response);

            try
            {
                // DateParseHandling.None keeps date-like strings as raw strings, so ToObject
                // receives the server's text unchanged.
                var json =
                    JsonConvert.DeserializeObject<JObject>(response.Content,
                        new JsonSerializerSettings
                        {
                            NullValueHandling = NullValueHandling.Ignore,
                            DateParseHandling = DateParseHandling.None
                        });
                return Deserialize(json);
            }
            catch (Exception e)
            {
                // Logs the raw status and body before rethrowing the parse or conversion error.
                _logger.Fatal($"Failed to parse JSON, Response code {response.StatusCode}, Data {response.Content}");
                throw e;
            }
        }

        /// <summary>
        /// Second level method used to deserialize and convert API responses to objects
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        protected IEnumerable<T> Deserialize(JObject json)
        {
            try
            {
                // OData collections arrive as {"value": [...]}, and each element becomes one T.
                if (json["value"] is JArray)
                {
                    return json["value"].ToObject<IEnumerable<T>>();
                }

                var objs = new List<T>();
                // Any other shape, such as a single entity, is converted whole and returned as a
                // one-item list.
                var o = json.ToObject<T>();
                objs.Add(o);
                return objs;
            }
            catch (Exception e)
            {
                _logger.Fatal("Failed to convert to object");
                throw e;
            }
        }

        #endregion

        #region Special cases

        /// <summary>
        /// Used to get the $count for the collection
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public int Count(string query)
        {
            // The collection $count endpoint answers in plain text, so the default Accept is
            // swapped to text/plain for this one request.
            RestClient.RemoveDefaultParameter("Accept");
            RestClient.AddDefaultHeader("Accept", "text/plain");
            var request = new RestRequest(query);
            request.AddHeader("Accept-Encoding", "gzip, deflate");
            request.AddHeader("Content-Type", "text/plain");
            var response = RestClient.Execute(request);
            // The Accept default is removed before the status check, so it is cleared even when
            // CheckResponseCode throws.
            RestClient.RemoveDefaultParameter("Accept");
            CheckResponseCode(response);
            // The body is parsed as a bare integer; non-numeric text makes int.Parse throw.
            return int.Parse(response.Content);
        }

        /// <summary>
        /// Used to terminate session with logout command
        /// </summary>
        /// <returns></returns>
        public bool Logout()
        {
            var baseurl = RestClient.BaseUrl.ToString();
            baseurl = baseurl.Substring(0, baseurl.LastIndexOf("/api/", StringComparison.InvariantCultureIgnoreCase) + 5);
            // The trimmed base URL stays on the RestClient, so later requests on this instance
            // resolve against it.
            RestClient.BaseUrl = new Uri(baseurl); // logout command is on a different scope outside of API.
            var request = new RestRequest("logout");
            request.AddHeader("Accept-Encoding", "gzip, deflate");
            var response = RestClient.Execute(request);
            CheckResponseCode(response);
            // Reaching this line means CheckResponseCode found no failure.
            return response.IsSuccessful;
        }

        #endregion
    }

    #region Logout

    /// <summary>
    /// Client used for logout requests.
    /// All common client methods and deserialization are used.
    /// </summary>
    public class LogoutClient : Client<bool>
    {
        /// <summary>
        /// Has no members of its own. Logout does not deserialize the body, so T = bool only
        /// affects the generic Get and Post methods if they are used.
        /// </summary>
        public LogoutClient(AuthenticationDetails details) : base(details)
        {
        }
    }

    #endregion
}
