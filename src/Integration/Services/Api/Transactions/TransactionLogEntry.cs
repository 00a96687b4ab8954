/*
 * One transaction log entry: a long ID, and strings for change set, timestamp, replication time,
 * user, cube, tuple and status message. OldValue and NewValue are typed as object so either a
 * number or a string fits.
 */
namespace Integration.Services.Api.Transactions
{
    public class TransactionLogEntry : OData
    {
        public long ID { get; set; }

        public string ChangeSetID { get; set; }

        public string TimeStamp { get; set; }

        public string ReplicationTime { get; set; }

        public string User { get; set; }

        public string Cube { get; set; }

        public string Tuple { get; set; }

        public object OldValue { get; set; }

        public object NewValue { get; set; }

        public string StatusMessage { get; set; }
    }
}
