/*
 * Selects among ten message log entry properties, numbered 0 to 9, from ID through thread,
 * session, level and time to Message.
 */
namespace Integration.Services.Api.Messages
{
    public enum MessageLogEntryProperties
    {
        ID = 0,
        ThreadID = 1,
        SessionID = 2,
        Level = 3,
        TimeStamp = 4,
        Logger = 5,
        Object = 6,
        BatchId = 7,
        ProcessId = 8,
        Message = 9
    }
}
