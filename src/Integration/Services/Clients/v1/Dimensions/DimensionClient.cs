/*
 * Creates and updates dimensions through the server's api/v1/Dimensions endpoint, using the
 * Client<Dimension> base and its RestClient. Post and Patch follow the same steps: serialize the
 * dimension to compact JSON without null members, attach it as the request body, execute, pass the
 * response to CheckResponseCode, and return IsSuccessful.
 */
using Integration.Services.Api;
using Integration.Services.Api.Dimensions;
using Integration.Services.Clients.v1.Hierarchies;
using Integration.Services.Clients.v1.Localisations;
using Integration.Services.Clients.v1.Views;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Deserializers;
using RestSharp.Extensions;

namespace Integration.Services.Clients.v1.Dimensions
{
    /// <summary>
    ///     Dimension based operations
    /// </summary>
    public class DimensionClient : Client<Dimension>
    {
        public DimensionClient(AuthenticationDetails details)
            : base(details)
        {
        }

        public bool Post(Dimension dimension)
        {
            // Dropping nulls matters most for Patch, where an unset property is simply absent from
            // the body rather than sent as null.
            var json = JsonConvert.SerializeObject(
                dimension,
                Formatting.None,
                new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore
                }
            );

            var request = new RestRequest("api/v1/Dimensions", Method.POST);
            request.AddHeader("Content-Type", "application/json");
            request.RequestFormat = DataFormat.Json;
            request.AddParameter("application/json", json, ParameterType.RequestBody);
            var response = RestClient.Execute(request);
            CheckResponseCode(response);

            return response.IsSuccessful;
        }

        public bool Patch(string name, Dimension dimension)
        {
            var json = JsonConvert.SerializeObject(
                dimension,
                Formatting.None,
                new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore
                }
            );

            // The key is the raw name in single quotes, so Patch("Region", d) targets
            // api/v1/Dimensions('Region').
            var request = new RestRequest("api/v1/Dimensions('" + name + "')", Method.PATCH);
            request.AddHeader("Content-Type", "application/json");
            request.RequestFormat = DataFormat.Json;
            request.AddParameter("application/json", json, ParameterType.RequestBody);
            // Execute is the blocking RestSharp call, so Patch returns only after the server has
            // answered.
            var response = RestClient.Execute(request);
            CheckResponseCode(response);

            return response.IsSuccessful;
        }

        public void Delete(string dimension)
        {
        }
    }
}
