/*
 * Contract pairing a Load step with report data exposed as a list of IEspirColumn.
 */
using System.Collections.Generic;
using Espir_Properties;

namespace ObmeRex
{
    public interface IDataLoader
    {
        void Load();
        IList<IEspirColumn> ReportData { get; }
    }
}
