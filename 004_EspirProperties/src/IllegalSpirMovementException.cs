/*
 * Carries a project code and an affected-record count in an exception whose Message lists them,
 * followed by the stack trace taken when the exception was built.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Espir_Properties
{
    /// <summary>
    /// Details are built into a local StringBuilder that is then stored, so Message includes the
    /// base message and the details.
    /// </summary>
    public class IllegalSpirMovementException : Exception
    {
        private string _detailedMessage;

        public override string Message
        {
            // Before SetMessage has stored its text, the message from the Exception base
            // constructor is returned.
            get { return _detailedMessage ?? base.Message; }
        }
        public IllegalSpirMovementException(string projectCode, int nrAffectedRecords)
        {
            SetMessage(projectCode, nrAffectedRecords);
        }

        public IllegalSpirMovementException(string projectCode,
            int nrAffectedRecords, string message, Exception innerException)
            : base(message, innerException)
        {
            SetMessage(projectCode, nrAffectedRecords);
        }

        public IllegalSpirMovementException(string projectCode,
            int nrAffectedRecords, string message) : base(message)
        {
            SetMessage(projectCode, nrAffectedRecords);
        }

        public IllegalSpirMovementException(string projectCode, int nrAffectedRecords,
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            SetMessage(projectCode, nrAffectedRecords);
        }

        /// <summary>
        /// Each constructor calls this after the base constructor has run, so Message here still
        /// returns the base message. An empty base message is left out.
        /// </summary>
        private void SetMessage(string projectCode, int nrAffectedRecords)
        {
            var message = new StringBuilder();
            if (!string.IsNullOrEmpty(Message))
                message.AppendLine(Message);

            message.AppendLine(string.Format("Project code: {0};", projectCode));
            message.AppendLine(string.Format("Nr. of affected records: {0};", nrAffectedRecords));
            // Environment.StackTrace is the call stack of the thread building the exception, not
            // the stack at a throw site.
            message.Append(Environment.StackTrace);
            _detailedMessage = message.ToString();
        }
    }
}
