/*
 * Contract for reporting progress through the OnProgressIndication event, including a
 * ReportProgress overload that takes item counts.
 */
namespace ObmeRex
{
    public interface IProgressReporter
    {
        event ProgressIndication OnProgressIndication;

        void RaiseProgressEvent(ProgressEventArgs args);
        void ReportProgress(string title, string task, int completedItems, int totalItems);
    }
}
