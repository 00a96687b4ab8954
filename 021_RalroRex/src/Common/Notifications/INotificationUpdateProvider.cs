namespace RalroRex.Common.Notifications
{
    public interface INotificationUpdateProvider
    {
        /// <summary>
        /// Status text plus a type; the other overload takes any payload.
        /// </summary>
        string Update(string statusUpdate, NotificationType type);
        string Update(object obj);
    }

    public enum NotificationType
    {
        /// <summary>
        /// FINISHWITHWARNING is separate from FINISH so callers can tell warnings apart at the end.
        /// </summary>
        START, PROGRESS, FINISH, INFO, WARN, FATAL, FINISHWITHWARNING
    }
}
