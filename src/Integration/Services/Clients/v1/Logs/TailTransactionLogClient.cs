/*
 * Uses the same TailMessageLog result type as the other tail clients, matching
 * TailTransactionLogQuery.Execute; the constructor only forwards authentication details to the
 * base.
 */
using Integration.Services.Api;
using Integration.Services.Api.Messages;

namespace Integration.Services.Clients.v1.Logs
{
    /// <summary>
    ///     Message support based operations
    /// </summary>
    public class TailTransactionLogClient : Client<TailMessageLog>
    {
        public TailTransactionLogClient(AuthenticationDetails details)
            : base(details)
        {
        }
    }
}
