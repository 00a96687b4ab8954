/*
 * Binds the Client base to Cellset results; the constructor only hands the authentication details
 * to that base.
 */
using Integration.Services.Api;
using Integration.Services.Api.Cellset;

namespace Integration.Services.Clients.v1.Data
{
    /// <summary>
    ///     Data based operations
    /// </summary>
    public class DataClient : Client<Cellset>
    {
        public DataClient(AuthenticationDetails details)
            : base(details)
        {
        }
    }
}
