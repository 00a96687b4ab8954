using System;
using RalroRex.Common.Notifications;

namespace RalroRex.Notifications
{
    public interface IReportProgress
    {        
        /// <summary>
        /// taskUniqueId ties repeated updates to one task. The connection and snapshot IDs are
        /// optional.
        /// </summary>
        void ProgressUpdate(String taskUniqueId, String taskName, String metric, Double value, NotificationType statusLevel, String statusMessage, Guid? connectionId = null, Guid? snapshotId = null);

        /// <summary>
        /// A step of the running task: metric and value (e.g. "%", 25), its level and a message.
        /// </summary>
        void StatusUpdate(String metric, Double value, NotificationType statusLevel, String statusMessage = "");

        /// <summary>
        /// A message with no measure; the metric and value of the last update are kept.
        /// </summary>
        void Notify(String statusMessage, NotificationType statusLevel = NotificationType.INFO);
    }

    public interface IReportStatus
    {
        void StatusUpdate(String newStatus);
    }

    // NotificationType is RalroRex.Common.Notifications.NotificationType, the one
    // INotificationUpdateProvider takes.
}
