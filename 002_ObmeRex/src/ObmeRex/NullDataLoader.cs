using System.Collections.Generic;
using Espir_Properties;

namespace ObmeRex
{
    /// <summary>
    /// Data loader that loads nothing, for reports the factory does not know; its report data
    /// is always empty.
    /// </summary>
    public class NullDataLoader : IDataLoader
    {
        private readonly List<IEspirColumn> reportData = new List<IEspirColumn>();

        public void Load()
        {
        }

        public IList<IEspirColumn> ReportData
        {
            get { return reportData; }
        }
    }
}
