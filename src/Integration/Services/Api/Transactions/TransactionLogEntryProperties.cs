/*
 * Selects among ten transaction log entry properties, numbered 0 to 9, from ID through user, cube
 * and tuple to the old and new values.
 */
namespace Integration.Services.Api.Transactions
{
    public enum TransactionLogEntryProperties
    {
        ID = 0,
        ChangeSetID = 1,
        TimeStamp = 2,
        ReplicationTime = 3,
        User = 4,
        Cube = 5,
        Tuple = 6,
        OldValue = 7,
        NewValue = 8,
        StatusMessage = 9
    }
}
