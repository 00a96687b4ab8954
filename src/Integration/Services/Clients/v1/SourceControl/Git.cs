/*
 * Wraps three TM1 source-control actions, each as its own client that sends a POST through the
 * shared RestClient. GitPlanClient executes a plan selected by ID, sending a session cookie the
 * caller supplies. GitPullClient and GitPushClient serialize a Git object as the body, deserialize
 * the reply into their response type and attach the first response cookie's value to it. None of
 * these methods calls CheckResponseCode. The caller reads the outcome from the returned object:
 * the status code for plans, and the deserialized fields for pull and push.
 */
using System.Security.Cryptography.X509Certificates;
using System.Net;
using Integration.Services.Clients;
using Integration.Services.Api.SourceControl;
using Integration.Services.Api;
using Newtonsoft.Json;
using RestSharp;

namespace Integration.Services.Clients.v1.SourceControl
{
    #region Git API

    public class GitPlanClient : Client<string>
    {
        public GitPlanClient(AuthenticationDetails details) : base(details)
        {
            // Applies the same certificate choice that the base constructor already made from the
            // same details.
            if (details.IgnoreSslErrors)
            {
                RestClient.RemoteCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => true;
            }
            else
            {
                RestClient.RemoteCertificateValidationCallback = null;
            }
        }

        /// <summary>
        /// Post to TM1 with plan ID
        /// </summary>
        /// <param name="planId"></param>
        /// <param name="cookie"></param>
        public NoContentResponse Post(string planId, string cookie)
        {

            // The plan ID goes inside quotes in the path, using OData key syntax, so the request
            // addresses GitPlans('id')/tm1.Execute.
            var request = new RestRequest("GitPlans('" + planId + "')/tm1.Execute", Method.POST);

            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Connection", "keep-alive");
            // The caller's value is sent as the TM1SessionId cookie on this request only. It is
            // not added to the client's cookie jar.
            request.AddCookie("TM1SessionId", cookie);

            request.RequestFormat = DataFormat.Json;

            var response = RestClient.Execute(request);

            NoContentResponse clientResponse = new NoContentResponse();
            // Only the HTTP status code is copied into the returned response.
            clientResponse.httpStatusCode = response.StatusCode;

            var errorContent = JsonConvert.DeserializeObject<NoContentResponse>(response.Content);

            
            return clientResponse;
        }
    }

    public class GitPullClient : Client<Git>
    {
        public GitPullClient(AuthenticationDetails details) : base(details)
        {
            if (details.IgnoreSslErrors)
            {
                RestClient.RemoteCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => true;
            }
            else
            {
                RestClient.RemoteCertificateValidationCallback = null;
            }
        }

        /// <summary>
        /// Post to TM1 with parameters
        /// </summary>
        /// <param name="gitPull"></param>
        public GitPullResponse Post(Git gitPull)
        {
            // Null properties of the Git object are left out of the JSON body.
            string data = JsonConvert.SerializeObject(gitPull, Formatting.None, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            });


            var request = new RestRequest("GitPull", Method.POST);


            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Connection", "keep-alive");
            
            request.RequestFormat = DataFormat.Json;
            request.AddParameter("application/json", data, ParameterType.RequestBody);
            var response = RestClient.Execute(request);
            // A null body is treated as an empty string. Json.NET returns null for empty input,
            // which the ?? then replaces with an empty GitPullResponse, so the result is never
            // null.
            GitPullResponse content = JsonConvert.DeserializeObject<GitPullResponse>(response.Content ?? string.Empty) ?? new GitPullResponse();
            // Only the first cookie's value is kept, whatever its name, and Cookie stays unset
            // when the response has no cookies.
            if (response.Cookies != null && response.Cookies.Count > 0 && response.Cookies[0].Value != null)
                content.Cookie = response.Cookies[0].Value.ToString();

            return content;
        }
    }

    public class GitPushClient : Client<Git>
    {
        public GitPushClient(AuthenticationDetails details) : base(details)
        {
            if (details.IgnoreSslErrors)
            {
                RestClient.RemoteCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => true;
            }
            else
            {
                RestClient.RemoteCertificateValidationCallback = null;
            }
        }

        /// <summary>
        /// Post to TM1 with parameters
        /// </summary>
        /// <param name="gitPush"></param>
        public GitPushResponse Post(Git gitPush)
        {
            string data = JsonConvert.SerializeObject(gitPush, Formatting.None, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            });


            var request = new RestRequest("GitPush", Method.POST);


            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Connection", "keep-alive");

            request.RequestFormat = DataFormat.Json;
            request.AddParameter("application/json", data, ParameterType.RequestBody);
            var response = RestClient.Execute(request);
            // Follows the same rule as pull: a missing or empty body yields a new GitPushResponse
            // rather than null.
            GitPushResponse content = JsonConvert.DeserializeObject<GitPushResponse>(response.Content ?? string.Empty) ?? new GitPushResponse();
            // Keeps only the first response cookie's value, as in GitPullClient.
            if (response.Cookies != null && response.Cookies.Count > 0 && response.Cookies[0].Value != null)
                content.Cookie = response.Cookies[0].Value.ToString();

            return content;
        }
    }

    #endregion
}
