using System;
using System.Security.Permissions;
using Espir_Properties;
using Rentetix.Loggers;

namespace ObmeRex
{
	/// <summary>
	/// BaseBus
	/// </summary>
	public class BaseBus : IProgressReporter, IDecisionRaiser
	{
        /// <summary>
        /// These counters are never reset by this class; the business code that uses them sets and
        /// reads them.
        /// </summary>
        private int _nrowsnotinserted = 0;
        private int _nrowsupdated = 0;
        private int _nrowsinserted = 0;

        public FileLogger ActiveLog { get; set; }

        public void AddToActiveLog(string strMessage)
        {
            // Logging is optional, and messages are dropped when no ActiveLog is set.
            if (this.ActiveLog != null) { this.ActiveLog.LogMessage(strMessage); }
        }

        public int nRowsNotInserted
        {
            get { return _nrowsnotinserted; }
            set { _nrowsnotinserted = value; }
        }

        public int nRowsUpdated
        {
            get { return _nrowsupdated; }
            set { _nrowsupdated = value; }
        }

        public int nRowsInserted
        {
            get { return _nrowsinserted; }
            set { _nrowsinserted = value; }
        }

        #region Delegates / Events

        /// <summary>
        /// Occurs when progress indication is required.
        /// </summary>
        public event ProgressIndication OnProgressIndication;

        public void RaiseProgressEvent(ProgressEventArgs args)
        {
            // Progress reporting requires a subscriber and throws without one, so handlers must be
            // attached before any ReportProgress call.
            if (this.OnProgressIndication == null)
            {
                throw new Exception("Unable to report progress. No subscription to the event 'OnProgressIndication'");
            }

            this.OnProgressIndication(args);
        }

		/// <summary>
		/// Reports the progress to indicate live progress.
		/// </summary>
		/// <param name="title">The title.</param>
		/// <param name="task">The task.</param>
		/// <param name="completedItems">The completed items.</param>
		/// <param name="totalItems">The total items.</param>
		public void ReportProgress(string title, string task, int completedItems, int totalItems)
		{
			// The fraction is computed in double, so a totalItems of zero gives NaN or infinity
			// rather than throwing. For example, 3 of 8 shows as 37.5%.
			task = string.Format("{0}  ({1}, Percentage completed: {2:0.0%})", title, task, (double)completedItems / totalItems);

			ProgressEventArgs args = new ProgressEventArgs(
				string.Empty,
				task,
				string.Empty,
				completedItems,
				totalItems,
				0,
				0,
				false);

			this.RaiseProgressEvent(args);
		}

        /// <summary>
        /// Decision event to prompt user with confirmation messages.
        /// </summary>
        public event DecisionRequired OnDecisionRequired;

        /// <summary>
        /// Occurs when a decision is made by the user on the GUI.
        /// </summary>
        /// <param name="args">The <see cref="DecisionEventArgs"/> instance containing the event data.</param>
        public void RaiseDecisionEvent(DecisionEventArgs args)
        {
            // There is no subscriber check here, so OnDecisionRequiredIsNull is the way to test
            // for a handler before raising the event.
            this.OnDecisionRequired(args);
        }

        /// <summary>
        /// Determines whether nobody is subscribed to the decision event.
        /// </summary>
        /// <returns><c>true</c> if there is no subscription to 'OnDecisionRequired'; otherwise <c>false</c>.</returns>
        public bool OnDecisionRequiredIsNull()
        {
            return this.OnDecisionRequired == null;
        }

        #endregion
	}
}
