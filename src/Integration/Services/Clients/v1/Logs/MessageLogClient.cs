/*
 * Binds the Client base to MessageLogEntry results, the type MessageLogEntryQuery.Execute accepts;
 * the constructor only forwards authentication details.
 */
using Integration.Services.Api;
using Integration.Services.Api.Messages;

namespace Integration.Services.Clients.v1.Logs
{
    /// <summary>
    ///     Message log based operations
    /// </summary>
    public class MessageLogClient : Client<MessageLogEntry>
    {
        public MessageLogClient(AuthenticationDetails details)
            : base(details)
        {
        }
    }
}
