using System;

namespace RalroRex.Notifications
{
    public interface IReportProgress
    {        
        /// <summary>
        /// taskUniqueId ties repeated updates to one task. The connection and snapshot IDs are
        /// optional.
        /// </summary>
        void ProgressUpdate(String taskUniqueId, String taskName, String metric, Double value, NotificationType statusLevel, String statusMessage, Guid? connectionId = null, Guid? snapshotId = null);
    }

    public interface IReportStatus
    {
        void StatusUpdate(String newStatus);
    }

    /// <summary>
    /// The order runs from task lifecycle states (START to FINISH) to severity levels (INFO to
    /// FATAL).
    /// </summary>
    public enum NotificationType
    {
        START = 0,
        PROGRESS = 1,
        FINISH = 2,
        INFO = 3,
        WARN = 4,
        FATAL = 5
    }
}
