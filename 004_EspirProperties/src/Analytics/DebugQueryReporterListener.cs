/*
 * Implements IQueryReporterListener with a Report method that ignores every message.
 */
namespace Espir_Properties.Analytics
{
    public class DebugQueryReporterListener : IQueryReporterListener
    {
        public void Report(string message)
        {
        }
    }
}
