/*
 * Sends source-control requests to the server through RestSharp. One Post turns Git on by sending
 * GitInit with a JSON body; the other sends GitUninit with no body. The constructor sets
 * certificate handling from the authentication details, so it applies to every request this client
 * makes.
 */
using System;
using Integration.Services.Api.SourceControl;
using Newtonsoft.Json;
using RestSharp;

namespace Integration.Services.Clients.v1.SourceControl
{
    public class GitInitClient : Client<Api.SourceControl.Git>
    {
        public GitInitClient(Api.AuthenticationDetails details)
            : base(details)
        {
            // With IgnoreSslErrors, every server certificate is accepted; otherwise the callback
            // is cleared and default validation applies.
            if (details.IgnoreSslErrors)
                RestClient.RemoteCertificateValidationCallback +=
                    (sender, certificate, chain, sslPolicyErrors) => true;
            else
                RestClient.RemoteCertificateValidationCallback = null;
        }

        public GitStatusResponse Post(Api.SourceControl.Git gitInit)
        {
            var request = new RestRequest("GitInit", Method.POST);
            request.AddHeader("Content-Type", "application/json");
            request.RequestFormat = DataFormat.Json;
            // Null properties are left out, so fields that were never set are not sent.
            var json = JsonConvert.SerializeObject(
                gitInit,
                Formatting.None,
                new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore
                }
            );

            request.AddParameter("application/json", json, ParameterType.RequestBody);
            var response = RestClient.Execute(request);

            // The status is checked before the body is parsed into a GitStatusResponse.
            CheckResponseCode(response);

            return JsonConvert.DeserializeObject<GitStatusResponse>(
                response.Content
            );
        }

        public NoContentResponse Post()
        {
            var request = new RestRequest("GitUninit", Method.POST);
            request.AddHeader("Content-Type", "application/json");
            request.RequestFormat = DataFormat.Json;

            var response = RestClient.Execute(request);
            var result = new NoContentResponse();
            // The returned result carries the HTTP status code copied from the response.
            result.httpStatusCode = response.StatusCode;

            JsonConvert.DeserializeObject<NoContentResponse>(
                response.Content
            );

            return result;
        }
    }
}
