using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ObmeRex
{
    /// <summary>
    /// Writes rows to an importable CSV file: header lines as plain comma-separated values, data
    /// lines with each value in double quotes (embedded quotes doubled). The line writers do not
    /// end the line; the caller does.
    /// </summary>
    public class CSVWriter
    {
        /// <summary>
        /// Writes the values of a header line, unquoted, separated by commas.
        /// </summary>
        public void WriteHeaderLine(StreamWriter writer, List<object> values)
        {
            writer.Write(string.Join(",", values));
        }

        /// <summary>
        /// Writes the values of a data line, each quoted, separated by commas.
        /// </summary>
        public void WriteLine(StreamWriter writer, IList<object> values)
        {
            writer.Write(string.Join(",", values.Select(value => "\"" + (value ?? string.Empty).ToString().Replace("\"", "\"\"") + "\"")));
        }

        /// <summary>
        /// Writes each row as a data line, each ended by a line break.
        /// </summary>
        public void WriteCSV(StreamWriter writer, List<List<object>> rows)
        {
            foreach (List<object> row in rows)
            {
                WriteLine(writer, row);
                writer.WriteLine();
            }
        }
    }
}
