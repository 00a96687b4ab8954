/*
 * Sends log messages to one shared NLog logger at debug, info, warn and fatal levels. Each event
 * built here carries two properties, ScopeTenant and ScopeConnection, taken from the instance's
 * constructor arguments, so NLog configuration can route or name output per instance. The
 * constructor replaces null or empty names with defaults and turns characters that are invalid in
 * file names into underscores. All instances share the static logger. Only the exception-taking
 * Debug overload checks DebugModeON, and it logs without the scope properties.
 */
using System;
using System.IO;
using RalroRex.Common;
using NLog;

namespace Loggers
{
    public class NLogger : IQDLogger
    {
        /// <summary>
        /// Sanitized value sent as the ScopeTenant property on every event this class builds.
        /// </summary>
        private readonly string _baseDirectory;
        /// <summary>
        /// Sanitized value sent as the ScopeConnection property on every event this class builds.
        /// </summary>
        private readonly string _loggingDestinationFile;

        private bool _debugModeON = false;

        public NLogger(string baseDirectory = "Default", string loggingDestinationFile = "FenleTiaServer", bool debug = false)
        {
            // base directory & logging file name 
            if(String.IsNullOrEmpty(baseDirectory))
                baseDirectory = "Default";
            if (String.IsNullOrEmpty(loggingDestinationFile))
                loggingDestinationFile = "FenleTiaServer";

            // Splitting on each invalid file-name character and rejoining with underscores
            // replaces each one, so "a/b" becomes "a_b" and "a//b" becomes "a__b"; which
            // characters count as invalid depends on the platform.
            _baseDirectory = String.Join("_", baseDirectory.Split(Path.GetInvalidFileNameChars()));
            _loggingDestinationFile = String.Join("_", loggingDestinationFile.Split(Path.GetInvalidFileNameChars()));
            DebugModeON = debug;
        }

        // logger name used to configure NLog in NLog.Config
        private static string _loggername = "QDLogger";
        /// <summary>
        /// Resolved once when the type is initialized, using the value _loggername has at that
        /// moment, and shared by every instance.
        /// </summary>
        private static Logger logger = LogManager.GetLogger(_loggername);

        public string LoggerName
        {
            get { return _loggername; }
            set { _loggername = value; }
        }
         
        public bool DebugModeON
        {
            get { return _debugModeON; }
            set { _debugModeON = value; }
        }

        public void Debug(Object value)
        {
            // Logs whatever DebugModeON is set to; a null value throws at ToString before anything
            // is logged.
            var logEvent = new LogEventInfo(LogLevel.Debug, logger.Name, value.ToString());
            logEvent.Properties["ScopeTenant"] = _baseDirectory;
            logEvent.Properties["ScopeConnection"] = _loggingDestinationFile;
            logger.Log(logEvent);
        }

        public void Debug(string message)
        {
            var logEvent = new LogEventInfo(LogLevel.Debug, logger.Name, message);
            logEvent.Properties["ScopeTenant"] = _baseDirectory;
            logEvent.Properties["ScopeConnection"] = _loggingDestinationFile;
            logger.Log(logEvent);
        }

        // Log if in Debug mode
        public void Debug(Exception exception, string message, params object[] args)
        {
            // This overload calls the logger directly, so its events carry no ScopeTenant or
            // ScopeConnection property.
            if (DebugModeON)
                logger.Debug(exception, message, args);
        }

        public void Info(string message)
        {
            var logEvent = new LogEventInfo(LogLevel.Info, logger.Name, message);
            logEvent.Properties["ScopeTenant"] = _baseDirectory;
            logEvent.Properties["ScopeConnection"] = _loggingDestinationFile;
            logger.Log(logEvent);
        }

        public void Info(Exception e, string message, params object[] args)
        {
            // The message is passed as a format template with args and the exception attached,
            // using a null format provider.
            var logEvent = new LogEventInfo(LogLevel.Info, logger.Name, null, message, args, e);
            logEvent.Properties["ScopeTenant"] = _baseDirectory;
            logEvent.Properties["ScopeConnection"] = _loggingDestinationFile;
            logger.Log(logEvent);
        }

        public void Warn(string message)
        {
            var logEvent = new LogEventInfo(LogLevel.Warn, logger.Name, message);
            logEvent.Properties["ScopeTenant"] = _baseDirectory;
            logEvent.Properties["ScopeConnection"] = _loggingDestinationFile;
            logger.Log(logEvent);
        }

        public void Warn(Exception e, string message, params object[] args)
        {
            var logEvent = new LogEventInfo(LogLevel.Warn, logger.Name, null, message, args, e);
            logEvent.Properties["ScopeTenant"] = _baseDirectory;
            logEvent.Properties["ScopeConnection"] = _loggingDestinationFile;
            logger.Log(logEvent);
        }

        public void Fatal(string message)
        {
            var logEvent = new LogEventInfo(LogLevel.Fatal, logger.Name, message);
            logEvent.Properties["ScopeTenant"] = _baseDirectory;
            logEvent.Properties["ScopeConnection"] = _loggingDestinationFile;
            logger.Log(logEvent);
        }

        public void Fatal(Exception e, string message, params object[] args)
        {
            var logEvent = new LogEventInfo(LogLevel.Fatal, logger.Name, null, message, args, e);
            logEvent.Properties["ScopeTenant"] = _baseDirectory;
            logEvent.Properties["ScopeConnection"] = _loggingDestinationFile;
            logger.Log(logEvent);
        }
    }
}
