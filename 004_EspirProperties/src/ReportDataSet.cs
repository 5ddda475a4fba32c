using System.Collections.Generic;
using System.Data;

namespace Espir_Properties
{
    /// <summary>
    /// Result of a report: its file name, its header attributes and its rows.
    /// </summary>
    public class ReportDataSet
    {
        /// <summary>
        /// The report name, used for its file name.
        /// </summary>
        public string name;
        /// <summary>
        /// The header values of the report, by name.
        /// </summary>
        public Dictionary<string, string> attributes = new Dictionary<string, string>();
        /// <summary>
        /// The report rows.
        /// </summary>
        public DataTable datatable;
    }
}
