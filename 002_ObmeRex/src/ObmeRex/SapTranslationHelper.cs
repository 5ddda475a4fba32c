/*
 * IExporter implementation whose SetData and Export do nothing, so calls produce no output.
 */
using System.Collections.Generic;
using Espir_Properties;

namespace ObmeRex
{
    public class NullExporter : IExporter
    {
        public void Export()
        {
        }

        public void SetData(IEnumerable<IEspirColumn> data)
        {
        }
    }
}
