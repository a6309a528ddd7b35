/*
 * Wraps a log4net ILog and forwards each Info, Error, Debug and Warn call to it unchanged; the
 * Logger property exposes the underlying ILog for other calls.
 */
using log4net;
using System;

namespace PelteDex.ZalbeNo.Infrastructure.Logging
{
    public class UpdateToolLogger
    {
        private readonly ILog _logger;

        /// <summary>
        /// GetCurrentMethod inside this constructor returns the constructor itself, so the logger
        /// is always named after UpdateToolLogger rather than the caller; use the Type overload to
        /// name it after the caller.
        /// </summary>
        public UpdateToolLogger()
        {
            _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }

        public UpdateToolLogger(Type type)
        {
            _logger = LogManager.GetLogger(type);
        }

        public void Info(string message)
        {
            _logger.Info(message);
        }

        public void Error(string message)
        {
            _logger.Error(message);
        }

        public void Error(string message, Exception exception)
        {
            _logger.Error(message, exception);
        }

        public void Debug(string message)
        {
            _logger.Debug(message);
        }

        public void Warn(string message)
        {
            _logger.Warn(message);
        }


        public ILog Logger
        {
            get { return _logger; }
        }
    }
}
