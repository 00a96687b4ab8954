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

        /// <summary>
        /// Replaces the logger passed to the constructor; each call overwrites the previous one.
        /// </summary>
        public void SetDefaultLogger(IQDLogger defaultLogger)
        {
            _defaultLogger = defaultLogger;
        }
        
        public string Update(string statusUpdate)
        {
            return string.Empty;
        }

    }
}
