/*
 * Posts Git credentials to the server's GitStatus endpoint and returns its reply. The credentials
 * are serialized to JSON without null members and sent as the request body, and the response is
 * checked by CheckResponseCode. The response text is then deserialized into a GitStatusResponse.
 */
using System;
using Integration.Services.Api.SourceControl;
using Newtonsoft.Json;
using RestSharp;

namespace Integration.Services.Clients.v1.SourceControl
{
    public class GitStatusClient : Client<string>
    {
        public GitStatusClient(Api.AuthenticationDetails details)
            : base(details)
        {
        }

        public GitStatusResponse Post(GitCredentials credentials)
        {
            // The resource path is GitStatus with no api/v1 prefix, unlike the cube and dimension
            // clients.
            var request = new RestRequest("GitStatus", Method.POST);
            request.AddHeader("Content-Type", "application/json");
            request.RequestFormat = DataFormat.Json;
            var json = JsonConvert.SerializeObject(
                credentials,
                Formatting.None,
                new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore
                }
            );

            request.AddParameter("application/json", json, ParameterType.RequestBody);
            var response = RestClient.Execute(request);
            CheckResponseCode(response);

            return JsonConvert.DeserializeObject<GitStatusResponse>(
                response.Content
            );
        }
    }
}
