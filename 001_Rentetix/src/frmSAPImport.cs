/*
 * Lets the user choose SAP Mainbulk (material master) and Location files, checks them and loads
 * them through SAPImport on a BackgroundWorker. The browse buttons fill the path boxes through
 * GetImportFile. Each Import button validates its path, disables the parent MDI form's menu,
 * overview child and this form, and then starts a worker. In Excel mode the worker first converts
 * the file to CSV with SapToCsvConverter and then uploads it; in CSV mode it uploads the chosen
 * file directly. ProcessRunWorkerCompletedEventArgs re-enables the views, resets the status and
 * progress bar, and opens any log found next to the worker's result path. Progress and user
 * decisions are routed to the parent form, and SelectedRegionCode picks the region that Location
 * loads target.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Rentetix.Loggers;
using ObmeRex;
using Espir_Properties;

namespace Rentetix
{
    public partial class frmSAPImport : Form
    {
        /// <summary>
        /// Host MDI form. Every upload, progress, status and enable/disable call goes through it,
        /// so it must be non-null for the life of this form.
        /// </summary>
        public mdiMainForm ParentMdiMainForm;
        /// <summary>
        /// Region passed to UpdateLocations. It starts as the environment's region and is then kept
        /// in step with cmbRegion by cmbRegion_SelectedIndexChanged.
        /// </summary>
        public int SelectedRegionCode { get; set; }
        /// <summary>
        /// True only when the environment region code is 1. It unlocks the batch size factor and
        /// the region picker; other users keep their own region and the designer default factor of
        /// 2.
        /// </summary>
        public bool IsCentralAdminRole { get; set; }
        private const string EXELFILTER = "Excel files (*.xls, *.xlsx)|*.xls;*.xlsx";
        private const string TXTFILTER = "Text files (*.txt)|*.txt";
        private const string EXELANDTXTFILTER = "Excel files (*.xls, *.xlsx)|*.xls;*.xlsx|Text files (*.txt)|*.txt";
        private const string CSVFILTER = "CSV files (*.csv)|*.csv";
        private BaseTablesBus baseTablesBus = new BaseTablesBus();
        private DataTable dtRegions;

        public frmSAPImport(mdiMainForm parentMdiMainForm)
        {
            ParentMdiMainForm = parentMdiMainForm;
            SelectedRegionCode = ESPIR_Environment.RegionCode;
            IsCentralAdminRole = ESPIR_Environment.RegionCode == 1;
            InitializeComponent();
            lblBatchSizeFactor.Visible = IsCentralAdminRole;
            cntBatchSizeFactor.Visible = IsCentralAdminRole;
            cntBatchSizeFactor.Enabled = IsCentralAdminRole;
            cmbRegion.Enabled = IsCentralAdminRole;
            FillControls();
        }

        private void FillControls()
        {
            FillComboBoxes();
        }

        private void FillComboBoxes()
        {
            // Items are KeyValuePairs shown by Key (the designer sets DisplayMember "Key"). Index
            // 0 makes Tab the default separator and Dot the default decimal separator; the import
            // handlers later cast SelectedItem back to these exact pair types.
            cbSeparatorExtension.Items.AddRange(GetSeparatorComboboxItems().ToArray());
            cbSeparatorExtension.SelectedIndex = 0;
            cbDecimalSeparator.Items.AddRange(GetDecimalSeparatorComboboxItems().ToArray());
            cbDecimalSeparator.SelectedIndex = 0;
            dtRegions = baseTablesBus.getRegions2().Tables[0];
            cmbRegion.DisplayMember = "Regionname";
            cmbRegion.ValueMember = "RegionCode";
            // Binding the table and the selection below can raise SelectedIndexChanged, which
            // copies the chosen RegionCode into SelectedRegionCode.
            cmbRegion.DataSource = dtRegions;

            if (!IsCentralAdminRole)
            {
                // A user who is not central admin is pinned to their own region; the combo box is
                // also disabled in the constructor.
                cmbRegion.SelectedValue = ESPIR_Environment.RegionCode;
            }
            else
            {
                // Central admin starts on the first region row, if the table has any.
                if (cmbRegion.Items.Count > 0)
                    cmbRegion.SelectedIndex = 0;
            }
        }

        private List<object> GetDecimalSeparatorComboboxItems()
        {
            return new List<object>()
            {
                new KeyValuePair<string, string>("Dot", "."),
                new KeyValuePair<string, string>("Comma", ","),
            };
        }

        private List<object> GetSeparatorComboboxItems()
        {
            return new List<object>()
            {
                new KeyValuePair<string, char>("Tab", '\t'),
                new KeyValuePair<string, char>("Comma", ','),
                new KeyValuePair<string, char>("Semicolon", ';'),
                new KeyValuePair<string, char>("Space", ' ')
            };
        }

        /// <summary>
        /// Switching between CSV and Excel mode hides all three error labels, because a path that
        /// was flagged in one mode may be valid in the other.
        /// </summary>
        private void radXlsxTxt_CheckedChanged(object sender, EventArgs e)
        {
            lblErrorExtension.Visible = false;
            lblErrorLocation.Visible = false;
            lblErrorMainbulk.Visible = false;
        }

        private void SetExtensionVisibility(bool visible)
        {
            grpExtension.Visible = visible;
            chkHeaderLocation.Visible = visible;
            chkHeaderMainbulk.Visible = visible;
            lblDecimalSeparator.Visible = visible;
            cbDecimalSeparator.Visible = visible;

            // Adds or subtracts the panel height rather than setting fixed values. For example,
            // with the panel at 51 and the group at 99, showing it makes the group 150. Calling it
            // twice with the same flag therefore changes the size twice.
            Height = visible ? Height + grpExtension.Height : Height - grpExtension.Height;
            grpMainbulkCsv.Height = visible ? grpMainbulkCsv.Height + grpExtension.Height : grpMainbulkCsv.Height - grpExtension.Height;
        }

        private void btnBrowseMainbulk_Click(object sender, EventArgs e)
        {
            lblErrorMainbulk.Visible = false;

            // The browse filter follows the mode: CSV mode offers .csv only, any other mode offers
            // .xls/.xlsx.
            if (radCSV.Checked)
                txtMainbulkPath.Text = GetImportFile(CSVFILTER);
            else
                txtMainbulkPath.Text = GetImportFile(EXELFILTER);
        }

        private void btnBrowseExtension_Click(object sender, EventArgs e)
        {
            lblErrorExtension.Visible = false;
            // Extension files are always plain text, whatever the mode.
            txtExtensionPath.Text = GetImportFile(TXTFILTER);
        }

        private void btnBrowseLocation_Click(object sender, EventArgs e)
        {
            lblErrorLocation.Visible = false;

            if (radCSV.Checked)
                txtLocationPath.Text = GetImportFile(CSVFILTER);
            else
                txtLocationPath.Text = GetImportFile(EXELFILTER);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnImportLocation_Click(object sender, EventArgs e)
        {
            if (!ValidateLocationFile())
                return;

            // The path and, below, the decimal separator are read into locals before the worker
            // starts, so the lambda uses the values chosen at click time.
            string pathLocation = txtLocationPath.Text;

            try
            {
                BackgroundWorker dataUploader = new BackgroundWorker();
                dataUploader.WorkerReportsProgress = true;
                // Both import buttons share the same progress and completion handling; only the
                // DoWork body differs by mode.
                dataUploader.ProgressChanged += General_ProgressChanged;
                dataUploader.RunWorkerCompleted += dataUploadSAPLocations_RunWorkerCompleted;

                // Excel mode converts the workbook to an importable CSV before loading. CSV mode
                // hands the file straight to UploadLocation with no log.
                if (radXlsxTxt.Checked)
                {
                    string numberDecimalSeparator = ((KeyValuePair<string, string>)cbDecimalSeparator.SelectedItem).Value;

                    dataUploader.DoWork += (s, eventArgs) =>
                    {
                        eventArgs.Result = ConvertAndUploadLocation(pathLocation, chkHeaderLocation.Checked, numberDecimalSeparator);

                    };

                }
                else
                {
                    dataUploader.DoWork += (s, eventArgs) =>
                    {
                        eventArgs.Result = UploadLocation(pathLocation);
                    };
                }

                // Disabled before the worker starts so that a second import can't be launched
                // while one runs. The completion handler, or the catch below, turns it back on.
                SetViewEnabled(false);
                dataUploader.RunWorkerAsync();
            }
            catch
            {
                CYMessageBox.Show("There was a problem uploading the SAP Location file.", Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
                SetViewEnabled(true);
            }
        }

        private void btnImportMainbulk_Click(object sender, EventArgs e)
        {
            if (!ValidateMainBulkFiles())
                return;

            string pathMainbulk = txtMainbulkPath.Text;
            // The Extension path may be empty; it is passed through to the converter in Excel mode
            // and ignored in CSV mode.
            string pathBulkExtension = txtExtensionPath.Text;

            try
            {
                BackgroundWorker dataUploader = new BackgroundWorker();
                dataUploader.WorkerReportsProgress = true;
                dataUploader.ProgressChanged += General_ProgressChanged;
                dataUploader.RunWorkerCompleted += DataUploadSAPBulk_RunWorkerCompleted;

                if (radXlsxTxt.Checked)
                {
                    // The separator applies to the Extension text file. Its pair type is char,
                    // unlike the string pair used by the decimal separator combo box.
                    char separator = ((KeyValuePair<string, char>)cbSeparatorExtension.SelectedItem).Value;
                    dataUploader.DoWork += (s, eventArgs) =>
                    {
                        eventArgs.Result = ConvertAndUploadBulk(pathMainbulk,
                            chkHeaderMainbulk.Checked,
                            pathBulkExtension,
                            chkHeaderExtension.Checked,
                            separator);
                    };
                }
                else
                {
                    dataUploader.DoWork += (s, eventArgs) =>
                    {
                        eventArgs.Result = UploadBulk(pathMainbulk);
                    };
                }

                SetViewEnabled(false);
                dataUploader.RunWorkerAsync();
            }
            catch
            {
                CYMessageBox.Show("There was a problem uploading the SAP Material Masters.", Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
                SetViewEnabled(true);
            }
        }

        private void SetViewEnabled(bool enabled)
        {
            // The overview child may not be open, so it is toggled only when present; the menu
            // strip and this form are always toggled.
            if (ParentMdiMainForm.childOverview != null)
            {
                ParentMdiMainForm.childOverview.Enabled = enabled;
            }
            ParentMdiMainForm.menuStrip.Enabled = enabled;
            Enabled = enabled;
        }

        private bool ValidateLocationFile()
        {
            lblErrorLocation.Visible = false;
            string path = txtLocationPath.Text;


            // File.Exists returns false for an empty path, so a cancelled browse (which leaves the
            // box empty) fails here.
            if (!File.Exists(path))
            {
                lblErrorLocation.Visible = true;
                return false;
            }

            // The && operators bind before ||, so this rejects a non-.csv file in CSV mode, or a
            // file that is neither .xls nor .xlsx in Excel mode. The extension is lowercased
            // first, so "Data.XLSX" passes and "data.csv" fails in Excel mode.
            if (radCSV.Checked && Path.GetExtension(path).ToLower() != ".csv" ||
                radXlsxTxt.Checked && Path.GetExtension(path).ToLower() != ".xls" && Path.GetExtension(path).ToLower() != ".xlsx")
            {
                lblErrorLocation.Visible = true;
                return false;
            }

            return true;
        }

        private bool ValidateMainBulkFiles()
        {
            lblErrorMainbulk.Visible = false;
            lblErrorExtension.Visible = false;
            string path = txtMainbulkPath.Text;

            if (!File.Exists(path))
            {
                lblErrorMainbulk.Visible = true;
                return false;
            }

            if (radCSV.Checked && Path.GetExtension(path).ToLower() != ".csv" ||
                radXlsxTxt.Checked && Path.GetExtension(path).ToLower() != ".xls" && Path.GetExtension(path).ToLower() != ".xlsx")
            {
                lblErrorMainbulk.Visible = true;
                return false;
            }

            // The Extension file is optional: it is checked only in Excel mode and only when a
            // path was typed. It must then end in .txt and exist.
            if (radXlsxTxt.Checked)
            {
                string path2 = txtExtensionPath.Text;
                if (!string.IsNullOrEmpty(path2))
                {
                    if (Path.GetExtension(path2).ToLower() != ".txt")
                    {
                        lblErrorExtension.Visible = true;
                        return false;
                    }
                    if (!File.Exists(path2))
                    {
                        lblErrorExtension.Visible = true;
                        return false;
                    }
                }
            }
            return true;
        }

        private string GetImportFile(string filter)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = filter;
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.Title = "Browse for import file";
            DialogResult ofdResult = openFileDialog1.ShowDialog();
            // Returns string.Empty on cancel, and callers write that into the path box, replacing
            // any earlier choice.
            if (ofdResult == DialogResult.OK && openFileDialog1.FileName != string.Empty)
            {
                return openFileDialog1.FileName;
            }
            return string.Empty;
        }

        private string ConvertAndUploadBulk(string pathMainbulk,
            bool firstLineIsColumnHeaderMainbulk,
            string pathExtension,
            bool firstLineIsColumnHeaderExtension,
            char separatorExtension)
        {
            try
            {
                // The parent is asked to switch the Excel locale settings to English before the
                // workbook is read.
                ParentMdiMainForm.setExcelLocaleSettingsToEnglish();
                // One logger, written next to the source file as "<path>.log", is shared by the
                // conversion and the upload, so both stages report into a single file.
                FileLogger fileLogger = new FileLogger(string.Format("{0}.log", pathMainbulk));
                SapToCsvConverter sapToCsvConverter = new SapToCsvConverter();
                sapToCsvConverter.OnProgressIndication += ParentMdiMainForm.ShowProgress;
                sapToCsvConverter.ActiveLog = fileLogger;

                // Returns the path of the generated CSV, which becomes the input of the normal CSV
                // upload path.
                string pathImportMainbulk = sapToCsvConverter.ExcelMainbulkToImportableCsv(pathMainbulk,
                    firstLineIsColumnHeaderMainbulk,
                    pathExtension,
                    firstLineIsColumnHeaderExtension,
                    separatorExtension);

                return UploadBulk(pathImportMainbulk, fileLogger);
            }
            catch (Exception ex)
            {
                CYMessageBox.Show("An unexpected data error occured during Mainbulk Material Master data conversion:\n" + BOFunctions.CascadedExceptionMessage(ex), Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
            }

            return string.Empty;
        }

        private string UploadBulk(string path, FileLogger activeLog = null)
        {
            try
            {
                // The incremental flag comes from the Mainbulk check box. BatchSizeFactor comes
                // from the spinner, which the designer limits to 1..10 with 0 decimal places, so
                // the conversion yields a whole number.
                SAPImport sapImporter = new SAPImport
                {
                    IncrementalLoad = cbIncrementalLoadMainBulk.Checked,
                    BatchSizeFactor = Convert.ToInt32(cntBatchSizeFactor.Value),
                    ActiveLog = activeLog
                };
                // The importer raises decision and progress events that the parent form handles.
                sapImporter.OnDecisionRequired += ParentMdiMainForm.ShowUserDecisions;
                sapImporter.OnProgressIndication += ParentMdiMainForm.ShowProgress;

                // The second argument is the inverse of the MS Access setting, and bulk loads are
                // keyed by the configured ProjectCode. The returned string becomes the worker
                // Result.
                return sapImporter.updateBulk(path, !Properties.Settings.Default.blnMSAccess, Properties.Settings.Default.ProjectCode);
            }
            catch (Exception ex)
            {
                CYMessageBox.Show("An unexpected error occured during Mainbulk Material Master data loading:\n" + BOFunctions.CascadedExceptionMessage(ex), Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
            }
            return string.Empty;
        }

        private string ConvertAndUploadLocation(string pathLocation, bool firstLineIsColumnHeader, string numberDecimalSeparator)
        {
            try
            {
                ParentMdiMainForm.setExcelLocaleSettingsToEnglish();
                // As with the bulk path, the log is named after the source Location file and is
                // shared by both stages.
                FileLogger fileLogger = new FileLogger(string.Format("{0}.log", pathLocation));
                SapToCsvConverter sapToCsvConverter = new SapToCsvConverter();
                sapToCsvConverter.OnProgressIndication += ParentMdiMainForm.ShowProgress;
                sapToCsvConverter.ActiveLog = fileLogger;

                // The chosen decimal separator ("." or ",") is passed to the converter along with
                // the header flag.
                string pathImportLocation = sapToCsvConverter.ExcelLocationToImportableCsv(pathLocation, firstLineIsColumnHeader, numberDecimalSeparator);
                return UploadLocation(pathImportLocation, fileLogger);
            }
            catch (Exception ex)
            {
                CYMessageBox.Show("An unexpected error occured during Plant Location Extension data conversion:\n" + BOFunctions.CascadedExceptionMessage(ex), Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
            }
            return string.Empty;
        }

        private string UploadLocation(string path, FileLogger activeLog = null)
        {
            try
            {
                // Same setup as UploadBulk, except that it uses the Locations incremental check
                // box.
                SAPImport sapImporter = new SAPImport
                {
                    IncrementalLoad = this.cbIncrementalLoadLocations.Checked,
                    BatchSizeFactor = Convert.ToInt32(cntBatchSizeFactor.Value),
                    ActiveLog = activeLog
                };
                sapImporter.OnDecisionRequired += ParentMdiMainForm.ShowUserDecisions;
                sapImporter.OnProgressIndication += ParentMdiMainForm.ShowProgress;

                // Location loads target SelectedRegionCode instead of a project code.
                return sapImporter.UpdateLocations(path, !Properties.Settings.Default.blnMSAccess, SelectedRegionCode);
            }
            catch (Exception ex)
            {
                CYMessageBox.Show("An unexpected error occured during Plant Location Extension data loading:\n" + BOFunctions.CascadedExceptionMessage(ex), Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
            }
            return string.Empty;
        }

        private void DataUploadSAPBulk_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ProcessRunWorkerCompletedEventArgs(e);
        }

        private void dataUploadSAPLocations_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ProcessRunWorkerCompletedEventArgs(e);
        }

        /// <summary>
        /// Runs after either worker finishes. It re-enables the views first, so the UI recovers on
        /// every outcome.
        /// </summary>
        private void ProcessRunWorkerCompletedEventArgs(RunWorkerCompletedEventArgs e)
        {
            SetViewEnabled(true);
            if (e.Error != null)
            {
                HandleError(e.Error);
                ParentMdiMainForm.UpdateProgressBar(0, 0, false);
            }
            else if (e.Cancelled)
            {
                ParentMdiMainForm.UpdateStatusMessage("Cancelled");
                ParentMdiMainForm.UpdateProgressBar(0, 0, false);
            }
            else
            {
                try
                {
                    ParentMdiMainForm.UpdateStatusMessage("Ready");
                    ParentMdiMainForm.UpdateProgressBar(0, 0, false);
                    // On success the worker Result is treated as a path, and a matching
                    // "<result>.log" is opened in Notepad when one exists.
                    if (File.Exists(e.Result + ".log"))
                        System.Diagnostics.Process.Start("Notepad.exe", e.Result + ".log");
                }
                catch
                { }
            }
            ParentMdiMainForm.UpdateStatusMessage("Ready");
        }

        private void HandleError(Exception ex)
        {
            // An InvalidDataException carries a message meant for the user and is shown as a
            // warning; any other exception gets a generic error box.
            if (ex is InvalidDataException)
            {
                CYMessageBox.Show(ex.Message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
            }
            else
            {
                CYMessageBox.Show("An unexpected error occurred.", Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
            }
        }

        public void General_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Shows the progress UserState text as the status message; a report with a null
            // UserState would throw here.
            ParentMdiMainForm.UpdateStatusMessage(e.UserState.ToString());
        }

        private void cmbRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection the region falls back to 1. The unboxing cast requires the
            // RegionCode column to hold int values.
            if (cmbRegion.SelectedIndex >= 0)
                SelectedRegionCode = (int)cmbRegion.SelectedValue;
            else
                SelectedRegionCode = 1;
        }
    }
}
