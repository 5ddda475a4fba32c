/*
 * Contract for exporters that take Espir column data through SetData and produce output through
 * Export.
 */
using System.Collections.Generic;
using Espir_Properties;

namespace ObmeRex
{
    public interface IExporter
    {
        void Export();
        void SetData(IEnumerable<IEspirColumn> data);
    }
}
