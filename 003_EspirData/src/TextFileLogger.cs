using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Espir_Data
{
    /// <summary>
    /// Bounds the report file by rewriting it in full on every error: the retained tail of the old
    /// file comes first, then the new entry.
    /// </summary>
    public class TextFileLogger : LoggerImplementation
    {
        private const string BugReportFileName = "BugReport.txt";

        private string logfile;

        /// <summary>
        /// A logger for BugReport.txt, the file the error messages name.
        /// </summary>
        public TextFileLogger() : this(BugReportFileName)
        {
        }

        /// <summary>
        /// A logger for the given file in the program's folder.
        /// </summary>
        public TextFileLogger(string fileName)
        {
            logfile = LocateFile(fileName);
        }

        /// <summary>
        /// The BugReport.txt file that the loggers registered with ExceptionLogger write to.
        /// </summary>
        public static new string getLogFile()
        {
            return LocateFile(BugReportFileName);
        }

        /// <summary>
        /// The file defaults to the program's folder; when that file or folder cannot be written
        /// (e.g. a copy from a CD), the temp folder is used.
        /// </summary>
        private static string LocateFile(string fileName)
        {
            string file = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), fileName);
            return DOFunctions.CheckWriteAccess(file, true) ? file : Path.Combine(Path.GetTempPath(), fileName);
        }

        /// <summary>
        /// Writes a message with its details and the stack trace that led to it.
        /// </summary>
        public void LogStackTrace(string message, string stackTrace, string details)
        {
            LogError(DateTime.Now + " " + message + Environment.NewLine + details + Environment.NewLine + stackTrace);
        }

        /// <summary>
        /// Keeps the last 500 lines of the file and adds the error after them.
        /// </summary>
        public override void LogError(string error)
        {
            List<string> l = new List<string>();

            lock (this)
            {
                if (File.Exists(logfile))
                {
                    using (StreamReader sr = new StreamReader(logfile))
                    {
                        string s;
                        while ((s = sr.ReadLine()) != null)
                        {
                            l.Add(s);
                        }
                    }
                }

                int position = 0;
                if (l.Count > 500)
                {
                    position = l.Count - 500;
                }

                // Opening with append set to false overwrites the file. Only the tail collected
                // above survives, and the new error is written without a trailing line break.
                using (StreamWriter sw = new StreamWriter(logfile, false))
                {
                    for (int i = position; i < l.Count; ++i)
                    {
                        sw.WriteLine(l[i]);
                    }
                    sw.Write(error);
                }
            }
        }
    }
}
