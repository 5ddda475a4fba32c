namespace Espir_Data
{
    /// <summary>
    /// Base of the loggers that ExceptionLogger hands each logged exception to.
    /// </summary>
    public abstract class LoggerImplementation
    {
        /// <summary>
        /// Writes one error entry.
        /// </summary>
        public abstract void LogError(string error);

        /// <summary>
        /// The file the logger writes to; empty for loggers that write no file.
        /// </summary>
        public virtual string getLogFile()
        {
            return string.Empty;
        }
    }
}
