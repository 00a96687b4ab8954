namespace Integration.Services.Api.Loggers
{
    /// <summary>
    /// No explicit values, so Fatal is 0 and Off is 6; reordering changes the numbers.
    /// </summary>
    public enum LogLevel
    {
        Fatal,
        Error,
        Warning,
        Info,
        Debug,
        Unknown,
        Off,
        /// <summary>
        /// Levels read from server log files: WARN lines, and text matching no level.
        /// </summary>
        Warn,
        All
    }
}
