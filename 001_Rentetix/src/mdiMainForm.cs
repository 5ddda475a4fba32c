/*
 * Builds the main MDI window's menus, toolbar and status strip, and wires their click handlers.
 */
using System;
using System.Windows.Forms;

namespace Rentetix
{
	/// <summary>
	/// Main window for the E-SPIR Program
	/// </summary>
	public partial class mdiMainForm : Form
	{
		/// <summary>
		/// Layout stays suspended until every item is added, then resumes once.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mdiMainForm));
			this.statusStrip = new Rentetix.Components.CustomToolStrip();
			this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
			this.toolStrip = new Rentetix.Components.CustomToolStrip();
			this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.printToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.helpToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.menuStrip = new Rentetix.Components.CustomMenuStrip();
			this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileSelectDB = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFilePrintSetup = new System.Windows.Forms.ToolStripMenuItem();
			this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFileExit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEditCut = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEditCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEditPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOptionsLogin = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOptionsChangeUser = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOptionsSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuOptionsAddSpir = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOptionsAddEq = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOptionsAddSubEq = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOptionsAddSpParts = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOptionsCopySpir = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOptionsCopyEq = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOptionsSpPartAdvice = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOptionsSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuOptionsManSpParts = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOptionsFind = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOptionsFindSAPDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOptionsShowSAPDataInfo = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOptionsSep3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuOptionsDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOptionsSep4 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuOptionsRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTables = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesRegions = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesUserRoles = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesProjects = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesSPILConfig = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuTablesConfiguration = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesConfigBoM = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesConfigSAPMMDescription = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesSetCodeSpScreen = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesDefault = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesLogo_Advisor = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesDeleteCompanyLogo = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesClassif = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesTypeInd = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuTablesOrigManuf = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesSuppManuf = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesSep3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuTablesImport = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesImportMaterialGroups = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesImportObjectType = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesImportSupplierList = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesUploadSAP = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesMaterial = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesObjTypeList = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesManufList = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesSep4 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuTablesCurrencies = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesCurrencyConv = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesCurrencyUpdate = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesUoM = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTablesUoMUpdate = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReports = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsSpirFormWith = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsSpirFromWithout = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsSpirProgressTrackingReport = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsLogo_Supplier = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsDeleteCompanyLogo = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsRequisition = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsStockProposal = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsGenRequisition = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuReportsPorgressControlTracking = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsProgressReport = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsExpenditures = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsExpendituresTotal = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuReportsCancelYellowSymbols = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuData = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataImportSupplierSPIR = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataImportAdvisorSPIR = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataExportSupplierSPIR = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataExportAdvisorSPIR = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataExportMultipleSupplierSpirs = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataImportSpirList = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuDataImportLog = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuDataImportSpareparts = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataSep3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuDataImportMultipleSupplierSpirs = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataExportMultipleSpirs = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataImportSAPMultipleSPIRs = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataSep4 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuDataExportSerialTag_Advisor = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataImportSerialTag_Advisor = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataSep5 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuDataExportSerialTag_Supplier = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataImportSerialTag_Supplier = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataSep6 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuDataExportSparePartInformation = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataImportSparePartInformation = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataMenuSeparatorAboveEqExport = new System.Windows.Forms.ToolStripSeparator();
			this.mnuDataExportEquipmentInformation = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataImportEquipmentInformation = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataMenuSeparatorBelowEqImport = new System.Windows.Forms.ToolStripSeparator();
			this.mnuDataExportStockproposal = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuImportViewerAsc = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuImportViewerTreeview = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataimportSPILFile = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataImportRegionalConfiguration = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataExportRegionalConfiguration = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuView = new System.Windows.Forms.ToolStripMenuItem();
			this.toolBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelpGuide = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelpSPILReference = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelpRENTETIXShellLiveLink = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelpESPIRwebsite = new System.Windows.Forms.ToolStripMenuItem();
			this.indexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelpSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTools = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsCompactdatabase = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsRenumberRENTETIXArticleNumbers = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuWindows = new System.Windows.Forms.ToolStripMenuItem();
			this.newWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuWindowCascade = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuWindowTileVertically = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuWindowTileHorizontally = new System.Windows.Forms.ToolStripMenuItem();
			this.closeAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuWindowArrangeIcons = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuPassword = new System.Windows.Forms.ToolStripMenuItem();
			this.changePasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip.SuspendLayout();
			this.toolStrip.SuspendLayout();
			this.menuStrip.SuspendLayout();
			this.SuspendLayout();

			//
			// statusStrip
			//
			this.statusStrip.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("statusStrip.BackgroundImage")));
			this.statusStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.statusStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripStatusLabel,
			this.toolStripLabel1,
			this.toolStripProgressBar1});
			this.statusStrip.Location = new System.Drawing.Point(0, 632);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(912, 25);
			this.statusStrip.TabIndex = 9;
			this.statusStrip.Text = "customToolStrip1";
			//
			// toolStripStatusLabel
			//
			this.toolStripStatusLabel.Name = "toolStripStatusLabel";
			this.toolStripStatusLabel.Size = new System.Drawing.Size(38, 20);
			this.toolStripStatusLabel.Text = "Status";
			//
			// toolStripLabel1
			//
			this.toolStripLabel1.Alignment = ToolStripItemAlignment.Right;
			this.toolStripLabel1.ForeColor = System.Drawing.Color.White;
			this.toolStripLabel1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripLabel1.Image")));
			this.toolStripLabel1.ImageScaling = ToolStripItemImageScaling.None;
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(53, 22);
			this.toolStripLabel1.Text = "Online";
			this.toolStripLabel1.TextImageRelation = TextImageRelation.TextBeforeImage;
			this.toolStripLabel1.Visible = false;
			//
			// toolStripProgressBar1
			//
			this.toolStripProgressBar1.Alignment = ToolStripItemAlignment.Right;
			this.toolStripProgressBar1.AutoSize = false;
			this.toolStripProgressBar1.ForeColor = System.Drawing.Color.Lime;
			this.toolStripProgressBar1.MarqueeAnimationSpeed = 50;
			this.toolStripProgressBar1.Name = "toolStripProgressBar1";
			this.toolStripProgressBar1.Size = new System.Drawing.Size(170, 12);
			this.toolStripProgressBar1.Style = ProgressBarStyle.Continuous;
			this.toolStripProgressBar1.Visible = false;
			//
			// toolStrip
			//
			this.toolStrip.AutoSize = false;
			this.toolStrip.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("toolStrip.BackgroundImage")));
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.openToolStripButton,
			this.toolStripSeparator1,
			this.printToolStripButton,
			this.toolStripSeparator2,
			this.helpToolStripButton});
			this.toolStrip.Location = new System.Drawing.Point(0, 24);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(912, 29);
			this.toolStrip.TabIndex = 7;
			this.toolStrip.Text = "customToolStrip1";
			//
			// openToolStripButton
			//
			this.openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.openToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripButton.Image")));
			this.openToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
			this.openToolStripButton.Name = "openToolStripButton";
			this.openToolStripButton.Size = new System.Drawing.Size(23, 26);
			this.openToolStripButton.Text = "Open";
			this.openToolStripButton.Click += new System.EventHandler(this.openToolStripButton_Click);
			//
			// toolStripSeparator1
			//
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 29);
			//
			// printToolStripButton
			//
			this.printToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.printToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("printToolStripButton.Image")));
			this.printToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
			this.printToolStripButton.Name = "printToolStripButton";
			this.printToolStripButton.Size = new System.Drawing.Size(23, 26);
			this.printToolStripButton.Text = "Print";
			this.printToolStripButton.Click += new System.EventHandler(this.printToolStripButton_Click);
			//
			// toolStripSeparator2
			//
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 29);
			//
			// helpToolStripButton
			//
			this.helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.helpToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("helpToolStripButton.Image")));
			this.helpToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
			this.helpToolStripButton.Name = "helpToolStripButton";
			this.helpToolStripButton.Size = new System.Drawing.Size(23, 26);
			this.helpToolStripButton.Text = "Help";
			this.helpToolStripButton.Click += new System.EventHandler(this.mnuHelpGuide_Click);
			//
			// menuStrip
			//
			this.menuStrip.BackColor = System.Drawing.SystemColors.Control;
			this.menuStrip.ImeMode = ImeMode.On;
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuFile,
			this.mnuEdit,
			this.mnuOptions,
			this.mnuTables,
			this.mnuReports,
			this.mnuData,
			this.mnuView,
			this.mnuHelp,
			this.mnuTools,
			this.mnuWindows,
			this.mnuPassword});
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.Size = new System.Drawing.Size(912, 24);
			this.menuStrip.TabIndex = 5;
			this.menuStrip.Text = "customMenuStrip1";
			//
			// mnuFile
			//
			this.mnuFile.BackColor = System.Drawing.SystemColors.Control;
			this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.newToolStripMenuItem,
			this.mnuFileSelectDB,
			this.mnuFileSep1,
			this.saveToolStripMenuItem,
			this.saveAsToolStripMenuItem,
			this.toolStripSeparator4,
			this.mnuFilePrintSetup,
			this.printPreviewToolStripMenuItem,
			this.printSetupToolStripMenuItem,
			this.mnuFileSep2,
			this.mnuFileExit});
			this.mnuFile.ImageTransparentColor = System.Drawing.SystemColors.ActiveBorder;
			this.mnuFile.Name = "mnuFile";
			this.mnuFile.Size = new System.Drawing.Size(35, 20);
			this.mnuFile.Text = "&File";
			//
			// newToolStripMenuItem
			//
			this.newToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newToolStripMenuItem.Image")));
			this.newToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.newToolStripMenuItem.Name = "newToolStripMenuItem";
			this.newToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.N)));
			this.newToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
			this.newToolStripMenuItem.Text = "&New";
			this.newToolStripMenuItem.Visible = false;
			//
			// mnuFileSelectDB
			//
			this.mnuFileSelectDB.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileSelectDB.Image")));
			this.mnuFileSelectDB.ImageTransparentColor = System.Drawing.Color.Black;
			this.mnuFileSelectDB.Name = "mnuFileSelectDB";
			this.mnuFileSelectDB.ShortcutKeys = ((Keys)((Keys.Control | Keys.O)));
			this.mnuFileSelectDB.Size = new System.Drawing.Size(192, 22);
			this.mnuFileSelectDB.Text = "&Select Database";
			this.mnuFileSelectDB.Click += new System.EventHandler(this.mnuFileSelectDB_Click);
			//
			// mnuFileSep1
			//
			this.mnuFileSep1.Name = "mnuFileSep1";
			this.mnuFileSep1.Size = new System.Drawing.Size(189, 6);
			//
			// saveToolStripMenuItem
			//
			this.saveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripMenuItem.Image")));
			this.saveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.S)));
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
			this.saveToolStripMenuItem.Text = "&Save";
			this.saveToolStripMenuItem.Visible = false;
			//
			// saveAsToolStripMenuItem
			//
			this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
			this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
			this.saveAsToolStripMenuItem.Text = "Save &As";
			this.saveAsToolStripMenuItem.Visible = false;
			//
			// toolStripSeparator4
			//
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(189, 6);
			this.toolStripSeparator4.Visible = false;
			//
			// mnuFilePrintSetup
			//
			this.mnuFilePrintSetup.Image = ((System.Drawing.Image)(resources.GetObject("mnuFilePrintSetup.Image")));
			this.mnuFilePrintSetup.ImageTransparentColor = System.Drawing.Color.Black;
			this.mnuFilePrintSetup.Name = "mnuFilePrintSetup";
			this.mnuFilePrintSetup.ShortcutKeys = ((Keys)((Keys.Control | Keys.P)));
			this.mnuFilePrintSetup.Size = new System.Drawing.Size(192, 22);
			this.mnuFilePrintSetup.Text = "&Print Setup";
			this.mnuFilePrintSetup.Click += new System.EventHandler(this.mnuFilePrintSetup_Click);
			//
			// printPreviewToolStripMenuItem
			//
			this.printPreviewToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printPreviewToolStripMenuItem.Image")));
			this.printPreviewToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
			this.printPreviewToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
			this.printPreviewToolStripMenuItem.Text = "Print Pre&view";
			this.printPreviewToolStripMenuItem.Visible = false;
			//
			// printSetupToolStripMenuItem
			//
			this.printSetupToolStripMenuItem.Name = "printSetupToolStripMenuItem";
			this.printSetupToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
			this.printSetupToolStripMenuItem.Text = "Print Setup";
			this.printSetupToolStripMenuItem.Visible = false;
			//
			// mnuFileSep2
			//
			this.mnuFileSep2.Name = "mnuFileSep2";
			this.mnuFileSep2.Size = new System.Drawing.Size(189, 6);
			//
			// mnuFileExit
			//
			this.mnuFileExit.Name = "mnuFileExit";
			this.mnuFileExit.Size = new System.Drawing.Size(192, 22);
			this.mnuFileExit.Text = "E&xit";
			this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
			//
			// mnuEdit
			//
			this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuEditCut,
			this.mnuEditCopy,
			this.mnuEditPaste});
			this.mnuEdit.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.mnuEdit.Name = "mnuEdit";
			this.mnuEdit.Size = new System.Drawing.Size(37, 20);
			this.mnuEdit.Text = "&Edit";
			//
			// mnuEditCut
			//
			this.mnuEditCut.Image = ((System.Drawing.Image)(resources.GetObject("mnuEditCut.Image")));
			this.mnuEditCut.ImageTransparentColor = System.Drawing.Color.Black;
			this.mnuEditCut.Name = "mnuEditCut";
			this.mnuEditCut.ShortcutKeys = ((Keys)((Keys.Control | Keys.X)));
			this.mnuEditCut.Size = new System.Drawing.Size(139, 22);
			this.mnuEditCut.Text = "Cu&t";
			this.mnuEditCut.Click += new System.EventHandler(this.mnuEditCut_Click);
			//
			// mnuEditCopy
			//
			this.mnuEditCopy.Image = ((System.Drawing.Image)(resources.GetObject("mnuEditCopy.Image")));
			this.mnuEditCopy.ImageTransparentColor = System.Drawing.Color.Black;
			this.mnuEditCopy.Name = "mnuEditCopy";
			this.mnuEditCopy.ShortcutKeys = ((Keys)((Keys.Control | Keys.C)));
			this.mnuEditCopy.Size = new System.Drawing.Size(139, 22);
			this.mnuEditCopy.Text = "&Copy";
			this.mnuEditCopy.Click += new System.EventHandler(this.mnuEditCopy_Click);
			//
			// mnuEditPaste
			//
			this.mnuEditPaste.Image = ((System.Drawing.Image)(resources.GetObject("mnuEditPaste.Image")));
			this.mnuEditPaste.ImageTransparentColor = System.Drawing.Color.Black;
			this.mnuEditPaste.Name = "mnuEditPaste";
			this.mnuEditPaste.ShortcutKeys = ((Keys)((Keys.Control | Keys.V)));
			this.mnuEditPaste.Size = new System.Drawing.Size(139, 22);
			this.mnuEditPaste.Text = "&Paste";
			this.mnuEditPaste.Click += new System.EventHandler(this.mnuEditPaste_Click);
			//
			// mnuOptions
			//
			this.mnuOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuOptionsLogin,
			this.mnuOptionsChangeUser,
			this.mnuOptionsSep1,
			this.mnuOptionsAddSpir,
			this.mnuOptionsAddEq,
			this.mnuOptionsAddSubEq,
			this.mnuOptionsAddSpParts,
			this.mnuOptionsCopySpir,
			this.mnuOptionsCopyEq,
			this.mnuOptionsSpPartAdvice,
			this.mnuOptionsSep2,
			this.mnuOptionsManSpParts,
			this.mnuOptionsFind,
			this.mnuOptionsFindSAPDataToolStripMenuItem,
			this.mnuOptionsShowSAPDataInfo,
			this.mnuOptionsSep3,
			this.mnuOptionsDelete,
			this.mnuOptionsSep4,
			this.mnuOptionsRefresh});
			this.mnuOptions.Name = "mnuOptions";
			this.mnuOptions.Size = new System.Drawing.Size(55, 20);
			this.mnuOptions.Text = "&Advisor";
			//
			// mnuOptionsLogin
			//
			this.mnuOptionsLogin.Name = "mnuOptionsLogin";
			this.mnuOptionsLogin.Size = new System.Drawing.Size(182, 22);
			this.mnuOptionsLogin.Text = "&Select Project";
			this.mnuOptionsLogin.Click += new System.EventHandler(this.mnuOptionsLogin_Click);
			//
			// mnuOptionsChangeUser
			//
			this.mnuOptionsChangeUser.Name = "mnuOptionsChangeUser";
			this.mnuOptionsChangeUser.Size = new System.Drawing.Size(182, 22);
			this.mnuOptionsChangeUser.Text = "Select User Role";
			this.mnuOptionsChangeUser.Click += new System.EventHandler(this.mnuOptionsChangeUser_Click);
			//
			// mnuOptionsSep1
			//
			this.mnuOptionsSep1.Name = "mnuOptionsSep1";
			this.mnuOptionsSep1.Size = new System.Drawing.Size(179, 6);
			this.mnuOptionsSep1.Visible = false;
			//
			// mnuOptionsAddSpir
			//
			this.mnuOptionsAddSpir.Name = "mnuOptionsAddSpir";
			this.mnuOptionsAddSpir.Size = new System.Drawing.Size(182, 22);
			this.mnuOptionsAddSpir.Text = "Add &SPIR";
			this.mnuOptionsAddSpir.Click += new System.EventHandler(this.mnuOptionsAddSpir_Click);
			//
			// mnuOptionsAddEq
			//
			this.mnuOptionsAddEq.Name = "mnuOptionsAddEq";
			this.mnuOptionsAddEq.Size = new System.Drawing.Size(182, 22);
			this.mnuOptionsAddEq.Text = "Add E&quipment";
			this.mnuOptionsAddEq.Click += new System.EventHandler(this.mnuOptionsAddEq_Click);
			//
			// mnuOptionsAddSubEq
			//
			this.mnuOptionsAddSubEq.Name = "mnuOptionsAddSubEq";
			this.mnuOptionsAddSubEq.Size = new System.Drawing.Size(182, 22);
			this.mnuOptionsAddSubEq.Text = "Add S&ub-Equipment";
			this.mnuOptionsAddSubEq.Click += new System.EventHandler(this.mnuOptionsAddSubEq_Click);
			//
			// mnuOptionsAddSpParts
			//
			this.mnuOptionsAddSpParts.Name = "mnuOptionsAddSpParts";
			this.mnuOptionsAddSpParts.Size = new System.Drawing.Size(182, 22);
			this.mnuOptionsAddSpParts.Text = "Add S&pare Parts";
			this.mnuOptionsAddSpParts.Click += new System.EventHandler(this.mnuOptionsAddSpParts_Click);
			//
			// mnuOptionsCopySpir
			//
			this.mnuOptionsCopySpir.Name = "mnuOptionsCopySpir";
			this.mnuOptionsCopySpir.Size = new System.Drawing.Size(182, 22);
			this.mnuOptionsCopySpir.Text = "&Copy SPIR";
			this.mnuOptionsCopySpir.Visible = false;
			this.mnuOptionsCopySpir.Click += new System.EventHandler(this.mnuOptionsCopySpir_Click);
			//
			// mnuOptionsCopyEq
			//
			this.mnuOptionsCopyEq.Name = "mnuOptionsCopyEq";
			this.mnuOptionsCopyEq.Size = new System.Drawing.Size(182, 22);
			this.mnuOptionsCopyEq.Text = "C&opy (Sub)-Equipment";
			this.mnuOptionsCopyEq.Visible = false;
			this.mnuOptionsCopyEq.Click += new System.EventHandler(this.mnuOptionsCopyEq_Click);
			//
			// mnuOptionsSpPartAdvice
			//
			this.mnuOptionsSpPartAdvice.Name = "mnuOptionsSpPartAdvice";
			this.mnuOptionsSpPartAdvice.Size = new System.Drawing.Size(182, 22);
			this.mnuOptionsSpPartAdvice.Text = "Spare Part &Advice";
			this.mnuOptionsSpPartAdvice.Visible = false;
			this.mnuOptionsSpPartAdvice.Click += new System.EventHandler(this.mnuOptionsSpPartAdvice_Click);
			//
			// mnuOptionsSep2
			//
			this.mnuOptionsSep2.Name = "mnuOptionsSep2";
			this.mnuOptionsSep2.Size = new System.Drawing.Size(179, 6);
			this.mnuOptionsSep2.Visible = false;
			//
			// mnuOptionsManSpParts
			//
			this.mnuOptionsManSpParts.Name = "mnuOptionsManSpParts";
			this.mnuOptionsManSpParts.Size = new System.Drawing.Size(182, 22);
			this.mnuOptionsManSpParts.Text = "&Manage Spare Parts";
			this.mnuOptionsManSpParts.Visible = false;
			this.mnuOptionsManSpParts.Click += new System.EventHandler(this.mnuOptionsManSpParts_Click);
			//
			// mnuOptionsFind
			//
			this.mnuOptionsFind.Name = "mnuOptionsFind";
			this.mnuOptionsFind.ShortcutKeys = ((Keys)((Keys.Control | Keys.F)));
			this.mnuOptionsFind.Size = new System.Drawing.Size(182, 22);
			this.mnuOptionsFind.Text = "&Find";
			this.mnuOptionsFind.Visible = false;
			this.mnuOptionsFind.Click += new System.EventHandler(this.mnuOptionsFind_Click);
			//
			// mnuOptionsFindSAPDataToolStripMenuItem
			//
			this.mnuOptionsFindSAPDataToolStripMenuItem.Name = "mnuOptionsFindSAPDataToolStripMenuItem";
			this.mnuOptionsFindSAPDataToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.mnuOptionsFindSAPDataToolStripMenuItem.Text = "Find S&AP Data";
			this.mnuOptionsFindSAPDataToolStripMenuItem.Click += new System.EventHandler(this.mnuOptionsFindSAPDataToolStripMenuItem_Click);
			//
			// mnuOptionsShowSAPDataInfo
			//
			this.mnuOptionsShowSAPDataInfo.Name = "mnuOptionsShowSAPDataInfo";
			this.mnuOptionsShowSAPDataInfo.Size = new System.Drawing.Size(182, 22);
			this.mnuOptionsShowSAPDataInfo.Text = "SAP Data Info";
			this.mnuOptionsShowSAPDataInfo.Click += new System.EventHandler(this.mnuOptionsShowSAPDataInfo_Click);
			//
			// mnuOptionsSep3
			//
			this.mnuOptionsSep3.Name = "mnuOptionsSep3";
			this.mnuOptionsSep3.Size = new System.Drawing.Size(179, 6);
			this.mnuOptionsSep3.Visible = false;
			//
			// mnuOptionsDelete
			//
			this.mnuOptionsDelete.Name = "mnuOptionsDelete";
			this.mnuOptionsDelete.Size = new System.Drawing.Size(182, 22);
			this.mnuOptionsDelete.Text = "&Delete";
			this.mnuOptionsDelete.Visible = false;
			this.mnuOptionsDelete.Click += new System.EventHandler(this.mnuOptionsDelete_Click);
			//
			// mnuOptionsSep4
			//
			this.mnuOptionsSep4.Name = "mnuOptionsSep4";
			this.mnuOptionsSep4.Size = new System.Drawing.Size(179, 6);
			this.mnuOptionsSep4.Visible = false;
			//
			// mnuOptionsRefresh
			//
			this.mnuOptionsRefresh.Name = "mnuOptionsRefresh";
			this.mnuOptionsRefresh.ShortcutKeys = Keys.F5;
			this.mnuOptionsRefresh.Size = new System.Drawing.Size(182, 22);
			this.mnuOptionsRefresh.Text = "&Refresh Overview";
			this.mnuOptionsRefresh.Visible = false;
			this.mnuOptionsRefresh.Click += new System.EventHandler(this.mnuOptionsRefresh_Click);
			//
			// mnuTables
			//
			this.mnuTables.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuTablesRegions,
			this.mnuTablesUserRoles,
			this.mnuTablesProjects,
			this.mnuTablesSPILConfig,
			this.mnuTablesSep1,
			this.mnuTablesConfiguration,
			this.mnuTablesConfigBoM,
			this.mnuTablesConfigSAPMMDescription,
			this.mnuTablesSetCodeSpScreen,
			this.mnuTablesDefault,
			this.mnuTablesLogo_Advisor,
			this.mnuTablesDeleteCompanyLogo,
			this.mnuTablesClassif,
			this.mnuTablesTypeInd,
			this.mnuTablesSep2,
			this.mnuTablesOrigManuf,
			this.mnuTablesSuppManuf,
			this.mnuTablesSep3,
			this.mnuTablesImport,
			this.mnuTablesMaterial,
			this.mnuTablesObjTypeList,
			this.mnuTablesManufList,
			this.mnuTablesSep4,
			this.mnuTablesCurrencies,
			this.mnuTablesCurrencyConv,
			this.mnuTablesCurrencyUpdate,
			this.mnuTablesUoM,
			this.mnuTablesUoMUpdate});
			this.mnuTables.Name = "mnuTables";
			this.mnuTables.Size = new System.Drawing.Size(50, 20);
			this.mnuTables.Text = "&Tables";
			//
			// mnuTablesRegions
			//
			this.mnuTablesRegions.Name = "mnuTablesRegions";
			this.mnuTablesRegions.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesRegions.Text = "Re&gions";
			this.mnuTablesRegions.Click += new System.EventHandler(this.mnuTablesRegions_Click);
			//
			// mnuTablesUserRoles
			//
			this.mnuTablesUserRoles.Name = "mnuTablesUserRoles";
			this.mnuTablesUserRoles.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesUserRoles.Text = "User Roles";
			this.mnuTablesUserRoles.Click += new System.EventHandler(this.mnuTablesUserRoles_Click);
			//
			// mnuTablesProjects
			//
			this.mnuTablesProjects.Name = "mnuTablesProjects";
			this.mnuTablesProjects.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesProjects.Text = "P&rojects";
			this.mnuTablesProjects.Click += new System.EventHandler(this.mnuTablesProjects_Click);
			//
			// mnuTablesSPILConfig
			//
			this.mnuTablesSPILConfig.Name = "mnuTablesSPILConfig";
			this.mnuTablesSPILConfig.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesSPILConfig.Text = "SPIL Configuration";
			this.mnuTablesSPILConfig.Visible = false;
			this.mnuTablesSPILConfig.Click += new System.EventHandler(this.mnuTablesSPILConfig_Click);
			//
			// mnuTablesSep1
			//
			this.mnuTablesSep1.Name = "mnuTablesSep1";
			this.mnuTablesSep1.Size = new System.Drawing.Size(254, 6);
			//
			// mnuTablesConfiguration
			//
			this.mnuTablesConfiguration.Name = "mnuTablesConfiguration";
			this.mnuTablesConfiguration.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesConfiguration.Text = "Con&figuration";
			this.mnuTablesConfiguration.Click += new System.EventHandler(this.mnuTablesConfiguration_Click);
			//
			// mnuTablesConfigBoM
			//
			this.mnuTablesConfigBoM.Name = "mnuTablesConfigBoM";
			this.mnuTablesConfigBoM.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesConfigBoM.Text = "&Config BoM Title Table";
			this.mnuTablesConfigBoM.Click += new System.EventHandler(this.mnuTablesConfigBoM_Click);
			//
			// mnuTablesConfigSAPMMDescription
			//
			this.mnuTablesConfigSAPMMDescription.Name = "mnuTablesConfigSAPMMDescription";
			this.mnuTablesConfigSAPMMDescription.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesConfigSAPMMDescription.Text = "Config SAP MM Description Table";
			this.mnuTablesConfigSAPMMDescription.Click += new System.EventHandler(ConfigSAPMMDescriptionClick);
			//
			// mnuTablesSetCodeSpScreen
			//
			this.mnuTablesSetCodeSpScreen.Name = "mnuTablesSetCodeSpScreen";
			this.mnuTablesSetCodeSpScreen.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesSetCodeSpScreen.Text = "Set columns for Review Spares screen";
			this.mnuTablesSetCodeSpScreen.Visible = false;
			this.mnuTablesSetCodeSpScreen.Click += new System.EventHandler(this.mnuTablesSetCodeSpScreen_Click);
			//
			// mnuTablesDefault
			//
			this.mnuTablesDefault.Name = "mnuTablesDefault";
			this.mnuTablesDefault.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesDefault.Text = "&Default Values";
			this.mnuTablesDefault.Click += new System.EventHandler(this.mnuTablesDefault_Click);
			//
			// mnuTablesLogo_Advisor
			//
			this.mnuTablesLogo_Advisor.Name = "mnuTablesLogo_Advisor";
			this.mnuTablesLogo_Advisor.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesLogo_Advisor.Text = "&Insert Company Logo";
			this.mnuTablesLogo_Advisor.Click += new System.EventHandler(this.mnuTablesLogo_Advisor_Click);
			//
			// mnuTablesDeleteCompanyLogo
			//
			this.mnuTablesDeleteCompanyLogo.Name = "mnuTablesDeleteCompanyLogo";
			this.mnuTablesDeleteCompanyLogo.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesDeleteCompanyLogo.Text = "Delete Company Logo";
			this.mnuTablesDeleteCompanyLogo.Click += new System.EventHandler(this.mnuTablesDeleteCompanyLogo_Click);
			//
			// mnuTablesClassif
			//
			this.mnuTablesClassif.Name = "mnuTablesClassif";
			this.mnuTablesClassif.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesClassif.Text = "&Equipment Classification";
			this.mnuTablesClassif.Click += new System.EventHandler(this.mnuTablesClassif_Click);
			//
			// mnuTablesTypeInd
			//
			this.mnuTablesTypeInd.Name = "mnuTablesTypeInd";
			this.mnuTablesTypeInd.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesTypeInd.Text = "Sp&are Parts Indicator";
			this.mnuTablesTypeInd.Click += new System.EventHandler(this.mnuTablesTypeInd_Click);
			//
			// mnuTablesSep2
			//
			this.mnuTablesSep2.Name = "mnuTablesSep2";
			this.mnuTablesSep2.Size = new System.Drawing.Size(254, 6);
			//
			// mnuTablesOrigManuf
			//
			this.mnuTablesOrigManuf.Name = "mnuTablesOrigManuf";
			this.mnuTablesOrigManuf.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesOrigManuf.Text = "&Original Manufacturers";
			this.mnuTablesOrigManuf.Click += new System.EventHandler(this.mnuTablesOrigManuf_Click);
			//
			// mnuTablesSuppManuf
			//
			this.mnuTablesSuppManuf.Name = "mnuTablesSuppManuf";
			this.mnuTablesSuppManuf.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesSuppManuf.Text = "&Suppliers && Manufacturers";
			this.mnuTablesSuppManuf.Click += new System.EventHandler(this.mnuTablesSuppManuf_Click);
			//
			// mnuTablesSep3
			//
			this.mnuTablesSep3.Name = "mnuTablesSep3";
			this.mnuTablesSep3.Size = new System.Drawing.Size(254, 6);
			//
			// mnuTablesImport
			//
			this.mnuTablesImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuTablesImportMaterialGroups,
			this.mnuTablesImportObjectType,
			this.mnuTablesImportSupplierList,
			this.mnuTablesUploadSAP});
			this.mnuTablesImport.Name = "mnuTablesImport";
			this.mnuTablesImport.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesImport.Text = "Im&port";
			//
			// mnuTablesImportMaterialGroups
			//
			this.mnuTablesImportMaterialGroups.Name = "mnuTablesImportMaterialGroups";
			this.mnuTablesImportMaterialGroups.Size = new System.Drawing.Size(170, 22);
			this.mnuTablesImportMaterialGroups.Text = "Material &Group List";
			this.mnuTablesImportMaterialGroups.Click += new System.EventHandler(MnuTablesImportMaterialGroupListClick);
			//
			// mnuTablesImportObjectType
			//
			this.mnuTablesImportObjectType.Name = "mnuTablesImportObjectType";
			this.mnuTablesImportObjectType.Size = new System.Drawing.Size(170, 22);
			this.mnuTablesImportObjectType.Text = "Object Type List";
			this.mnuTablesImportObjectType.Click += new System.EventHandler(MnuTablesImportObjectTypeClick);
			//
			// mnuTablesImportSupplierList
			//
			this.mnuTablesImportSupplierList.Name = "mnuTablesImportSupplierList";
			this.mnuTablesImportSupplierList.Size = new System.Drawing.Size(170, 22);
			this.mnuTablesImportSupplierList.Text = "Manufacturer &List";
			this.mnuTablesImportSupplierList.Click += new System.EventHandler(MnuTablesImportManufacturerListClick);
			//
			// mnuTablesUploadSAP
			//
			this.mnuTablesUploadSAP.Name = "mnuTablesUploadSAP";
			this.mnuTablesUploadSAP.Size = new System.Drawing.Size(170, 22);
			this.mnuTablesUploadSAP.Text = "Upload SAP MM files";
			this.mnuTablesUploadSAP.Click += new System.EventHandler(MnuTablesUploadSapClick);
			//
			// mnuTablesMaterial
			//
			this.mnuTablesMaterial.Name = "mnuTablesMaterial";
			this.mnuTablesMaterial.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesMaterial.Text = "M&aterial Group List";
			this.mnuTablesMaterial.Click += new System.EventHandler(this.mnuTablesMaterial_Click);
			//
			// mnuTablesObjTypeList
			//
			this.mnuTablesObjTypeList.Name = "mnuTablesObjTypeList";
			this.mnuTablesObjTypeList.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesObjTypeList.Text = "Object &Type List";
			this.mnuTablesObjTypeList.Click += new System.EventHandler(this.mnuTablesObjTypeList_Click);
			//
			// mnuTablesManufList
			//
			this.mnuTablesManufList.Name = "mnuTablesManufList";
			this.mnuTablesManufList.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesManufList.Text = "&Manufacturer List";
			this.mnuTablesManufList.Click += new System.EventHandler(this.mnuTablesManufList_Click);
			//
			// mnuTablesSep4
			//
			this.mnuTablesSep4.Name = "mnuTablesSep4";
			this.mnuTablesSep4.Size = new System.Drawing.Size(254, 6);
			//
			// mnuTablesCurrencies
			//
			this.mnuTablesCurrencies.Name = "mnuTablesCurrencies";
			this.mnuTablesCurrencies.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesCurrencies.Text = "C&urrency Exchange Rates";
			this.mnuTablesCurrencies.Click += new System.EventHandler(this.mnuTablesCurrencies_Click);
			//
			// mnuTablesCurrencyConv
			//
			this.mnuTablesCurrencyConv.Name = "mnuTablesCurrencyConv";
			this.mnuTablesCurrencyConv.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesCurrencyConv.Text = "Currency Conversion per SPIR";
			this.mnuTablesCurrencyConv.Visible = false;
			this.mnuTablesCurrencyConv.Click += new System.EventHandler(this.mnuTablesCurrencyConv_Click);
			//
			// mnuTablesCurrencyUpdate
			//
			this.mnuTablesCurrencyUpdate.Name = "mnuTablesCurrencyUpdate";
			this.mnuTablesCurrencyUpdate.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesCurrencyUpdate.Text = "Currency Updates Global";
			this.mnuTablesCurrencyUpdate.Click += new System.EventHandler(this.mnuTablesCurrencyUpdate_Click);
			//
			// mnuTablesUoM
			//
			this.mnuTablesUoM.Name = "mnuTablesUoM";
			this.mnuTablesUoM.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesUoM.Text = "Units of Measure";
			this.mnuTablesUoM.Click += new System.EventHandler(this.mnuTablesUoM_Click);
			//
			// mnuTablesUoMUpdate
			//
			this.mnuTablesUoMUpdate.Name = "mnuTablesUoMUpdate";
			this.mnuTablesUoMUpdate.Size = new System.Drawing.Size(257, 22);
			this.mnuTablesUoMUpdate.Text = "Unit of Measure updates ";
			this.mnuTablesUoMUpdate.Click += new System.EventHandler(this.mnuTablesUoMUpdate_Click);
			//
			// mnuReports
			//
			this.mnuReports.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuReportsSpirFormWith,
			this.mnuReportsSpirFromWithout,
			this.mnuReportsSpirProgressTrackingReport,
			this.mnuReportsLogo_Supplier,
			this.mnuReportsDeleteCompanyLogo,
			this.mnuReportsRequisition,
			this.mnuReportsStockProposal,
			this.mnuReportsGenRequisition,
			this.mnuReportsSep1,
			this.mnuReportsPorgressControlTracking,
			this.mnuReportsProgressReport,
			this.mnuReportsExpenditures,
			this.mnuReportsExpendituresTotal,
			this.mnuReportsSep2,
			this.mnuReportsCancelYellowSymbols});
			this.mnuReports.Name = "mnuReports";
			this.mnuReports.Size = new System.Drawing.Size(57, 20);
			this.mnuReports.Text = "&Reports";
			//
			// mnuReportsSpirFormWith
			//
			this.mnuReportsSpirFormWith.Name = "mnuReportsSpirFormWith";
			this.mnuReportsSpirFormWith.Size = new System.Drawing.Size(329, 22);
			this.mnuReportsSpirFormWith.Text = "&SPIR form with drawing nos";
			this.mnuReportsSpirFormWith.Click += new System.EventHandler(this.mnuReportsSpirFormWith_Click);
			//
			// mnuReportsSpirFromWithout
			//
			this.mnuReportsSpirFromWithout.Name = "mnuReportsSpirFromWithout";
			this.mnuReportsSpirFromWithout.Size = new System.Drawing.Size(329, 22);
			this.mnuReportsSpirFromWithout.Text = "SPIR form without drawing nos (short)";
			this.mnuReportsSpirFromWithout.Click += new System.EventHandler(this.mnuReportsSpirFromWithout_Click);
			//
			// mnuReportsSpirProgressTrackingReport
			//
			this.mnuReportsSpirProgressTrackingReport.Name = "mnuReportsSpirProgressTrackingReport";
			this.mnuReportsSpirProgressTrackingReport.Size = new System.Drawing.Size(329, 22);
			this.mnuReportsSpirProgressTrackingReport.Text = "SPIR Progress Tracker Report";
			this.mnuReportsSpirProgressTrackingReport.Visible = false;
			this.mnuReportsSpirProgressTrackingReport.Click += new System.EventHandler(this.mnuReportsSpirProgressTrackingReport_Click);
			//
			// mnuReportsLogo_Supplier
			//
			this.mnuReportsLogo_Supplier.Name = "mnuReportsLogo_Supplier";
			this.mnuReportsLogo_Supplier.Size = new System.Drawing.Size(329, 22);
			this.mnuReportsLogo_Supplier.Text = "&Insert Company Logo";
			this.mnuReportsLogo_Supplier.Visible = false;
			this.mnuReportsLogo_Supplier.Click += new System.EventHandler(this.mnuReportsLogo_Supplier_Click);
			//
			// mnuReportsDeleteCompanyLogo
			//
			this.mnuReportsDeleteCompanyLogo.Name = "mnuReportsDeleteCompanyLogo";
			this.mnuReportsDeleteCompanyLogo.Size = new System.Drawing.Size(329, 22);
			this.mnuReportsDeleteCompanyLogo.Text = "Delete Company Logo";
			this.mnuReportsDeleteCompanyLogo.Visible = false;
			this.mnuReportsDeleteCompanyLogo.Click += new System.EventHandler(this.mnuTablesDeleteCompanyLogo_Click);
			//
			// mnuReportsRequisition
			//
			this.mnuReportsRequisition.Name = "mnuReportsRequisition";
			this.mnuReportsRequisition.Size = new System.Drawing.Size(329, 22);
			this.mnuReportsRequisition.Text = "&Order Requisition per SPIR";
			this.mnuReportsRequisition.Click += new System.EventHandler(this.mnuReportsRequisition_Click);
			//
			// mnuReportsStockProposal
			//
			this.mnuReportsStockProposal.Name = "mnuReportsStockProposal";
			this.mnuReportsStockProposal.Size = new System.Drawing.Size(329, 22);
			this.mnuReportsStockProposal.Text = "Stock &Proposal per SPIR";
			this.mnuReportsStockProposal.Click += new System.EventHandler(this.mnuReportsStockProposal_Click);
			//
			// mnuReportsGenRequisition
			//
			this.mnuReportsGenRequisition.Name = "mnuReportsGenRequisition";
			this.mnuReportsGenRequisition.Size = new System.Drawing.Size(329, 22);
			this.mnuReportsGenRequisition.Text = "Generic &Requisition";
			this.mnuReportsGenRequisition.Click += new System.EventHandler(this.mnuReportsGenRequisition_Click);
			//
			// mnuReportsSep1
			//
			this.mnuReportsSep1.Name = "mnuReportsSep1";
			this.mnuReportsSep1.Size = new System.Drawing.Size(326, 6);
			//
			// mnuReportsPorgressControlTracking
			//
			this.mnuReportsPorgressControlTracking.Name = "mnuReportsPorgressControlTracking";
			this.mnuReportsPorgressControlTracking.Size = new System.Drawing.Size(329, 22);
			this.mnuReportsPorgressControlTracking.Text = "Progress Control &Tracking";
			this.mnuReportsPorgressControlTracking.Click += new System.EventHandler(this.mnuReportsPorgressControlTracking_Click);
			//
			// mnuReportsProgressReport
			//
			this.mnuReportsProgressReport.Name = "mnuReportsProgressReport";
			this.mnuReportsProgressReport.Size = new System.Drawing.Size(329, 22);
			this.mnuReportsProgressReport.Text = "Progre&ss Report all SPIRs";
			this.mnuReportsProgressReport.Click += new System.EventHandler(this.mnuReportsProgressReport_Click);
			//
			// mnuReportsExpenditures
			//
			this.mnuReportsExpenditures.Name = "mnuReportsExpenditures";
			this.mnuReportsExpenditures.Size = new System.Drawing.Size(329, 22);
			this.mnuReportsExpenditures.Text = "E&xpenditures Overview per SPIR";
			this.mnuReportsExpenditures.Click += new System.EventHandler(this.mnuReportsExpenditures_Click);
			//
			// mnuReportsExpendituresTotal
			//
			this.mnuReportsExpendituresTotal.Name = "mnuReportsExpendituresTotal";
			this.mnuReportsExpendituresTotal.Size = new System.Drawing.Size(329, 22);
			this.mnuReportsExpendituresTotal.Text = "Total &Expenditures Overview for E-SPIRs with Advice";
			this.mnuReportsExpendituresTotal.Click += new System.EventHandler(this.mnuReportsExpendituresTotal_Click);
			//
			// mnuReportsSep2
			//
			this.mnuReportsSep2.Name = "mnuReportsSep2";
			this.mnuReportsSep2.Size = new System.Drawing.Size(326, 6);
			//
			// mnuReportsCancelYellowSymbols
			//
			this.mnuReportsCancelYellowSymbols.Enabled = false;
			this.mnuReportsCancelYellowSymbols.Name = "mnuReportsCancelYellowSymbols";
			this.mnuReportsCancelYellowSymbols.Size = new System.Drawing.Size(329, 22);
			this.mnuReportsCancelYellowSymbols.Text = "&Cancel Yellow Symbols";
			this.mnuReportsCancelYellowSymbols.Click += new System.EventHandler(this.mnuReportsCancelYellowSymbols_Click);
			//
			// mnuData
			//
			this.mnuData.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuDataImportSupplierSPIR,
			this.mnuDataImportAdvisorSPIR,
			this.mnuDataExportSupplierSPIR,
			this.mnuDataExportAdvisorSPIR,
			this.mnuDataExportMultipleSupplierSpirs,
			this.mnuDataImportSpirList,
			this.mnuDataSep1,
			this.mnuDataImportLog,
			this.mnuDataSep2,
			this.mnuDataImportSpareparts,
			this.mnuDataSep3,
			this.mnuDataImportMultipleSupplierSpirs,
			this.mnuDataExportMultipleSpirs,
			this.mnuDataImportSAPMultipleSPIRs,
			this.mnuDataSep4,
			this.mnuDataExportSerialTag_Advisor,
			this.mnuDataImportSerialTag_Advisor,
			this.mnuDataSep5,
			this.mnuDataExportSerialTag_Supplier,
			this.mnuDataImportSerialTag_Supplier,
			this.mnuDataSep6,
			this.mnuDataExportSparePartInformation,
			this.mnuDataImportSparePartInformation,
			this.mnuDataMenuSeparatorAboveEqExport,
			this.mnuDataExportEquipmentInformation,
			this.mnuDataImportEquipmentInformation,
			this.mnuDataMenuSeparatorBelowEqImport,
			this.mnuDataExportStockproposal,
			this.mnuImportViewerAsc,
			this.mnuImportViewerTreeview,
			this.mnuDataimportSPILFile,
			this.mnuDataImportRegionalConfiguration,
			this.mnuDataExportRegionalConfiguration});
			this.mnuData.Name = "mnuData";
			this.mnuData.Size = new System.Drawing.Size(42, 20);
			this.mnuData.Text = "&Data";
			//
			// mnuDataImportSupplierSPIR
			//
			this.mnuDataImportSupplierSPIR.Name = "mnuDataImportSupplierSPIR";
			this.mnuDataImportSupplierSPIR.Size = new System.Drawing.Size(279, 22);
			this.mnuDataImportSupplierSPIR.Text = "&Import Supplier SPIR";
			this.mnuDataImportSupplierSPIR.Click += new System.EventHandler(this.mnuDataImportSupplierSPIR_Click);
			//
			// mnuDataImportAdvisorSPIR
			//
			this.mnuDataImportAdvisorSPIR.Name = "mnuDataImportAdvisorSPIR";
			this.mnuDataImportAdvisorSPIR.Size = new System.Drawing.Size(279, 22);
			this.mnuDataImportAdvisorSPIR.Text = "I&mport Advisor SPIR(s)";
			this.mnuDataImportAdvisorSPIR.Click += new System.EventHandler(this.mnuDataImportAdvisorSPIR_Click);
			//
			// mnuDataExportSupplierSPIR
			//
			this.mnuDataExportSupplierSPIR.Name = "mnuDataExportSupplierSPIR";
			this.mnuDataExportSupplierSPIR.Size = new System.Drawing.Size(279, 22);
			this.mnuDataExportSupplierSPIR.Text = "&Export SPIR";
			this.mnuDataExportSupplierSPIR.Visible = false;
			this.mnuDataExportSupplierSPIR.Click += new System.EventHandler(this.mnuDataExportSupplierSPIR_Click);
			//
			// mnuDataExportAdvisorSPIR
			//
			this.mnuDataExportAdvisorSPIR.Name = "mnuDataExportAdvisorSPIR";
			this.mnuDataExportAdvisorSPIR.Size = new System.Drawing.Size(279, 22);
			this.mnuDataExportAdvisorSPIR.Text = "Export &Advisor SPIR";
			this.mnuDataExportAdvisorSPIR.Click += new System.EventHandler(this.mnuDataExportAdvisorSPIR_Click);
			//
			// mnuDataExportMultipleSupplierSpirs
			//
			this.mnuDataExportMultipleSupplierSpirs.Name = "mnuDataExportMultipleSupplierSpirs";
			this.mnuDataExportMultipleSupplierSpirs.Size = new System.Drawing.Size(279, 22);
			this.mnuDataExportMultipleSupplierSpirs.Text = "Export Multiple Supplier SPIRs XML";
			this.mnuDataExportMultipleSupplierSpirs.Click += new System.EventHandler(this.mnuDataExportMultipleSupplierSpirs_Click);
			//
			// mnuDataImportSpirList
			//
			this.mnuDataImportSpirList.Name = "mnuDataImportSpirList";
			this.mnuDataImportSpirList.Size = new System.Drawing.Size(279, 22);
			this.mnuDataImportSpirList.Text = "Import SPIR &List";
			this.mnuDataImportSpirList.Click += new System.EventHandler(this.mnuDataImportSpirList_Click);
			//
			// mnuDataSep1
			//
			this.mnuDataSep1.Name = "mnuDataSep1";
			this.mnuDataSep1.Size = new System.Drawing.Size(276, 6);
			//
			// mnuDataImportLog
			//
			this.mnuDataImportLog.Name = "mnuDataImportLog";
			this.mnuDataImportLog.Size = new System.Drawing.Size(279, 22);
			this.mnuDataImportLog.Text = "&View Import Duplicates Log";
			this.mnuDataImportLog.Click += new System.EventHandler(this.mnuDataImportLog_Click);
			//
			// mnuDataSep2
			//
			this.mnuDataSep2.Name = "mnuDataSep2";
			this.mnuDataSep2.Size = new System.Drawing.Size(276, 6);
			//
			// mnuDataImportSpareparts
			//
			this.mnuDataImportSpareparts.Name = "mnuDataImportSpareparts";
			this.mnuDataImportSpareparts.Size = new System.Drawing.Size(279, 22);
			this.mnuDataImportSpareparts.Text = "Import &Spare Parts";
			this.mnuDataImportSpareparts.Click += new System.EventHandler(this.mnuDataImportSpareparts_Click);
			//
			// mnuDataSep3
			//
			this.mnuDataSep3.Name = "mnuDataSep3";
			this.mnuDataSep3.Size = new System.Drawing.Size(276, 6);
			//
			// mnuDataImportMultipleSupplierSpirs
			//
			this.mnuDataImportMultipleSupplierSpirs.Name = "mnuDataImportMultipleSupplierSpirs";
			this.mnuDataImportMultipleSupplierSpirs.Size = new System.Drawing.Size(279, 22);
			this.mnuDataImportMultipleSupplierSpirs.Text = "Import multiple Supplier SPIRs XML";
			this.mnuDataImportMultipleSupplierSpirs.Click += new System.EventHandler(this.importMultipleSupplierSpirs_Click);
			//
			// mnuDataExportMultipleSpirs
			//
			this.mnuDataExportMultipleSpirs.Name = "mnuDataExportMultipleSpirs";
			this.mnuDataExportMultipleSpirs.Size = new System.Drawing.Size(279, 22);
			this.mnuDataExportMultipleSpirs.Text = "E&xport Multiple Advisor SPIRs";
			this.mnuDataExportMultipleSpirs.Click += new System.EventHandler(this.mnuDataExportMultipleSpirs_Click);
			//
			// mnuDataImportSAPMultipleSPIRs
			//
			this.mnuDataImportSAPMultipleSPIRs.Name = "mnuDataImportSAPMultipleSPIRs";
			this.mnuDataImportSAPMultipleSPIRs.Size = new System.Drawing.Size(279, 22);
			this.mnuDataImportSAPMultipleSPIRs.Text = "Import SAP Nos. Mult. Adv. SPIRs";
			this.mnuDataImportSAPMultipleSPIRs.Click += new System.EventHandler(this.mnuDataImportSAPMultipleSPIRs_Click);
			//
			// mnuDataSep4
			//
			this.mnuDataSep4.Name = "mnuDataSep4";
			this.mnuDataSep4.Size = new System.Drawing.Size(276, 6);
			//
			// mnuDataExportSerialTag_Advisor
			//
			this.mnuDataExportSerialTag_Advisor.Name = "mnuDataExportSerialTag_Advisor";
			this.mnuDataExportSerialTag_Advisor.Size = new System.Drawing.Size(279, 22);
			this.mnuDataExportSerialTag_Advisor.Text = "Export &Serial && Tag && Func. Loc. Nos Table";
			this.mnuDataExportSerialTag_Advisor.Click += new System.EventHandler(this.mnuDataExportSerialTag_Advisor_Click);
			//
			// mnuDataImportSerialTag_Advisor
			//
			this.mnuDataImportSerialTag_Advisor.Name = "mnuDataImportSerialTag_Advisor";
			this.mnuDataImportSerialTag_Advisor.Size = new System.Drawing.Size(279, 22);
			this.mnuDataImportSerialTag_Advisor.Text = "Import &Serial && Tag && Func. Loc. Nos Table";
			this.mnuDataImportSerialTag_Advisor.Click += new System.EventHandler(this.mnuDataImportSerialTag_Advisor_Click);
			//
			// mnuDataSep5
			//
			this.mnuDataSep5.Name = "mnuDataSep5";
			this.mnuDataSep5.Size = new System.Drawing.Size(276, 6);
			//
			// mnuDataExportSerialTag_Supplier
			//
			this.mnuDataExportSerialTag_Supplier.Name = "mnuDataExportSerialTag_Supplier";
			this.mnuDataExportSerialTag_Supplier.Size = new System.Drawing.Size(279, 22);
			this.mnuDataExportSerialTag_Supplier.Text = "Export Serial && &Tag Number Table";
			this.mnuDataExportSerialTag_Supplier.Visible = false;
			//
			// mnuDataImportSerialTag_Supplier
			//
			this.mnuDataImportSerialTag_Supplier.Name = "mnuDataImportSerialTag_Supplier";
			this.mnuDataImportSerialTag_Supplier.Size = new System.Drawing.Size(279, 22);
			this.mnuDataImportSerialTag_Supplier.Text = "Import &Serial && Tag Number Table";
			this.mnuDataImportSerialTag_Supplier.Visible = false;
			//
			// mnuDataSep6
			//
			this.mnuDataSep6.Name = "mnuDataSep6";
			this.mnuDataSep6.Size = new System.Drawing.Size(276, 6);
			this.mnuDataSep6.Visible = false;
			//
			// mnuDataExportSparePartInformation
			//
			this.mnuDataExportSparePartInformation.Name = "mnuDataExportSparePartInformation";
			this.mnuDataExportSparePartInformation.Size = new System.Drawing.Size(279, 22);
			this.mnuDataExportSparePartInformation.Text = "Export Spare Parts &Information";
			this.mnuDataExportSparePartInformation.Click += new System.EventHandler(this.mnuDataExportSparePartInformation_Click);
			//
			// mnuDataImportSparePartInformation
			//
			this.mnuDataImportSparePartInformation.Name = "mnuDataImportSparePartInformation";
			this.mnuDataImportSparePartInformation.Size = new System.Drawing.Size(279, 22);
			this.mnuDataImportSparePartInformation.Text = "Import Spare Parts &Information";
			this.mnuDataImportSparePartInformation.Click += new System.EventHandler(this.mnuDataImportSparePartInformation_Click);
			//
			// mnuDataMenuSeparatorAboveEqExport
			//
			this.mnuDataMenuSeparatorAboveEqExport.Name = "mnuDataMenuSeparatorAboveEqExport";
			this.mnuDataMenuSeparatorAboveEqExport.Size = new System.Drawing.Size(276, 6);
			//
			// mnuDataExportEquipmentInformation
			//
			this.mnuDataExportEquipmentInformation.Name = "mnuDataExportEquipmentInformation";
			this.mnuDataExportEquipmentInformation.Size = new System.Drawing.Size(279, 22);
			this.mnuDataExportEquipmentInformation.Text = "Export Equipment Information";
			this.mnuDataExportEquipmentInformation.Click += new System.EventHandler(this.MnuDataExportEquipmentInformationClick);
			//
			// mnuDataImportEquipmentInformation
			//
			this.mnuDataImportEquipmentInformation.Name = "mnuDataImportEquipmentInformation";
			this.mnuDataImportEquipmentInformation.Size = new System.Drawing.Size(279, 22);
			this.mnuDataImportEquipmentInformation.Text = "Import Equipment Information";
			this.mnuDataImportEquipmentInformation.Click += new System.EventHandler(this.MnuDataImportEquipmentInformation_Click);
			//
			// mnuDataMenuSeparatorBelowEqImport
			//
			this.mnuDataMenuSeparatorBelowEqImport.Name = "mnuDataMenuSeparatorBelowEqImport";
			this.mnuDataMenuSeparatorBelowEqImport.Size = new System.Drawing.Size(276, 6);
			//
			// mnuDataExportStockproposal
			//
			this.mnuDataExportStockproposal.Name = "mnuDataExportStockproposal";
			this.mnuDataExportStockproposal.Size = new System.Drawing.Size(279, 22);
			this.mnuDataExportStockproposal.Text = "Export S&tockproposal";
			this.mnuDataExportStockproposal.Visible = false;
			//
			// mnuImportViewerAsc
			//
			this.mnuImportViewerAsc.Name = "mnuImportViewerAsc";
			this.mnuImportViewerAsc.Size = new System.Drawing.Size(279, 22);
			this.mnuImportViewerAsc.Text = "ASCI Import Viewer";
			this.mnuImportViewerAsc.Visible = false;
			this.mnuImportViewerAsc.Click += new System.EventHandler(this.mnuImportViewerAsc_Click);
			//
			// mnuImportViewerTreeview
			//
			this.mnuImportViewerTreeview.Name = "mnuImportViewerTreeview";
			this.mnuImportViewerTreeview.Size = new System.Drawing.Size(279, 22);
			this.mnuImportViewerTreeview.Text = "TreeView Import Viewer";
			this.mnuImportViewerTreeview.Visible = false;
			this.mnuImportViewerTreeview.Click += new System.EventHandler(this.mnuImportViewerTreeview_Click);
			//
			// mnuDataimportSPILFile
			//
			this.mnuDataimportSPILFile.Name = "mnuDataimportSPILFile";
			this.mnuDataimportSPILFile.Size = new System.Drawing.Size(279, 22);
			this.mnuDataimportSPILFile.Text = "Import SPIL File";
			this.mnuDataimportSPILFile.Visible = false;
			this.mnuDataimportSPILFile.Click += new System.EventHandler(this.importSPILFileToolStripMenuItem_Click);
			//
			// mnuDataImportRegionalConfiguration
			//
			this.mnuDataImportRegionalConfiguration.Name = "mnuDataImportRegionalConfiguration";
			this.mnuDataImportRegionalConfiguration.Size = new System.Drawing.Size(279, 22);
			this.mnuDataImportRegionalConfiguration.Text = "Import Regional Configuration";
			this.mnuDataImportRegionalConfiguration.Visible = false;
			this.mnuDataImportRegionalConfiguration.Click += new System.EventHandler(this.mnuDataImportRegionalConfiguration_Click);
			//
			// mnuDataExportRegionalConfiguration
			//
			this.mnuDataExportRegionalConfiguration.Name = "mnuDataExportRegionalConfiguration";
			this.mnuDataExportRegionalConfiguration.Size = new System.Drawing.Size(279, 22);
			this.mnuDataExportRegionalConfiguration.Text = "Export Regional Configuration";
			this.mnuDataExportRegionalConfiguration.Visible = false;
			this.mnuDataExportRegionalConfiguration.Click += new System.EventHandler(this.mnuDataExportRegionalConfiguration_Click);
			//
			// mnuView
			//
			this.mnuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolBarToolStripMenuItem,
			this.statusBarToolStripMenuItem});
			this.mnuView.ForeColor = System.Drawing.SystemColors.MenuBar;
			this.mnuView.Name = "mnuView";
			this.mnuView.Size = new System.Drawing.Size(41, 20);
			this.mnuView.Text = "&View";
			this.mnuView.Visible = false;
			//
			// toolBarToolStripMenuItem
			//
			this.toolBarToolStripMenuItem.Checked = true;
			this.toolBarToolStripMenuItem.CheckOnClick = true;
			this.toolBarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolBarToolStripMenuItem.Name = "toolBarToolStripMenuItem";
			this.toolBarToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
			this.toolBarToolStripMenuItem.Text = "&Toolbar";
			//
			// statusBarToolStripMenuItem
			//
			this.statusBarToolStripMenuItem.Checked = true;
			this.statusBarToolStripMenuItem.CheckOnClick = true;
			this.statusBarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.statusBarToolStripMenuItem.Name = "statusBarToolStripMenuItem";
			this.statusBarToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
			this.statusBarToolStripMenuItem.Text = "&Status Bar";
			//
			// mnuHelp
			//
			this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuHelpGuide,
			this.mnuHelpSPILReference,
			this.mnuHelpRENTETIXShellLiveLink,
			this.mnuHelpESPIRwebsite,
			this.indexToolStripMenuItem,
			this.searchToolStripMenuItem,
			this.mnuHelpSep1,
			this.mnuHelpAbout});
			this.mnuHelp.Name = "mnuHelp";
			this.mnuHelp.Size = new System.Drawing.Size(40, 20);
			this.mnuHelp.Text = "&Help";
			//
			// mnuHelpGuide
			//
			this.mnuHelpGuide.Name = "mnuHelpGuide";
			this.mnuHelpGuide.ShortcutKeys = Keys.F1;
			this.mnuHelpGuide.Size = new System.Drawing.Size(175, 22);
			this.mnuHelpGuide.Text = "Advisor Guide";
			this.mnuHelpGuide.Click += new System.EventHandler(this.mnuHelpGuide_Click);
			//
			// mnuHelpSPILReference
			//
			this.mnuHelpSPILReference.Name = "mnuHelpSPILReference";
			this.mnuHelpSPILReference.Size = new System.Drawing.Size(175, 22);
			this.mnuHelpSPILReference.Text = "SPIL Error Reference";
			this.mnuHelpSPILReference.Visible = false;
			this.mnuHelpSPILReference.Click += new System.EventHandler(this.mnuHelpSPILReference_Click);
			//
			// mnuHelpRENTETIXShellLiveLink
			//
			this.mnuHelpRENTETIXShellLiveLink.Name = "mnuHelpRENTETIXShellLiveLink";
			this.mnuHelpRENTETIXShellLiveLink.Size = new System.Drawing.Size(175, 22);
			this.mnuHelpRENTETIXShellLiveLink.Text = "Northwind E-SPIR Wiki";
			this.mnuHelpRENTETIXShellLiveLink.Click += new System.EventHandler(this.mnuHelpRENTETIXShellLiveLink_Click);
			//
			// mnuHelpESPIRwebsite
			//
			this.mnuHelpESPIRwebsite.Name = "mnuHelpESPIRwebsite";
			this.mnuHelpESPIRwebsite.Size = new System.Drawing.Size(175, 22);
			this.mnuHelpESPIRwebsite.Text = "www.spares-portal.example";
			this.mnuHelpESPIRwebsite.Click += new System.EventHandler(this.mnuHelpESPIRwebsite_Click);
			//
			// indexToolStripMenuItem
			//
			this.indexToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("indexToolStripMenuItem.Image")));
			this.indexToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.indexToolStripMenuItem.Name = "indexToolStripMenuItem";
			this.indexToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
			this.indexToolStripMenuItem.Text = "&Index";
			this.indexToolStripMenuItem.Visible = false;
			//
			// searchToolStripMenuItem
			//
			this.searchToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("searchToolStripMenuItem.Image")));
			this.searchToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
			this.searchToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
			this.searchToolStripMenuItem.Text = "&Search";
			this.searchToolStripMenuItem.Visible = false;
			//
			// mnuHelpSep1
			//
			this.mnuHelpSep1.Name = "mnuHelpSep1";
			this.mnuHelpSep1.Size = new System.Drawing.Size(172, 6);
			//
			// mnuHelpAbout
			//
			this.mnuHelpAbout.Name = "mnuHelpAbout";
			this.mnuHelpAbout.Size = new System.Drawing.Size(175, 22);
			this.mnuHelpAbout.Text = "&About ...";
			this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
			//
			// mnuTools
			//
			this.mnuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuToolsCompactdatabase,
			this.mnuToolsRenumberRENTETIXArticleNumbers});
			this.mnuTools.Name = "mnuTools";
			this.mnuTools.Size = new System.Drawing.Size(44, 20);
			this.mnuTools.Text = "&Tools";
			//
			// mnuToolsCompactdatabase
			//
			this.mnuToolsCompactdatabase.Name = "mnuToolsCompactdatabase";
			this.mnuToolsCompactdatabase.Size = new System.Drawing.Size(237, 22);
			this.mnuToolsCompactdatabase.Text = "&Compact database";
			this.mnuToolsCompactdatabase.Click += new System.EventHandler(this.mnuToolsCompactdatabase_Click);
			//
			// mnuToolsRenumberRENTETIXArticleNumbers
			//
			this.mnuToolsRenumberRENTETIXArticleNumbers.Name = "mnuToolsRenumberRENTETIXArticleNumbers";
			this.mnuToolsRenumberRENTETIXArticleNumbers.Size = new System.Drawing.Size(237, 22);
			this.mnuToolsRenumberRENTETIXArticleNumbers.Text = "Renumber E-SPIR Article Numbers";
			this.mnuToolsRenumberRENTETIXArticleNumbers.Click += new System.EventHandler(this.mnuToolsRenumberRENTETIXArticleNumbers_Click);
			//
			// mnuWindows
			//
			this.mnuWindows.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.newWindowToolStripMenuItem,
			this.mnuWindowCascade,
			this.mnuWindowTileVertically,
			this.mnuWindowTileHorizontally,
			this.closeAllToolStripMenuItem,
			this.mnuWindowArrangeIcons});
			this.mnuWindows.Name = "mnuWindows";
			this.mnuWindows.Size = new System.Drawing.Size(62, 20);
			this.mnuWindows.Text = "&Windows";
			this.mnuWindows.Visible = false;
			//
			// newWindowToolStripMenuItem
			//
			this.newWindowToolStripMenuItem.Name = "newWindowToolStripMenuItem";
			this.newWindowToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
			this.newWindowToolStripMenuItem.Text = "&New Window";
			this.newWindowToolStripMenuItem.Visible = false;
			//
			// mnuWindowCascade
			//
			this.mnuWindowCascade.Name = "mnuWindowCascade";
			this.mnuWindowCascade.Size = new System.Drawing.Size(142, 22);
			this.mnuWindowCascade.Text = "&Cascade";
			//
			// mnuWindowTileVertically
			//
			this.mnuWindowTileVertically.Name = "mnuWindowTileVertically";
			this.mnuWindowTileVertically.Size = new System.Drawing.Size(142, 22);
			this.mnuWindowTileVertically.Text = "Tile &Vertical";
			//
			// mnuWindowTileHorizontally
			//
			this.mnuWindowTileHorizontally.Name = "mnuWindowTileHorizontally";
			this.mnuWindowTileHorizontally.Size = new System.Drawing.Size(142, 22);
			this.mnuWindowTileHorizontally.Text = "Tile &Horizontal";
			//
			// closeAllToolStripMenuItem
			//
			this.closeAllToolStripMenuItem.Name = "closeAllToolStripMenuItem";
			this.closeAllToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
			this.closeAllToolStripMenuItem.Text = "C&lose All";
			this.closeAllToolStripMenuItem.Visible = false;
			//
			// mnuWindowArrangeIcons
			//
			this.mnuWindowArrangeIcons.Name = "mnuWindowArrangeIcons";
			this.mnuWindowArrangeIcons.Size = new System.Drawing.Size(142, 22);
			this.mnuWindowArrangeIcons.Text = "&Arrange Icons";
			//
			// mnuPassword
			//
			this.mnuPassword.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.changePasswordToolStripMenuItem});
			this.mnuPassword.Name = "mnuPassword";
			this.mnuPassword.Size = new System.Drawing.Size(65, 20);
			this.mnuPassword.Text = "&Password";
			//
			// changePasswordToolStripMenuItem
			//
			this.changePasswordToolStripMenuItem.Name = "changePasswordToolStripMenuItem";
			this.changePasswordToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.changePasswordToolStripMenuItem.Text = "&Change password";
			this.changePasswordToolStripMenuItem.Click += new System.EventHandler(this.changePasswordToolStripMenuItem_Click);
			//
			// mdiMainForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(912, 657);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.menuStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(11, 49);
			this.Name = "mdiMainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "E-SPIR";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.mdiMainForm_FormClosing);
			this.Load += new EventHandler(this.mdiMainForm_Load);
			this.Shown += new EventHandler(this.mdiMainForm_Shown);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
