using System.Linq;
using Integration.Services.Api;
using Integration.Services.Api.Messages;

namespace Integration.Services.Clients.v1.Logs
{
    /// <summary>
    ///     A query for an Logs
    ///     Add a `.Expand()` to the end of your query in order to expand all results
    ///     to their `MessageLogEntryProperties` template.
    /// </summary>
    public class TailTransactionLogQuery : OQuery<TailTransactionLogQuery, TailMessageLogProperties>
    {
        public TailTransactionLogQuery()
        {
            Name = "TailTransactionLog()";
        }

        public TailMessageLog Execute(Client<TailMessageLog> client)
        {
            return client.Get(
                Build(true)
            ).FirstOrDefault();
        }
    }
}
