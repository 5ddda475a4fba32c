using System.Collections.Generic;

namespace Espir_Properties
{
    /// <summary>
    /// The SPIR form: its file name, its header attributes and its pages.
    /// </summary>
    public class ReportDataSetSpareParts
    {
        public string name;
        public Dictionary<string, string> attributes = new Dictionary<string, string>();
        public List<ReportPageSpareParts> pages = new List<ReportPageSpareParts>();
    }
}
