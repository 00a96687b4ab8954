/*
 * Sends cube definitions to the server as JSON through RestSharp, on top of the Client<Cube> base.
 * Post creates a cube at api/v1/Cubes and Patch updates one addressed by name. Both serialize
 * without null members, run the request on the inherited RestClient, call CheckResponseCode, then
 * return the response's IsSuccessful flag.
 */
using System;
using Integration.Services.Api;
using Integration.Services.Api.Cubes;
using Integration.Services.Api.Dimensions;
using Newtonsoft.Json;
using RestSharp;
using Integration.Services.Clients.v1.Dimensions;
using Integration.Services.Clients.v1.Views;

namespace Integration.Services.Clients.v1.Cubes
{
    public class CubesClient : Client<Integration.Services.Api.Cubes.Cube>
    {
        public CubesClient(AuthenticationDetails details)
            : base(details)
        {
        }

        public bool Post(Integration.Services.Api.Cubes.Cube cube)
        {
            // NullValueHandling.Ignore leaves unset properties out of the body, so only fields
            // that hold a value are sent.
            var json = JsonConvert.SerializeObject(
                cube,
                Formatting.None,
                new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore
                }
            );

            var request = new RestRequest("api/v1/Cubes", Method.POST);
            request.AddHeader("Content-Type", "application/json");
            request.RequestFormat = DataFormat.Json;
            // RestSharp uses a body parameter's name as its content type, so "application/json"
            // here matches the header set above.
            request.AddParameter("application/json", json, ParameterType.RequestBody);
            var response = RestClient.Execute(request);
            CheckResponseCode(response);

            return response.IsSuccessful;
        }

        public bool Patch(string name, Integration.Services.Api.Cubes.Cube cube)
        {
            var json = JsonConvert.SerializeObject(
                cube,
                Formatting.None,
                new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore
                }
            );

            // The name goes in verbatim between single quotes, so the name Sales yields
            // api/v1/Cubes('Sales').
            var request = new RestRequest("api/v1/Cubes('" + name + "')", Method.PATCH);
            request.AddHeader("Content-Type", "application/json");
            request.RequestFormat = DataFormat.Json;
            request.AddParameter("application/json", json, ParameterType.RequestBody);
            var response = RestClient.Execute(request);
            CheckResponseCode(response);

            return response.IsSuccessful;
        }

        public void Delete(string cube)
        {
        }
    }
}
