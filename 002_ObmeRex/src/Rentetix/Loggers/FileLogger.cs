using System;
using System.IO;
using ObmeRex;

namespace Rentetix.Loggers
{
    /// <summary>
    /// Appends lines to a text file and falls back to the temp folder when the file cannot be
    /// written.
    /// </summary>
    public class FileLogger : ILogger
    {
        private string m_strFileName;
        private object m_sync = new object();
        private string _premessagestring = string.Empty;

        public FileLogger(string strFileName)
        {
            m_strFileName = strFileName;
            m_strFileName = BOFunctions.CheckWriteAccessIfNoChangeToTemp(m_strFileName);
            // This constructor always begins a new log by deleting an existing file.
            if (File.Exists(m_strFileName)) File.Delete(m_strFileName);
        }

        public FileLogger(string strFileName, bool deleteFileIfExists)
        {
            m_strFileName = strFileName;
            m_strFileName = BOFunctions.CheckWriteAccessIfNoChangeToTemp(m_strFileName);
            if (deleteFileIfExists && File.Exists(m_strFileName)) File.Delete(m_strFileName);
        }

        public string Premessagestring
        {
            get { return _premessagestring; }
            // The setter appends a space, so the getter returns the value plus one space: "A"
            // reads back as "A ".
            set { _premessagestring = value + " "; }
        }

        public string LogFileLocation
        {
            // Cuts off the last four characters, meaning a dot and a three-letter extension:
            // "c:\\x\\log.txt" gives "c:\\x\\log".
            get { return m_strFileName.Substring(0, m_strFileName.Length - 4); }
        }

        public string LogFilePath
        {
            get { return m_strFileName; }
        }

        public void LogMessage(string text, params object[] args)
        {
            // The lock keeps threads from writing to the file, or moving it, at the same time.
            lock (m_sync)
                try
                {
                    using (var wrtr = new StreamWriter(m_strFileName, true))
                    {
                        //First extensive check on write access bij Select logfile geweest:
                        // If IO Exception occurs then try writing logfile in temp dir. 

                        string s = DateTime.Now.ToLocalTime() + ", " + Premessagestring + text;
                        // When arguments are given, the whole line, date and prefix included, goes through
                        // string.Format, so a brace in them or in the text breaks the format or throws.
                        if (args != null && args.Length > 0) s = string.Format(s, args);
                        wrtr.WriteLine(s);
                    }
                }
                catch
                {
                        //NOTE: Do not use FileLock or FileRecordLock here
                        // No locks for logging. Locks can cause deadlocks. Infrequent lost log messages
                        // are acceptable.
                        //Als App niet correct wordt afgesloten blijft logfile "locked" achter op netwerk.
                        //Daarom lokaal wegschrijven ipv netwerk.

                        //wijken naar temp. dir:
                        string tempPath = Path.GetTempPath();

                        //Pad van logfile ophalen.
                        string[] segments = m_strFileName.Split('\\');

                        // The file keeps its name but moves to the temp folder, and later messages
                        // go there as well.
                        m_strFileName = tempPath + segments[segments.Length - 1];

                        // The fallback file is deleted first, so earlier temp-log content is lost.
                        if (File.Exists(m_strFileName)) File.Delete(m_strFileName);

                        m_strFileName = BOFunctions.CheckWriteAccessIfNoChangeToTemp(m_strFileName);

                        using (var wrtr = new StreamWriter(m_strFileName, true))
                        {
                            string s = DateTime.Now.ToLocalTime() + ", " + Premessagestring + text;
                            if (args != null && args.Length > 0) s = string.Format(s, args);
                            wrtr.WriteLine(s);
                        }
                }
        }

        /// <summary>
        /// Writes one report line with fields separated by " ; "; a rowNumber of -1 is written as
        /// "-".
        /// </summary>
        public void LogMessage(DateTime timeStamp, string purchaseOrderNumber, string spirName, string ID, int rowNumber,
                               string errorType, string message)
        {
            var reportLine = new System.Text.StringBuilder();

            lock (m_sync)
            {
                // The write access is checked again on every call, so the path may change between
                // calls.
                m_strFileName = BOFunctions.CheckWriteAccessIfNoChangeToTemp(m_strFileName);

                using (var wrtr = new StreamWriter(m_strFileName, true))
                {
                    //First extensive check on write access bij Select logfile geweest:
                    // If IO Exception occurs then try writing logfile in temp dir.

                    reportLine.Append(timeStamp);
                    reportLine.Append(" ; ");

                    reportLine.Append(ID);
                    reportLine.Append(" ; ");

                    reportLine.Append(purchaseOrderNumber + " - " + spirName);
                    reportLine.Append(" ; ");

                    if (rowNumber == -1)
                    {
                        reportLine.Append("-");
                    }
                    else
                    {
                        reportLine.Append(rowNumber);
                    }
                    reportLine.Append(" ; ");

                    reportLine.Append(errorType);
                    reportLine.Append(" ; ");

                    reportLine.Append(message);
                    reportLine.Append(" ; ");

                    wrtr.WriteLine(reportLine.ToString());
                }
            }
        }
    }
}
