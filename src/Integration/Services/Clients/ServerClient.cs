/*
 * Fetches TM1 server settings through its own Get(string), which C# picks over the inherited
 * optional-parameter Get when the call passes only a query. It uses RestSharp's typed deserializer
 * instead of the base Deserialize, always returns a one-item list, and throws a plain Exception on
 * failure rather than going through CheckResponseCode.
 */
using System;
using System.Collections.Generic;
using Integration.Services.Api;
using Integration.Services.Api.Servers;
using RestSharp;

namespace Integration.Services.Clients
{
    #region Server APIs

    /// <summary>
    /// Client for server settings requests.
    /// All common client methods and deserialization are used.
    /// </summary>
    public class ServerClient : Client<ServerSettings>
    {
        public ServerClient(AuthenticationDetails details) : base(details)
        {
        }

        public IEnumerable<ServerSettings> Get(string query)
        {
            var request = new RestRequest(query);
            request.AddHeader("Accept-Encoding", "gzip, deflate");
            var response = RestClient.Execute<ServerSettings>(request);
            // Fails on a transport exception, an incomplete response, a status of 400 or more, or
            // a body that did not deserialize. Unlike CheckResponseCode, a 3xx status passes this
            // check.
            if (response.ErrorException != null || response.ResponseStatus != ResponseStatus.Completed
                || (int)response.StatusCode >= 400 || response.Data == null)
            {
                throw new Exception("Server settings request failed: " + response.StatusCode, response.ErrorException);
            }

            return new List<ServerSettings>()
            {
                response.Data
            };
        }
    }

    #endregion
}
