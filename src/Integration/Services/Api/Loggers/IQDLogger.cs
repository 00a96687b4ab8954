/*
 * Declares a logging contract with one level-taking Log method and per-level overloads for Debug,
 * Info, Warn, Fatal and Trace. Some overloads take an exception together with format arguments.
 */
using System;

namespace Integration.Services.Api.Loggers
{
    public interface IQDLogger
    {
        /// <summary>
        /// The level is NLog's LogLevel, not the LogLevel enum declared in this namespace.
        /// </summary>
        void Log(NLog.LogLevel level, object value);

        #region  Debug

        void Debug(object value);
        void Debug(string message);
        void Debug(Exception exception, string message, params object[] args);
        #endregion

        #region Info

        void Info(object value);
        void Info(string message);
        void Info<T>(T value);
        void Info(Exception exception, string message, params object[] args);
        #endregion

        #region Warn

        void Warn(string message);
        void Warn<T>(T value);
        /// <summary>
        /// Warn alone offers a format overload without an exception, plus a generic single-argument
        /// overload.
        /// </summary>
        void Warn(string message, params object[] args);
        void Warn<TArgument>(string message, TArgument argument);
        void Warn(Exception exception, string message, params object[] args);
        #endregion

        #region Fatal

        void Fatal(object value);
        void Fatal(string message);
        void Fatal<T>(T value);
        void Fatal(Exception exception, string message, params object[] args);
        #endregion

        #region Trace

        void Trace(object value);
        void Trace(string message);
        void Trace<T>(T value);

        #endregion

        bool DebugModeON { get; set; }
    }
}
