/*
 * Declares an internal class with only an empty parameterless constructor and no state.
 */
using System.Net.Sockets;
using Integration.Services.Api;
using Integration.Services.Api.Messages;

namespace Integration.Services.Clients.v1.Logs
{
    class FollowTransactionLogQuery
    {
        public FollowTransactionLogQuery()
        {
        }
    }
}
