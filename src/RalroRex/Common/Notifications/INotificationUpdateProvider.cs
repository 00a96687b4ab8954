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

    /// <summary>
    /// The one notification type of the program. The first seven keep their numbers (they may be
    /// stored or serialised); the names the callers also use are aliases of those seven, so each
    /// kind has one value: Progress is PROGRESS, Success is FINISH, Info/info/Information are
    /// INFO, Issue/WARNING are WARN, Error/error/ERROR are FATAL.
    /// </summary>
    public enum NotificationType
    {
        /// <summary>
        /// FINISHWITHWARNING is separate from FINISH so callers can tell warnings apart at the end.
        /// </summary>
        START = 0, PROGRESS = 1, FINISH = 2, INFO = 3, WARN = 4, FATAL = 5, FINISHWITHWARNING = 6,

        Progress = PROGRESS,
        Success = FINISH,
        Info = INFO,
        info = INFO,
        Information = INFO,
        Issue = WARN,
        WARNING = WARN,
        Error = FATAL,
        error = FATAL,
        ERROR = FATAL
    }
}
