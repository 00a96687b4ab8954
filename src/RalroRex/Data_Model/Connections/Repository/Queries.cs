// The SQL of the RalroRex SQL Server repositories. The first commit names these strings through
// generated resource classes whose .resx files are not in the repository, so the text here was
// written for this build against the tables the other repositories name (dbo.Connections,
// Profiles, ProfileSettings). {0}, {1} are filled with string.Format by the callers, which double
// single quotes in text values first.

namespace RalroRex.Data_Model.Connections.Repository
{
    internal static class Queries
    {
        internal const string ALL_CONNECTIONS = "SELECT * FROM dbo.Connections";
        internal const string UPDATE_CONNECTION_PASSWORD = "UPDATE dbo.Connections SET Password = '{1}' WHERE ID = '{0}'";
        internal const string UPDATE_DELTA_URL = "UPDATE dbo.Connections SET MessageLogDeltaUrl = '{1}' WHERE ID = '{0}'";
        internal const string UPDATE_AUDIT_DELTA_URL = "UPDATE dbo.Connections SET AuditLogDeltaUrl = '{1}' WHERE ID = '{0}'";
    }
}

namespace RalroRex.Data_Model.Profiles.Repository
{
    internal static class Queries
    {
        internal const string ALL_PROFILES = "SELECT * FROM dbo.ProfileSettings";
        /// <summary>
        /// The profile whose ID is {0}.
        /// </summary>
        internal const string PROFILE_BY_VALUE = "SELECT Name AS ProfileName FROM dbo.Profiles WHERE ID = '{0}'";
    }
}

namespace RalroRex.Data_Model.Schedule.Repository
{
    internal static class Queries
    {
        internal const string LOAD_ALL_SCHEDULES = "SELECT * FROM dbo.Schedule";
        internal const string LOAD_SCHEDULE_FOR_CONNECTION = "SELECT TOP 1 * FROM dbo.Schedule WHERE ConnectionId = '{0}'";
        internal const string GET_SCHEDULE_FOR_CONNECTION_BY_ID_AND_TYPE = "SELECT TOP 1 * FROM dbo.Schedule WHERE ConnectionId = '{0}' AND ScheduleType = {1}";
        internal const string DELETE_SCHEDULE_FOR_CONNECTION = "DELETE FROM dbo.Schedule WHERE ConnectionId = '{0}'";
    }
}

namespace RalroRex.Data_Model.Tables.Repository
{
    internal static class Queries
    {
        /// <summary>
        /// 1 when a table named {0} (optionally schema.table) exists, else nothing.
        /// </summary>
        internal const string TABLE_EXISTS = "SELECT 1 WHERE OBJECT_ID(N'{0}', N'U') IS NOT NULL";
    }
}
