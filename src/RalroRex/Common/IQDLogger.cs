/*
 * Declares the logging operations callers rely on: messages at each level, exception overloads
 * with format arguments, and a settable debug-mode flag.
 */
using System;

namespace RalroRex.Common
{
    public interface IQDLogger
    {
        bool DebugModeON { get; set; }

        void Debug(object value);
        void Debug(string message);
        void Info(string message);

        void Info(Exception e, string message, params object[] args);
        void Warn(string message);
        void Warn(Exception e, string message, params object[] args);
        void Fatal(string message);
        void Fatal(Exception e, string message, params object[] args);
    }
}
