/*
 * Lets the user renumber, count or copy E-SPIR article numbers in a source range. It reads three
 * numeric fields and a checkbox into an AdvArtNumbersArgs, then runs the shared
 * ArticleNumberRenumberer on a BackgroundWorker. Renumber and Count both go through
 * StartRenumberArticleNumbers and differ only in the TestOnly flag; the two copy buttons go
 * through StartCopyArticleNumbers with a destination field. While a job runs, SetViewEnabled
 * disables the open forms and the main menu, and RunWorkerCompleted re-enables them before routing
 * the outcome to error, cancel or success handling by result type. Success can show a summary box,
 * write a log to a temporary file opened in Notepad, and fill the four value labels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Espir_Properties;
using ObmeRex;

namespace Rentetix
{
    public partial class frmRenumberESPIRArticleNumbers : Form
    {
        #region Class Variables

        /// <summary>
        /// Static, so it is shared by every instance of this form; each constructor call replaces
        /// it with a new renumberer wired to that instance's parent.
        /// </summary>
        static ArticleNumberRenumberer ArticleNumberRenumberer;
        /// <summary>
        /// Main window that receives status text, progress bar resets and menu enabling, and whose
        /// methods handle the renumberer's decision and progress events.
        /// </summary>
        public mdiMainForm ParentMdiMainForm;

        #endregion

        #region Constructor

        /// <summary>
        /// Needs a non-null parent, since the constructor builds event delegates from the parent's
        /// ShowUserDecisions and ShowProgress methods.
        /// </summary>
        public frmRenumberESPIRArticleNumbers(mdiMainForm parentMdiMainForm)
        {
            ParentMdiMainForm = parentMdiMainForm;

            InitializeComponent();

            ArticleNumberRenumberer = new ArticleNumberRenumberer();
            // The renumberer raises these events while it works, and the parent form handles user
            // decisions and progress display for it.
            ArticleNumberRenumberer.OnDecisionRequired += new ObmeRex.DecisionRequired(ParentMdiMainForm.ShowUserDecisions);
            ArticleNumberRenumberer.OnProgressIndication += new ObmeRex.ProgressIndication(ParentMdiMainForm.ShowProgress);
        }

        #endregion 

        #region Event Subscribers

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnRenumberArticleNumbers_Click(object sender, EventArgs e)
        {
            ResetValuesOnView();
            // Passed on as the testOnly argument, so false makes this a run with TestOnly off,
            // which ProcessRenumberResult follows with a completion message and a log.
            bool includingStartTargetRange = false;

            StartRenumberArticleNumbers(includingStartTargetRange);
        }

        private void btnCount_Click(object sender, EventArgs e)
        {
            ResetValuesOnView();

            // True here reaches StartRenumberArticleNumbers as testOnly, so Count runs the same
            // renumbering with TestOnly set, and afterwards only the value labels are filled.
            bool includingStartTargetRange = true;

            StartRenumberArticleNumbers(includingStartTargetRange);
        }

        private void StartRenumberArticleNumbers(bool testOnly)
        {
            // The renumber path always requires a parsable Start Target Range, unlike the copy
            // path.
            bool includingStartTargetRange = true;
            AdvArtNumbersArgs advArtNumbersArgs = GetAdvArtNumbersArgsFromView(includingStartTargetRange);
            // Null means validation has already shown a message box, so there is nothing more to
            // do.
            if (advArtNumbersArgs == null)
            {
                return;
            }

            advArtNumbersArgs.TestOnly = testOnly;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // The view stays disabled until RunWorkerCompleted re-enables it; the catch below
                // re-enables it only if setting up the worker fails.
                SetViewEnabled(false);

                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(ProgressChanged);
                worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(RunWorkerCompleted);
                worker.DoWork += (s, eventArgs) =>
                {
                    // Runs on the worker thread; RenumberAdvArtNumbers writes Result and Cancel
                    // onto the same DoWorkEventArgs object, and that object is what the worker
                    // hands to RunWorkerCompleted.
                    eventArgs = RenumberAdvArtNumbers(advArtNumbersArgs, eventArgs);
                };

                worker.RunWorkerAsync();
            }
            catch
            {
                // Reached only when creating or starting the worker throws; exceptions raised
                // inside DoWork are captured by the BackgroundWorker and arrive as
                // RunWorkerCompletedEventArgs.Error instead.
                SetViewEnabled(true);
                Cursor.Current = Cursors.Default;

                string message = "There was a problem renumbering the ESPIR Article Numbers.";
                CYMessageBox.Show(message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
            }
        }

        private AdvArtNumbersArgs GetAdvArtNumbersArgsFromView(bool includingStartTargetRange)
        {
            long startSourceRange = 0;
            long endSourceRange = 0;
            long startTargetRange = 0;

            bool alignNumbers = chkAlign.Checked;

            // Checks run left to right and stop at the first failure. A bad Start Target Range
            // counts only when includingStartTargetRange is true; otherwise startTargetRange stays
            // 0, since TryParse sets its out value to 0 on failure. Empty text fails, and so does
            // a 20-digit entry (the boxes allow 20 characters) such as 99999999999999999999, which
            // exceeds long.MaxValue.
            if (!long.TryParse(txtStartSource.Text, out startSourceRange)
               || !long.TryParse(txtEndSource.Text, out endSourceRange)
               || (!long.TryParse(txtStartTarget.Text, out startTargetRange) && includingStartTargetRange))
            {
                string message = "The input values are invalid!" + Environment.NewLine
                    + "Please make sure all values are correct.";
                CYMessageBox.Show(message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
                return null;
            }

            // Equal start and end values pass, giving a one-number range; for example, start 500
            // with end 400 is rejected here with an information box.
            if (endSourceRange < startSourceRange)
            {
                string message = string.Format("The Start Source Range ({0}) is larger than End Source Range ({1}).{2}{2}Please change the Start or End of the Source range.", startSourceRange, endSourceRange, Environment.NewLine);
                CYMessageBox.Show(message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
                return null;
            }

            // Start Target Range goes into the arguments even for copies, where it may be 0.
            AdvArtNumbersArgs advArtNumbersArgs = new AdvArtNumbersArgs(alignNumbers, startSourceRange, endSourceRange, startTargetRange);
            return advArtNumbersArgs;
        }

        private DoWorkEventArgs RenumberAdvArtNumbers(AdvArtNumbersArgs advArtNumbersArgs, DoWorkEventArgs eventArgs)
        {
            // Runs on the worker thread, so these guards throw into the worker; they surface as
            // e.Error in RunWorkerCompleted and end in HandleError's generic message.
            if (ArticleNumberRenumberer == null)
            {
                throw new ArgumentNullException("ArticleNumberRenumberer", "ArticleNumberRenumberer cannot be null.");
            }
            if (advArtNumbersArgs == null)
            {
                throw new ArgumentNullException("advArtNumbersArgs", "advArtNumbersArgs cannot be null.");
            }

            RenumberAdvArtNumbersResult result = ArticleNumberRenumberer.RenumberAdvArtNumbers(advArtNumbersArgs);
            // A null result leaves Result null and Cancel false, so RunWorkerCompleted takes the
            // success branch; HandleSucces then throws on the unknown result, and the error is
            // shown through HandleError.
            if (result != null)
            {
                eventArgs.Result = result;
                // Setting Cancel makes RunWorkerCompleted report Cancelled; reading e.Result on a
                // cancelled run throws, and the cancel branch does not read it.
                eventArgs.Cancel = result.Cancelled;
            }
            return eventArgs;
        }

        /// <summary>
        /// Same contract as RenumberAdvArtNumbers but for the copy operation; it is the DoWork body
        /// used by StartCopyArticleNumbers.
        /// </summary>
        private DoWorkEventArgs CopyAdvArtNumbers(AdvArtNumbersArgs advArtNumbersArgs, DoWorkEventArgs eventArgs)
        {
            if (ArticleNumberRenumberer == null)
            {
                throw new ArgumentNullException("ArticleNumberRenumberer", "ArticleNumberRenumberer cannot be null.");
            }
            if (advArtNumbersArgs == null)
            {
                throw new ArgumentNullException("advArtNumbersArgs", "advArtNumbersArgs cannot be null.");
            }

            CopyAdvArtNumbersResult result = ArticleNumberRenumberer.CopyAdvArtNumbers(advArtNumbersArgs);
            if (result != null)
            {
                eventArgs.Result = result;
                eventArgs.Cancel = result.Cancelled;
            }
            return eventArgs;
        }

        /// <summary>
        /// Raised on the thread that started the worker; passes the reported UserState text to the
        /// main window's status bar.
        /// </summary>
        public void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ParentMdiMainForm.UpdateStatusMessage(e.UserState.ToString());
        }

        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Restores the UI before any message box below is shown.
            SetViewEnabled(true);
            Cursor.Current = Cursors.Default;

            // Clears the main window's progress bar and resets its status text, whatever the
            // outcome.
            ParentMdiMainForm.UpdateProgressBar(0, 0, false);
            ParentMdiMainForm.UpdateStatusMessage("Ready");

            try
            {
                // Error is checked before Cancelled, and Result is read only when neither applies.
                if (e.Error != null)
                {
                    HandleError(e.Error);
                }
                else if (e.Cancelled)
                {
                    HandleCancel();
                }
                else
                {
                    HandleSucces(e.Result);
                }
            }
            catch (Exception ex)
            {
                // Failures while handling a successful result are reported here instead of
                // escaping the event handler, for example an unknown result type, a failed null
                // check or a log file that cannot be created.
                HandleError(ex);
            }
        }

        private void HandleSucces(object result)
        {
            // Dispatches on the runtime type and tries the renumber result first; anything else,
            // including null, falls to the exception below.
            if (result is RenumberAdvArtNumbersResult)
            {
                ProcessRenumberResult((RenumberAdvArtNumbersResult)result);
            }
            else if (result is CopyAdvArtNumbersResult)
            {
                ProcessCopyResult((CopyAdvArtNumbersResult)result);
            }
            else
            {
                throw new Exception("The renumber operation returned an unknown result");            
            }
        }

        private void HandleCancel()
        {
            string message = "The operation is cancelled by the user.";
            CYMessageBox.Show(message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
        }

        private void HandleError(Exception ex)
        {
            //We have to inform user without a system error.

            if (ex is System.IO.InvalidDataException)
            {
                // InvalidDataException messages are shown to the user as they are, as a warning;
                // any other exception type gets a fixed generic text, and its own message is not
                // shown.
                string message = ex.Message;
                CYMessageBox.Show(message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
            }
            else
            {
                string message = "An unexpected error occurred!";
                CYMessageBox.Show(message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
            }
            
        }

        private void ProcessRenumberResult(RenumberAdvArtNumbersResult result)
        {
            if (result == null || result.AdvArtNumbersArgs == null)
            {
                throw new ArgumentNullException("RenumberAdvArtNumbersResult", "The renumber operation returned an incorrect result");
            }

            // A Count run (TestOnly) skips the message box and the log and only updates the value
            // labels.
            if (!result.AdvArtNumbersArgs.TestOnly)
            {
                CreateAndDisplayCompletionMessage(result);

                string log = CreateLog(result);
                SaveAndDisplayLog(log);
            }

            ShowResultOnView(result);
        }

        private void ProcessCopyResult(CopyAdvArtNumbersResult result)
        {
            if (result == null || result.AdvArtNumbersArgs == null)
            {
                throw new ArgumentNullException("CopyAdvArtNumbersResult", "The renumber operation returned an incorrect result");
            }

            // Unlike the renumber path, a copy always shows a message, and its log holds only the
            // non-numeric article numbers. That log can be written even when no numeric ones were
            // processed.
            CreateAndDisplayCompletionMessage(result);

            string log = GetLogMessageForNonNumericAdvArtNosInDB(result.NonNumericAdvArtNosInDB);
            SaveAndDisplayLog(log);

            ShowResultOnView(result);
        }

        private string CreateLog(RenumberAdvArtNumbersResult result)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }

            string log = String.Empty;

            //If there are no spares to process nothing needs to be logged
            if (result.AdvArtNosToProcess == null || result.AdvArtNosToProcess.Count == 0)
            {
                // No log is produced even if non-numeric numbers exist, so SaveAndDisplayLog
                // receives an empty string and opens nothing.
                return String.Empty;
            }
            

            // Already-used numbers come first, then the non-numeric ones; if both lists are empty
            // the log is still empty.
            log += GetLogMessageForSkippedAdvArtNumbers(result.SkippedAdvArtNumbers);
            log += GetLogMessageForNonNumericAdvArtNosInDB(result.NonNumericAdvArtNosInDB);

            return log;
        }

        private void CreateAndDisplayCompletionMessage(RenumberAdvArtNumbersResult result)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }
            if (result.AdvArtNumbersArgs == null)
            {
                throw new ArgumentNullException("result.AdvArtNumbersArgs");
            }


            string message = String.Empty;

            // An empty or missing list of numbers to process yields only a warning naming the
            // requested source range.
            if (result.AdvArtNosToProcess == null || result.AdvArtNosToProcess.Count == 0)
            {
                message = string.Format("The database does not hold any spares with a numeric E-SPIR article number in the source range {0} - {1}.",
                    result.AdvArtNumbersArgs.StartSourceRange, result.AdvArtNumbersArgs.EndSourceRange);
                CYMessageBox.Show(message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
                return;
            }

            // The target range is read from the first and last entries of AdvArtNosToProcess, so
            // it follows that list's order; for example, values 1000, 1001 and 1003 are reported
            // as 1000 - 1003.
            message = string.Format("{0} distinct E-SPIR numeric article numbers have been re-numbered from source "
                                    + "range {1} - {2} into target range {3} - {4}",
                                    result.AdvArtNosToProcess.Count,
                                    result.FirstAdvArtNumberFoundInSource, result.LastAdvArtNumberFoundInSource,
                                    result.AdvArtNosToProcess[0].Value, result.AdvArtNosToProcess[result.AdvArtNosToProcess.Count-1].Value);

            if (result.SkippedAdvArtNumbers != null && result.SkippedAdvArtNumbers.Count > 0)
            {
                message += string.Format("{0}{0}{1} distinct E-SPIR numeric article numbers have been skipped in the process.",
                    System.Environment.NewLine, result.SkippedAdvArtNumbers.Count);
            }

            if (result.NonNumericAdvArtNosInDB != null && result.NonNumericAdvArtNosInDB.Count > 0)
            {
                message += string.Format("{0}{0}{1} distinct non-numeric E-SPIR article numbers have been found and skipped in the process.",
                    System.Environment.NewLine, result.NonNumericAdvArtNosInDB.Count);
            }

            // The log pointer is added when either list has entries, matching the sections
            // CreateLog writes.
            if ((result.SkippedAdvArtNumbers != null && result.SkippedAdvArtNumbers.Count > 0)
                || ( result.NonNumericAdvArtNosInDB != null && result.NonNumericAdvArtNosInDB.Count > 0))
            {
                message += string.Format("{0}{0}Please see the log file for detailed information.",
                    System.Environment.NewLine);
            }
            
            CYMessageBox.Show(message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);            
        }


        private void CreateAndDisplayCompletionMessage(CopyAdvArtNumbersResult result)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }
            if (result.AdvArtNumbersArgs == null)
            {
                throw new ArgumentNullException("result.AdvArtNumbersArgs");
            }


            string message = String.Empty;

            if (result.AdvArtNosToProcess == null || result.AdvArtNosToProcess.Count == 0)
            {
                message = string.Format("The database does not hold any spares with a numeric E-SPIR article number in the source range {0} - {1}.",
                    result.AdvArtNumbersArgs.StartSourceRange, result.AdvArtNumbersArgs.EndSourceRange);
                CYMessageBox.Show(message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
                return;
            }

            // The destination field is named through CopyToFieldDisplayName on the arguments,
            // which carry the CopyToField chosen by the button that started the copy.
            message = string.Format("{0} distinct numerical E-SPIR article numbers in the source range {1} - {2} have been copied into " +
                "the {3} nr of the corresponding spare parts.{4}",
                                    result.AdvArtNosToProcess.Count,
                                    result.FirstAdvArtNumberFoundInSource, result.LastAdvArtNumberFoundInSource,
                                    result.AdvArtNumbersArgs.CopyToFieldDisplayName,
                                    System.Environment.NewLine);

            // ReplacedArtNumbers counts spare part numbers that the copy replaced; this line
            // appears only when the count is above zero.
            if (result.ReplacedArtNumbers > 0)
            {
                message += string.Format("{0}{0}{1} spare part {2} numbers have been replaced by this copy operation.",
                    System.Environment.NewLine, result.ReplacedArtNumbers, result.AdvArtNumbersArgs.CopyToFieldDisplayName);
            }

            if (result.NonNumericAdvArtNosInDB != null && result.NonNumericAdvArtNosInDB.Count > 0)
            {
                message += string.Format("{0}{0}{1} distinct non-numeric E-SPIR article numbers have been found and skipped in the process.",
                    System.Environment.NewLine, result.NonNumericAdvArtNosInDB.Count);
            }

            // Points to the log only when non-numeric entries exist, since that is all
            // ProcessCopyResult logs.
            if (result.NonNumericAdvArtNosInDB != null && result.NonNumericAdvArtNosInDB.Count > 0)
            {
                message += string.Format("{0}{0}Please see the log file for detailed information.",
                    System.Environment.NewLine);
            }

            CYMessageBox.Show(message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
        }

        private void ShowResultOnView(object resultObject)
        {
            // Clears all four labels first, so any label not set below stays empty.
            ResetValuesOnView();

            if (resultObject == null)
            {
                return;
            }

            if (resultObject is RenumberAdvArtNumbersResult)
            {
                RenumberAdvArtNumbersResult result = (RenumberAdvArtNumbersResult)resultObject;

                // Only a renumber result fills the target-range label, using the count of skipped,
                // already-used numbers.
                lblCountFoundInTargetValue.Text = result.SkippedAdvArtNumbers != null ? result.SkippedAdvArtNumbers.Count.ToString() : "0";          
            }
            
            
            // Runs for any result that is an AdvArtNumbersResult, in addition to the block above.
            if (resultObject is AdvArtNumbersResult)
            {
                AdvArtNumbersResult result = (AdvArtNumbersResult)resultObject;

                lblCountFoundInSourceValue.Text = result.AdvArtNosToProcess != null ? result.AdvArtNosToProcess.Count.ToString() : "0";
                // Shows the Value of the last entry to process, or nothing when the list is empty
                // or missing.
                lblFinalNumberInTargetValue.Text = result.AdvArtNosToProcess != null && result.AdvArtNosToProcess.Count > 0 ? result.AdvArtNosToProcess[result.AdvArtNosToProcess.Count - 1].Value.ToString() : String.Empty;
                lblCountNonNumericNumbersValue.Text = result.NonNumericAdvArtNosInDB != null ? result.NonNumericAdvArtNosInDB.Count.ToString() : "0";
            }
        }

        /// <summary>
        /// Called at the start of each action and again by ShowResultOnView.
        /// </summary>
        private void ResetValuesOnView()
        {
            lblCountFoundInSourceValue.Text = String.Empty;
            lblCountFoundInTargetValue.Text = String.Empty;
            lblFinalNumberInTargetValue.Text = String.Empty;
            lblCountNonNumericNumbersValue.Text = String.Empty;
        }

        private string GetLogMessageForNonNumericAdvArtNosInDB(List<string> nonNumericAdvArtNosInDB)
        {
            StringBuilder log = new StringBuilder();
            // Returns an empty string for a null or empty list, which SaveAndDisplayLog treats as
            // nothing to save.
            if (nonNumericAdvArtNosInDB != null && nonNumericAdvArtNosInDB.Count > 0)
            {
                // The leading NewLine combined with AppendLine puts a blank line before the
                // heading.
                log.AppendLine(Environment.NewLine + "The following article numbers are non-numeric and therefore skipped in the renumbering process:");

                const long maxPrints = 100000;
                // The loop writes at most 100000 entries, stopping at index 99999.
                for (int i = 0; i < nonNumericAdvArtNosInDB.Count && i < maxPrints; i++)
                {
                    log.AppendLine(nonNumericAdvArtNosInDB[i].ToString());
                }

                // The note is appended once the list holds 100000 or more entries.
                if (nonNumericAdvArtNosInDB.Count > maxPrints - 1)
                {
                    log.AppendLine("Due to memory restrictions, no more then 100.000 non-numeric article numbers are displayed.");
                }
            }
            return log.ToString();
        }

        private string GetLogMessageForSkippedAdvArtNumbers(List<long> skippedAdvArtNumbers)
        {
            StringBuilder log = new StringBuilder();
            if (skippedAdvArtNumbers != null && skippedAdvArtNumbers.Count > 0)
            {
                // Same format and limit as the non-numeric section, listing the numeric article
                // numbers reported as skipped.
                log.AppendLine(Environment.NewLine + "The following article numbers are already used and therefore skipped in the renumbering process:");

                const long maxPrints = 100000;
                for (int i = 0; i < skippedAdvArtNumbers.Count && i < maxPrints; i++)
                {
                    log.AppendLine(skippedAdvArtNumbers[i].ToString());
                }

                if (skippedAdvArtNumbers.Count > maxPrints - 1)
                {
                    log.AppendLine("Due to memory restrictions, no more then 100.000 skipped article numbers are displayed.");
                }
            }
            return log.ToString();
        }

        private void SaveAndDisplayLog(string logMessage)
        {
            // Empty text means nothing is written and Notepad is not started.
            if (String.IsNullOrEmpty(logMessage))
            {
                return;
            }

            // GetTempFileName creates a new empty file with a unique name and returns its path;
            // the writer below overwrites it.
            string filePath = System.IO.Path.GetTempFileName();
            // The writer is created outside the try, so a failure to open the file propagates to
            // RunWorkerCompleted's catch and HandleError.
            using (StreamWriter file = new StreamWriter(filePath))
            {
                try
                {
                    // An IOException while writing is swallowed, and Notepad still opens the file,
                    // which may then be empty or partial.
                    file.WriteLine(logMessage);
                }
                catch (System.IO.IOException)
                {
                    //file exists or path not valid
                }
            }

            // Opens the log in Notepad as a separate process; this method neither waits for it nor
            // removes the file.
            System.Diagnostics.Process.Start("Notepad.exe", filePath);
        }

        /// <summary>
        /// Enables/Disables forms, controls and menus in MainForm when action is running
        /// </summary>
        private void SetViewEnabled(bool enabled)
        {
            // Only the main window's menu strip is toggled; the main form itself is excluded below
            // and stays enabled.
            if (ParentMdiMainForm != null && ParentMdiMainForm.menuStrip != null)
            {
                ParentMdiMainForm.menuStrip.Enabled = enabled;
            }

            // Every open form except the one named mdiMainForm is enabled or disabled, and that
            // includes this form.
            foreach (Form activeForm in Application.OpenForms)
            {
                if (activeForm.Name != "mdiMainForm")
                {
                    activeForm.Enabled = enabled;
                }
                // Set on each pass of the loop, always to the same value.
                this.Enabled = enabled;
            }
        }

        /// <summary>
        /// The three range boxes share one key filter.
        /// </summary>
        private void txtStartSource_KeyPress(object sender, KeyPressEventArgs e)
        {
            HandleKeypressIfNonNumeric(e);
        }

        private void txtStartTarget_KeyPress(object sender, KeyPressEventArgs e)
        {
            HandleKeypressIfNonNumeric(e);
        }
        
        private void txtEndSource_KeyPress(object sender, KeyPressEventArgs e)
        {
            HandleKeypressIfNonNumeric(e);
        }

        private void HandleKeypressIfNonNumeric(KeyPressEventArgs e)
        {
            // Digits 0 to 9 and backspace go through; any other character, including a minus sign,
            // is marked Handled and not entered. Text that does not arrive as a key press is not
            // filtered here, and GetAdvArtNumbersArgsFromView still rejects whatever does not
            // parse.
            if (!(e.KeyChar >= '0' && e.KeyChar <= '9'))
            {
                if (e.KeyChar != (char)('\b'))
                {
                    e.Handled = true;
                }
            }
        }

        private void btnCopyToSAP_Click(object sender, EventArgs e)
        {
            StartCopyArticleNumbers(CopyToFields.SAPMMNr);
        }

        private void btnCopyToEPC_Click(object sender, EventArgs e)
        {
            StartCopyArticleNumbers(CopyToFields.EPCNr);
        }

        private void StartCopyArticleNumbers(CopyToFields copyToField)
        {
            // Clears the labels before validation, so they stay empty if the input is rejected.
            ResetValuesOnView();

            // Copies need only the source range, so an unparsable Start Target Range is accepted
            // and passed on as 0.
            bool includingStartTargetRange = false;
            AdvArtNumbersArgs advArtNumbersArgs = GetAdvArtNumbersArgsFromView(includingStartTargetRange);
            if (advArtNumbersArgs == null)
            {
                return;
            }

            // Sets the destination field; TestOnly is not set on this path.
            advArtNumbersArgs.CopyToField = copyToField;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                SetViewEnabled(false);

                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(ProgressChanged);
                worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(RunWorkerCompleted);
                // Same worker setup as the renumber path, with CopyAdvArtNumbers as the worker
                // body.
                worker.DoWork += (s, eventArgs) =>
                {
                    eventArgs = CopyAdvArtNumbers(advArtNumbersArgs, eventArgs);
                };

                worker.RunWorkerAsync();
            }
            catch
            {
                // As in the renumber path, only failures while setting up the worker land here.
                SetViewEnabled(true);
                Cursor.Current = Cursors.Default;

                string message = "There was a problem copying the ESPIR Article Numbers.";
                CYMessageBox.Show(message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
            }
        }
        #endregion
    }
}
