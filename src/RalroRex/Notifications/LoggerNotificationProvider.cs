/*
 * Routes status text to an IQDLogger, picking the log level from the notification type, and hands
 * the same text back to the caller. The logger can be replaced after construction through
 * SetDefaultLogger. Update(string) writes nothing and returns an empty string, while
 * Update(object) logs the object's text at INFO.
 */
using RalroRex.Common;
using RalroRex.Common.Notifications;

namespace RalroRex.Notifications
{
    public class LoggerNotificationProvider : INotificationUpdateProvider
    {
        private IQDLogger _defaultLogger;

        public LoggerNotificationProvider(IQDLogger defaultLogger)
        {
            _defaultLogger = defaultLogger;
        }

        public void SetDefaultLogger(IQDLogger defaultLogger)
        {
            _defaultLogger = defaultLogger;
        }
        
        public string Update(string statusUpdate)
        {
            return string.Empty;
        }

        /// <summary>
        /// Writes the update to the logger: warnings with Warn, FATAL/ERROR with Fatal, the rest
        /// with Info.
        /// </summary>
        public string Update(string statusUpdate, NotificationType type)
        {
            // With no logger the text is still returned unchanged, so the return value does not
            // show whether anything was logged.
            if (_defaultLogger == null) return statusUpdate;
            if (type == NotificationType.WARN || type == NotificationType.FINISHWITHWARNING) _defaultLogger.Warn(statusUpdate);
            else if (type == NotificationType.FATAL) _defaultLogger.Fatal(statusUpdate);
            else _defaultLogger.Info(statusUpdate);
            return statusUpdate;
        }

        public string Update(object obj)
        {
            return obj == null ? null : Update(obj.ToString(), NotificationType.INFO);
        }

    }
}
