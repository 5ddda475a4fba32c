/*
 * Implements ILogger with a LogMessage that runs string.Format on the message and arguments.
 */
namespace Rentetix.Loggers
{
    class TraceWindowLogger : ILogger
    {
        public void LogMessage(string message, params object[] args)
        {
            string.Format(message, args);
        }
    }
}
