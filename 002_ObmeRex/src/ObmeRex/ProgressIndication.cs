/*
 * Delegate signature for progress handlers that receive one ProgressEventArgs.
 */
namespace ObmeRex
{
    public delegate void ProgressIndication(ProgressEventArgs myArgs);
}
