/*
 * Runs the main MDI window of the program. On load it hides every menu and leaves only the Open
 * button enabled. Once the window is shown it asks for a database, runs the update dialog when the
 * database is outdated, and then shows the menus that fit the build; the supplier build also opens
 * its fixed project at once. Opening a project creates the overview child, and closing that child
 * returns the window to the Open-only state. The menu handlers forward to the overview, open modal
 * dialogs, or run business jobs wrapped by Listen, which report to the status bar and to message
 * boxes and end with JobDone or ShowLog. Most handlers share childOverview and the project,
 * region, role and last import log held in Settings.Default.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using Espir_Properties;
using Espir_Properties.Security;
using ObmeRex;
using Rentetix.Components;
using Rentetix.Helpers;
using Settings = Rentetix.Properties.Settings;

namespace Rentetix
{
    /// <summary>
    /// Code of the main window: it starts with only Open, asks for the database, brings it up to
    /// date, logs the supplier on and opens the overview. Its menus lead to the program's jobs.
    /// </summary>
    public partial class mdiMainForm
    {
        #region Fields

        /// <summary>
        /// statusStrip carries the message label and the progress bar and is repainted after each
        /// change to them. toolStrip carries the buttons that SetEverythingInvisible disables and
        /// SetMenuPerBuild enables again.
        /// </summary>
        private CustomToolStrip statusStrip, toolStrip;
        /// <summary>
        /// Written by UpdateStatusMessage and by ShowProgress, so a progress description replaces
        /// any message shown before it.
        /// </summary>
        private ToolStripStatusLabel toolStripStatusLabel;
        private ToolStripLabel toolStripLabel1;
        /// <summary>
        /// ShowProgress shows it with its value clamped, and JobDone hides it again with value and
        /// maximum at zero.
        /// </summary>
        private ToolStripProgressBar toolStripProgressBar1;
        /// <summary>
        /// Internal, so other classes of the assembly can reach it. While no database or project is
        /// open it is the one toolbar item left enabled.
        /// </summary>
        internal ToolStripButton openToolStripButton;
        private ToolStripSeparator toolStripSeparator1, toolStripSeparator2, mnuFileSep1, toolStripSeparator4,
            mnuFileSep2, mnuOptionsSep1, mnuOptionsSep2, mnuOptionsSep3, mnuOptionsSep4, mnuTablesSep1,
            mnuTablesSep2, mnuTablesSep3, mnuTablesSep4, mnuReportsSep1, mnuReportsSep2, mnuDataSep1, mnuDataSep2,
            mnuDataSep3, mnuDataSep4, mnuDataSep5, mnuDataSep6, mnuDataMenuSeparatorAboveEqExport,
            mnuDataMenuSeparatorBelowEqImport, mnuHelpSep1;
        private ToolStripButton printToolStripButton, helpToolStripButton;
        /// <summary>
        /// SetEverythingInvisible hides its top-level items, and SetMenuPerBuild shows them again.
        /// </summary>
        internal CustomMenuStrip menuStrip;
        /// <summary>
        /// These are the menu items whose Click handlers follow. SetMenuPerBuild shows or hides the
        /// supplier-only and advisor-only ones; the rest keep the state the designer gave them.
        /// </summary>
        private ToolStripMenuItem mnuFile, newToolStripMenuItem, mnuFileSelectDB, saveToolStripMenuItem,
            saveAsToolStripMenuItem, mnuFilePrintSetup, printPreviewToolStripMenuItem, printSetupToolStripMenuItem,
            mnuFileExit, mnuEdit, mnuEditCut, mnuEditCopy, mnuEditPaste, mnuOptions, mnuOptionsLogin,
            mnuOptionsChangeUser, mnuOptionsAddSpir, mnuOptionsAddEq, mnuOptionsAddSubEq, mnuOptionsAddSpParts,
            mnuOptionsCopySpir, mnuOptionsCopyEq, mnuOptionsSpPartAdvice, mnuOptionsManSpParts, mnuOptionsFind,
            mnuOptionsFindSAPDataToolStripMenuItem, mnuOptionsShowSAPDataInfo, mnuOptionsDelete, mnuOptionsRefresh,
            mnuTables, mnuTablesRegions, mnuTablesUserRoles, mnuTablesProjects, mnuTablesSPILConfig,
            mnuTablesConfiguration, mnuTablesConfigBoM, mnuTablesConfigSAPMMDescription, mnuTablesSetCodeSpScreen,
            mnuTablesDefault, mnuTablesLogo_Advisor, mnuTablesDeleteCompanyLogo, mnuTablesClassif, mnuTablesTypeInd,
            mnuTablesOrigManuf, mnuTablesSuppManuf, mnuTablesImport, mnuTablesImportMaterialGroups,
            mnuTablesImportObjectType, mnuTablesImportSupplierList, mnuTablesUploadSAP, mnuTablesMaterial,
            mnuTablesObjTypeList, mnuTablesManufList, mnuTablesCurrencies, mnuTablesCurrencyConv,
            mnuTablesCurrencyUpdate, mnuTablesUoM, mnuTablesUoMUpdate, mnuReports, mnuReportsSpirFormWith,
            mnuReportsSpirFromWithout, mnuReportsSpirProgressTrackingReport, mnuReportsLogo_Supplier,
            mnuReportsDeleteCompanyLogo, mnuReportsRequisition, mnuReportsStockProposal, mnuReportsGenRequisition,
            mnuReportsPorgressControlTracking, mnuReportsProgressReport, mnuReportsExpenditures,
            mnuReportsExpendituresTotal, mnuReportsCancelYellowSymbols, mnuData, mnuDataImportSupplierSPIR,
            mnuDataImportAdvisorSPIR, mnuDataExportSupplierSPIR, mnuDataExportAdvisorSPIR,
            mnuDataExportMultipleSupplierSpirs, mnuDataImportSpirList, mnuDataImportLog, mnuDataImportSpareparts,
            mnuDataImportMultipleSupplierSpirs, mnuDataExportMultipleSpirs, mnuDataImportSAPMultipleSPIRs,
            mnuDataExportSerialTag_Advisor, mnuDataImportSerialTag_Advisor, mnuDataExportSerialTag_Supplier,
            mnuDataImportSerialTag_Supplier, mnuDataExportSparePartInformation, mnuDataImportSparePartInformation,
            mnuDataExportEquipmentInformation, mnuDataImportEquipmentInformation, mnuDataExportStockproposal,
            mnuImportViewerAsc, mnuImportViewerTreeview, mnuDataimportSPILFile, mnuDataImportRegionalConfiguration,
            mnuDataExportRegionalConfiguration, mnuView, toolBarToolStripMenuItem, statusBarToolStripMenuItem,
            mnuHelp, mnuHelpGuide, mnuHelpSPILReference, mnuHelpRENTETIXShellLiveLink, mnuHelpESPIRwebsite,
            indexToolStripMenuItem, searchToolStripMenuItem, mnuHelpAbout, mnuTools, mnuToolsCompactdatabase,
            mnuToolsRenumberRENTETIXArticleNumbers, mnuWindows, newWindowToolStripMenuItem, mnuWindowCascade,
            mnuWindowTileVertically, mnuWindowTileHorizontally, closeAllToolStripMenuItem, mnuWindowArrangeIcons,
            mnuPassword, changePasswordToolStripMenuItem;

        /// <summary>
        /// The overview of the logged-on project, an MDI child of this window; null while closed.
        /// </summary>
        public mdiOverview childOverview;

        /// <summary>
        /// Restores the window's start-up properties in Load and persists them in FormClosing. It
        /// is created right after the controls exist.
        /// </summary>
        private readonly FormStartUpManager startUpManager;

        /// <summary>
        /// Opened by the website item of the Help menu through OpenDocument.
        /// </summary>
        private const string WebsiteAddress = "http://www.spares-portal.example";
        /// <summary>
        /// Opened by the RENTETIXShellLiveLink item of the Help menu through OpenDocument.
        /// </summary>
        private const string WikiAddress = "http://wiki.northwind.example/E-SPIR";
        /// <summary>
        /// Used on its own for the supplier SPIR import, and joined to the XML filter with "|" for
        /// the advisor export, so the save dialog offers both types.
        /// </summary>
        private const string AscFilter = "ESPIR asc files (*.asc)|*.asc";

        #endregion

        #region Constructor and form events

        /// <summary>
        /// Builds the controls first and then wires the handlers that are not set in the designer
        /// code.
        /// </summary>
        public mdiMainForm()
        {
            // Creates the menu items that the wiring below refers to; until it has run they are
            // null.
            InitializeComponent();
            startUpManager = new FormStartUpManager(this);

            // The supplier twins do the jobs of their advisor twins; the Windows items arrange the
            // open windows.
            mnuDataExportSerialTag_Supplier.Click += new EventHandler(mnuDataExportSerialTag_Advisor_Click);
            mnuDataImportSerialTag_Supplier.Click += new EventHandler(mnuDataImportSerialTag_Advisor_Click);
            // Each Windows item calls LayoutMdi, which moves only MDI children of this window.
            mnuWindowCascade.Click += delegate { LayoutMdi(MdiLayout.Cascade); };
            mnuWindowTileVertically.Click += delegate { LayoutMdi(MdiLayout.TileVertical); };
            mnuWindowTileHorizontally.Click += delegate { LayoutMdi(MdiLayout.TileHorizontal); };
            mnuWindowArrangeIcons.Click += delegate { LayoutMdi(MdiLayout.ArrangeIcons); };
        }

        /// <summary>
        /// Brings back the stored start-up properties and then puts the window in the Open-only
        /// state. The database is asked for later, in Shown.
        /// </summary>
        private void mdiMainForm_Load(object sender, EventArgs e)
        {
            startUpManager.RestoreStartUpProperties();
            // With every menu hidden, no handler that needs a database or an open project can be
            // reached before SelectDatabase has run.
            SetEverythingInvisible();
            openToolStripButton.Enabled = true;
            // At this point Open is the only toolbar item enabled, and the status bar reads Ready.
            UpdateStatusMessage("Ready");
        }

        /// <summary>
        /// Shown fires after the window is first displayed, so the database dialog opens over a
        /// visible owner.
        /// </summary>
        private void mdiMainForm_Shown(object sender, EventArgs e)
        {
            // This is the same path the Open button and File > Select database take.
            SelectDatabase();
        }

        /// <summary>
        /// Runs on every close, including Exit. The start-up properties are persisted first, then
        /// the settings are saved, then the database connection is closed.
        /// </summary>
        private void mdiMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs before the save below, so any setting it writes is saved in this same close.
            startUpManager.PersistStartUpProperties();
            Settings.Default.Save();
            // Runs last, after everything that might still read the settings.
            DatabaseBus.CloseConnection();
        }

        #endregion

        #region The start: database, update, logon

        /// <summary>
        /// Hides every menu and disables the toolbar; the caller enables Open again.
        /// </summary>
        public void SetEverythingInvisible()
        {
            // Hides only the top-level menus. The submenu items keep their own Visible values,
            // which SetMenuPerBuild sets when the menus come back.
            foreach (ToolStripItem item in menuStrip.Items)
            {
                item.Visible = false;
            }
            // Toolbar buttons are disabled rather than hidden, so they stay in view greyed out.
            foreach (ToolStripItem item in toolStrip.Items)
            {
                item.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the menus of the current build: the supplier build shows the *_Supplier items and
        /// hides the advisor's items (SAP, regions, roles, projects, advisor SPIR exchange).
        /// </summary>
        private void SetMenuPerBuild()
        {
            // Shows every top-level menu except View, which stays hidden in both builds.
            foreach (ToolStripItem item in menuStrip.Items)
            {
                item.Visible = item != mnuView;
            }
            // Enables every toolbar button again, Open included.
            foreach (ToolStripItem item in toolStrip.Items)
            {
                item.Enabled = true;
            }

            // The two lists below set opposite visibility. In the supplier build
            // mnuReportsLogo_Supplier is shown and mnuTablesRegions is hidden; in the advisor
            // build it is the other way round. Items in neither list keep whatever Visible value
            // they already had.
            bool supplier = CurrentBuild.IsSupplierBuild;
            // These items are shown only in the supplier build: the supplier logo items, the
            // supplier SPIR export and the supplier serial-tag twins with their separator.
            foreach (ToolStripItem item in new ToolStripItem[] { mnuReportsLogo_Supplier, mnuReportsDeleteCompanyLogo,
                mnuDataExportSupplierSPIR, mnuDataExportSerialTag_Supplier, mnuDataImportSerialTag_Supplier, mnuDataSep6 })
            {
                item.Visible = supplier;
            }
            // These items are shown only in the advisor build. They include Login, Change user and
            // Password, because the supplier build logs on by itself in SelectDatabase.
            foreach (ToolStripItem item in new ToolStripItem[] { mnuOptionsLogin, mnuOptionsChangeUser,
                mnuOptionsFindSAPDataToolStripMenuItem, mnuOptionsShowSAPDataInfo, mnuTablesRegions, mnuTablesUserRoles,
                mnuTablesProjects, mnuTablesConfigBoM, mnuTablesConfigSAPMMDescription, mnuTablesLogo_Advisor,
                mnuTablesDeleteCompanyLogo, mnuTablesUploadSAP, mnuReportsExpendituresTotal, mnuDataImportAdvisorSPIR,
                mnuDataExportAdvisorSPIR, mnuDataExportMultipleSpirs, mnuDataImportSAPMultipleSPIRs,
                mnuDataExportSerialTag_Advisor, mnuDataImportSerialTag_Advisor, mnuDataSep5,
                mnuToolsRenumberRENTETIXArticleNumbers, mnuPassword })
            {
                item.Visible = !supplier;
            }
        }

        /// <summary>
        /// Closes the open windows and asks for the database. An outdated database is updated
        /// first; then the supplier build logs on to the supplier project.
        /// </summary>
        private void SelectDatabase()
        {
            // Each child gets a close request. A child can cancel its own closing in FormClosing,
            // and it then stays in MdiChildren.
            foreach (Form child in MdiChildren)
            {
                child.Close();
            }
            // If any child refused to close, nothing further happens. The current database,
            // project and menus stay as they were.
            if (MdiChildren.Length != 0)
            {
                return;
            }

            // From here the window is back in the Open-only state, and Open is disabled too until
            // a branch below enables it again.
            SetEverythingInvisible();
            DialogResult result;
            // The dialog is given this window, is shown modally, and is disposed before its result
            // is acted on.
            using (DbSelect dbSelect = new DbSelect(this))
            {
                result = dbSelect.ShowDialog(this);
            }
            // On cancel only Open is enabled again. The menus stay hidden and no project opens.
            if (result != DialogResult.OK)
            {
                openToolStripButton.Enabled = true;
                return;
            }

            // Decides whether the chosen database needs an update. The update dialog runs modally
            // before any menu is shown, so no job can use a database that is not up to date.
            if (Espir_Data.DatabaseUpdate.DBNeedsUpdate())
            {
                using (DatabaseUpdate databaseUpdate = new DatabaseUpdate())
                {
                    databaseUpdate.ShowDialog(this);
                }
                // When the update reports an error, the method returns with the menus hidden and
                // the toolbar disabled, as SetEverythingInvisible left them.
                if (DatabaseUpdateBus.Error())
                {
                    return;
                }
            }

            // Shows the menus only once the database is chosen and up to date.
            SetMenuPerBuild();
            // The status bar shows the database and server name kept in the settings.
            UpdateStatusMessage(Settings.Default.DBandServerName);
            // The supplier build has no logon dialog. It takes the Supplier role, sets the
            // non-existing region code in both the environment and the settings, and opens the
            // fixed supplier project. The advisor build stops here and waits for Login.
            if (CurrentBuild.IsSupplierBuild)
            {
                ESPIR_Environment.CurrentUserRole = Role.Supplier;
                ESPIR_Environment.RegionCode = ESPIR_Environment.NonExistingRegionCode;
                Settings.Default.RegionCode = ESPIR_Environment.NonExistingRegionCode;
                OpenProject(ESPIR_Environment.SupplierDefaultProjectCode);
            }
        }

        /// <summary>
        /// Sets the project and the role in the environment and the settings, and opens the overview
        /// for the first user of the role in the project.
        /// </summary>
        private void OpenProject(string projectCode)
        {
            // The project code goes to both the environment and the settings, because most
            // handlers read Settings.Default.ProjectCode rather than the environment.
            ESPIR_Environment.ProjectCode = projectCode;
            Settings.Default.ProjectCode = projectCode;
            // Stores the current role as a long. GetUserNames below reads it back from the
            // settings, so this line must come first.
            Settings.Default.RoleCode = (long)ESPIR_Environment.CurrentUserRole;

            // Creates a new overview each time. Callers reach this point only when childOverview
            // is null, after the checks in Login or the closing of every child in SelectDatabase.
            childOverview = new mdiOverview();
            DataTable users = new BaseTablesBus().GetUserNames(projectCode, Settings.Default.RoleCode);
            // Takes the first user row of the role in the project, or 0 when there is none. For
            // example, rows with UserCode 17 and 23 give 17.
            childOverview.UserCode = users.Rows.Count == 0 ? 0 : Convert.ToInt64(users.Rows[0]["UserCode"]);
            // MdiParent is set before Show, so the overview opens inside this window and counts in
            // MdiChildren.
            childOverview.MdiParent = this;
            childOverview.FormClosed += delegate
            {
                // Without a project only Open is left, as at the start.
                childOverview = null;
                SetEverythingInvisible();
                openToolStripButton.Enabled = true;
            };
            // Show returns at once; the overview stays open until the user closes it or
            // SelectDatabase closes it.
            childOverview.Show();
        }

        #endregion

        #region Members the other windows call

        /// <summary>
        /// Answers a question of the business layer with the message box its arguments ask for; the
        /// answer is the text of the button pressed. Runs on the window's thread.
        /// </summary>
        public void ShowUserDecisions(DecisionEventArgs e)
        {
            // Business jobs may raise questions from another thread. Invoke runs this method again
            // on the window's thread and waits for it, so e.Answer is filled in by the time the
            // raising job continues.
            if (InvokeRequired)
            {
                Invoke(new DecisionRequired(ShowUserDecisions), e);
                return;
            }

            // Bulk is tested first, then Input. When both flags are set, the bulk box wins.
            if (e.Bulk)
            {
                e.Answer = BulkCYMessageBox.Show(e.Title, e.Bulkdecisions);
            }
            else if (e.Input)
            {
                string answer;
                string text;
                // Returns the pressed button's text and the typed text through out parameters. The
                // typed text replaces e.TextBoxText, so the caller reads the user's input from it.
                InputMessageBox.Show(e.Text, e.Title, e.TextBoxText, out answer, out text);
                e.Answer = answer;
                e.TextBoxText = text;
            }
            else
            {
                // e.Buttons and e.Icons are cast straight to the box's enums, so their numeric
                // values must match those enums.
                e.Answer = CYMessageBox.Show(e.Text, e.Title, (CYMessageBox.CYButtons)e.Buttons, (CYMessageBox.CYIcon)e.Icons);
            }
        }

        /// <summary>
        /// Shows the progress of a job in the status bar; a marquee when its end is unknown.
        /// </summary>
        public void ShowProgress(ProgressEventArgs e)
        {
            // Marshals to the window's thread the same way ShowUserDecisions does, and waits until
            // the bar is updated.
            if (InvokeRequired)
            {
                Invoke(new ProgressIndication(ShowProgress), e);
                return;
            }

            toolStripStatusLabel.Text = e.Descrip1;
            // A marquee bar moves without showing how far the job has got; the continuous style
            // shows the value set below.
            toolStripProgressBar1.Style = e.Marque ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;
            // Caps the value at the maximum before setting it. For example, a status of 120 with a
            // maximum of 100 shows a full bar at 100.
            UpdateProgressBar(Math.Min(e.Status1, e.Statusmax1), e.Statusmax1, true);
        }

        /// <summary>
        /// Sets the progress bar of the status bar.
        /// </summary>
        public void UpdateProgressBar(int value, int maximum, bool visible)
        {
            // Maximum is set before Value, so Value is checked against the new range. Both are
            // floored at zero, which is why JobDone's (0, 0) call leaves an empty bar.
            toolStripProgressBar1.Maximum = Math.Max(maximum, 0);
            toolStripProgressBar1.Value = Math.Max(value, 0);
            toolStripProgressBar1.Visible = visible;
            // Repaints the strip at once, so the change shows even while the window's thread is
            // busy with a job.
            statusStrip.Refresh();
        }

        /// <summary>
        /// Shows a message in the status bar.
        /// </summary>
        public void UpdateStatusMessage(string message)
        {
            // Repaints at once for the same reason as in UpdateProgressBar.
            toolStripStatusLabel.Text = message;
            statusStrip.Refresh();
        }

        /// <summary>
        /// Makes the spare part indicators be read again from the database.
        /// </summary>
        public void ResetTypeIndicator()
        {
            // Goes through a fresh bus instance; the buffer it clears is then filled again from
            // the database when the indicators are read.
            new BaseTablesBus().ResetTypeIndicatorBuffer();
        }

        /// <summary>
        /// Excel reads and writes numbers and dates in the English (US) way only; the calling thread
        /// takes that culture.
        /// </summary>
        public void setExcelLocaleSettingsToEnglish()
        {
            // Changes only the calling thread's culture, and the change lasts until something sets
            // it again. Number parsing on that thread later follows the en-US rules.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Lets the main window show the progress and answer the questions of a job.
        /// </summary>
        private T Listen<T>(T job) where T : IProgressReporter, IDecisionRaiser
        {
            // Adds this window's progress and question handlers to the job and returns the same
            // job, so calls can chain, as in Listen(new ExcelConnector()).toExcel(...). Each
            // caller makes a new job, so the handlers are added once per job.
            job.OnProgressIndication += new ProgressIndication(ShowProgress);
            job.OnDecisionRequired += new DecisionRequired(ShowUserDecisions);
            return job;
        }

        /// <summary>
        /// Ends the progress display of a job.
        /// </summary>
        private void JobDone()
        {
            // Hides the bar, sets its value and maximum to zero, and puts Ready back in the status
            // bar. It is called after every job that reports progress.
            UpdateProgressBar(0, 0, false);
            UpdateStatusMessage("Ready");
        }

        private static void ShowForm(Form form)
        {
            // ShowForm takes ownership of the form: it shows it modally with no owner and disposes
            // it when the dialog closes, so callers must not use the form afterwards.
            using (form)
            {
                form.ShowDialog();
            }
        }

        private void ShowMessage(string text, CYMessageBox.CYIcon icon)
        {
            // Every message shown through here has one OK button and the product name as its
            // title.
            CYMessageBox.Show(text, Application.ProductName, CYMessageBox.CYButtons.OK, icon);
        }

        /// <summary>
        /// The files chosen to open; none when cancelled.
        /// </summary>
        private string[] OpenFiles(string filter, bool multiple)
        {
            // Returns the chosen names, or an empty array when cancelled, never null. Callers can
            // therefore loop over the result without a check.
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = ESPIRText.OpenFile;
                dialog.Filter = filter;
                dialog.Multiselect = multiple;
                // The dialog puts the process's current directory back after it closes, so
                // relative paths used elsewhere are not moved by the user's browsing.
                dialog.RestoreDirectory = true;
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileNames : new string[0];
            }
        }

        private string OpenFile(string filter)
        {
            // FirstOrDefault turns the empty result of a cancel into null, which is what the
            // single-file callers test for.
            return OpenFiles(filter, false).FirstOrDefault();
        }

        /// <summary>
        /// Runs a base table job on the Excel file chosen and shows the log it returns.
        /// </summary>
        private void ImportExcel(Func<ImportBaseTables, string, string> import)
        {
            // Nothing runs when the dialog is cancelled.
            string path = OpenFile(ESPIRText.FileFilterExcel);
            if (path != null)
            {
                // The delegate gets a Listen-wrapped ImportBaseTables and the chosen path. Its
                // return value is taken as a log path without ".log" and passed to ShowLog.
                ShowLog(import(Listen(new ImportBaseTables()), path));
            }
        }

        /// <summary>
        /// The file chosen to save to; null when cancelled.
        /// </summary>
        private string SaveFile(string filter)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = ESPIRText.SaveFileAs;
                dialog.Filter = filter;
                dialog.RestoreDirectory = true;
                // Returns null when cancelled. With a filter such as "a|b", the user's choice of
                // type does not change the rest of the flow, which looks only at the returned
                // name.
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
            }
        }

        /// <summary>
        /// Shows the log of a job in Notepad; logFile is the log's path without ".log", as the jobs
        /// return it. An import log is kept for View Import Duplicates Log.
        /// </summary>
        private void ShowLog(string logFile)
        {
            // JobDone runs first, so the progress display ends even when no log is shown.
            JobDone();
            // A null or empty path, or a missing file, shows nothing. For example, a job that
            // returns "Import" gets "Import.log" opened when that file exists.
            if (!string.IsNullOrEmpty(logFile) && File.Exists(logFile + ".log"))
            {
                // Every log shown here becomes the log for View Import Duplicates Log, including
                // the logs of export jobs that pass through here.
                Settings.Default.LastImportLog = logFile + ".log";
                // The quotes keep a path that contains spaces as a single argument to Notepad.
                Process.Start("Notepad.exe", "\"" + logFile + ".log\"");
            }
        }

        /// <summary>
        /// Opens a document or web address through Windows Explorer, which hands it to the program
        /// the system has for it.
        /// </summary>
        private static void OpenDocument(string target)
        {
            // Quoted like the log path, so a target with spaces stays a single argument.
            Process.Start("explorer.exe", "\"" + target + "\"");
        }

        /// <summary>
        /// The SPIR selected in the overview; null, after a message, when there is none.
        /// </summary>
        private Spir SelectedSpir()
        {
            // There is no overview, or the overview has no SPIR selected; both cases lead to the
            // same message and a null result.
            Spir spir = childOverview == null ? null : childOverview.getSelectedSpir();
            if (spir == null)
            {
                ShowMessage(ESPIRText.NoSpirSelected, CYMessageBox.CYIcon.Information);
            }
            return spir;
        }

        /// <summary>
        /// The SPIRs chosen in the multi-SPIR dialog of the given mode; null when cancelled.
        /// </summary>
        private ArrayList ChooseSpirs(FormModeExportSpirs mode)
        {
            // Without a project open there is nothing to choose from, so the user gets the same
            // message as for no selection.
            if (childOverview == null)
            {
                ShowMessage(ESPIRText.NoSpirSelected, CYMessageBox.CYIcon.Information);
                return null;
            }
            using (frmExportSpirs dialog = new frmExportSpirs(childOverview, childOverview.selectedproject, mode))
            {
                // Returns null both on cancel and on OK with nothing chosen, so callers need only
                // the null check. Callers cast the items to int, so SpirIds must hold ints.
                return dialog.ShowDialog(this) == DialogResult.OK && dialog.SpirIds.Count != 0 ? dialog.SpirIds : null;
            }
        }

        private void RefreshOverview(int spirId)
        {
            // Does nothing without an overview. The import handlers pass 0 when a job does not
            // report one SPIR.
            if (childOverview != null)
            {
                childOverview.RefreshTree(spirId, false, false, true);
            }
        }

        /// <summary>
        /// Opens the table editor on a base table (see frmTableEdit for the column pairs).
        /// </summary>
        private void EditTable(string title, Func<DataTable> load, Action<DataSet> save, bool uniqueCode, params string[] columnHeaders)
        {
            // The column headers come in pairs of column name and then its heading, for example
            // "GroupCode", ESPIRText.Code. A null save is passed through unchanged.
            ShowForm(new frmTableEdit(title, load, save, uniqueCode, columnHeaders));
        }

        /// <summary>
        /// Saves every changed company row, and deletes the removed ones, through the company bus;
        /// a company still in use stays and the user is told so.
        /// </summary>
        private void SaveCompanies(DataSet dataSet)
        {
            // Walks the rows by their state and calls the bus once per changed row; unchanged rows
            // are skipped.
            BaseTablesBus bus = new BaseTablesBus();
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                // A deleted row's current values cannot be read, so its id and name come from the
                // Original version.
                if (row.RowState == DataRowState.Deleted)
                {
                    // A false result means the company was not deleted. The loop goes on with the
                    // next row after the warning.
                    if (!bus.DeleteCompany(Convert.ToInt32(row["COMPANYID", DataRowVersion.Original])))
                    {
                        ShowMessage("The company '" + row["Name", DataRowVersion.Original] + "' is in use and has not been deleted.", CYMessageBox.CYIcon.Warning);
                    }
                }
                else if (row.RowState != DataRowState.Unchanged)
                {
                    // Added rows go to the bus with id -1, and modified rows with their own
                    // COMPANYID. Every other field is passed as text, so DBNull values become
                    // empty strings.
                    bus.SaveCompany(row.RowState == DataRowState.Added ? -1 : Convert.ToInt32(row["COMPANYID"]),
                        row["Name"].ToString(), row["ADDRESS1"].ToString(), row["ADDRESS2"].ToString(), row["ADDRESS3"].ToString(),
                        row["Fax"].ToString(), row["FOCALPOINT"].ToString(), row["COUNTRY"].ToString(), row["Phone"].ToString(),
                        row["EMAIL"].ToString(), row["SupplierCode"].ToString());
                }
            }
        }

        /// <summary>
        /// Renames a code where the equipment uses it, for each row whose code changed.
        /// </summary>
        private static void UpdateChangedCodes(DataSet dataSet, string column, Func<string, string, bool> update)
        {
            // Looks only at Modified rows whose value in the column differs between the Original
            // and the current version. The static Equals compares the two boxed values, so DBNull
            // against a value also counts as changed.
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                if (row.RowState == DataRowState.Modified && !Equals(row[column, DataRowVersion.Original], row[column]))
                {
                    // For example, a CLASSIFCODE edited from "P1" to "P2" calls update("P1",
                    // "P2").
                    update(row[column, DataRowVersion.Original].ToString(), row[column].ToString());
                }
            }
        }

        #endregion

        #region File

        private void openToolStripButton_Click(object sender, EventArgs e)
        {
            // Goes through SelectDatabase, which first closes the open windows, the overview
            // included.
            SelectDatabase();
        }

        private void mnuFileSelectDB_Click(object sender, EventArgs e)
        {
            // Does the same as the Open button.
            SelectDatabase();
        }

        private void mnuFilePrintSetup_Click(object sender, EventArgs e)
        {
            // The dialog is only shown; nothing reads its settings afterwards.
            using (PrintDialog dialog = new PrintDialog())
            {
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Prints the form of the selected SPIR.
        /// </summary>
        private void printToolStripButton_Click(object sender, EventArgs e)
        {
            // Runs the same path as the Reports item "with drawing numbers", so it also needs a
            // selected SPIR.
            SpirFormReport(true);
        }

        private void mnuFileExit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so the settings are saved and the connection is closed
            // here as well.
            Close();
        }

        #endregion

        #region Edit

        /// <summary>
        /// The text box that has the focus in the active window, if any.
        /// </summary>
        private TextBoxBase ActiveTextBox()
        {
            // A child that implements IControlBinder reports its own focused control. Otherwise
            // the active child's ActiveControl is used, and with no active child the control is
            // null.
            IControlBinder binder = ActiveMdiChild as IControlBinder;
            Control control = binder != null ? binder.ActiveChildControl : ActiveMdiChild == null ? null : ActiveMdiChild.ActiveControl;
            // Gives null for anything that is not a text box. The ?. calls below then do nothing,
            // so Cut, Copy and Paste are silent in other controls.
            return control as TextBoxBase;
        }

        private void mnuEditCut_Click(object sender, EventArgs e)
        {
            // Cut, Copy and Paste work through the clipboard of the text box that has the focus.
            ActiveTextBox()?.Cut();
        }

        private void mnuEditCopy_Click(object sender, EventArgs e)
        {
            ActiveTextBox()?.Copy();
        }

        private void mnuEditPaste_Click(object sender, EventArgs e)
        {
            ActiveTextBox()?.Paste();
        }

        #endregion

        #region Advisor (options)

        /// <summary>
        /// Opens the project of the settings; a project already open must be closed first.
        /// </summary>
        private void mnuOptionsLogin_Click(object sender, EventArgs e)
        {
            // Only one project can be open at a time, so Login is refused while the overview
            // exists.
            if (childOverview != null)
            {
                ShowMessage(ESPIRText.CloseTheCurrentProject, CYMessageBox.CYIcon.Information);
                return;
            }
            // The region from the settings is set in the bus before the project opens.
            new BaseTablesBus().SetCurrentRegionCode((int)Settings.Default.RegionCode);
            // Opens the project last stored in the settings, with the user picked the same way as
            // in the supplier build.
            OpenProject(Settings.Default.ProjectCode);
        }

        /// <summary>
        /// Brings the overview forward, whose roles and users log on as another user; the other
        /// windows must be closed first.
        /// </summary>
        private void mnuOptionsChangeUser_Click(object sender, EventArgs e)
        {
            // More than one child window means windows other than the overview are open, and these
            // must be closed first.
            if (MdiChildren.Length > 1)
            {
                ShowMessage(ESPIRText.CloseFormsBeforeChangeUser, CYMessageBox.CYIcon.Information);
            }
            else if (childOverview != null)
            {
                childOverview.Activate();
            }
        }

        private void mnuOptionsAddSpir_Click(object sender, EventArgs e)
        {
            // The ?. makes each forwarding item do nothing when no project is open. The overview's
            // handlers get the menu's sender and arguments.
            childOverview?.AddSpir();
        }

        private void mnuOptionsAddEq_Click(object sender, EventArgs e)
        {
            // Forwards to the overview's own handler.
            childOverview?.mnuAddEquip_Click(sender, e);
        }

        private void mnuOptionsAddSubEq_Click(object sender, EventArgs e)
        {
            childOverview?.mnuAddSubEquip_Click(sender, e);
        }

        private void mnuOptionsAddSpParts_Click(object sender, EventArgs e)
        {
            childOverview?.mnuAddSpare_Click(sender, e);
        }

        private void mnuOptionsCopySpir_Click(object sender, EventArgs e)
        {
            childOverview?.mnuCopySpir_Click(sender, e);
        }

        private void mnuOptionsCopyEq_Click(object sender, EventArgs e)
        {
            childOverview?.mnuCopyEquipment_Click(sender, e);
        }

        private void mnuOptionsSpPartAdvice_Click(object sender, EventArgs e)
        {
            childOverview?.cmdAdvice_Click(sender, e);
        }

        private void mnuOptionsManSpParts_Click(object sender, EventArgs e)
        {
            childOverview?.cmdEditSparePart_Click(sender, e);
        }

        private void mnuOptionsFind_Click(object sender, EventArgs e)
        {
            childOverview?.cmdFind_Click(sender, e);
        }

        private void mnuOptionsFindSAPDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the SAP data search modally.
            ShowForm(new SAPDataSearchForm());
        }

        /// <summary>
        /// The uploaded SAP location files of the region: material count and upload date per plant.
        /// </summary>
        private void mnuOptionsShowSAPDataInfo_Click(object sender, EventArgs e)
        {
            BaseTablesBus bus = new BaseTablesBus();
            // No save action is passed and codes are not unique. Each pair maps a column to its
            // heading, for example WERKS to "Plant".
            EditTable(mnuOptionsShowSAPDataInfo.Text, () => bus.GetSapLocationsCounts(ESPIR_Environment.RegionCode), null, false,
                "RegionName", "Region", "WERKS", "Plant", "MatCount", "Materials", "LoadDate", "Uploaded");
        }

        private void mnuOptionsDelete_Click(object sender, EventArgs e)
        {
            // Forwards to the overview's delete handler.
            childOverview?.deleteToolStripMenuItem_Click(sender, e);
        }

        private void mnuOptionsRefresh_Click(object sender, EventArgs e)
        {
            // Refreshes at the selected SPIR, or at 0 when none is selected. Its flags differ from
            // RefreshOverview's (false, true, true against false, false, true), and RefreshTree
            // decides what they do.
            childOverview?.RefreshTree(childOverview.selectedSpir == null ? 0 : childOverview.selectedSpir.SpirID, false, true, true);
        }

        #endregion

        #region Tables

        private void mnuTablesRegions_Click(object sender, EventArgs e)
        {
            mdiConfigRegion form = new mdiConfigRegion();
            // The region form gets this window before it is shown modally.
            form.MainForm = this;
            ShowForm(form);
        }

        private void mnuTablesUserRoles_Click(object sender, EventArgs e)
        {
            mdiConfigUserRoles form = new mdiConfigUserRoles();
            // The user-roles form gets this window through parentMdiMainForm.
            form.parentMdiMainForm = this;
            ShowForm(form);
        }

        private void mnuTablesProjects_Click(object sender, EventArgs e)
        {
            ProjectBus bus = new ProjectBus();
            // The title drops the "&" mnemonic marks, so "&Projects" becomes "Projects". Only the
            // projects of the current region are loaded, and codes must be unique.
            EditTable(mnuTablesProjects.Text.Replace("&", string.Empty), () => bus.getdsProjects(ESPIR_Environment.RegionCode).Tables[0],
                bus.SaveProjects, true, "PROJECTCODE", ESPIRText.Code, "ProjectName", ESPIRText.Description, "Operating", "Operating");
        }

        private void mnuTablesSPILConfig_Click(object sender, EventArgs e)
        {
            BaseTablesBus bus = new BaseTablesBus();
            // Loads the SPIL columns of the settings' project. Codes need not be unique.
            EditTable(mnuTablesSPILConfig.Text, () => bus.getSPILColumns(Settings.Default.ProjectCode).Tables[0],
                dataSet => bus.SaveSPILColumns(dataSet), false, "ComboboxName", "Field", "ColumnName", "SPIL column");
        }

        /// <summary>
        /// The user-defined labels, the article number mask and the progress control indicators.
        /// </summary>
        private void mnuTablesConfiguration_Click(object sender, EventArgs e)
        {
            BaseTablesBus bus = new BaseTablesBus();
            // The title is "Table: " followed by the menu text without "&". CanAdd is set false,
            // and the save reads only the table's first row.
            ShowForm(new frmTableEdit(ESPIRText.Table + ": " + mnuTablesConfiguration.Text.Replace("&", string.Empty), bus.getDefaults,
                dataSet =>
                {
                    DataRow row = dataSet.Tables[0].Rows[0];
                    bus.UpdateDefaults(row["UserDefLabel1"].ToString(), row["UserDefLabel2"].ToString(), row["ArticleMask"].ToString(),
                        row["ProgressControlIndicatorA"].ToString(), row["ProgressControlIndicatorB"].ToString(), row["ProgressControlIndicatorC"].ToString());
                },
                false, "UserDefLabel1", "User defined 1", "UserDefLabel2", "User defined 2", "ArticleMask", "Article number mask",
                "ProgressControlIndicatorA", "Progress control A", "ProgressControlIndicatorB", "Progress control B",
                "ProgressControlIndicatorC", "Progress control C") { CanAdd = false });
        }

        private void mnuTablesConfigBoM_Click(object sender, EventArgs e)
        {
            // Opens the BoM title configuration modally.
            ShowForm(new BoMTitleConfigurationForm());
        }

        private void ConfigSAPMMDescriptionClick(object sender, EventArgs e)
        {
            // Opens the SAP MM description configuration modally.
            ShowForm(new SAPMMDescriptionConfigurationForm());
        }

        private void mnuTablesSetCodeSpScreen_Click(object sender, EventArgs e)
        {
            // Opens for the project kept in the settings.
            ShowForm(new frmCodeSpKeuzes(Settings.Default.ProjectCode));
        }

        /// <summary>
        /// The supplier company, contact person and currency that new spare parts get; the company
        /// is picked by name.
        /// </summary>
        private void mnuTablesDefault_Click(object sender, EventArgs e)
        {
            BaseTablesBus bus = new BaseTablesBus();
            // Like Configuration, the save reads only row 0, and SupplierCompany is converted to a
            // long before it reaches the bus.
            frmTableEdit form = new frmTableEdit(mnuTablesDefault.Text.Replace("&", string.Empty), bus.getDefaults,
                dataSet =>
                {
                    DataRow row = dataSet.Tables[0].Rows[0];
                    bus.UpdateDefaults(Convert.ToInt64(row["SupplierCompany"]), row["FocalPointName"].ToString(), row["Currency"].ToString());
                },
                false, "SupplierCompany", "Supplier company", "FocalPointName", "Contact person", "Currency", "Currency") { CanAdd = false };
            // The lookup shows the company Name and stores its COMPANYID. The currency shows and
            // stores the same ISOCODE.
            form.Lookup("SupplierCompany", bus.getCompany(), "Name", "COMPANYID");
            form.Lookup("Currency", bus.GetCurrency(), "ISOCODE", "ISOCODE");
            ShowForm(form);
        }

        private void mnuTablesLogo_Advisor_Click(object sender, EventArgs e)
        {
            // Nothing happens on cancel.
            string path = OpenFile("Image files (*.bmp;*.gif;*.png)|*.bmp;*.gif;*.png");
            if (path != null)
            {
                // The type is the extension without its dot, so "logo.png" gives "png". The whole
                // file is read into memory and stored for the settings' project.
                new ProjectBus().SaveCompanyLogoToDatabase(Path.GetExtension(path).TrimStart('.'), File.ReadAllBytes(path), Settings.Default.ProjectCode);
            }
        }

        /// <summary>
        /// The supplier's logo goes to its one project.
        /// </summary>
        private void mnuReportsLogo_Supplier_Click(object sender, EventArgs e)
        {
            string path = OpenFile("Image files (*.bmp;*.gif;*.png)|*.bmp;*.gif;*.png");
            if (path != null)
            {
                // Uses the overload without a project code, which is the supplier variant.
                new ProjectBus().SaveCompanyLogoToDatabase(Path.GetExtension(path).TrimStart('.'), File.ReadAllBytes(path));
            }
        }

        private void mnuTablesDeleteCompanyLogo_Click(object sender, EventArgs e)
        {
            // The supplier build deletes through the overload without a project, and the advisor
            // build deletes the logo of the settings' project.
            if (CurrentBuild.IsSupplierBuild)
            {
                new ProjectBus().DeleteCompanyLogo();
            }
            else
            {
                new ProjectBus().DeleteCompanyLogo(Settings.Default.ProjectCode);
            }
        }

        private void mnuTablesClassif_Click(object sender, EventArgs e)
        {
            BaseTablesBus bus = new BaseTablesBus();
            // Edits the equipment classifications, whose codes must be unique.
            EditTable(ESPIRText.EquipmentClassifications, bus.getClassification,
                dataSet =>
                {
                    bus.SaveEquimentClassififcations(dataSet);
                    // Runs after the save call, on the row states as the save left them, and
                    // renames each changed code where the SPIR equipment uses it.
                    UpdateChangedCodes(dataSet, "CLASSIFCODE", bus.ClassifCodeInSpirEquipUpdate);
                },
                true, "CLASSIFCODE", ESPIRText.Code, "CLASSIFDESCR", ESPIRText.Description);
        }

        private void mnuTablesTypeInd_Click(object sender, EventArgs e)
        {
            BaseTablesBus bus = new BaseTablesBus();
            EditTable(ESPIRText.SparePartIndicators,
                () =>
                {
                    DataTable table = bus.getTypeIndicator();
                    // In the advisor build, rows added in the editor default to the current region
                    // code. The supplier build leaves the column default as loaded.
                    if (CurrentBuild.IsAdvisorBuild)
                    {
                        table.Columns["RegionCode"].DefaultValue = ESPIR_Environment.RegionCode;
                    }
                    return table;
                },
                bus.SaveTypeIndicator, true, "Index", ESPIRText.Code, "Description", ESPIRText.Description);
        }

        private void mnuTablesOrigManuf_Click(object sender, EventArgs e)
        {
            ShowForm(new mdiOrigManufacturer());
        }

        private void mnuTablesSuppManuf_Click(object sender, EventArgs e)
        {
            BaseTablesBus bus = new BaseTablesBus();
            // The title loses only the leading "&", and "&&" becomes "&", so "&Suppliers &&
            // Manufacturers" becomes "Suppliers & Manufacturers". Saving goes row by row through
            // SaveCompanies.
            EditTable(mnuTablesSuppManuf.Text.TrimStart('&').Replace("&&", "&"), bus.getCompany, SaveCompanies, false,
                "Name", ESPIRText.CompanyName, "ADDRESS1", "Address 1", "ADDRESS2", "Address 2", "ADDRESS3", "Address 3",
                "COUNTRY", "Country", "FOCALPOINT", "Contact person", "Phone", "Phone", "Fax", "Fax", "EMAIL", "E-mail",
                "SupplierCode", ESPIRText.SupplierCode);
        }

        private void MnuTablesImportMaterialGroupListClick(object sender, EventArgs e)
        {
            // Each of these Excel imports returns its log path without ".log", and ImportExcel
            // shows that log.
            ImportExcel((import, path) => import.importMaterialTable(path));
        }

        private void MnuTablesImportObjectTypeClick(object sender, EventArgs e)
        {
            ImportExcel((import, path) => import.ImportObjectType(path));
        }

        private void MnuTablesImportManufacturerListClick(object sender, EventArgs e)
        {
            ImportExcel((import, path) => import.ImportAbbrevSupp(path));
        }

        private void MnuTablesUploadSapClick(object sender, EventArgs e)
        {
            // The SAP upload form gets this window.
            ShowForm(new frmSAPImport(this));
        }

        private void mnuTablesMaterial_Click(object sender, EventArgs e)
        {
            BaseTablesBus bus = new BaseTablesBus();
            // Material group codes must be unique.
            EditTable(ESPIRText.MaterialGroups, bus.getMaterial, bus.SaveMaterialGroups, true,
                "GroupCode", ESPIRText.Code, "Description", ESPIRText.Description);
        }

        private void mnuTablesObjTypeList_Click(object sender, EventArgs e)
        {
            // Opens the object type list with both flags true.
            ShowForm(new ObjectTypeForm(true, true));
        }

        private void mnuTablesManufList_Click(object sender, EventArgs e)
        {
            BaseTablesBus bus = new BaseTablesBus();
            // The save passes true to SaveAbbrevSuppl. Supplier codes must be unique.
            EditTable(mnuTablesManufList.Text.Replace("&", string.Empty), bus.getAbbrevSuppl,
                dataSet => bus.SaveAbbrevSuppl(dataSet, true), true,
                "SupplCode", ESPIRText.SupplierCode, "AbbrevSupplName", ESPIRText.AbbreviatedSupplierName,
                "FullName", ESPIRText.FullSupplierName);
        }

        private void mnuTablesCurrencies_Click(object sender, EventArgs e)
        {
            BaseTablesBus bus = new BaseTablesBus();
            // The currency table, with its exchange rates and dates, saves through
            // SaveCurrencyExchangeRates.
            EditTable(mnuTablesCurrencies.Text.Replace("&", string.Empty), bus.GetCurrency, bus.SaveCurrencyExchangeRates, true,
                "ISOCODE", ESPIRText.Code, "DESCRIPTION", ESPIRText.Description, "EXCHANGERATE", ESPIRText.Rate, "CURRENCYDATE", "Date");
        }

        /// <summary>
        /// Writes the form of the selected SPIR with its prices converted into the currency asked for
        /// and adjusted by the percentage asked for; the reason asked for is shown on it.
        /// </summary>
        private void mnuTablesCurrencyConv_Click(object sender, EventArgs e)
        {
            // The SPIR is checked first; nothing is asked without one.
            Spir spir = SelectedSpir();
            string answer;
            string currency;
            string percentage;
            string reason;
            double adjustment;
            if (spir == null)
            {
                return;
            }
            // Each prompt stops the flow unless the pressed button's text is exactly "Ok".
            InputMessageBox.Show("Convert the prices in " + spir.OrgCurrency + " into currency:", mnuTablesCurrencyConv.Text, string.Empty, out answer, out currency);
            if (answer != "Ok")
            {
                return;
            }
            InputMessageBox.Show("Price adjustment in percent:", mnuTablesCurrencyConv.Text, "0", out answer, out percentage);
            if (answer != "Ok")
            {
                return;
            }
            // Both answers are checked together after the second prompt. The percentage is parsed
            // in the current thread culture, so "10" gives 10. The currency must exist in the
            // currency table, with single quotes doubled for the Select expression: "O'K" becomes
            // "O''K".
            if (!double.TryParse(percentage, out adjustment) || new BaseTablesBus().GetCurrency().Select("ISOCODE = '" + currency.Replace("'", "''") + "'").Length == 0)
            {
                ShowMessage(ESPIRText.InputFieldsAreRequiredOrIncorrect, CYMessageBox.CYIcon.Warning);
                return;
            }
            // The reason is asked for only after the inputs passed the checks; it may be left
            // empty.
            InputMessageBox.Show("Reason for the conversion:", mnuTablesCurrencyConv.Text, string.Empty, out answer, out reason);
            if (answer == "Ok")
            {
                // Prints with drawing numbers. The non-empty currency switches the conversion on
                // in SpirFormReport.
                SpirFormReport(true, reason, currency, adjustment);
            }
        }

        private void mnuTablesCurrencyUpdate_Click(object sender, EventArgs e)
        {
            // The update logs beside its file.
            ImportExcel((import, path) =>
            {
                import.importCurrencyExchangerates(path);
                // Returns the chosen file's own path, so ShowLog looks for the path plus ".log":
                // "rates.xlsx" gives "rates.xlsx.log".
                return path;
            });
        }

        private void mnuTablesUoM_Click(object sender, EventArgs e)
        {
            BaseTablesBus bus = new BaseTablesBus();
            // Unit codes must be unique.
            EditTable(ESPIRText.UnitsOfMeasure, bus.GetUnitsOfMeasure, bus.SaveUnitsOfMeasures, true,
                "MEASURECODE", ESPIRText.Code, "DESCRIPTION", ESPIRText.Description);
        }

        /// <summary>
        /// Replaces one unit of measure by another wherever the spare parts and defaults use it.
        /// </summary>
        private void mnuTablesUoMUpdate_Click(object sender, EventArgs e)
        {
            BaseTablesBus bus = new BaseTablesBus();
            string answer;
            string oldUom;
            string newUom;
            // Both prompts must end with "Ok" before anything is checked.
            InputMessageBox.Show("Unit of measure to replace:", ESPIRText.UnitsOfMeasure, string.Empty, out answer, out oldUom);
            if (answer != "Ok")
            {
                return;
            }
            InputMessageBox.Show("Replace '" + oldUom + "' by:", ESPIRText.UnitsOfMeasure, string.Empty, out answer, out newUom);
            if (answer != "Ok")
            {
                return;
            }
            // The old unit must not be empty and the new one must exist in the table; the old unit
            // is not looked up. Quotes are doubled as in the currency check.
            if (oldUom == string.Empty || bus.GetUnitsOfMeasure().Select("MEASURECODE = '" + newUom.Replace("'", "''") + "'").Length == 0)
            {
                ShowMessage(ESPIRText.InputFieldsAreRequiredOrIncorrect, CYMessageBox.CYIcon.Warning);
            }
            else if (bus.UpdateUom(oldUom, newUom))
            {
                ShowMessage("'" + oldUom + "' has been replaced by '" + newUom + "'.", CYMessageBox.CYIcon.Information);
            }
        }

        #endregion

        #region Reports

        /// <summary>
        /// The SPIR form of the selected SPIR in Excel, with or without drawing numbers. Given a
        /// currency, its prices are converted into it and adjusted by the percentage, and the reason
        /// is shown.
        /// </summary>
        private void SpirFormReport(bool drawingNumbers, string reason = "", string currency = "", double adjustment = 0)
        {
            // A null SPIR means SelectedSpir has already shown its message. A non-null one implies
            // the overview exists, so childOverview.UserCode below can be read.
            Spir spir = SelectedSpir();
            if (spir != null)
            {
                ReportDataSetSpareParts data = new ReportBus().getSparePartsReport(spir.SpirID, childOverview.UserCode, drawingNumbers);
                // currency.Length != 0 switches the conversion on, so the default "" prints
                // unconverted prices and ignores the adjustment.
                Listen(new ExcelConnector()).toExcel(data, drawingNumbers, Settings.Default.ProjectCode, reason, currency, adjustment, currency.Length != 0);
                // Ends the progress display after the export returns.
                JobDone();
            }
        }

        private void mnuReportsSpirFormWith_Click(object sender, EventArgs e)
        {
            // With drawing numbers, like the Print button.
            SpirFormReport(true);
        }

        private void mnuReportsSpirFromWithout_Click(object sender, EventArgs e)
        {
            // The same report without drawing numbers.
            SpirFormReport(false);
        }

        private void mnuReportsSpirProgressTrackingReport_Click(object sender, EventArgs e)
        {
            ArrayList spirIds = ChooseSpirs(FormModeExportSpirs.SpirProgressTrackingReport);
            if (spirIds != null)
            {
                // The chosen ids are cast to int and passed, together with the database, to the
                // progress tracking loader.
                SpirProgressTrackingReportArguments arguments = new SpirProgressTrackingReportArguments(spirIds.Cast<int>(), DatabaseBus.GetDatabase());
                // A Report joins that loader with the Excel exporter, and Run does both under
                // Listen.
                Listen(new Report(ReportDataLoaderFactory.GetDataLoader(ReportDataLoaderFactory.ReportDataToLoad.SpirProgressTrackingReportData, arguments),
                    ExportReportFactory.GetExporter(ExportReportFactory.ExportType.Excel))).Run();
                JobDone();
            }
        }

        /// <summary>
        /// Opens the report dialog in the given mode (see mdiStockProposal.SetFormMode).
        /// </summary>
        private void StockProposalReport(mdiStockProposal form, string mode)
        {
            // The mode is set before the dialog opens, so the form shows the layout of that mode.
            form.SetFormMode(mode);
            ShowForm(form);
        }

        private void mnuReportsRequisition_Click(object sender, EventArgs e)
        {
            // The mode strings are passed as they stand to SetFormMode.
            StockProposalReport(new mdiStockProposal(this), "OrderRequisistionPerSpir");
        }

        private void mnuReportsStockProposal_Click(object sender, EventArgs e)
        {
            StockProposalReport(new mdiStockProposal(this), "StockProposalPerSpir");
        }

        /// <summary>
        /// Requisition of the project's spare parts that have an order quantity and are not ordered.
        /// </summary>
        private void mnuReportsGenRequisition_Click(object sender, EventArgs e)
        {
            // This constructor gets the project's requisition rows, already loaded, and the
            // preview setting instead of this window.
            StockProposalReport(new mdiStockProposal(new SPBus().GetPartsRequisition(Settings.Default.ProjectCode), Settings.Default.chkPreview), "GenericRequisition");
        }

        private void mnuReportsPorgressControlTracking_Click(object sender, EventArgs e)
        {
            Spir spir = SelectedSpir();
            if (spir != null)
            {
                // Exports the progress rows of the selected SPIR.
                Listen(new ExcelConnector()).ExportProgressControlTracking(new BaseTablesBus().getProgress(spir.SpirID));
            }
        }

        private void mnuReportsProgressReport_Click(object sender, EventArgs e)
        {
            // Passes null as the second argument and the settings' project as the third.
            Listen(new ExcelConnector()).toExcel_ProgressReport(new ReportBus().GetProgressReport(Settings.Default.ProjectCode), null, Settings.Default.ProjectCode);
            JobDone();
        }

        private void mnuReportsExpenditures_Click(object sender, EventArgs e)
        {
            Spir spir = SelectedSpir();
            if (spir != null)
            {
                // The first argument names the Excel output; the data is the overview of the
                // selected SPIR.
                Listen(new ExcelConnector()).ToExcel("Expenditures_Overview", new ReportBus().GetExpendituresOverview(spir.SpirID));
                JobDone();
            }
        }

        private void mnuReportsExpendituresTotal_Click(object sender, EventArgs e)
        {
            // The same export for the whole settings' project.
            Listen(new ExcelConnector()).ToExcel("Total_Expenditures_Overview", new ReportBus().GetTotalExpendituresOverview(Settings.Default.ProjectCode));
            JobDone();
        }

        private void mnuReportsCancelYellowSymbols_Click(object sender, EventArgs e)
        {
            Spir spir = SelectedSpir();
            if (spir != null)
            {
                // Refreshes the overview at the same SPIR after the cancel, so the tree shows the
                // change.
                new ReportBus().CancelYellowSymbolsSpir(spir);
                RefreshOverview(spir.SpirID);
            }
        }

        #endregion

        #region Data

        /// <summary>
        /// Imports a supplier SPIR file (asc) into the supplier project.
        /// </summary>
        private void mnuDataImportSupplierSPIR_Click(object sender, EventArgs e)
        {
            // Nothing happens on cancel.
            string path = OpenFile(AscFilter);
            if (path != null)
            {
                int spirId;
                // The job reports the new SPIR's id through spirId. The log is shown first, and
                // then the overview refreshes at that SPIR.
                ShowLog(Listen(new ImportSupplier()).StartImportSupplier(path, Settings.Default.ProjectCode, childOverview.UserCode, childOverview.RoleCode, out spirId));
                RefreshOverview(spirId);
            }
        }

        private void importMultipleSupplierSpirs_Click(object sender, EventArgs e)
        {
            // The list is empty on cancel, and then the loop does nothing.
            string[] paths = OpenFiles(ESPIRText.FileFilterXML, true);
            foreach (string path in paths)
            {
                int spirId;
                // Each file is imported on its own, with the file count passed along. A log is
                // shown for each file, so LastImportLog ends as the last file's log.
                ShowLog(Listen(new ImportSupplier()).StartImportSupplierXML(path, paths.Length, Settings.Default.ProjectCode, childOverview.UserCode, childOverview.RoleCode, out spirId));
                RefreshOverview(spirId);
            }
        }

        /// <summary>
        /// Writes the SPIRs to the supplier XML file that Import multiple Supplier SPIRs XML reads.
        /// </summary>
        private void ExportSupplierSpirs(int[] spirIds)
        {
            string path = SaveFile(ESPIRText.FileFilterXML);
            if (path != null)
            {
                // The job's return value is shown as its log.
                ShowLog(Listen(new ExportSupplier()).ExpSupplierXML(path, spirIds));
            }
        }

        private void mnuDataExportSupplierSPIR_Click(object sender, EventArgs e)
        {
            Spir spir = SelectedSpir();
            if (spir != null)
            {
                // Exports the selected SPIR as a one-item array.
                ExportSupplierSpirs(new int[] { spir.SpirID });
            }
        }

        private void mnuDataExportMultipleSupplierSpirs_Click(object sender, EventArgs e)
        {
            // Uses the same dialog mode as the advisor multiple export.
            ArrayList spirIds = ChooseSpirs(FormModeExportSpirs.ExportMultipleAdvisorSpirs);
            if (spirIds != null)
            {
                ExportSupplierSpirs(spirIds.Cast<int>().ToArray());
            }
        }

        private void mnuDataImportAdvisorSPIR_Click(object sender, EventArgs e)
        {
            // The advisor import form gets this window.
            ShowForm(new frmAdvisorSpirImport(this));
        }

        /// <summary>
        /// Writes advisor SPIRs to an XML or asc file, as the file name's extension says.
        /// </summary>
        private void ExportAdvisorSpirs(int[] spirIds)
        {
            string path = SaveFile(ESPIRText.FileFilterXML + "|" + AscFilter);
            if (path != null)
            {
                ExportAdvisor export = Listen(new ExportAdvisor());
                // Only the lower-cased extension decides: "A.XML" goes to the XML export, and any
                // other name, such as "a.asc" or "a.txt", goes to the asc export. Both get the
                // overview's selected project and the same fixed arguments.
                ShowLog(Path.GetExtension(path).ToLowerInvariant() == ".xml"
                    ? export.ExpAdvisorXML(path, spirIds, childOverview.selectedproject, false, string.Empty, string.Empty, 0, true)
                    : export.ExpAdvisor(path, spirIds, childOverview.selectedproject, false, string.Empty, string.Empty, 0, true));
            }
        }

        private void mnuDataExportAdvisorSPIR_Click(object sender, EventArgs e)
        {
            Spir spir = SelectedSpir();
            if (spir != null)
            {
                ExportAdvisorSpirs(new int[] { spir.SpirID });
            }
        }

        private void mnuDataExportMultipleSpirs_Click(object sender, EventArgs e)
        {
            ArrayList spirIds = ChooseSpirs(FormModeExportSpirs.ExportMultipleAdvisorSpirs);
            if (spirIds != null)
            {
                ExportAdvisorSpirs(spirIds.Cast<int>().ToArray());
            }
        }

        private void mnuDataImportSAPMultipleSPIRs_Click(object sender, EventArgs e)
        {
            string[] paths = OpenFiles(ESPIRText.FileFilterXMLAndASC, true);
            // Each file gets a new ImportAdvisor and its position counted from 1, so the third of
            // five files passes 3 and 5.
            for (int i = 0; i < paths.Length; i++)
            {
                int spirId;
                ImportAdvisor import = Listen(new ImportAdvisor());
                // The extension picks the XML or asc import in the same way as ExportAdvisorSpirs.
                ShowLog(Path.GetExtension(paths[i]).ToLowerInvariant() == ".xml"
                    ? import.StartImportAdvisorSAPXML(i + 1, paths.Length, paths[i], Settings.Default.ProjectCode, childOverview.UserCode, childOverview.RoleCode, out spirId)
                    : import.StartImportAdvisorSAP(i + 1, paths.Length, paths[i], Settings.Default.ProjectCode, childOverview.UserCode, childOverview.RoleCode, out spirId));
                RefreshOverview(spirId);
            }
        }

        private void mnuDataImportSpirList_Click(object sender, EventArgs e)
        {
            string path = OpenFile(ESPIRText.FileFilterExcel);
            if (path != null)
            {
                // Imports the SPIR list into the settings' project for the overview's user, then
                // refreshes with 0.
                ShowLog(Listen(new ImportBaseTables()).ImportSpirList(path, Settings.Default.ProjectCode, childOverview.UserCode));
                RefreshOverview(0);
            }
        }

        private void mnuDataImportLog_Click(object sender, EventArgs e)
        {
            // ShowLog stores this path. File.Exists gives false for a null or empty path, so
            // before any log was shown the user gets the not-found message.
            string log = Settings.Default.LastImportLog;
            if (File.Exists(log))
            {
                // Quoted so a path with spaces opens.
                Process.Start("Notepad.exe", "\"" + log + "\"");
            }
            else
            {
                ShowMessage(string.Format(ESPIRText.FileNotFound, log), CYMessageBox.CYIcon.Information);
            }
        }

        private void mnuDataImportSpareparts_Click(object sender, EventArgs e)
        {
            // Returns the log path like the other Excel imports.
            ImportExcel((import, path) => import.importSparePartsList(path));
        }

        private void mnuDataExportSerialTag_Advisor_Click(object sender, EventArgs e)
        {
            ArrayList spirIds = ChooseSpirs(FormModeExportSpirs.ExportTagNumbers);
            if (spirIds != null)
            {
                // The job's return value is treated as the log path.
                ShowLog(Listen(new ImportBaseTables()).ExportSerialTagNumbers(spirIds.Cast<int>().ToArray()));
            }
        }

        private void mnuDataImportSerialTag_Advisor_Click(object sender, EventArgs e)
        {
            // The import is made in the name of the overview's user.
            ImportExcel((import, path) => import.ImportSerialTagNumbers(path, childOverview.UserCode));
        }

        /// <summary>
        /// The supplier exports the selected SPIR, the advisor several, with the fields of an
        /// export set chosen from the list of sets.
        /// </summary>
        private void mnuDataExportSparePartInformation_Click(object sender, EventArgs e)
        {
            // The supplier build takes the selected SPIR and the advisor build chooses several;
            // the other of the two variables stays null.
            Spir spir = CurrentBuild.IsSupplierBuild ? SelectedSpir() : null;
            ArrayList spirIds = CurrentBuild.IsSupplierBuild ? null : ChooseSpirs(FormModeExportSpirs.ExportSparePartInformation);
            // Both are null when the selection or the choice failed or was cancelled, and then
            // nothing happens.
            if (spir == null && spirIds == null)
            {
                return;
            }
            // The list of export sets is given the role, and the chosen set's id goes to the
            // export.
            using (frmExportSpKeuzes sets = new frmExportSpKeuzes(childOverview.RoleCode))
            {
                if (sets.ShowDialog(this) == DialogResult.OK)
                {
                    ImportBaseTables export = Listen(new ImportBaseTables());
                    ShowLog(spir != null
                        ? export.ExportSparePartInformationSuppl(spir.SpirID, sets.SelectedSetId)
                        : export.ExportSparePartInformationAdv(spirIds.Cast<int>().ToArray(), sets.SelectedSetId, childOverview.RoleCode));
                }
            }
        }

        private void mnuDataImportSparePartInformation_Click(object sender, EventArgs e)
        {
            string path = OpenFile(ESPIRText.FileFilterExcel);
            if (path != null)
            {
                ImportBaseTables import = Listen(new ImportBaseTables());
                // The supplier import needs only the file. The advisor import also gets the role,
                // the project's SPIR table and the project code.
                ShowLog(CurrentBuild.IsSupplierBuild
                    ? import.ImportSparePartInformation_Suppl(path)
                    : import.ImportSparePartInformation_Adv(path, childOverview.RoleCode, new SpirBus().getdtSpir(Settings.Default.ProjectCode), Settings.Default.ProjectCode));
                // Refreshes with 0, since the import may touch many SPIRs.
                RefreshOverview(0);
            }
        }

        private void MnuDataExportEquipmentInformationClick(object sender, EventArgs e)
        {
            ArrayList spirIds = ChooseSpirs(FormModeExportSpirs.ExportEquipmentInformation);
            if (spirIds != null)
            {
                // This export reports only progress; no log is shown, and JobDone ends the
                // display.
                Listen(new EquipmentExporter(spirIds, childOverview.RoleCode)).Export();
                JobDone();
            }
        }

        private void MnuDataImportEquipmentInformation_Click(object sender, EventArgs e)
        {
            string path = OpenFile(ESPIRText.FileFilterExcel);
            if (path != null)
            {
                // Imports in the name of the overview's user and role, then ends the progress
                // display and refreshes the tree.
                Listen(new EquipmentImporter(path, childOverview.UserCode, childOverview.RoleCode)).Import();
                JobDone();
                RefreshOverview(0);
            }
        }

        /// <summary>
        /// Shows the SPIRs of an XML import file as a tree, without importing them.
        /// </summary>
        private void mnuImportViewerAsc_Click(object sender, EventArgs e)
        {
            string path = OpenFile(ESPIRText.FileFilterXML);
            if (path != null)
            {
                // The file is deserialized and only its SpirList reaches the viewer; nothing is
                // written to the database.
                ShowForm(new mdiImportDebug(XMLFunctions.DeserializeObject(path).SpirList));
            }
        }

        private void mnuImportViewerTreeview_Click(object sender, EventArgs e)
        {
            Spir spir = SelectedSpir();
            if (spir != null)
            {
                // Loads the full SPIR and then fills it completely through a second SpirBus before
                // the tree shows it.
                ShowForm(new ImportViewerTree(new SpirBus().FillCompleteSpir(new SpirBus().getFullSpir(spir.SpirID))));
            }
        }

        private void importSPILFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string path = OpenFile(ESPIRText.FileFilterExcel);
            if (path != null)
            {
                // Imports the SPIL file into the settings' project and shows its log.
                ShowLog(Listen(new ImportSPILBus()).ImportSPIL(path, Settings.Default.ProjectCode));
                RefreshOverview(0);
            }
        }

        private void mnuDataImportRegionalConfiguration_Click(object sender, EventArgs e)
        {
            string path = OpenFile("All files (*.*)|*.*");
            if (path != null)
            {
                // Reads a file written by the regional export: its object is cast to
                // RegionConfiguration and saved into the open database. A file holding another
                // type fails at the cast.
                using (FileStream stream = File.OpenRead(path))
                {
                    ((RegionConfiguration)new BinaryFormatter().Deserialize(stream)).Save(DatabaseBus.GetDatabase());
                }
                // The success message appears only after the save returned.
                ShowMessage(ESPIRText.SuccessfullyImportedRegionalConfiguration, CYMessageBox.CYIcon.Information);
            }
        }

        private void mnuDataExportRegionalConfiguration_Click(object sender, EventArgs e)
        {
            string path = SaveFile("All files (*.*)|*.*");
            if (path != null)
            {
                using (FileStream stream = File.Create(path))
                {
                    // Writes the configuration of the current region, read from the open database,
                    // with the same formatter that the import reads with.
                    new BinaryFormatter().Serialize(stream, new RegionConfiguration(DatabaseBus.GetDatabase(), ESPIR_Environment.RegionCode));
                }
                // Shown after the stream is closed, when the file is complete.
                ShowMessage(ESPIRText.SuccessfullyExportedRegionalConfiguration, CYMessageBox.CYIcon.Information);
            }
        }

        #endregion

        #region Help

        /// <summary>
        /// Opens the guide of the build, which ships beside the program.
        /// </summary>
        private void mnuHelpGuide_Click(object sender, EventArgs e)
        {
            // Each build opens its own guide from the program's start-up folder.
            OpenDocument(Path.Combine(Application.StartupPath, CurrentBuild.IsSupplierBuild ? "E-SPIRnext Supplier Guide.pdf" : "E-SPIRnext Advisor Guide.pdf"));
        }

        private void mnuHelpSPILReference_Click(object sender, EventArgs e)
        {
            // Opens the SPIL error message reference from the same folder.
            OpenDocument(Path.Combine(Application.StartupPath, "E-SPIRnext Supplier SPIL Error Messages.pdf"));
        }

        private void mnuHelpRENTETIXShellLiveLink_Click(object sender, EventArgs e)
        {
            OpenDocument(WikiAddress);
        }

        private void mnuHelpESPIRwebsite_Click(object sender, EventArgs e)
        {
            OpenDocument(WebsiteAddress);
        }

        private void mnuHelpAbout_Click(object sender, EventArgs e)
        {
            // {1} is a line break, so the box shows the program name, "Version ..." and "File
            // version ..." on three lines. The title is the menu text without "&".
            CYMessageBox.Show(string.Format("{0}{1}Version {2}{1}File version {3}", ESPIRText.ESPIR, Environment.NewLine,
                ESPIR_Environment.CurrentApplicationVersion, ESPIR_Environment.CurrentFileVersion),
                mnuHelpAbout.Text.Replace("&", string.Empty), CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
        }

        #endregion

        #region Tools and password

        /// <summary>
        /// Compacts the database file.
        /// </summary>
        private void mnuToolsCompactdatabase_Click(object sender, EventArgs e)
        {
            string path = Settings.Default.DatabasePath;
            // Splits the path at its last backslash. For example, "D:\Data\espir.mdb" gives the
            // file "espir.mdb" and the folder "D:\Data".
            int separator = path.LastIndexOf('\\');
            // The wait cursor stays on while the compaction runs on the window's thread.
            Cursor = Cursors.WaitCursor;
            Espir_Data.Database.CompactDatabase(path.Substring(separator + 1), path.Substring(0, separator));
            Cursor = Cursors.Default;
            ShowMessage("The database has been compacted.", CYMessageBox.CYIcon.Information);
        }

        private void mnuToolsRenumberRENTETIXArticleNumbers_Click(object sender, EventArgs e)
        {
            // The renumbering form gets this window.
            ShowForm(new frmRenumberESPIRArticleNumbers(this));
        }

        private void changePasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The password form gets the description of the overview's role, the settings' project
            // and the overview's user.
            ShowForm(new frmPassword(new BaseTablesBus().getRoleDescription(childOverview.RoleCode), Settings.Default.ProjectCode, childOverview.UserCode));
        }

        #endregion
    }
}
