/*
 * Lets the user pick an Advisor SPIR file (.xml or .asc), set merge and assignment options, and
 * import it on a BackgroundWorker while the main MDI form is disabled. The constructor fills the
 * merge-scope combo box before it applies the role-based locks, because those locks set its
 * SelectedValue. On Import, the options are read from the controls and passed into
 * ImportAdvisorSpir_DoWork, which runs the importer, auto-merges duplicate spare parts, recolours
 * the merged parts and returns log paths and SPIR counts. The completion handler re-enables the
 * view, refreshes the overview tree, opens the log in Notepad and closes the form unless an error
 * occurred.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Rentetix.Loggers;

namespace Rentetix
{
    public partial class frmAdvisorSpirImport : System.Windows.Forms.Form
    {
        public mdiMainForm ParentMdiMainForm;

        /// <summary>
        /// Evaluated once, when the form is created; only a saved RoleCode of 7 unlocks the
        /// user-role and merge-scope controls, and a later change to the setting does not affect an
        /// open form.
        /// </summary>
        private readonly bool _isSpirCoordinator = Rentetix.Properties.Settings.Default.RoleCode == 7;

        public frmAdvisorSpirImport(mdiMainForm parentMdiMainForm)
        {
            ParentMdiMainForm = parentMdiMainForm;
            InitializeComponent();
            FillControls();
            SetupControls();
        }

        private void SetupControls()
        {
            SetAuthorisationControls();
        }

        private void SetAuthorisationControls()
        {
            SetAssignUserRoleEnabled(_isSpirCoordinator);
            SetAutoMergeScopeEnabled(_isSpirCoordinator);
        }

        /// <summary>
        /// Disabling also unchecks the box, so a greyed-out option is not passed to the import as
        /// true.
        /// </summary>
        private void SetRecodeUnmergedDuplicatesEnabled(bool enabled)
        {
            lblRecodeUnmergedDuplicates.Enabled = enabled;
            chkRecodeUnmergedDuplicates.Enabled = enabled;

            if (!enabled)
                chkRecodeUnmergedDuplicates.Checked = false;
        }

        /// <summary>
        /// Same pattern as the recode option: without the role, the box is forced off.
        /// </summary>
        private void SetAssignUserRoleEnabled(bool enabled)
        {
            lblAssignUserRole.Enabled = enabled;
            chkAssignUserRole.Enabled = enabled;

            if (!enabled)
                chkAssignUserRole.Checked = false;
        }

        /// <summary>
        /// Without the role the scope is pinned to InputFile, the value FillComboBoxes already
        /// selected, so the recode option stays enabled.
        /// </summary>
        private void SetAutoMergeScopeEnabled(bool enabled)
        {
            cbAutoMerge.Enabled = enabled;

            if (!enabled)
                cbAutoMerge.SelectedValue = Espir_Properties.ImportAdvisorAutoMergeScope.InputFile;
        }

        private void FillControls()
        {
            FillComboBoxes();
        }

        /// <summary>
        /// DisplayMember and ValueMember are set before DataSource so that, when binding raises
        /// SelectedIndexChanged, SelectedValue is already the enum value that the handler casts and
        /// not the whole KeyValuePair.
        /// </summary>
        private void FillComboBoxes()
        {
            cbAutoMerge.DisplayMember = "Key";
            cbAutoMerge.ValueMember = "Value";
            cbAutoMerge.DataSource = GetAutoMergeComboboxItems();

            cbAutoMerge.SelectedValue = Espir_Properties.ImportAdvisorAutoMergeScope.InputFile;
        }

        /// <summary>
        /// The list order is the display order; each Key is the text shown and each Value is the
        /// scope handed to the merger.
        /// </summary>
        private List<object> GetAutoMergeComboboxItems()
        {
            return new List<object>()
            {
                new KeyValuePair<string, Espir_Properties.ImportAdvisorAutoMergeScope>("None", Espir_Properties.ImportAdvisorAutoMergeScope.None),
                new KeyValuePair<string, Espir_Properties.ImportAdvisorAutoMergeScope>("Input File", Espir_Properties.ImportAdvisorAutoMergeScope.InputFile),
                new KeyValuePair<string, Espir_Properties.ImportAdvisorAutoMergeScope>("Project", Espir_Properties.ImportAdvisorAutoMergeScope.Project),
                new KeyValuePair<string, Espir_Properties.ImportAdvisorAutoMergeScope>("Region", Espir_Properties.ImportAdvisorAutoMergeScope.Region),
                new KeyValuePair<string, Espir_Properties.ImportAdvisorAutoMergeScope>("Database", Espir_Properties.ImportAdvisorAutoMergeScope.Database),
            };
        }

        private void btnBrowseFile_Click(object sender, EventArgs e)
        {
            lblErrorAdvisorFile.Visible = false;
            txtPath.Text = GetImportFilePath();
        }

        /// <summary>
        /// Returns an empty string when the dialog is cancelled, which clears any earlier path in
        /// txtPath; the first filter (.xml) is preselected.
        /// </summary>
        private string GetImportFilePath()
        {
            System.Windows.Forms.OpenFileDialog Dlg = new System.Windows.Forms.OpenFileDialog();
            Dlg.Filter = "ESPIR XML file (*.xml)|*.xml|ESPIR asc files (*.asc)|*.asc";
            Dlg.FilterIndex = 1;
            Dlg.RestoreDirectory = true;
            Dlg.Title = "Browse for import file";
            System.Windows.Forms.DialogResult result = Dlg.ShowDialog();

            return (result == System.Windows.Forms.DialogResult.OK && Dlg.FileName != String.Empty) ? Dlg.FileName : String.Empty;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Validation runs first, so a missing file or a wrong extension only shows the error
        /// label. If setting up or starting the worker throws, the catch shows a message and
        /// re-enables the view, while errors inside the import arrive later in
        /// ImportAdvisorSpir_RunWorkerCompleted.
        /// </summary>
        private void btnImportAdvisorSpir_Click(object sender, EventArgs e)
        {
            if (!ValidateImportFile())
            {
                return;
            }

            string path = txtPath.Text;
            bool isXmlFile = false;

            try
            {
                var fileinfo = new System.IO.FileInfo(path);
                // The comparison ignores case, so "PARTS.XML" counts as XML; any other file that
                // passed validation is imported as .asc.
                isXmlFile = fileinfo.Extension.ToLower() == ".xml";

                SetViewEnabled(false);
                BackgroundWorker bg = new BackgroundWorker();
                bg.WorkerReportsProgress = true;

                // All options are copied into locals here because the worker lambda runs on
                // another thread and reads only these captured values, not the controls.
                Espir_Properties.ImportAdvisorAutoMergeScope autoMergeScope = (Espir_Properties.ImportAdvisorAutoMergeScope)cbAutoMerge.SelectedValue;
                bool recodeUnmergedDuplicates = chkRecodeUnmergedDuplicates.Checked;
                // The .asc import takes no role-assignment flag, so the value is kept false for it
                // even when the box is checked.
                bool assignSpirToOriginatingUserRole = chkAssignUserRole.Checked && isXmlFile;
                bool skipSPIRWithDuplicatePoNr = chkSkipSPIRWithDuplicatePoNr.Checked;

                bg.DoWork += (s, eventArgs) => ImportAdvisorSpir_DoWork(s, eventArgs, path, isXmlFile, autoMergeScope, assignSpirToOriginatingUserRole, recodeUnmergedDuplicates, skipSPIRWithDuplicatePoNr);
                bg.ProgressChanged += new ProgressChangedEventHandler(General_ProgressChanged);
                bg.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ImportAdvisorSpir_RunWorkerCompleted);
                bg.RunWorkerAsync();
            }
            catch
            {
                CYMessageBox.Show("There was a problem importing the advisor SPIR.", System.Windows.Forms.Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
                SetViewEnabled(true);
                return;
            }
        }

        /// <summary>
        /// Runs on the worker thread. It imports by file type, merges duplicate article numbers
        /// among the imported spare parts within the chosen scope, loads the full spare-part lists
        /// for every merged article number and recolours them, writing merge messages to a log
        /// named after the input file plus ".log".
        /// </summary>
        private System.ComponentModel.DoWorkEventArgs ImportAdvisorSpir_DoWork(object s, System.ComponentModel.DoWorkEventArgs eventArgs, 
                                                                               string path, bool boolxml, Espir_Properties.ImportAdvisorAutoMergeScope
                                                                               importAdvisorAutoMergeScope, bool assignSpirToOriginatingUserRole, 
                                                                               bool recodeUnmergedDuplicates, bool skipSPIRWithDuplicatePoNr)
        {
            int[] intArrSp = new int[1];
            ObmeRex.ProgressEventArgs eventArg = new ObmeRex.ProgressEventArgs("", "Preparing import...", "", 0, 0, 0, 0, true);

            ParentMdiMainForm.ShowProgress(eventArg);
            ObmeRex.ImportAdvisor objImportAdv = new ObmeRex.ImportAdvisor();

            objImportAdv.OnDecisionRequired += this.ParentMdiMainForm.ShowUserDecisions;
            objImportAdv.OnProgressIndication += this.ParentMdiMainForm.ShowProgress;

            string[] logFiles = new string[1]; // Arbitrarily chosen, since we now only support one import file.

            int numberOfImportedSpirs;
            // The region of the project selected in the overview and the saved project code are
            // passed to the merger along with the scope.
            int region = (int)this.ParentMdiMainForm.childOverview.selectedproject.RegionCode.Value;
            string projectCode = Rentetix.Properties.Settings.Default.ProjectCode;

            if (boolxml)
            {
                logFiles[0] = objImportAdv.StartImportAdvisorXML(path, projectCode, this.ParentMdiMainForm.childOverview.UserCode, this.ParentMdiMainForm.childOverview.RoleCode, out numberOfImportedSpirs, assignSpirToOriginatingUserRole, skipSPIRWithDuplicatePoNr);
                intArrSp[0] = numberOfImportedSpirs;
            }
            else
            {
                logFiles[0] = objImportAdv.StartImportAdvisor(path, projectCode, this.ParentMdiMainForm.childOverview.UserCode, this.ParentMdiMainForm.childOverview.RoleCode, out numberOfImportedSpirs, skipSPIRWithDuplicatePoNr);
                intArrSp[0] = numberOfImportedSpirs;
            }

            // Log any messages generated in auto-merge to new file
            FileLogger logFile = new FileLogger(string.Format("{0}.log", path), false);
            // The merger takes the importer's article numbers and spare parts, so it can only be
            // built after one of the import calls above has filled them.
            ObmeRex.SparePartMerger sparePartMerger = new ObmeRex.SparePartMerger(objImportAdv.ImportedSparePartAdvArtNos, objImportAdv.ImportedSpareParts, importAdvisorAutoMergeScope, region, projectCode, recodeUnmergedDuplicates);
            sparePartMerger.AutoMergeSpareParts();

            // Update spare part's colours
            ObmeRex.SPBus sparePartBusiness = new ObmeRex.SPBus();

            // Get article numbers of auto-merged spare parts
            List<string> mergedArtNos = sparePartMerger.GetArticleNumbersOfAutoMergedSpareParts();
            List<Espir_Properties.SP> mergedSpareParts = new List<Espir_Properties.SP>();

            // Each merged article number may match several spare parts, and all of them are
            // collected for the colour update, e.g. two numbers with three and two parts give
            // five.
            foreach (string artNo in mergedArtNos)
            {
                var sparePartList = sparePartBusiness.GetFullSpList(artNo);
                mergedSpareParts.AddRange(sparePartList);
            }

            var colorBus = new ObmeRex.ColourSparePart(mergedSpareParts, logFile);
            colorBus.UpdateColourSparePartsAfterAutoMerge();

            ParentMdiMainForm.ResetTypeIndicator();

            // Result is a two-element array: index 0 holds the log paths and index 1 the
            // imported-SPIR counts, and the completion handler reads them by these positions. When
            // the importer reports Cancel, BackgroundWorker marks the run cancelled and throws
            // when e.Result is read.
            eventArgs.Result = new object[2] { logFiles, intArrSp };
            eventArgs.Cancel = objImportAdv.Cancel;

            return eventArgs;
        }

        public void General_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            ParentMdiMainForm.UpdateStatusMessage(e.UserState.ToString());
        }

        /// <summary>
        /// Runs on the UI thread. On error the message is shown and the form stays open with the
        /// view re-enabled for another try; otherwise the tree is refreshed, the log is opened and
        /// the form closes. A cancelled run throws on reading e.Result, so the catch skips both the
        /// refresh and the log display.
        /// </summary>
        private void ImportAdvisorSpir_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            SetViewEnabled(true);
            if (e.Error != null)
            {
                CYMessageBox.Show("An error with the following message occurred: " + e.Error.Message, System.Windows.Forms.Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
                ParentMdiMainForm.UpdateProgressBar(0, 0, false);
            }
            else
            {
                // We finished, update the progress bar and status bar message.
                ParentMdiMainForm.UpdateProgressBar(0, 0, false);
                ParentMdiMainForm.UpdateStatusMessage("Ready");

                // check if we have to refresh the tree.
                try
                {
                    int[] intArrSpir = (int[])((object[])e.Result)[1];

                    foreach (int i in intArrSpir)
                    {
                        ParentMdiMainForm.childOverview.RefreshTree(Convert.ToInt32(i), false, false, true);
                    }

                    // The string[] stored by DoWork is read here as object[] through array
                    // covariance; a log is opened only when its path plus ".log" exists, and that
                    // path is saved as LastImportLog.
                    object[] logFiles = (object[])((object[])e.Result)[0];

                    // Show log files.
                    foreach (object logfile in logFiles)
                    {
                        if (System.IO.File.Exists(logfile + ".log"))
                        {
                            System.Diagnostics.Process.Start("Notepad.exe", logfile + ".log");
                            Rentetix.Properties.Settings.Default.LastImportLog = logfile + ".log";
                        }
                    }
                }
                catch
                {
                    ParentMdiMainForm.UpdateProgressBar(0, 0, false);
                }
            }

            ParentMdiMainForm.UpdateStatusMessage("Ready");

            if (e.Error == null)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Switches the overview child, the main menu and this form together so that no other
        /// action can start while the worker runs; the overview is skipped when there is none.
        /// </summary>
        private void SetViewEnabled(bool enabled)
        {
            if (ParentMdiMainForm.childOverview != null)
                ParentMdiMainForm.childOverview.Enabled = enabled;

            ParentMdiMainForm.menuStrip.Enabled = enabled;
            Enabled = enabled;
        }


        /// <summary>
        /// Example: an empty or missing path fails the existence check, "a.XML" passes and "a.txt"
        /// fails; either failure shows the error label and returns false.
        /// </summary>
        private bool ValidateImportFile()
        {
            lblErrorAdvisorFile.Visible = false;
            string filename = txtPath.Text;

            if (!System.IO.File.Exists(filename))
            {
                lblErrorAdvisorFile.Visible = true;
                return false;
            }

            if (System.IO.Path.GetExtension(filename).ToLower() != ".asc" && System.IO.Path.GetExtension(filename).ToLower() != ".xml")
            {
                lblErrorAdvisorFile.Visible = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Database scope disables and unchecks re-coding of unmerged duplicates; every other scope
        /// enables it.
        /// </summary>
        private void cbAutoMerge_SelectedIndexChanged(object sender, EventArgs e)
        {
            var scope = (Espir_Properties.ImportAdvisorAutoMergeScope)cbAutoMerge.SelectedValue;
            SetRecodeUnmergedDuplicatesEnabled(scope != Espir_Properties.ImportAdvisorAutoMergeScope.Database);
        }
    }
}
