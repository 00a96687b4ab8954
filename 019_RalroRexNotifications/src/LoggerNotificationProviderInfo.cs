namespace RalroRex.Notifications
{
    using System;
    using System.Reflection;
    using RalroRex.Common;
    using RalroRex.Common.Notifications;

    public class LoggerNotificationProviderInfo : INotificationUpdateProvider
    {
        private IQDLogger _logger;

        public LoggerNotificationProviderInfo(IQDLogger logger)
        {
            this._logger = logger;
        }

        public string Update(object obj)
        {
            string statusMessage;
            try
            {
                PropertyInfo propertyInfo = obj.GetType().GetProperty("StatusMessage");
                if (propertyInfo == null)
                {
                    return null;
                }
                else
                {
                    statusMessage = (string)propertyInfo.GetValue(obj);
                }
            }
            catch (Exception)
            {
                return null;
            }
            return this.Update(statusMessage, NotificationType.INFO);
        }

        public string Update(string statusUpdate, NotificationType type)
        {
            switch (type)
            {
                case NotificationType.INFO:
                    {
                        this._logger.Info(statusUpdate);
                        break;
                    }
                case NotificationType.WARNING:
                    {
                        this._logger.Warn(statusUpdate);
                        break;
                    }
                case NotificationType.ERROR:
                    {
                        this._logger.Fatal(statusUpdate);
                        break;
                    }
            }

            return statusUpdate;
        }
    }
}
