using Integration.Services.Api;
using Integration.Services.Api.Cellset;
using RestSharp;

namespace Integration.Services.Clients
{
    #region MDX APIs

    /// <summary>
    /// Client for cellset requests.
    /// All common client methods and deserialization are used.
    /// </summary>
    public class MDXClient : Client<Cellset>
    {
        public MDXClient(AuthenticationDetails details) : base(details)
        {
        }
    }

    #endregion
}
