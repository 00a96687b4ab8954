using System.Collections.Generic;
using Integration.Services.Api;
using Integration.Services.Api.Transactions;

namespace Integration.Services.Clients.v1.Logs
{
    /// <summary>
    ///     A query for an Logs
    ///     Add a `.Expand()` to the end of your query in order to expand all results
    ///     to their `TransactionLogEntryProperties` template.
    /// </summary>
    public class TransactionLogQuery : OQuery<TransactionLogQuery, TransactionLogEntryProperties>
    {
        public TransactionLogQuery()
        {
            Name = "TransactionLogEntries";
        }

        public IEnumerable<TransactionLogEntry> Execute(
            Client<TransactionLogEntry> client
        )
        {
            return client.Get(
                Build(true)
            );
        }
    }
}
