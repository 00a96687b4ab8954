using System.Collections.Generic;
using Integration.Services.Api;
using Integration.Services.Api.Messages;

namespace Integration.Services.Clients.v1.Logs
{
    /// <summary>
    ///     A query for an Logs
    ///     Add a `.Expand()` to the end of your query in order to expand all results
    ///     to their `MessageLogEntryProperties` template.
    /// </summary>
    public class MessageLogEntryQuery : OQuery<MessageLogEntryQuery, MessageLogEntryProperties>
    {
        public MessageLogEntryQuery()
        {
            Name = "MessageLogEntries";
        }

        public IEnumerable<MessageLogEntry> Execute(Client<MessageLogEntry> client)
        {
            return client.Get(Build(true));
        }
    }
}
