using System;
using System.Collections.Generic;

namespace Espir_Data
{
    /// <summary>
    /// Registry of the loggers that every logged exception is written to. The registry is shared
    /// by all instances; BaseTables fills it once.
    /// </summary>
    public class ExceptionLogger
    {
        private static readonly List<LoggerImplementation> loggers = new List<LoggerImplementation>();

        /// <summary>
        /// Adds a logger that receives every exception logged from now on.
        /// </summary>
        public void AddLogger(LoggerImplementation logger)
        {
            lock (loggers)
            {
                loggers.Add(logger);
            }
        }

        /// <summary>
        /// Writes the exception, with its inner exceptions and stack trace, to every registered
        /// logger.
        /// </summary>
        public static void LogException(Exception exception)
        {
            string error = DateTime.Now + Environment.NewLine + exception + Environment.NewLine;
            lock (loggers)
            {
                foreach (LoggerImplementation logger in loggers)
                {
                    logger.LogError(error);
                }
            }
        }
    }
}
