/*
 * Callback signature for database-import progress updates that receives one DBImporterProgressArgs
 * value.
 */
namespace ObmeRex
{
    public delegate void DBImporterReportProgressEventHandler(DBImporterProgressArgs args);
}
