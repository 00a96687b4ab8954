/*
 * Selects among six audit log entry properties, numbered 0 to 5, from TimeStamp to AuditDetails.
 */
namespace Integration.Services.Api.Messages
{
    public enum AuditLogEntriesProperties
    {
        TimeStamp = 0,
        UserName = 1,
        Description = 2,
        ObjectType = 3,
        ObjectName = 4,
        AuditDetails = 5
    }
}
