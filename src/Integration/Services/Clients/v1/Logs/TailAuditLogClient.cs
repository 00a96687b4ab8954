/*
 * Serves TailMessageLog results, the type TailAuditLogQuery.Execute reads; its constructor only
 * forwards the authentication details.
 */
using Integration.Services.Api;
using Integration.Services.Api.Messages;

namespace Integration.Services.Clients.v1.Logs
{
    public class TailAuditLogClient : Client<TailMessageLog>
    {
        public TailAuditLogClient(AuthenticationDetails details)
            : base(details)
        {
        }
    }
}
