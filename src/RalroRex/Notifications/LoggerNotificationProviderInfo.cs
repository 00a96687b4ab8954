/*
 * Writes notification updates to an IQDLogger at a level chosen from the update. A string that
 * starts with "{" after leading whitespace is parsed as JSON for StatusMessage and StatusLevel.
 * Any other string is logged as INFO, and any other object supplies its StatusMessage property,
 * found by reflection.
 */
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
                // The hub (NotificationReportHub) hands over the update as ProgressReport's JSON.
                if (obj is string json)
                {
                    // For example, {"StatusMessage":"done","StatusLevel":"warning"} logs "done"
                    // with Warn, since the level is parsed ignoring case; an unknown or missing
                    // level falls back to INFO.
                    if (!json.TrimStart().StartsWith("{")) return this.Update(json, NotificationType.INFO);
                    var j = Newtonsoft.Json.Linq.JObject.Parse(json);
                    NotificationType level;
                    return this.Update((string)j["StatusMessage"], Enum.TryParse((string)j["StatusLevel"], true, out level) ? level : NotificationType.INFO);
                }
                PropertyInfo propertyInfo = obj.GetType().GetProperty("StatusMessage");
                if (propertyInfo == null)
                {
                    return null;
                }
                else
                {
                    // A StatusMessage property that is not a string makes the cast throw, which
                    // the catch turns into null.
                    statusMessage = (string)propertyInfo.GetValue(obj);
                }
            }
            catch (Exception)
            {
                return null;
            }
            // Messages read from a property are always logged at INFO.
            return this.Update(statusMessage, NotificationType.INFO);
        }

        public string Update(string statusUpdate, NotificationType type)
        {
            switch (type)
            {
                case NotificationType.INFO:
                // Types with no case of their own, such as FATAL, fall through to Info.
                default:
                    {
                        this._logger.Info(statusUpdate);
                        break;
                    }
                case NotificationType.WARNING:
                case NotificationType.FINISHWITHWARNING:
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
