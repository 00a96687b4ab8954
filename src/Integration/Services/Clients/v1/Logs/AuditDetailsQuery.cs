using Integration.Services.Api;
using Integration.Services.Api.Messages;

namespace Integration.Services.Clients.v1.Logs
{
    /// <summary>
    ///     A query for AuditDetails
    ///     Add a `.Expand()` to the end of your query in order to expand all results
    ///     to their `AuditLogEntriesProperties` template.
    /// </summary>
    public class AuditDetailsQuery : OQuery<AuditDetailsQuery, AuditLogEntriesProperties>
    {
        public AuditDetailsQuery()
        {
            Name = "AuditDetails";
        }
    }
}
