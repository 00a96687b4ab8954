/*
 * Forwards log calls to one NLog logger that all instances share, and adds a per-instance debug
 * switch that only some calls check. Log drops Debug entries unless debug mode is on.
 * Debug(string), Debug with an exception and Info(object) are gated by the same switch.
 * Debug(object) and every Warn, Fatal, Trace and remaining Info overload always write.
 */
using System;
using NLog;
using Newtonsoft.Json;

namespace Integration.Services.Api.Loggers
{
    public class IntegrationNLogger : IQDLogger
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ClassName"></param>
        public IntegrationNLogger(string ClassName = "")
        {
            // A null, empty or whitespace name leaves the shared logger name as it is.
            if (!string.IsNullOrWhiteSpace(ClassName))
            {
                LoggerName = ClassName;
            }
        }
        /// <summary>
        /// Static, so a name set through LoggerName on one instance is seen by every instance.
        /// </summary>
        private static string _loggername = "QDLogger";
        /// <summary>
        /// Obtained once, when the type initializes, from the name held at that point.
        /// </summary>
        private static NLog.Logger logger = NLog.LogManager.GetLogger(_loggername);
        /// <summary>
        /// Name of logger
        /// </summary>
        public string LoggerName { get { return _loggername; } set { _loggername = value; } }
        /// <summary>
        /// Kept per instance, unlike the logger and its name; it defaults to false, so gated calls
        /// write nothing until it is set.
        /// </summary>
        private bool _debugModeON;

        /// <summary>
        /// If true debug logs will be written
        /// </summary>
        public bool DebugModeON { get { return _debugModeON; } set { _debugModeON = value; } }

        /// <summary>
        /// Logs with level
        /// </summary>
        /// <param name="level"></param>
        /// <param name="value"></param>
        public void Log(NLog.LogLevel level, object value)
        {
            // Only Debug-level entries depend on DebugModeON; any other level, such as Error, is
            // forwarded whatever the switch holds.
            if (DebugModeON || level != NLog.LogLevel.Debug)
            logger.Log(level, value);
        }
        /// <inheritdoc/>
        public void Debug(object value)
        { 
            // Written even when DebugModeON is false. Debug("text") binds to the string overload
            // below and is gated, while Debug(42) boxes to this overload and always writes.
            logger.Debug(value);
        }
        /// <inheritdoc/>
        public void Debug(string message)
        {
            if (DebugModeON)
            {
                logger.Debug(message);
            }
        }

        public void Debug(Exception exception, string message, params object[] args)
        {
            if (DebugModeON)
            {
                logger.Debug(exception, message, args);
            }
        }
        /// <inheritdoc/>
        public void Info(object value)
        {
            // Gated, unlike the other Info overloads. Info("text") binds to Info(string) and
            // Info(42) to Info<T>, and both of those always write, so only arguments whose static
            // type is object land here.
            if (DebugModeON)
            {
                logger.Info(value);
            }
        }
        /// <inheritdoc/>
        public void Info(string message)
        {
            logger.Info(message);
        }
        /// <inheritdoc/>
        public void Info<T>(T value)
        {
            logger.Info(value);
        }
        /// <inheritdoc/>
        public void Info(Exception exception, string message, params object[] args)
        {
            logger.Info(exception, message, args);
        }
        /// <inheritdoc/>
        public void Warn(string message)
        {
            logger.Warn(message);
        }
        /// <inheritdoc/>
        public void Warn<T>(T value)
        {
            logger.Warn(value);
        }
        /// <inheritdoc/>
        public void Warn(string message, params object[] args)
        {
            logger.Warn( message, args);
        }
        /// <inheritdoc/>
        public void Warn<TArgument>(string message, TArgument argument)
        {
            logger.Warn(message, argument);
        }

        public void Warn(Exception exception, string message, params object[] args)
        {
            logger.Warn(exception, message, args);

        }
        /// <inheritdoc/>
        public void Fatal(object value)
        {
            logger.Fatal(value);
        }
        /// <inheritdoc/>
        public void Fatal(string message)
        {
            logger.Fatal(message);
        }

        public void Fatal<T>(T value)
        {
            logger.Fatal(value);
        }
        /// <inheritdoc/>
        public void Fatal(Exception exception, string message, params object[] args)
        {
            logger.Fatal(exception, message, args);
        }
        /// <inheritdoc/>
        public void Trace(object value)
        {
            logger.Trace(value);
        }
        /// <inheritdoc/>
        public void Trace(string message)
        {
            logger.Trace(message);
        }
        /// <inheritdoc/>
        public void Trace<T>(T value)
        {
            logger.Trace(value);
        }
    }
}
