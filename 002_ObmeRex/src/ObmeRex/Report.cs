/*
 * Runs a report as a fixed pipeline and relays its events. Run calls Load on the injected loader,
 * gives the loader's ReportData to the exporter, then calls Export. Progress and decision requests
 * go out through the two events, which callers must subscribe to before anything is raised.
 */
using System;
using System.Collections.Generic;
using Espir_Properties;

namespace ObmeRex
{
    /// <summary>
    /// Represents all main classes to run a report.
    /// In other words, it encapsulates the main methods to create an Espir report.
    /// </summary>
    public class Report : IProgressReporter, IDecisionRaiser
    {
        #region Private property declarations
        /// <summary>
        /// Run reads ReportData from this loader only after calling Load on it.
        /// </summary>
        private readonly IDataLoader dataLoader;
        private readonly IExporter exporter;
        #endregion

        #region Public event declarations
        #region Event declarations related to progress
        public event ProgressIndication OnProgressIndication;
        #endregion

        #region Event declarations related to decisions
        public event DecisionRequired OnDecisionRequired;

        #endregion

        #endregion

        #region Constructor
        public Report(IDataLoader dataLoader, IExporter exporter)
        {
            this.dataLoader = dataLoader;
            this.exporter = exporter;
        }
        #endregion

        #region Public methods
        public void Run()
        {
            //Import data
            dataLoader.Load();
            // ReportData is read after Load, so it holds what that call produced.
            IList<IEspirColumn> data = dataLoader.ReportData;

            //Process data
            this.exporter.SetData(data);
            
            //Export data
            exporter.Export();
        }
        #endregion

        #region IDecisionRaiser members
        public bool OnDecisionRequiredIsNull()
        {
            return OnDecisionRequired == null;
        }

        /// <summary>
        /// The delegate is invoked directly, so with no subscriber this throws
        /// NullReferenceException; test OnDecisionRequiredIsNull first.
        /// </summary>
        public void RaiseDecisionEvent(DecisionEventArgs args)
        {
            OnDecisionRequired(args);
        }
        #endregion

        #region IProgressReporter members
        public void RaiseProgressEvent(ProgressEventArgs args)
        {
            // Progress with no subscriber is an error, whereas a missing decision subscriber can
            // be tested for beforehand.
            if (OnProgressIndication == null)
            {
                throw new Exception("Unable to report progress. No subscription to the event 'OnProgressIndication'");
            }

            OnProgressIndication(args);
        }

        public void ReportProgress(string title, string task, int completedItems, int totalItems)
        {
            // The ratio is computed as a double, so 3 of 4 items gives 0.75 and prints as 75.0%.
            // Integer division would give 0.
            task = string.Format("{0}  ({1}, Percentage completed: {2:0.0%})", title, task, (completedItems / (double)totalItems));
            var args = new ProgressEventArgs(string.Empty, task, string.Empty, completedItems, totalItems);
            RaiseProgressEvent(args);
        }
        #endregion
    }
}
