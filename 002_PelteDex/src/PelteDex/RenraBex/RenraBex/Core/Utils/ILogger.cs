using System;

namespace PelteDex.RenraBex.RenraBex.Core.Utils
{
    /// <summary>
    /// Provides interface for logging operations
    /// Can be implemented by different logging providers
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Logs a debug message
        /// </summary>
        /// <param name="message">Message to log</param>
        void Debug(string message);

        /// <summary>
        /// Logs an informational message
        /// </summary>
        /// <param name="message">Message to log</param>
        void Info(string message);

        /// <summary>
        /// Logs a warning message
        /// </summary>
        /// <param name="message">Warning message</param>
        void Warning(string message);

        /// <summary>
        /// Logs an error message
        /// </summary>
        /// <param name="message">Error message</param>
        void Error(string message);

        /// <summary>
        /// Logs an error with exception details
        /// </summary>
        /// <param name="message">Error message</param>
        /// <param name="exception">Exception details</param>
        void Error(string message, Exception exception);
    }
}
