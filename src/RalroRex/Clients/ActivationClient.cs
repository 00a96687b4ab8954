/*
 * Client for a remote activation service, reached over HTTP through the endpoints passed to the
 * constructor. Every call builds its own HttpClient with a 20-minute timeout and disposes it when
 * the call ends, so calls share no connection state. Get checks reachability by pinging.
 * ValidateToken posts the request to /ValidateToken through a cache. GetInstances,
 * ActivateInstance and DeleteInstance send the caller's JWT as a Bearer header to /GetInstances,
 * /AddInstance and /RemoveInstance. Failures reach the caller in different ways: false from Get,
 * null from ValidateToken, a failed response object from GetInstances, or an ActivationException
 * from ActivateInstance and DeleteInstance.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FenleTia.Activation.v1.Responses;
using RalroRex.ActivationNotifications;
using RalroRex.Interfaces;
using FenleTia.Activation.v1.Requests;
using static RalroRex.Cache.CacheExtensions;

namespace RalroRex.Clients
{
    public class ActivationClient : IActivationClient
    {
        private readonly string _loginApiEndPoint;
        /// <summary>
        /// Base URL for token validation and instance calls; each method appends its own path
        /// segment such as "/ValidateToken".
        /// </summary>
        public readonly string _validationApiEndPoint;
        /// <summary>
        /// Full URI that Get requests as a reachability check.
        /// </summary>
        public readonly string _pingUri;

        public ActivationClient(string loginApiEndPoint, string validationApiEndPoint, string pingUri)
        {
            _loginApiEndPoint = loginApiEndPoint;
            _validationApiEndPoint = validationApiEndPoint;
            _pingUri = pingUri;
        }

        /// <summary>
        /// Returns true only for a success status. A non-success status, a timeout or any exception
        /// during the request all return false, so the caller cannot tell these cases apart.
        /// </summary>
        public async Task<bool> Get()
        {
            try
            {
                using (HttpClient client = new())
                {
                    // TimeSpan(0, 20, 0) is 0 hours, 20 minutes and 0 seconds.
                    client.Timeout = new TimeSpan(0, 20, 0);
                    Uri uri = new(_pingUri);

                    // Blocks on the send through .Result and then awaits the body read.
                    HttpResponseMessage response = client.GetAsync(uri).Result;
                    string responseContent = await response.Content.ReadAsStringAsync();


                    if (response.IsSuccessStatusCode)
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        public TokenResponse ValidateToken(ValidateTokenRequest validateTokenRequest)
        {
            // The cache key is the fixed string "QDToken", not a value built from the request.
            // ValidateTokenCall runs only when GetFromCache invokes the lambda, with 24 * 60 * 60
            // = 86400 as its third argument.
            return GetFromCache("QDToken", () => ValidateTokenCall(validateTokenRequest), 24 * 60 * 60);
        }

        /// <summary>
        /// Serializes the request with Newtonsoft and posts it as UTF-8 JSON, waiting synchronously
        /// on both the post and the read. It returns the deserialized TokenResponse on a success
        /// status and null on any other status.
        /// </summary>
        private TokenResponse ValidateTokenCall(ValidateTokenRequest validateTokenRequest)
        {
            using (HttpClient client = new())
            {
                client.Timeout = new TimeSpan(0, 20, 0);
                Uri uri = new(_validationApiEndPoint + "/ValidateToken");

                StringContent jsonStringContent = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(validateTokenRequest), Encoding.UTF8, "application/json");

                HttpResponseMessage response = client.PostAsync(uri, jsonStringContent).Result;

                if (response.IsSuccessStatusCode)
                {
                    TokenResponse getTokenresponse = response.Content.ReadFromJsonAsync<TokenResponse>().Result;
                    return getTokenresponse;
                }
                return null;
            }
        }

        /// <summary>
        /// On a success status the body is read as a ValidateTokenResponse. On any other status the
        /// body is read as a CloudToLocalResponse instead, and its NotificationMessage is wrapped
        /// in a response with Success = false. If that message is empty, a fixed support text is
        /// used.
        /// </summary>
        public async Task<ValidateTokenResponse> GetInstances(string jwt)
        {
            using (HttpClient client = new())
            {
                client.Timeout = new TimeSpan(0, 20, 0);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", jwt);

                HttpResponseMessage result = await client.GetAsync(_validationApiEndPoint + "/GetInstances");

                if (result.IsSuccessStatusCode)
                {
                    ValidateTokenResponse getInstancesResponse = await result.Content.ReadFromJsonAsync<ValidateTokenResponse>();
                    return getInstancesResponse;
                }
                var cloudtoLocalResponse = await result.Content.ReadFromJsonAsync<CloudToLocalResponse>();
                ValidateTokenResponse response = new ValidateTokenResponse
                {
                    Success = false,
                    NotificationMessage = string.IsNullOrEmpty(cloudtoLocalResponse.NotificationMessage) ? "An error occurred. Please try again. If this persists, please contact support@vendor.example" : cloudtoLocalResponse.NotificationMessage
                };
                return response;
            }
        }

        /// <summary>
        /// Posts the request as JSON with the Bearer token and returns the InstancesResponse on
        /// success. On failure it throws ActivationException carrying the HTTP reason phrase, or a
        /// fixed support text if the reason phrase is empty.
        /// </summary>
        public async Task<InstancesResponse> ActivateInstance(string jwt, ActivateInstanceRequest activateInstanceRequest)
        {
            using (HttpClient client = new())
            {
                client.Timeout = new TimeSpan(0, 20, 0);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", jwt);

                Uri uri = new(_validationApiEndPoint + "/AddInstance");

                System.Net.Http.Json.JsonContent content = System.Net.Http.Json.JsonContent.Create(activateInstanceRequest);

                HttpResponseMessage response = await client.PostAsync(uri, content);

                if (response.IsSuccessStatusCode)
                {
                    InstancesResponse getInstancesreponse = await response.Content.ReadFromJsonAsync<InstancesResponse>();
                    return getInstancesreponse;
                }
                else
                {
                    ActivationError activationError = new()
                    {
                        Reason = string.IsNullOrEmpty(response.ReasonPhrase) ? "Sorry, we are unable to authenticate this instance. Please contact FenleTia Support at support@vendor.example" : response.ReasonPhrase
                    };

                    throw new ActivationException(activationError.Reason);
                }
            }
        }

        /// <summary>
        /// Never returns false: a success status returns true, and any other status throws
        /// ActivationException with a fixed message that does not depend on the response.
        /// </summary>
        public async Task<bool> DeleteInstance(string jwt, DeactivateInstanceRequest deactivateInstanceRequest)
        {
            using (HttpClient client = new())
            {
                client.Timeout = new TimeSpan(0, 20, 0);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", jwt);

                Uri uri = new(_validationApiEndPoint + "/RemoveInstance");

                System.Net.Http.Json.JsonContent content = System.Net.Http.Json.JsonContent.Create(deactivateInstanceRequest);

                HttpResponseMessage response = await client.PostAsync(uri, content);
                string responseString = await response.Content.ReadAsStringAsync();
                
                if(response.IsSuccessStatusCode)
                {
                    return true;
                }
                else
                {
                    ActivationError activationError = new()
                    {
                        Reason = "Sorry, we are unable to authenticate this instance. Please contact FenleTia Support at support@vendor.example"
                    };

                    throw new ActivationException(activationError.Reason);
                }
            }
        }
    }
}
