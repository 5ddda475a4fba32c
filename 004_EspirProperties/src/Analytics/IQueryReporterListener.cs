/*
 * Defines a callback that receives a text message to report.
 */
namespace Espir_Properties.Analytics
{
    public interface IQueryReporterListener
    {
        void Report(string message);
    }
}
