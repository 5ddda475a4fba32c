/*
 * Report input bundling the spir ids to cover with an IDatabase.
 */
using System.Collections.Generic;
using Espir_Properties;

namespace ObmeRex
{
    public interface IEspirReportArgument
    {
        IEnumerable<int> SpirIds { get; }
        IDatabase Database { get; }
    }
}
