using System;
using System.Collections.Generic;
using Integration.Services.Api;
using Integration.Services.Clients.v1.Files;
using Integration.Services.Api.Messages;

namespace Integration.Services.Clients.v1.Logs
{
    /// <summary>
    ///     A query for an Logs
    ///     Add a `.Expand()` to the end of your query in order to expand all results
    ///     to their `MessageLogEntryProperties` template.
    /// </summary>
    public class AuditLogQuery : OQuery<AuditLogQuery, AuditLogEntriesProperties>
    {
        public AuditLogQuery()
        {
            Name = "AuditLogEntries";
        }

        public IEnumerable<AuditLogEntries> Execute(Client<AuditLogEntries> client)
        {
            return client.Get(Build(true));
        }

        public AuditLogQuery ExpandAuditDetails(Func<AuditDetailsQuery, AuditDetailsQuery> query)
        {
            var subQuery = query(new AuditDetailsQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }
    }
}
