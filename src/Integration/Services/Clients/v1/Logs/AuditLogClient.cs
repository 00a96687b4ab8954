/*
 * Binds the Client base to AuditLogEntries results; the constructor only forwards the
 * authentication details.
 */
using Integration.Services.Api;
using Integration.Services.Api.Messages;

namespace Integration.Services.Clients.v1.Logs
{
    public class AuditLogClient : Client<AuditLogEntries>
    {
        public AuditLogClient(AuthenticationDetails details)
            : base(details)
        {
        }
    }
}
