using System.Collections.Generic;
using System.Data.Common;
using System.Text;

namespace Espir_Properties.Analytics
{
    /// <summary>
    /// Passes the text of each executed query, with its parameter values, to every subscribed listener.
    /// </summary>
    public class QueryReporter
    {
        private readonly List<IQueryReporterListener> listeners = new List<IQueryReporterListener>();

        /// <summary>
        /// Adds a listener that receives every report.
        /// </summary>
        public void Subscribe(IQueryReporterListener listener)
        {
            listeners.Add(listener);
        }

        /// <summary>
        /// Passes the text to every listener.
        /// </summary>
        public void Report(string commandText)
        {
            foreach (IQueryReporterListener listener in listeners)
            {
                listener.Report(commandText);
            }
        }

        /// <summary>
        /// Reports the query followed by one "name = value" line per parameter.
        /// </summary>
        public void Report(string commandText, DbParameterCollection parameters)
        {
            StringBuilder message = new StringBuilder(commandText);
            foreach (DbParameter parameter in parameters)
            {
                message.AppendLine();
                message.AppendFormat("{0} = {1}", parameter.ParameterName, parameter.Value);
            }
            Report(message.ToString());
        }
    }
}
