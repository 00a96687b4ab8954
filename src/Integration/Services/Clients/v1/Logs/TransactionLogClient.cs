/*
 * Serves TransactionLogEntry results and adds no members of its own, so
 * ITransactionLogEntryHandler is met through what Client<TransactionLogEntry> provides.
 */
using Integration.Services.Api;
using Integration.Services.Api.Transactions;

namespace Integration.Services.Clients.v1.Logs
{
    public class TransactionLogClient : Client<TransactionLogEntry>, ITransactionLogEntryHandler
    {
        public TransactionLogClient(AuthenticationDetails details)
            : base(details)
        {
        }
    }
}
