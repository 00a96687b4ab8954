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
    public class TailMessageLogQuery : OQuery<TailMessageLogQuery, TailMessageLogProperties>
    {
        public TailMessageLogQuery()
        {
            Name = "TailMessageLog()";
        }

        public TailMessageLog Execute(Client<TailMessageLog> client)
        {
            return client.Get(
                Build(true)
            ).FirstOrDefault();
        }
    }
}
