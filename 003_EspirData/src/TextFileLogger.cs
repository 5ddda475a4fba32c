using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Espir_Data
{
    /// <summary>
    /// Bounds the report file by rewriting it in full on every error: the retained tail of the old
    /// file comes first, then the new entry.
    /// </summary>
    public class TextFileLogger : LoggerImplementation
    {
        private string logfile;

        /// <summary>
        /// A logger for BugReport.txt, the file the error messages name.
        /// </summary>
        public TextFileLogger() : this("BugReport.txt")
        {
        }

        /// <summary>
        /// A logger for the given file in the program's folder.
        /// </summary>
        public TextFileLogger(string fileName)
        {
            // The file defaults to the program's folder. The helper may hand back a different path
            // when that folder cannot be written.
            logfile = Path.GetDirectoryName(Application.ExecutablePath);
            logfile += @"\" + fileName;
            //make sure we don't have a Read-Only logfile in case the user has copied it from a CD
            logfile = DOFunctions.CheckWriteAccessIfNoChangeToTemp(logfile);
        }

        /// <summary>
        /// The BugReport.txt file that the loggers registered with ExceptionLogger write to.
        /// </summary>
        public static new string getLogFile()
        {
            return new TextFileLogger().logfile;
        }

        /// <summary>
        /// Writes a message with its details and the stack trace that led to it.
        /// </summary>
        public void LogStackTrace(string message, string stackTrace, string details)
        {
            LogError(DateTime.Now + " " + message + Environment.NewLine + details + Environment.NewLine + stackTrace);
        }

        #region ILogger Members

        public override void LogError(string error)
        {
            List<string> l = new List<string>();
            // read the last 500 entries from the logfile and add it to the new logfile first

            lock (this)
            {
                if (File.Exists(logfile))
                {
                    using (StreamReader sr = new StreamReader(logfile))
                    {
                        string s = null;
                        // Read lines from the file until the end of the file is reached.
                        do
                        {
                            s = sr.ReadLine();
                            l.Add(s);

                        } while (s != null);
                    }
                }

                // This is where the kept tail starts. For example, 620 collected entries give 120,
                // so entries 120 to 619 are rewritten.
                int position = 0;

                if (l.Count > 500)
                {
                    position = l.Count - 500;
                }
                //make sure we don't have a Read-Only logfile in case the user has copied it from a CD
                logfile = DOFunctions.CheckWriteAccessIfNoChangeToTemp(logfile);
                        
                // Opening with append set to false overwrites the file. Only the tail collected
                // above survives, and the new error is written without a trailing line break.
                using (StreamWriter sw = new StreamWriter(logfile, false))
                {
                        for (int i = position; i < l.Count; ++i)
                        {
                            sw.WriteLine(l[i]);
                        }
                    

                    sw.Write( error);
                }
            }
        }

        #endregion
    }
}
