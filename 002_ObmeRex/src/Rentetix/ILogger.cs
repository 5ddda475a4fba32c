/*
 * Logging contract taking a message string plus optional format arguments.
 */
namespace Rentetix
{
    public interface ILogger
    {
        void LogMessage(string strMessage, params object[] args);
    }
}
