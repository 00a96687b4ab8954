/*
 * Turns progress and status calls into a JSON snapshot of this report's own properties and
 * broadcasts it to every attached provider through the inherited hub. Every entry point ends in
 * the eight-argument ProgressUpdate. It sets the properties first and then passes the serialized
 * object to StatusUpdate, so observers get the values just set. Passing null keeps the earlier
 * task, connection and snapshot identifiers. Metric, value, level and message are overwritten on
 * every call.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using RalroRex.Common.Notifications;

namespace RalroRex.Notifications
{
    public class ProgressReport : NotificationReportHub, IReportProgress
    {
        public ProgressReport()
        {
        }

        /// <summary>
        /// Attaches each provider (e.g. LoggerNotificationProviderInfo), which then receives every
        /// update.
        /// </summary>
        public ProgressReport(INotificationUpdateProvider[] providers)
        {
            // A null array attaches nothing, and null entries are skipped.
            if (providers != null)
                foreach (var p in providers)
                    if (p != null) attach(p);
        }

        public void StatusUpdate(string metric, double value, NotificationType statusLevel, string statusMessage = "")
        {
            ProgressUpdate(null, null, metric, value, statusLevel, statusMessage);
        }

        public void Notify(string statusMessage, NotificationType statusLevel = NotificationType.INFO)
        {
            // Reuses the current metric and value, so a plain message does not reset them.
            ProgressUpdate(null, null, Metric, Value, statusLevel, statusMessage);
        }

        public string TaskUniqueId { get; set; }

        public string TaskName { get; set; }

        public string Metric { get; set; }

        public double Value { get; set; }

        public Guid? ConnectionId { get; set; }

        public Guid? SnapshotId { get; set; }

        /// <summary>
        /// The JSON carries the enum name, for example "WARN", instead of its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public NotificationType StatusLevel { get; set; }

        public string StatusMessage { get; set; }

        public DateTime StatusUpdateTimestamp { get; set; }

        /// <summary>
        /// Inherited from IReportProgress
        /// Manipulates the message which is sent to all the NotificationUpdateProvider objects and Update on each NotificationUpdateProvider object is triggered
        /// </summary>
        public void ProgressUpdate(string taskUniqueId, string taskName, string metric, double value, NotificationType statusLevel, string statusMessage, Guid? connectionId = null, Guid? snapshotId = null)
        {
            TaskUniqueId = taskUniqueId ?? this.TaskUniqueId;
            TaskName = taskName ?? this.TaskName;
            ConnectionId = connectionId ?? this.ConnectionId;
            SnapshotId = snapshotId ?? this.SnapshotId;

            Metric = metric;
            Value = value;
            StatusLevel = statusLevel;
            StatusMessage = statusMessage;

            // Local time, not UTC, is what ends up in the serialized JSON.
            StatusUpdateTimestamp = DateTime.Now;

            StatusUpdate(JsonConvert.SerializeObject(this));
        }
    }
}
