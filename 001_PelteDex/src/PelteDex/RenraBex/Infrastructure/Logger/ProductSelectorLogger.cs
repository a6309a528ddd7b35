/*
 * Implements the ILogger interface by forwarding each call to a log4net logger at the matching
 * level. Warn and Warning both write at warning level. Logger exposes the underlying log4net
 * instance so callers can use log4net features directly.
 */
using System;
using System.Reflection;
using log4net;
using PelteDex.RenraBex.RenraBex.Core.Utils;

namespace PelteDex.RenraBex.Infrastructure.Logger
{
    public class ProductSelectorLogger : ILogger
    {
        private readonly ILog _log;

        /// <summary>
        /// MethodBase.GetCurrentMethod().DeclaringType is this class, so the logger is named after
        /// ProductSelectorLogger.
        /// </summary>
        public ProductSelectorLogger()
        {
            _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// Lets callers name the logger after their own type.
        /// </summary>
        public ProductSelectorLogger(Type type)
        {
            _log = LogManager.GetLogger(type);
        }

        public void Info(string message)
        {
            _log.Info(message);
        }

        public void Error(string message)
        {
            _log.Error(message);
        }

        public void Error(string message, Exception exception)
        {
            _log.Error(message, exception);
        }

        public void Debug(string message)
        {
            _log.Debug(message);
        }

        public void Warn(string message)
        {
            _log.Warn(message);
        }

        public void Warning(string message)
        {
            _log.Warn(message);
        }
  
        public ILog Logger => _log;
    }
}
