/*
 * Writes each error to the Windows Application event log as an Error entry, using the executing
 * assembly's full name as the source, and returns an empty string as the log file.
 */
using System.Diagnostics;
using System.Reflection;
using Espir_Data;

namespace Rentetix
{
    public class EventLogLogger : LoggerImplementation
    {
        public override void LogError(string error)
        {
            EventLog eventLog = new EventLog("Application"){Source=Assembly.GetExecutingAssembly().ToString()};

            eventLog.WriteEntry(error,EventLogEntryType.Error);
        }

        public override string getLogFile()
        {
            return ""; ;
        }
    }
}
