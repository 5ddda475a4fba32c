namespace Rentetix
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    public partial class mdiOverview : Form, Rentetix.Components.IControlBinder
    {
        
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label operatingLabel;
            System.Windows.Forms.Label projectNameLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Rentetix.mdiOverview));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.cmdObjectType = new System.Windows.Forms.Button();
            this.cmdEquipManufInfo = new System.Windows.Forms.Button();
            this.Frame2 = new System.Windows.Forms.GroupBox();
            this.txtSPOrgMfcAbbrevName = new Rentetix.Components.EspirTextBox();
            this._CmdOrigManuf_0 = new System.Windows.Forms.Button();
            this.txtSPOrgManuName = new Rentetix.Components.EspirTextBox();
            this.sparepartBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.txtSPOrgManuPartNo = new Rentetix.Components.EspirTextBox();
            this.Label47 = new System.Windows.Forms.Label();
            this.Label46 = new System.Windows.Forms.Label();
            this._CmdEquipManuf_3 = new System.Windows.Forms.Button();
            this.cmdUpLine = new System.Windows.Forms.Button();
            this.cmdDownLine = new System.Windows.Forms.Button();
            this.cmdDeleteLine = new System.Windows.Forms.Button();
            this.cmdInsertLine = new System.Windows.Forms.Button();
            this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.cmdCancelPrintDate = new System.Windows.Forms.Button();
            this.cmdAddSparepart = new System.Windows.Forms.Button();
            this.cmdAddEquipment = new System.Windows.Forms.Button();
            this.cmdAdvice = new System.Windows.Forms.Button();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCreatePartsDesc = new System.Windows.Forms.Button();
            this.cmdEditSparePart = new System.Windows.Forms.Button();
            this.cmdCodeSpPart = new System.Windows.Forms.Button();
            this.cmdFind = new System.Windows.Forms.Button();
            this.fraProject = new System.Windows.Forms.GroupBox();
            this.cmdBudget = new System.Windows.Forms.Button();
            this.projectNameTextBox = new Rentetix.Components.EspirTextBox();
            this.projectBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.operatingTextBox = new Rentetix.Components.EspirTextBox();
            operatingLabel = new System.Windows.Forms.Label();
            projectNameLabel = new System.Windows.Forms.Label();
            this.fraEquipment = new System.Windows.Forms.GroupBox();
            this.txtBoMTitle = new Rentetix.Components.EspirTextBox();
            this.equipBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.txtAbrevMfcName = new Rentetix.Components.EspirTextBox();
            this.lblEqReviewComments = new System.Windows.Forms.Label();
            this.txtEqReviewComments = new Rentetix.Components.EspirTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtObjectType = new Rentetix.Components.EspirTextBox();
            this.grdEquipSerNumbers = new Rentetix.Components.VistaGrid();
            this.txtTotSubUnits = new Rentetix.Components.EspirTextBox();
            this.chkBulkItem = new System.Windows.Forms.CheckBox();
            this.EditEquipmentButton = new System.Windows.Forms.Button();
            this.txtDocumentName = new Rentetix.Components.EspirTextBox();
            this.txtEquipType = new Rentetix.Components.EspirTextBox();
            this.txtEquipModel = new Rentetix.Components.EspirTextBox();
            this.txtNumberOfUnits = new Rentetix.Components.EspirTextBox();
            this.lblTotSubUnits = new System.Windows.Forms.Label();
            this.lblBoMTitle = new System.Windows.Forms.Label();
            this.Label15 = new System.Windows.Forms.Label();
            this.Label12 = new System.Windows.Forms.Label();
            this.Label23 = new System.Windows.Forms.Label();
            this.Label29 = new System.Windows.Forms.Label();
            this.LabelNrOfUnits = new System.Windows.Forms.Label();
            this.lblObjectType = new System.Windows.Forms.Label();
            this.fraEqAdvisor = new System.Windows.Forms.GroupBox();
            this.lblClassification = new Rentetix.Components.EspirTextBox();
            this.txtUnitNr = new Rentetix.Components.EspirTextBox();
            this.txtEquipPenaltyCosts = new Rentetix.Components.EspirTextBox();
            this.Label8 = new System.Windows.Forms.Label();
            this.cmbEquipClassif = new System.Windows.Forms.ComboBox();
            this.Label9 = new System.Windows.Forms.Label();
            this.lblPenCostCurrency = new System.Windows.Forms.Label();
            this.Label6 = new System.Windows.Forms.Label();
            this.txtEquipmentManufacturer = new Rentetix.Components.EspirTextBox();
            this.cmbEquipManuf = new System.Windows.Forms.ComboBox();
            this.fraSpPart = new System.Windows.Forms.GroupBox();
            this.fraSpAdvisor = new System.Windows.Forms.GroupBox();
            this.txtSAPMMArTNo = new Rentetix.Components.EspirTextBox();
            this.lblSAPMMArticleNo = new System.Windows.Forms.Label();
            this.cmbSparePartIndicator = new System.Windows.Forms.ComboBox();
            this.cmbMaterialGroup = new System.Windows.Forms.ComboBox();
            this.mskSpArticleNo = new System.Windows.Forms.MaskedTextBox();
            this.Label22 = new System.Windows.Forms.Label();
            this.lblSparePartIndicator = new System.Windows.Forms.Label();
            this.Label19 = new System.Windows.Forms.Label();
            this.fraSpComments = new System.Windows.Forms.Panel();
            this.txtSpReviewComments = new Rentetix.Components.EspirTextBox();
            this.spareAdviceBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblSpReviewComments = new System.Windows.Forms.Label();
            this.btnDrawNo = new System.Windows.Forms.Button();
            this.Frame4 = new Rentetix.Components.CollapsableGroupBox();
            this._CmdGo_2 = new System.Windows.Forms.Button();
            this._CmdGo_1 = new System.Windows.Forms.Button();
            this._CmdGo_0 = new System.Windows.Forms.Button();
            this.txtURLTechSpec = new Rentetix.Components.EspirTextBox();
            this.spareSpirEquipBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.txtURLManufDraw = new Rentetix.Components.EspirTextBox();
            this.txtURLTechManual = new Rentetix.Components.EspirTextBox();
            this.lblTechSpec = new System.Windows.Forms.Label();
            this.lblmanufDraw = new System.Windows.Forms.Label();
            this.lblManufManual = new System.Windows.Forms.Label();
            this.Frame3 = new System.Windows.Forms.GroupBox();
            this.lblCapMaterial = new System.Windows.Forms.Label();
            this.txtEPCArtNo = new Rentetix.Components.EspirTextBox();
            this.spareSupplierBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblEPCArticleNo = new System.Windows.Forms.Label();
            this.lblMaterial = new System.Windows.Forms.Label();
            this.txtUserDef2 = new Rentetix.Components.EspirTextBox();
            this.txtUserDef1 = new Rentetix.Components.EspirTextBox();
            this.lblShelfLife = new System.Windows.Forms.Label();
            this.lblHazardous = new System.Windows.Forms.Label();
            this.lblDimension = new System.Windows.Forms.Label();
            this.lbldim = new System.Windows.Forms.Label();
            this.lblhaz = new System.Windows.Forms.Label();
            this.lblshelf = new System.Windows.Forms.Label();
            this.lblUserDef4 = new System.Windows.Forms.Label();
            this.lblUserDef5 = new System.Windows.Forms.Label();
            this.Frame1 = new System.Windows.Forms.GroupBox();
            this.txtSPEqMfcAbbrevName = new Rentetix.Components.EspirTextBox();
            this.txtSPEquipManuPartNo = new Rentetix.Components.EspirTextBox();
            this.Label45 = new System.Windows.Forms.Label();
            this.Label38 = new System.Windows.Forms.Label();
            this.cmbSPEquipManuName = new Rentetix.Components.EspirComboBox();
            this.txtSPPosNo = new Rentetix.Components.EspirTextBox();
            this.txtSPPartPerUnit = new Rentetix.Components.EspirTextBox();
            this.txtSPDrawNo = new Rentetix.Components.EspirTextBox();
            this.lblSPDeliveryTime = new System.Windows.Forms.Label();
            this.lblSPUnitPrice = new System.Windows.Forms.Label();
            this.txtSpDescription = new Rentetix.Components.EspirTextBox();
            this.Label11 = new System.Windows.Forms.Label();
            this.lblDeliveTimeType = new System.Windows.Forms.Label();
            this.lblCurrency = new System.Windows.Forms.Label();
            this.lblUnitsofMes = new System.Windows.Forms.Label();
            this.Label56 = new System.Windows.Forms.Label();
            this.Label54 = new System.Windows.Forms.Label();
            this.Label53 = new System.Windows.Forms.Label();
            this.Label51 = new System.Windows.Forms.Label();
            this.Label50 = new System.Windows.Forms.Label();
            this.fraSpir = new System.Windows.Forms.GroupBox();
            this.pnlSPIRAdvisor = new System.Windows.Forms.Panel();
            this.fraGridEntrySimulation = new System.Windows.Forms.GroupBox();
            this.btnSendToUser = new System.Windows.Forms.Button();
            this.cmbNext = new System.Windows.Forms.Button();
            this.chkNotification = new System.Windows.Forms.CheckBox();
            this.cmbPrevious = new System.Windows.Forms.Button();
            this.grdEntrySim = new Rentetix.Components.VistaGrid();
            this.txtSPIRReviewComments = new Rentetix.Components.EspirTextBox();
            this.spirBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.txtSpirNo = new Rentetix.Components.EspirTextBox();
            this.Label7 = new System.Windows.Forms.Label();
            this.lblSPIRReviewComments = new System.Windows.Forms.Label();
            this.lblPurchaseOrder = new System.Windows.Forms.Label();
            this.txtPurchaseOrder = new Rentetix.Components.EspirTextBox();
            this.txtRevisionNo = new Rentetix.Components.EspirTextBox();
            this.txtPlantNo = new Rentetix.Components.EspirTextBox();
            this.txtPlant = new Rentetix.Components.EspirTextBox();
            this.txtSpirDescription = new Rentetix.Components.EspirTextBox();
            this.cmdSuppInfo = new System.Windows.Forms.Button();
            this.cmdProjectInfo = new System.Windows.Forms.Button();
            this.txtSupplierRef = new Rentetix.Components.EspirTextBox();
            this.txtRemarks = new Rentetix.Components.EspirTextBox();
            this.Label14 = new System.Windows.Forms.Label();
            this.Label13 = new System.Windows.Forms.Label();
            this.lblRevisionNo = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.Label20 = new System.Windows.Forms.Label();
            this.txtEquipmentSupplier = new Rentetix.Components.EspirTextBox();
            this.cmbEquipSupp = new System.Windows.Forms.ComboBox();
            this.lblContactPerson = new System.Windows.Forms.Label();
            this.Label5 = new System.Windows.Forms.Label();
            this.cmdEquipDetails = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.contextMnuTreeview = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddEquip = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddSubEquip = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddSpare = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCopySpir = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCopyEquipment = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMnuLSpine = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuChangeUser = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.RolesAndUsersSpine = new Rentetix.Components.LeftSpine();
            this.TwoColumnGrid = new System.Windows.Forms.TableLayoutPanel();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.SpirTreeView = new Rentetix.Components.CustomTreeview();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label18 = new System.Windows.Forms.Label();
            this.txtTotalNoOfSPIRS = new Rentetix.Components.EspirTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbSortByDescription = new System.Windows.Forms.RadioButton();
            this.rbSortByPO = new System.Windows.Forms.RadioButton();
            this.rbSortByRole = new System.Windows.Forms.RadioButton();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.equipmentUnitsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.errorProviderSAPMMArtNo = new System.Windows.Forms.ErrorProvider(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteCtrlVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Frame2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sparepartBindingSource)).BeginInit();
            this.fraProject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.projectBindingSource)).BeginInit();
            this.fraEquipment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.equipBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdEquipSerNumbers)).BeginInit();
            this.fraEqAdvisor.SuspendLayout();
            this.fraSpPart.SuspendLayout();
            this.fraSpAdvisor.SuspendLayout();
            this.fraSpComments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spareAdviceBindingSource)).BeginInit();
            this.Frame4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spareSpirEquipBindingSource)).BeginInit();
            this.Frame3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spareSupplierBindingSource)).BeginInit();
            this.Frame1.SuspendLayout();
            this.fraSpir.SuspendLayout();
            this.pnlSPIRAdvisor.SuspendLayout();
            this.fraGridEntrySimulation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdEntrySim)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spirBindingSource)).BeginInit();
            this.contextMnuTreeview.SuspendLayout();
            this.contextMnuLSpine.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.TwoColumnGrid.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.equipmentUnitsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderSAPMMArtNo)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // operatingLabel
            // 
            operatingLabel.AutoSize = true;
            operatingLabel.Location = new System.Drawing.Point(280, 13);
            operatingLabel.Name = "operatingLabel";
            operatingLabel.Size = new System.Drawing.Size(54, 13);
            operatingLabel.TabIndex = 0;
            operatingLabel.Text = "Company:";
            // 
            // projectNameLabel
            // 
            projectNameLabel.AutoSize = true;
            projectNameLabel.Location = new System.Drawing.Point(6, 13);
            projectNameLabel.Name = "projectNameLabel";
            projectNameLabel.Size = new System.Drawing.Size(72, 13);
            projectNameLabel.TabIndex = 2;
            projectNameLabel.Text = "Project name:";
            // 
            // cmdObjectType
            // 
            this.cmdObjectType.BackColor = System.Drawing.SystemColors.Control;
            this.cmdObjectType.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdObjectType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdObjectType.Location = new System.Drawing.Point(442, 113);
            this.cmdObjectType.Name = "cmdObjectType";
            this.cmdObjectType.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdObjectType.Size = new System.Drawing.Size(26, 19);
            this.cmdObjectType.TabIndex = 5;
            this.cmdObjectType.Text = "...";
            this.cmdObjectType.UseVisualStyleBackColor = true;
            this.cmdObjectType.Click += new System.EventHandler(this.cmdObjectType_Click);
            // 
            // cmdEquipManufInfo
            // 
            this.cmdEquipManufInfo.BackColor = System.Drawing.SystemColors.Control;
            this.cmdEquipManufInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdEquipManufInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdEquipManufInfo.Location = new System.Drawing.Point(343, 17);
            this.cmdEquipManufInfo.Name = "cmdEquipManufInfo";
            this.cmdEquipManufInfo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdEquipManufInfo.Size = new System.Drawing.Size(26, 19);
            this.cmdEquipManufInfo.TabIndex = 1;
            this.cmdEquipManufInfo.Text = "...";
            this.cmdEquipManufInfo.UseVisualStyleBackColor = true;
            this.cmdEquipManufInfo.Click += new System.EventHandler(this.cmdEquipManufInfo_Click);
            // 
            // Frame2
            // 
            this.Frame2.BackColor = System.Drawing.SystemColors.Control;
            this.Frame2.Controls.Add(this.txtSPOrgMfcAbbrevName);
            this.Frame2.Controls.Add(this._CmdOrigManuf_0);
            this.Frame2.Controls.Add(this.txtSPOrgManuName);
            this.Frame2.Controls.Add(this.txtSPOrgManuPartNo);
            this.Frame2.Controls.Add(this.Label47);
            this.Frame2.Controls.Add(this.Label46);
            this.Frame2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame2.Location = new System.Drawing.Point(6, 86);
            this.Frame2.Name = "Frame2";
            this.Frame2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame2.Size = new System.Drawing.Size(468, 72);
            this.Frame2.TabIndex = 102;
            this.Frame2.TabStop = false;
            this.Frame2.Text = "Original manufacturer";
            // 
            // txtSPOrgMfcAbbrevName
            // 
            this.txtSPOrgMfcAbbrevName.Location = new System.Drawing.Point(386, 45);
            this.txtSPOrgMfcAbbrevName.MaxLength = 8;
            this.txtSPOrgMfcAbbrevName.Name = "txtSPOrgMfcAbbrevName";
            this.txtSPOrgMfcAbbrevName.ReadOnly = true;
            this.txtSPOrgMfcAbbrevName.Size = new System.Drawing.Size(76, 20);
            this.txtSPOrgMfcAbbrevName.TabIndex = 192;
            // 
            // _CmdOrigManuf_0
            // 
            this._CmdOrigManuf_0.BackColor = System.Drawing.SystemColors.Control;
            this._CmdOrigManuf_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._CmdOrigManuf_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CmdOrigManuf_0.Location = new System.Drawing.Point(356, 45);
            this._CmdOrigManuf_0.Name = "_CmdOrigManuf_0";
            this._CmdOrigManuf_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._CmdOrigManuf_0.Size = new System.Drawing.Size(26, 19);
            this._CmdOrigManuf_0.TabIndex = 0;
            this._CmdOrigManuf_0.Text = "...";
            this._CmdOrigManuf_0.UseVisualStyleBackColor = true;
            this._CmdOrigManuf_0.Click += new System.EventHandler(this._CmdOrigManuf_0_Click);
            // 
            // txtSPOrgManuName
            // 
            this.txtSPOrgManuName.BackColor = System.Drawing.SystemColors.Control;
            this.txtSPOrgManuName.Cursor = System.Windows.Forms.Cursors.Default;
            this.txtSPOrgManuName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartBindingSource, "Manufact", true));
            this.txtSPOrgManuName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtSPOrgManuName.Location = new System.Drawing.Point(73, 45);
            this.txtSPOrgManuName.Name = "txtSPOrgManuName";
            this.txtSPOrgManuName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSPOrgManuName.Size = new System.Drawing.Size(277, 20);
            this.txtSPOrgManuName.TabIndex = 121;
            this.txtSPOrgManuName.TextChanged += new System.EventHandler(this.txtSPOrgManuName_TextChanged);
            // 
            // sparepartBindingSource
            // 
            this.sparepartBindingSource.DataSource = typeof(Espir_Properties.Sparepart);
            this.sparepartBindingSource.CurrentItemChanged += new System.EventHandler(this.sparepartBindingSource_CurrentItemChanged);
            // 
            // txtSPOrgManuPartNo
            // 
            this.txtSPOrgManuPartNo.BackColor = System.Drawing.SystemColors.Control;
            this.txtSPOrgManuPartNo.Cursor = System.Windows.Forms.Cursors.Default;
            this.txtSPOrgManuPartNo.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartBindingSource, "ManuFactOrderNo", true));
            this.txtSPOrgManuPartNo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtSPOrgManuPartNo.Location = new System.Drawing.Point(73, 20);
            this.txtSPOrgManuPartNo.Name = "txtSPOrgManuPartNo";
            this.txtSPOrgManuPartNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSPOrgManuPartNo.Size = new System.Drawing.Size(367, 20);
            this.txtSPOrgManuPartNo.TabIndex = 120;
            this.txtSPOrgManuPartNo.TextChanged += new System.EventHandler(this.txtSPOrgManuPartNo_TextChanged);
            // 
            // Label47
            // 
            this.Label47.AutoSize = true;
            this.Label47.BackColor = System.Drawing.SystemColors.Control;
            this.Label47.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label47.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label47.Location = new System.Drawing.Point(5, 48);
            this.Label47.Name = "Label47";
            this.Label47.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label47.Size = new System.Drawing.Size(58, 13);
            this.Label47.TabIndex = 90;
            this.Label47.Text = "Name mfr.:";
            // 
            // Label46
            // 
            this.Label46.AutoSize = true;
            this.Label46.BackColor = System.Drawing.SystemColors.Control;
            this.Label46.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label46.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label46.Location = new System.Drawing.Point(5, 23);
            this.Label46.Name = "Label46";
            this.Label46.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label46.Size = new System.Drawing.Size(67, 13);
            this.Label46.TabIndex = 86;
            this.Label46.Text = "Part number:";
            // 
            // _CmdEquipManuf_3
            // 
            this._CmdEquipManuf_3.BackColor = System.Drawing.SystemColors.Control;
            this._CmdEquipManuf_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._CmdEquipManuf_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CmdEquipManuf_3.Location = new System.Drawing.Point(356, 44);
            this._CmdEquipManuf_3.Name = "_CmdEquipManuf_3";
            this._CmdEquipManuf_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._CmdEquipManuf_3.Size = new System.Drawing.Size(26, 19);
            this._CmdEquipManuf_3.TabIndex = 0;
            this._CmdEquipManuf_3.Text = "...";
            this._CmdEquipManuf_3.UseVisualStyleBackColor = true;
            this._CmdEquipManuf_3.Click += new System.EventHandler(this._CmdEquipManuf_3_Click);
            // 
            // cmdUpLine
            // 
            this.cmdUpLine.BackColor = System.Drawing.SystemColors.Control;
            this.cmdUpLine.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdUpLine.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdUpLine.Location = new System.Drawing.Point(399, 74);
            this.cmdUpLine.Name = "cmdUpLine";
            this.cmdUpLine.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdUpLine.Size = new System.Drawing.Size(48, 25);
            this.cmdUpLine.TabIndex = 2;
            this.cmdUpLine.Text = "&Up";
            this.cmdUpLine.UseVisualStyleBackColor = true;
            this.cmdUpLine.Visible = false;
            // 
            // cmdDownLine
            // 
            this.cmdDownLine.BackColor = System.Drawing.SystemColors.Control;
            this.cmdDownLine.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdDownLine.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdDownLine.Location = new System.Drawing.Point(399, 105);
            this.cmdDownLine.Name = "cmdDownLine";
            this.cmdDownLine.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdDownLine.Size = new System.Drawing.Size(48, 25);
            this.cmdDownLine.TabIndex = 3;
            this.cmdDownLine.Text = "&Down";
            this.cmdDownLine.UseVisualStyleBackColor = true;
            this.cmdDownLine.Visible = false;
            // 
            // cmdDeleteLine
            // 
            this.cmdDeleteLine.BackColor = System.Drawing.SystemColors.Control;
            this.cmdDeleteLine.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdDeleteLine.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdDeleteLine.Location = new System.Drawing.Point(399, 43);
            this.cmdDeleteLine.Name = "cmdDeleteLine";
            this.cmdDeleteLine.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdDeleteLine.Size = new System.Drawing.Size(48, 25);
            this.cmdDeleteLine.TabIndex = 1;
            this.cmdDeleteLine.Text = "&Delete";
            this.cmdDeleteLine.UseVisualStyleBackColor = true;
            this.cmdDeleteLine.Click += new System.EventHandler(this.cmdDeleteLine_Click);
            // 
            // cmdInsertLine
            // 
            this.cmdInsertLine.BackColor = System.Drawing.SystemColors.Control;
            this.cmdInsertLine.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdInsertLine.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdInsertLine.Location = new System.Drawing.Point(399, 12);
            this.cmdInsertLine.Name = "cmdInsertLine";
            this.cmdInsertLine.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdInsertLine.Size = new System.Drawing.Size(48, 25);
            this.cmdInsertLine.TabIndex = 1;
            this.cmdInsertLine.Text = "&Insert";
            this.cmdInsertLine.UseVisualStyleBackColor = true;
            this.cmdInsertLine.Click += new System.EventHandler(this.cmdInsertLine_Click);
            // 
            // ImageList1
            // 
            this.ImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream")));
            this.ImageList1.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.ImageList1.Images.SetKeyName(0, "SPIR_RECEIVED");
            this.ImageList1.Images.SetKeyName(1, "SPIR_BUSY");
            this.ImageList1.Images.SetKeyName(2, "SPIR_ADVICE");
            this.ImageList1.Images.SetKeyName(3, "SPIR_ORDER_QUANTITY");
            this.ImageList1.Images.SetKeyName(4, "SPIR_REQUISITION");
            this.ImageList1.Images.SetKeyName(5, "EQUIPMENT");
            this.ImageList1.Images.SetKeyName(6, "SPAREPART");
            this.ImageList1.Images.SetKeyName(7, "SPAREPART_ADVICE");
            this.ImageList1.Images.SetKeyName(8, "SPAREPART_ORDER_QUANTITY");
            this.ImageList1.Images.SetKeyName(9, "SPAREPART_REQUISITION");
            this.ImageList1.Images.SetKeyName(10, "SPAREPART_RECEIVED");
            this.ImageList1.Images.SetKeyName(11, "SPAREPART_ADVICE_DUPLICATE");
            this.ImageList1.Images.SetKeyName(12, "SPAREPART_ORDER_QUANTITY_DUPLICATE");
            this.ImageList1.Images.SetKeyName(13, "SPAREPART_REQUISITION_DUPLICATE");
            this.ImageList1.Images.SetKeyName(14, "SPAREPART_RECEIVED_DUPLICATE");
            this.ImageList1.Images.SetKeyName(15, "up.bmp");
            this.ImageList1.Images.SetKeyName(16, "down.bmp");
            // 
            // cmdCancelPrintDate
            // 
            this.cmdCancelPrintDate.BackColor = System.Drawing.SystemColors.Control;
            this.cmdCancelPrintDate.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdCancelPrintDate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdCancelPrintDate.Location = new System.Drawing.Point(0, 438);
            this.cmdCancelPrintDate.Name = "cmdCancelPrintDate";
            this.cmdCancelPrintDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdCancelPrintDate.Size = new System.Drawing.Size(73, 49);
            this.cmdCancelPrintDate.TabIndex = 8;
            this.cmdCancelPrintDate.Text = "Cancel &yellow symbols";
            this.cmdCancelPrintDate.UseVisualStyleBackColor = true;
            this.cmdCancelPrintDate.Visible = false;
            // 
            // cmdAddSparepart
            // 
            this.cmdAddSparepart.BackColor = System.Drawing.SystemColors.Control;
            this.cmdAddSparepart.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdAddSparepart.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdAddSparepart.Location = new System.Drawing.Point(0, 211);
            this.cmdAddSparepart.Name = "cmdAddSparepart";
            this.cmdAddSparepart.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdAddSparepart.Size = new System.Drawing.Size(73, 42);
            this.cmdAddSparepart.TabIndex = 12;
            this.cmdAddSparepart.Text = "Add &spare part";
            this.cmdAddSparepart.UseVisualStyleBackColor = true;
            this.cmdAddSparepart.Visible = false;
            this.cmdAddSparepart.Click += new System.EventHandler(this.mdiOverview_AddSparepart);
            // 
            // cmdAddEquipment
            // 
            this.cmdAddEquipment.BackColor = System.Drawing.SystemColors.Control;
            this.cmdAddEquipment.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdAddEquipment.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdAddEquipment.Location = new System.Drawing.Point(0, 113);
            this.cmdAddEquipment.Name = "cmdAddEquipment";
            this.cmdAddEquipment.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdAddEquipment.Size = new System.Drawing.Size(73, 42);
            this.cmdAddEquipment.TabIndex = 13;
            this.cmdAddEquipment.Text = "Add E&quipment";
            this.cmdAddEquipment.UseVisualStyleBackColor = true;
            this.cmdAddEquipment.Visible = false;
            this.cmdAddEquipment.Click += new System.EventHandler(this.mdiOverview_AddEquipment);
            // 
            // cmdAdvice
            // 
            this.cmdAdvice.BackColor = System.Drawing.SystemColors.Control;
            this.cmdAdvice.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdAdvice.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdAdvice.Location = new System.Drawing.Point(0, 343);
            this.cmdAdvice.Name = "cmdAdvice";
            this.cmdAdvice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdAdvice.Size = new System.Drawing.Size(73, 23);
            this.cmdAdvice.TabIndex = 11;
            this.cmdAdvice.Text = "A&dvice";
            this.cmdAdvice.UseVisualStyleBackColor = true;
            this.cmdAdvice.Visible = false;
            this.cmdAdvice.Click += new System.EventHandler(this.cmdAdvice_Click);
            // 
            // cmdOk
            // 
            this.cmdOk.BackColor = System.Drawing.SystemColors.Control;
            this.cmdOk.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdOk.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdOk.Location = new System.Drawing.Point(0, 7);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdOk.Size = new System.Drawing.Size(73, 23);
            this.cmdOk.TabIndex = 2;
            this.cmdOk.Text = "&OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // cmdCreatePartsDesc
            // 
            this.cmdCreatePartsDesc.BackColor = System.Drawing.SystemColors.Control;
            this.cmdCreatePartsDesc.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdCreatePartsDesc.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdCreatePartsDesc.Location = new System.Drawing.Point(0, 372);
            this.cmdCreatePartsDesc.Name = "cmdCreatePartsDesc";
            this.cmdCreatePartsDesc.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdCreatePartsDesc.Size = new System.Drawing.Size(73, 56);
            this.cmdCreatePartsDesc.TabIndex = 6;
            this.cmdCreatePartsDesc.Text = "Create SAP MM Description ";
            this.cmdCreatePartsDesc.UseVisualStyleBackColor = true;
            this.cmdCreatePartsDesc.Visible = false;
            this.cmdCreatePartsDesc.Click += new System.EventHandler(this.cmdCreatePartsDesc_Click);
            // 
            // cmdEditSparePart
            // 
            this.cmdEditSparePart.BackColor = System.Drawing.SystemColors.Control;
            this.cmdEditSparePart.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdEditSparePart.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdEditSparePart.Location = new System.Drawing.Point(0, 304);
            this.cmdEditSparePart.Name = "cmdEditSparePart";
            this.cmdEditSparePart.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdEditSparePart.Size = new System.Drawing.Size(73, 23);
            this.cmdEditSparePart.TabIndex = 10;
            this.cmdEditSparePart.Text = "&Edit spare";
            this.cmdEditSparePart.UseVisualStyleBackColor = true;
            this.cmdEditSparePart.Visible = false;
            this.cmdEditSparePart.Click += new System.EventHandler(this.cmdEditSparePart_Click);
            // 
            // cmdCodeSpPart
            // 
            this.cmdCodeSpPart.BackColor = System.Drawing.SystemColors.Control;
            this.cmdCodeSpPart.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdCodeSpPart.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdCodeSpPart.Location = new System.Drawing.Point(0, 257);
            this.cmdCodeSpPart.Name = "cmdCodeSpPart";
            this.cmdCodeSpPart.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdCodeSpPart.Size = new System.Drawing.Size(73, 43);
            this.cmdCodeSpPart.TabIndex = 7;
            this.cmdCodeSpPart.Text = "Review spares";
            this.cmdCodeSpPart.UseVisualStyleBackColor = true;
            this.cmdCodeSpPart.Visible = false;
            this.cmdCodeSpPart.Click += new System.EventHandler(this.cmdCodeSpPart_Click);
            // 
            // cmdFind
            // 
            this.cmdFind.BackColor = System.Drawing.SystemColors.Control;
            this.cmdFind.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdFind.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdFind.Location = new System.Drawing.Point(0, 76);
            this.cmdFind.Name = "cmdFind";
            this.cmdFind.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdFind.Size = new System.Drawing.Size(73, 23);
            this.cmdFind.TabIndex = 4;
            this.cmdFind.Text = "&Find";
            this.cmdFind.UseVisualStyleBackColor = true;
            this.cmdFind.Click += new System.EventHandler(this.cmdFind_Click);
            // 
            // fraProject
            // 
            this.fraProject.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fraProject.BackColor = System.Drawing.SystemColors.Control;
            this.fraProject.Controls.Add(this.cmdBudget);
            this.fraProject.Controls.Add(projectNameLabel);
            this.fraProject.Controls.Add(this.projectNameTextBox);
            this.fraProject.Controls.Add(operatingLabel);
            this.fraProject.Controls.Add(this.operatingTextBox);
            this.fraProject.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fraProject.Location = new System.Drawing.Point(3, 1);
            this.fraProject.Margin = new System.Windows.Forms.Padding(0);
            this.fraProject.Name = "fraProject";
            this.fraProject.Size = new System.Drawing.Size(477, 34);
            this.fraProject.TabIndex = 193;
            this.fraProject.TabStop = false;
            // 
            // cmdBudget
            // 
            this.cmdBudget.Location = new System.Drawing.Point(242, 9);
            this.cmdBudget.Name = "cmdBudget";
            this.cmdBudget.Size = new System.Drawing.Size(26, 19);
            this.cmdBudget.TabIndex = 141;
            this.cmdBudget.Text = "...";
            this.cmdBudget.UseVisualStyleBackColor = true;
            this.cmdBudget.Visible = false;
            this.cmdBudget.Click += new System.EventHandler(this.cmdBudget_Click);
            // 
            // projectNameTextBox
            // 
            this.projectNameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.projectBindingSource, "ProjectName", true));
            this.projectNameTextBox.Location = new System.Drawing.Point(79, 9);
            this.projectNameTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.projectNameTextBox.Name = "projectNameTextBox";
            this.projectNameTextBox.ReadOnly = true;
            this.projectNameTextBox.Size = new System.Drawing.Size(159, 20);
            this.projectNameTextBox.TabIndex = 1;
            this.projectNameTextBox.TabStop = false;
            this.projectNameTextBox.TextChanged += new System.EventHandler(this.projectNameTextBox_TextChanged);
            this.projectNameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.projectNameTextBox_KeyPress);
            this.projectNameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.projectNameTextBox_Validating);
            // 
            // projectBindingSource
            // 
            this.projectBindingSource.DataSource = typeof(Espir_Properties.Project);
            // 
            // operatingTextBox
            // 
            this.operatingTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.projectBindingSource, "Operating", true));
            this.operatingTextBox.Location = new System.Drawing.Point(337, 9);
            this.operatingTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.operatingTextBox.MaxLength = 20;
            this.operatingTextBox.Name = "operatingTextBox";
            this.operatingTextBox.ReadOnly = true;
            this.operatingTextBox.Size = new System.Drawing.Size(128, 20);
            this.operatingTextBox.TabIndex = 2;
            this.operatingTextBox.TabStop = false;
            this.operatingTextBox.TextChanged += new System.EventHandler(this.operatingTextBox_TextChanged);
            this.operatingTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.operatingTextBox_KeyPress);
            this.operatingTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.operatingTextBox_Validating);
            // 
            // fraEquipment
            // 
            this.fraEquipment.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fraEquipment.BackColor = System.Drawing.SystemColors.Control;
            this.fraEquipment.Controls.Add(this.txtBoMTitle);
            this.fraEquipment.Controls.Add(this.txtAbrevMfcName);
            this.fraEquipment.Controls.Add(this.lblEqReviewComments);
            this.fraEquipment.Controls.Add(this.txtEqReviewComments);
            this.fraEquipment.Controls.Add(this.label10);
            this.fraEquipment.Controls.Add(this.txtObjectType);
            this.fraEquipment.Controls.Add(this.cmdObjectType);
            this.fraEquipment.Controls.Add(this.grdEquipSerNumbers);
            this.fraEquipment.Controls.Add(this.txtTotSubUnits);
            this.fraEquipment.Controls.Add(this.chkBulkItem);
            this.fraEquipment.Controls.Add(this.cmdEquipManufInfo);
            this.fraEquipment.Controls.Add(this.EditEquipmentButton);
            this.fraEquipment.Controls.Add(this.txtDocumentName);
            this.fraEquipment.Controls.Add(this.txtEquipType);
            this.fraEquipment.Controls.Add(this.txtEquipModel);
            this.fraEquipment.Controls.Add(this.txtNumberOfUnits);
            this.fraEquipment.Controls.Add(this.lblTotSubUnits);
            this.fraEquipment.Controls.Add(this.lblBoMTitle);
            this.fraEquipment.Controls.Add(this.Label15);
            this.fraEquipment.Controls.Add(this.Label12);
            this.fraEquipment.Controls.Add(this.Label23);
            this.fraEquipment.Controls.Add(this.Label29);
            this.fraEquipment.Controls.Add(this.LabelNrOfUnits);
            this.fraEquipment.Controls.Add(this.lblObjectType);
            this.fraEquipment.Controls.Add(this.fraEqAdvisor);
            this.fraEquipment.Controls.Add(this.txtEquipmentManufacturer);
            this.fraEquipment.Controls.Add(this.cmbEquipManuf);
            this.fraEquipment.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fraEquipment.Location = new System.Drawing.Point(3, 34);
            this.fraEquipment.Margin = new System.Windows.Forms.Padding(0);
            this.fraEquipment.Name = "fraEquipment";
            this.fraEquipment.Size = new System.Drawing.Size(478, 560);
            this.fraEquipment.TabIndex = 194;
            this.fraEquipment.TabStop = false;
            this.fraEquipment.Text = "Equipment";
            this.fraEquipment.Leave += new System.EventHandler(this.fraEquipment_Leave);
            // 
            // txtBoMTitle
            // 
            this.txtBoMTitle.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.equipBindingSource, "BoMTitle", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.txtBoMTitle.Location = new System.Drawing.Point(143, 165);
            this.txtBoMTitle.Name = "txtBoMTitle";
            this.txtBoMTitle.ReadOnly = true;
            this.txtBoMTitle.Size = new System.Drawing.Size(325, 20);
            this.txtBoMTitle.TabIndex = 7;
            // 
            // equipBindingSource
            // 
            this.equipBindingSource.DataSource = typeof(Espir_Properties.Equipment);
            this.equipBindingSource.CurrentItemChanged += new System.EventHandler(this.equipBindingSource_CurrentItemChanged);
            // 
            // txtAbrevMfcName
            // 
            this.txtAbrevMfcName.Location = new System.Drawing.Point(375, 17);
            this.txtAbrevMfcName.MaxLength = 8;
            this.txtAbrevMfcName.Name = "txtAbrevMfcName";
            this.txtAbrevMfcName.ReadOnly = true;
            this.txtAbrevMfcName.Size = new System.Drawing.Size(93, 20);
            this.txtAbrevMfcName.TabIndex = 191;
            // 
            // lblEqReviewComments
            // 
            this.lblEqReviewComments.Location = new System.Drawing.Point(8, 395);
            this.lblEqReviewComments.Name = "lblEqReviewComments";
            this.lblEqReviewComments.Size = new System.Drawing.Size(61, 43);
            this.lblEqReviewComments.TabIndex = 189;
            this.lblEqReviewComments.Text = "Review comments:";
            // 
            // txtEqReviewComments
            // 
            this.txtEqReviewComments.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.equipBindingSource, "EqReviewComments", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtEqReviewComments.Location = new System.Drawing.Point(68, 392);
            this.txtEqReviewComments.Multiline = true;
            this.txtEqReviewComments.Name = "txtEqReviewComments";
            this.txtEqReviewComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtEqReviewComments.Size = new System.Drawing.Size(400, 63);
            this.txtEqReviewComments.TabIndex = 188;
            this.txtEqReviewComments.TextChanged += new System.EventHandler(this.txtEqReviewComments_TextChanged);
            this.txtEqReviewComments.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEqReviewComments_KeyPress);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.SystemColors.Control;
            this.label10.Cursor = System.Windows.Forms.Cursors.Default;
            this.label10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label10.Location = new System.Drawing.Point(6, 116);
            this.label10.Name = "label10";
            this.label10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label10.Size = new System.Drawing.Size(64, 13);
            this.label10.TabIndex = 149;
            this.label10.Text = "Object type:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtObjectType
            // 
            this.txtObjectType.AcceptsReturn = true;
            this.txtObjectType.BackColor = System.Drawing.SystemColors.Control;
            this.txtObjectType.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtObjectType.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.equipBindingSource, "ObjectTypeAndText", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtObjectType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtObjectType.Location = new System.Drawing.Point(143, 113);
            this.txtObjectType.MaxLength = 60;
            this.txtObjectType.Name = "txtObjectType";
            this.txtObjectType.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtObjectType.Size = new System.Drawing.Size(289, 20);
            this.txtObjectType.TabIndex = 4;
            this.txtObjectType.TextChanged += new System.EventHandler(this.txtObjectType_TextChanged);
            this.txtObjectType.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtObjectType_KeyPress);
            this.txtObjectType.Validating += new System.ComponentModel.CancelEventHandler(this.txtObjectType_Validating);
            // 
            // grdEquipSerNumbers
            // 
            this.grdEquipSerNumbers.AllowEdit = true;
            this.grdEquipSerNumbers.AllowSelectionChange = true;
            this.grdEquipSerNumbers.AllowUserToAddRows = false;
            this.grdEquipSerNumbers.AllowUserToDeleteRows = false;
            this.grdEquipSerNumbers.AllowUserToResizeRows = false;
            this.grdEquipSerNumbers.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdEquipSerNumbers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grdEquipSerNumbers.ColumnPropertiesRecovery = null;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdEquipSerNumbers.DefaultCellStyle = dataGridViewCellStyle2;
            this.grdEquipSerNumbers.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.grdEquipSerNumbers.Location = new System.Drawing.Point(9, 236);
            this.grdEquipSerNumbers.Name = "grdEquipSerNumbers";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdEquipSerNumbers.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.grdEquipSerNumbers.RowHeadersVisible = false;
            this.grdEquipSerNumbers.RowTemplate.Height = 18;
            this.grdEquipSerNumbers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdEquipSerNumbers.Size = new System.Drawing.Size(459, 150);
            this.grdEquipSerNumbers.TabIndex = 190;
            // 
            // txtTotSubUnits
            // 
            this.txtTotSubUnits.AcceptsReturn = true;
            this.txtTotSubUnits.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtTotSubUnits.Enabled = false;
            this.txtTotSubUnits.Location = new System.Drawing.Point(296, 191);
            this.txtTotSubUnits.MaxLength = 4;
            this.txtTotSubUnits.Name = "txtTotSubUnits";
            this.txtTotSubUnits.ReadOnly = true;
            this.txtTotSubUnits.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtTotSubUnits.Size = new System.Drawing.Size(41, 20);
            this.txtTotSubUnits.TabIndex = 16;
            this.txtTotSubUnits.TabStop = false;
            // 
            // chkBulkItem
            // 
            this.chkBulkItem.BackColor = System.Drawing.SystemColors.Control;
            this.chkBulkItem.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkBulkItem.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkBulkItem.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.equipBindingSource, "BulkIndicator", true));
            this.chkBulkItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkBulkItem.Location = new System.Drawing.Point(4, 216);
            this.chkBulkItem.Name = "chkBulkItem";
            this.chkBulkItem.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkBulkItem.Size = new System.Drawing.Size(154, 17);
            this.chkBulkItem.TabIndex = 10;
            this.chkBulkItem.Text = "Bulk item";
            this.chkBulkItem.UseVisualStyleBackColor = false;
            this.chkBulkItem.CheckedChanged += new System.EventHandler(this.chkBulkItem_CheckedChanged);
            // 
            // EditEquipmentButton
            // 
            this.EditEquipmentButton.BackColor = System.Drawing.SystemColors.Control;
            this.EditEquipmentButton.Cursor = System.Windows.Forms.Cursors.Default;
            this.EditEquipmentButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.EditEquipmentButton.Location = new System.Drawing.Point(392, 207);
            this.EditEquipmentButton.Name = "EditEquipmentButton";
            this.EditEquipmentButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.EditEquipmentButton.Size = new System.Drawing.Size(73, 23);
            this.EditEquipmentButton.TabIndex = 12;
            this.EditEquipmentButton.Text = "&Edit";
            this.EditEquipmentButton.UseVisualStyleBackColor = true;
            this.EditEquipmentButton.Click += new System.EventHandler(this.EditEquipmentButtonClick);
            // 
            // txtDocumentName
            // 
            this.txtDocumentName.AcceptsReturn = true;
            this.txtDocumentName.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtDocumentName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.equipBindingSource, "PathToDoc", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtDocumentName.Location = new System.Drawing.Point(143, 139);
            this.txtDocumentName.MaxLength = 60;
            this.txtDocumentName.Name = "txtDocumentName";
            this.txtDocumentName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtDocumentName.Size = new System.Drawing.Size(325, 20);
            this.txtDocumentName.TabIndex = 6;
            this.txtDocumentName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDocumentName_KeyPress);
            this.txtDocumentName.Validating += new System.ComponentModel.CancelEventHandler(this.txtDocumentName_Validating);
            // 
            // txtEquipType
            // 
            this.txtEquipType.AcceptsReturn = true;
            this.txtEquipType.BackColor = System.Drawing.Color.LemonChiffon;
            this.txtEquipType.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtEquipType.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtEquipType.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.equipBindingSource, "EquipType", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtEquipType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtEquipType.Location = new System.Drawing.Point(144, 69);
            this.txtEquipType.MaxLength = 72;
            this.txtEquipType.Multiline = true;
            this.txtEquipType.Name = "txtEquipType";
            this.txtEquipType.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtEquipType.Size = new System.Drawing.Size(324, 38);
            this.txtEquipType.TabIndex = 3;
            this.txtEquipType.Tag = "SAP";
            this.txtEquipType.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEquipType_KeyPress);
            this.txtEquipType.Validating += new System.ComponentModel.CancelEventHandler(this.txtEquipType_Validating);
            // 
            // txtEquipModel
            // 
            this.txtEquipModel.AcceptsReturn = true;
            this.txtEquipModel.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtEquipModel.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.equipBindingSource, "EquipModel", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtEquipModel.Location = new System.Drawing.Point(143, 43);
            this.txtEquipModel.MaxLength = 40;
            this.txtEquipModel.Name = "txtEquipModel";
            this.txtEquipModel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtEquipModel.Size = new System.Drawing.Size(325, 20);
            this.txtEquipModel.TabIndex = 2;
            this.txtEquipModel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEquipModel_KeyPress);
            this.txtEquipModel.Validating += new System.ComponentModel.CancelEventHandler(this.txtEquipModel_Validating);
            // 
            // txtNumberOfUnits
            // 
            this.txtNumberOfUnits.AcceptsReturn = true;
            this.txtNumberOfUnits.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtNumberOfUnits.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.equipBindingSource, "NumberUnits", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtNumberOfUnits.Location = new System.Drawing.Point(143, 190);
            this.txtNumberOfUnits.MaxLength = 4;
            this.txtNumberOfUnits.Name = "txtNumberOfUnits";
            this.txtNumberOfUnits.ReadOnly = true;
            this.txtNumberOfUnits.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtNumberOfUnits.Size = new System.Drawing.Size(41, 20);
            this.txtNumberOfUnits.TabIndex = 8;
            this.txtNumberOfUnits.TabStop = false;
            this.txtNumberOfUnits.TextChanged += new System.EventHandler(this.txtNumberOfUnits_TextChanged);
            // 
            // lblTotSubUnits
            // 
            this.lblTotSubUnits.AutoSize = true;
            this.lblTotSubUnits.BackColor = System.Drawing.SystemColors.Control;
            this.lblTotSubUnits.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblTotSubUnits.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblTotSubUnits.Location = new System.Drawing.Point(187, 193);
            this.lblTotSubUnits.Name = "lblTotSubUnits";
            this.lblTotSubUnits.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblTotSubUnits.Size = new System.Drawing.Size(109, 13);
            this.lblTotSubUnits.TabIndex = 143;
            this.lblTotSubUnits.Text = "Total no. of sub-units:";
            this.lblTotSubUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBoMTitle
            // 
            this.lblBoMTitle.AutoSize = true;
            this.lblBoMTitle.BackColor = System.Drawing.SystemColors.Control;
            this.lblBoMTitle.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblBoMTitle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblBoMTitle.Location = new System.Drawing.Point(8, 168);
            this.lblBoMTitle.Name = "lblBoMTitle";
            this.lblBoMTitle.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblBoMTitle.Size = new System.Drawing.Size(55, 13);
            this.lblBoMTitle.TabIndex = 35;
            this.lblBoMTitle.Text = "BoM Title:";
            this.lblBoMTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label15
            // 
            this.Label15.AutoSize = true;
            this.Label15.BackColor = System.Drawing.SystemColors.Control;
            this.Label15.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label15.Location = new System.Drawing.Point(6, 142);
            this.Label15.Name = "Label15";
            this.Label15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label15.Size = new System.Drawing.Size(139, 13);
            this.Label15.TabIndex = 35;
            this.Label15.Text = "Other documents submitted:";
            this.Label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label12
            // 
            this.Label12.AutoSize = true;
            this.Label12.BackColor = System.Drawing.SystemColors.Control;
            this.Label12.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label12.Location = new System.Drawing.Point(6, 20);
            this.Label12.Name = "Label12";
            this.Label12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label12.Size = new System.Drawing.Size(125, 13);
            this.Label12.TabIndex = 28;
            this.Label12.Text = "Equipment manufacturer:";
            this.Label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label23
            // 
            this.Label23.AutoSize = true;
            this.Label23.BackColor = System.Drawing.SystemColors.Control;
            this.Label23.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label23.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label23.Location = new System.Drawing.Point(6, 79);
            this.Label23.Name = "Label23";
            this.Label23.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label23.Size = new System.Drawing.Size(124, 13);
            this.Label23.TabIndex = 33;
            this.Label23.Text = "Manuf. Model/Type No.:";
            this.Label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label29
            // 
            this.Label29.AutoSize = true;
            this.Label29.BackColor = System.Drawing.SystemColors.Control;
            this.Label29.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label29.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label29.Location = new System.Drawing.Point(6, 52);
            this.Label29.Name = "Label29";
            this.Label29.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label29.Size = new System.Drawing.Size(114, 13);
            this.Label29.TabIndex = 31;
            this.Label29.Text = "Equipment description:";
            this.Label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelNrOfUnits
            // 
            this.LabelNrOfUnits.BackColor = System.Drawing.SystemColors.Control;
            this.LabelNrOfUnits.Cursor = System.Windows.Forms.Cursors.Default;
            this.LabelNrOfUnits.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LabelNrOfUnits.Location = new System.Drawing.Point(6, 187);
            this.LabelNrOfUnits.Name = "LabelNrOfUnits";
            this.LabelNrOfUnits.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.LabelNrOfUnits.Size = new System.Drawing.Size(132, 26);
            this.LabelNrOfUnits.TabIndex = 37;
            this.LabelNrOfUnits.Text = "Number of units:";
            this.LabelNrOfUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblObjectType
            // 
            this.lblObjectType.BackColor = System.Drawing.SystemColors.Control;
            this.lblObjectType.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblObjectType.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblObjectType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblObjectType.Location = new System.Drawing.Point(143, 113);
            this.lblObjectType.Name = "lblObjectType";
            this.lblObjectType.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblObjectType.Size = new System.Drawing.Size(289, 20);
            this.lblObjectType.TabIndex = 186;
            // 
            // fraEqAdvisor
            // 
            this.fraEqAdvisor.Controls.Add(this.lblClassification);
            this.fraEqAdvisor.Controls.Add(this.txtUnitNr);
            this.fraEqAdvisor.Controls.Add(this.txtEquipPenaltyCosts);
            this.fraEqAdvisor.Controls.Add(this.Label8);
            this.fraEqAdvisor.Controls.Add(this.cmbEquipClassif);
            this.fraEqAdvisor.Controls.Add(this.Label9);
            this.fraEqAdvisor.Controls.Add(this.lblPenCostCurrency);
            this.fraEqAdvisor.Controls.Add(this.Label6);
            this.fraEqAdvisor.Location = new System.Drawing.Point(11, 461);
            this.fraEqAdvisor.Name = "fraEqAdvisor";
            this.fraEqAdvisor.Size = new System.Drawing.Size(459, 96);
            this.fraEqAdvisor.TabIndex = 132;
            this.fraEqAdvisor.TabStop = false;
            this.fraEqAdvisor.Text = "Advisor";
            this.fraEqAdvisor.Visible = false;
            // 
            // lblClassification
            // 
            this.lblClassification.Location = new System.Drawing.Point(133, 42);
            this.lblClassification.Name = "lblClassification";
            this.lblClassification.Size = new System.Drawing.Size(149, 20);
            this.lblClassification.TabIndex = 132;
            this.lblClassification.Text = "lblClassification";
            // 
            // txtUnitNr
            // 
            this.txtUnitNr.AcceptsReturn = true;
            this.txtUnitNr.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtUnitNr.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.equipBindingSource, "UnitNo", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtUnitNr.Location = new System.Drawing.Point(133, 18);
            this.txtUnitNr.MaxLength = 10;
            this.txtUnitNr.Name = "txtUnitNr";
            this.txtUnitNr.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtUnitNr.Size = new System.Drawing.Size(149, 20);
            this.txtUnitNr.TabIndex = 0;
            this.txtUnitNr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtUnitNr_KeyPress);
            this.txtUnitNr.Validating += new System.ComponentModel.CancelEventHandler(this.txtUnitNr_Validating);
            // 
            // txtEquipPenaltyCosts
            // 
            this.txtEquipPenaltyCosts.AcceptsReturn = true;
            this.txtEquipPenaltyCosts.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtEquipPenaltyCosts.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.equipBindingSource, "PenaltyCost", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtEquipPenaltyCosts.Location = new System.Drawing.Point(133, 69);
            this.txtEquipPenaltyCosts.MaxLength = 8;
            this.txtEquipPenaltyCosts.Name = "txtEquipPenaltyCosts";
            this.txtEquipPenaltyCosts.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtEquipPenaltyCosts.Size = new System.Drawing.Size(114, 20);
            this.txtEquipPenaltyCosts.TabIndex = 2;
            this.txtEquipPenaltyCosts.Visible = false;
            this.txtEquipPenaltyCosts.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEquipPenaltyCosts_KeyPress);
            // 
            // Label8
            // 
            this.Label8.AutoSize = true;
            this.Label8.BackColor = System.Drawing.SystemColors.Control;
            this.Label8.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label8.Location = new System.Drawing.Point(6, 45);
            this.Label8.Name = "Label8";
            this.Label8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label8.Size = new System.Drawing.Size(71, 13);
            this.Label8.TabIndex = 47;
            this.Label8.Text = "Classification:";
            // 
            // cmbEquipClassif
            // 
            this.cmbEquipClassif.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbEquipClassif.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.equipBindingSource, "ClassifCode", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cmbEquipClassif.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEquipClassif.Location = new System.Drawing.Point(133, 42);
            this.cmbEquipClassif.Name = "cmbEquipClassif";
            this.cmbEquipClassif.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbEquipClassif.Size = new System.Drawing.Size(149, 21);
            this.cmbEquipClassif.TabIndex = 1;
            this.cmbEquipClassif.EnabledChanged += new System.EventHandler(this.cmbEquipClassif_EnabledChanged);
            // 
            // Label9
            // 
            this.Label9.AutoSize = true;
            this.Label9.BackColor = System.Drawing.SystemColors.Control;
            this.Label9.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label9.Location = new System.Drawing.Point(6, 73);
            this.Label9.Name = "Label9";
            this.Label9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label9.Size = new System.Drawing.Size(90, 13);
            this.Label9.TabIndex = 49;
            this.Label9.Text = "Penalty cost/day:";
            this.Label9.Visible = false;
            // 
            // lblPenCostCurrency
            // 
            this.lblPenCostCurrency.AutoSize = true;
            this.lblPenCostCurrency.BackColor = System.Drawing.SystemColors.Control;
            this.lblPenCostCurrency.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblPenCostCurrency.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblPenCostCurrency.Location = new System.Drawing.Point(252, 73);
            this.lblPenCostCurrency.Name = "lblPenCostCurrency";
            this.lblPenCostCurrency.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblPenCostCurrency.Size = new System.Drawing.Size(30, 13);
            this.lblPenCostCurrency.TabIndex = 131;
            this.lblPenCostCurrency.Text = "USD";
            this.lblPenCostCurrency.Visible = false;
            // 
            // Label6
            // 
            this.Label6.AutoSize = true;
            this.Label6.BackColor = System.Drawing.SystemColors.Control;
            this.Label6.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label6.Location = new System.Drawing.Point(6, 21);
            this.Label6.Name = "Label6";
            this.Label6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label6.Size = new System.Drawing.Size(81, 13);
            this.Label6.TabIndex = 45;
            this.Label6.Text = "Plant unit code:";
            // 
            // txtEquipmentManufacturer
            // 
            this.txtEquipmentManufacturer.BackColor = System.Drawing.SystemColors.Control;
            this.txtEquipmentManufacturer.Location = new System.Drawing.Point(144, 17);
            this.txtEquipmentManufacturer.Name = "txtEquipmentManufacturer";
            this.txtEquipmentManufacturer.Size = new System.Drawing.Size(193, 20);
            this.txtEquipmentManufacturer.TabIndex = 187;
            this.txtEquipmentManufacturer.Text = "txtEquipmentManufacturer";
            this.txtEquipmentManufacturer.TextChanged += new System.EventHandler(this.txtEquipmentManufacturer_TextChanged);
            // 
            // cmbEquipManuf
            // 
            this.cmbEquipManuf.CausesValidation = false;
            this.cmbEquipManuf.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbEquipManuf.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.equipBindingSource, "EquipManuf", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cmbEquipManuf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEquipManuf.Location = new System.Drawing.Point(144, 17);
            this.cmbEquipManuf.Name = "cmbEquipManuf";
            this.cmbEquipManuf.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbEquipManuf.Size = new System.Drawing.Size(187, 21);
            this.cmbEquipManuf.TabIndex = 0;
            this.cmbEquipManuf.EnabledChanged += new System.EventHandler(this.cmbEquipManuf_EnabledChanged);
            this.cmbEquipManuf.TextChanged += new System.EventHandler(this.cmbEquipManuf_SelectedValueChanged);
            // 
            // fraSpPart
            // 
            this.fraSpPart.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fraSpPart.BackColor = System.Drawing.SystemColors.Control;
            this.fraSpPart.Controls.Add(this.fraSpAdvisor);
            this.fraSpPart.Controls.Add(this.fraSpComments);
            this.fraSpPart.Controls.Add(this.btnDrawNo);
            this.fraSpPart.Controls.Add(this.Frame4);
            this.fraSpPart.Controls.Add(this.Frame3);
            this.fraSpPart.Controls.Add(this.Frame2);
            this.fraSpPart.Controls.Add(this.Frame1);
            this.fraSpPart.Controls.Add(this.txtSPPosNo);
            this.fraSpPart.Controls.Add(this.txtSPPartPerUnit);
            this.fraSpPart.Controls.Add(this.txtSPDrawNo);
            this.fraSpPart.Controls.Add(this.lblSPDeliveryTime);
            this.fraSpPart.Controls.Add(this.lblSPUnitPrice);
            this.fraSpPart.Controls.Add(this.txtSpDescription);
            this.fraSpPart.Controls.Add(this.Label11);
            this.fraSpPart.Controls.Add(this.lblDeliveTimeType);
            this.fraSpPart.Controls.Add(this.lblCurrency);
            this.fraSpPart.Controls.Add(this.lblUnitsofMes);
            this.fraSpPart.Controls.Add(this.Label56);
            this.fraSpPart.Controls.Add(this.Label54);
            this.fraSpPart.Controls.Add(this.Label53);
            this.fraSpPart.Controls.Add(this.Label51);
            this.fraSpPart.Controls.Add(this.Label50);
            this.fraSpPart.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fraSpPart.Location = new System.Drawing.Point(3, 34);
            this.fraSpPart.Margin = new System.Windows.Forms.Padding(0);
            this.fraSpPart.Name = "fraSpPart";
            this.fraSpPart.Padding = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.fraSpPart.Size = new System.Drawing.Size(478, 667);
            this.fraSpPart.TabIndex = 195;
            this.fraSpPart.TabStop = false;
            this.fraSpPart.Text = "Spare Part";
            // 
            // fraSpAdvisor
            // 
            this.fraSpAdvisor.BackColor = System.Drawing.SystemColors.Control;
            this.fraSpAdvisor.Controls.Add(this.txtSAPMMArTNo);
            this.fraSpAdvisor.Controls.Add(this.lblSAPMMArticleNo);
            this.fraSpAdvisor.Controls.Add(this.cmbSparePartIndicator);
            this.fraSpAdvisor.Controls.Add(this.cmbMaterialGroup);
            this.fraSpAdvisor.Controls.Add(this.mskSpArticleNo);
            this.fraSpAdvisor.Controls.Add(this.Label22);
            this.fraSpAdvisor.Controls.Add(this.lblSparePartIndicator);
            this.fraSpAdvisor.Controls.Add(this.Label19);
            this.fraSpAdvisor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fraSpAdvisor.Location = new System.Drawing.Point(6, 431);
            this.fraSpAdvisor.Name = "fraSpAdvisor";
            this.fraSpAdvisor.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fraSpAdvisor.Size = new System.Drawing.Size(468, 71);
            this.fraSpAdvisor.TabIndex = 150;
            this.fraSpAdvisor.TabStop = false;
            this.fraSpAdvisor.Text = "Advisor";
            // 
            // txtSAPMMArTNo
            // 
            this.txtSAPMMArTNo.Location = new System.Drawing.Point(73, 39);
            this.txtSAPMMArTNo.MaxLength = 12;
            this.txtSAPMMArTNo.Name = "txtSAPMMArTNo";
            this.txtSAPMMArTNo.Size = new System.Drawing.Size(96, 20);
            this.txtSAPMMArTNo.TabIndex = 86;
            this.txtSAPMMArTNo.Tag = "SAP";
            this.txtSAPMMArTNo.TextChanged += new System.EventHandler(this.txtSAPMMArTNo_TextChanged);
            this.txtSAPMMArTNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSAPMMArTNo_KeyPress);
            this.txtSAPMMArTNo.Validating += new System.ComponentModel.CancelEventHandler(this.txtSAPMMArTNo_Validating);
            // 
            // lblSAPMMArticleNo
            // 
            this.lblSAPMMArticleNo.Location = new System.Drawing.Point(5, 35);
            this.lblSAPMMArticleNo.Name = "lblSAPMMArticleNo";
            this.lblSAPMMArticleNo.Size = new System.Drawing.Size(67, 29);
            this.lblSAPMMArticleNo.TabIndex = 84;
            this.lblSAPMMArticleNo.Text = "SAP MM Article No.:";
            // 
            // cmbSparePartIndicator
            // 
            this.cmbSparePartIndicator.BackColor = System.Drawing.SystemColors.Control;
            this.cmbSparePartIndicator.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbSparePartIndicator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSparePartIndicator.Enabled = false;
            this.cmbSparePartIndicator.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbSparePartIndicator.Location = new System.Drawing.Point(277, 39);
            this.cmbSparePartIndicator.Name = "cmbSparePartIndicator";
            this.cmbSparePartIndicator.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbSparePartIndicator.Size = new System.Drawing.Size(185, 21);
            this.cmbSparePartIndicator.TabIndex = 2;
            this.cmbSparePartIndicator.Tag = "SAP";
            this.cmbSparePartIndicator.SelectedValueChanged += new System.EventHandler(this.cmbSparePartIndicator_SelectedValueChanged);
            // 
            // cmbMaterialGroup
            // 
            this.cmbMaterialGroup.BackColor = System.Drawing.SystemColors.Window;
            this.cmbMaterialGroup.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbMaterialGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMaterialGroup.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbMaterialGroup.Location = new System.Drawing.Point(253, 13);
            this.cmbMaterialGroup.Name = "cmbMaterialGroup";
            this.cmbMaterialGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbMaterialGroup.Size = new System.Drawing.Size(209, 21);
            this.cmbMaterialGroup.TabIndex = 1;
            this.cmbMaterialGroup.Tag = "SAP";
            this.cmbMaterialGroup.SelectedValueChanged += new System.EventHandler(this.cmbMaterialGroup_SelectedValueChanged);
            // 
            // mskSpArticleNo
            // 
            this.mskSpArticleNo.AllowPromptAsInput = false;
            this.mskSpArticleNo.BackColor = System.Drawing.SystemColors.Window;
            this.mskSpArticleNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mskSpArticleNo.CausesValidation = false;
            this.mskSpArticleNo.Culture = new System.Globalization.CultureInfo("");
            this.mskSpArticleNo.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartBindingSource, "AdvArtNo", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.mskSpArticleNo.Location = new System.Drawing.Point(73, 13);
            this.mskSpArticleNo.Name = "mskSpArticleNo";
            this.mskSpArticleNo.Size = new System.Drawing.Size(96, 20);
            this.mskSpArticleNo.TabIndex = 0;
            this.mskSpArticleNo.Tag = "";
            this.mskSpArticleNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mskSpArticleNo_KeyPress);
            this.mskSpArticleNo.Validating += new System.ComponentModel.CancelEventHandler(this.mskSpArticleNo_Validating);
            // 
            // Label22
            // 
            this.Label22.AutoSize = true;
            this.Label22.BackColor = System.Drawing.SystemColors.Control;
            this.Label22.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label22.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label22.Location = new System.Drawing.Point(175, 16);
            this.Label22.Name = "Label22";
            this.Label22.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label22.Size = new System.Drawing.Size(79, 13);
            this.Label22.TabIndex = 80;
            this.Label22.Text = "Material Group:";
            this.Label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSparePartIndicator
            // 
            this.lblSparePartIndicator.AutoSize = true;
            this.lblSparePartIndicator.BackColor = System.Drawing.SystemColors.Control;
            this.lblSparePartIndicator.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblSparePartIndicator.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSparePartIndicator.Location = new System.Drawing.Point(175, 42);
            this.lblSparePartIndicator.Name = "lblSparePartIndicator";
            this.lblSparePartIndicator.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblSparePartIndicator.Size = new System.Drawing.Size(104, 13);
            this.lblSparePartIndicator.TabIndex = 82;
            this.lblSparePartIndicator.Text = "Spare Part Indicator:";
            this.lblSparePartIndicator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label19
            // 
            this.Label19.AutoSize = true;
            this.Label19.BackColor = System.Drawing.SystemColors.Control;
            this.Label19.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label19.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label19.Location = new System.Drawing.Point(6, 16);
            this.Label19.Name = "Label19";
            this.Label19.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label19.Size = new System.Drawing.Size(57, 13);
            this.Label19.TabIndex = 78;
            this.Label19.Text = "Article no.:";
            this.Label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fraSpComments
            // 
            this.fraSpComments.AutoSize = true;
            this.fraSpComments.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fraSpComments.Controls.Add(this.txtSpReviewComments);
            this.fraSpComments.Controls.Add(this.lblSpReviewComments);
            this.fraSpComments.Location = new System.Drawing.Point(6, 603);
            this.fraSpComments.Name = "fraSpComments";
            this.fraSpComments.Size = new System.Drawing.Size(467, 60);
            this.fraSpComments.TabIndex = 87;
            // 
            // txtSpReviewComments
            // 
            this.txtSpReviewComments.BackColor = System.Drawing.SystemColors.Window;
            this.txtSpReviewComments.Cursor = System.Windows.Forms.Cursors.Default;
            this.txtSpReviewComments.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spareAdviceBindingSource, "SpirSpareReviewComments", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtSpReviewComments.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtSpReviewComments.Location = new System.Drawing.Point(73, 0);
            this.txtSpReviewComments.Multiline = true;
            this.txtSpReviewComments.Name = "txtSpReviewComments";
            this.txtSpReviewComments.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSpReviewComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSpReviewComments.Size = new System.Drawing.Size(391, 57);
            this.txtSpReviewComments.TabIndex = 151;
            this.txtSpReviewComments.TextChanged += new System.EventHandler(this.txtSpReviewComments_TextChanged);
            this.txtSpReviewComments.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSpReviewComments_KeyPress);
            this.txtSpReviewComments.Validating += new System.ComponentModel.CancelEventHandler(this.txtSpReviewComments_Validating);
            // 
            // spareAdviceBindingSource
            // 
            this.spareAdviceBindingSource.DataSource = typeof(Espir_Properties.SpareAdvice);
            this.spareAdviceBindingSource.CurrentItemChanged += new System.EventHandler(this.spareAdviceBindingSource_CurrentItemChanged);
            // 
            // lblSpReviewComments
            // 
            this.lblSpReviewComments.Location = new System.Drawing.Point(4, 3);
            this.lblSpReviewComments.Name = "lblSpReviewComments";
            this.lblSpReviewComments.Size = new System.Drawing.Size(63, 44);
            this.lblSpReviewComments.TabIndex = 152;
            this.lblSpReviewComments.Text = "Review comments:";
            // 
            // btnDrawNo
            // 
            this.btnDrawNo.Location = new System.Drawing.Point(264, 190);
            this.btnDrawNo.Name = "btnDrawNo";
            this.btnDrawNo.Size = new System.Drawing.Size(26, 19);
            this.btnDrawNo.TabIndex = 124;
            this.btnDrawNo.Text = "...";
            this.btnDrawNo.UseVisualStyleBackColor = true;
            this.btnDrawNo.Click += new System.EventHandler(this.btnDrawNo_Click);
            // 
            // Frame4
            // 
            this.Frame4.BackColor = System.Drawing.SystemColors.Control;
            this.Frame4.Controls.Add(this._CmdGo_2);
            this.Frame4.Controls.Add(this._CmdGo_1);
            this.Frame4.Controls.Add(this._CmdGo_0);
            this.Frame4.Controls.Add(this.txtURLTechSpec);
            this.Frame4.Controls.Add(this.txtURLManufDraw);
            this.Frame4.Controls.Add(this.txtURLTechManual);
            this.Frame4.Controls.Add(this.lblTechSpec);
            this.Frame4.Controls.Add(this.lblmanufDraw);
            this.Frame4.Controls.Add(this.lblManufManual);
            this.Frame4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame4.Location = new System.Drawing.Point(6, 503);
            this.Frame4.Name = "Frame4";
            this.Frame4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame4.Size = new System.Drawing.Size(468, 97);
            this.Frame4.TabIndex = 139;
            this.Frame4.TabStop = false;
            this.Frame4.Text = "Webaddresses (http://...) or File/Server location (F:\\ or \\\\...) :";
            // 
            // _CmdGo_2
            // 
            this._CmdGo_2.BackColor = System.Drawing.SystemColors.Control;
            this._CmdGo_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._CmdGo_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CmdGo_2.Location = new System.Drawing.Point(433, 72);
            this._CmdGo_2.Name = "_CmdGo_2";
            this._CmdGo_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._CmdGo_2.Size = new System.Drawing.Size(31, 20);
            this._CmdGo_2.TabIndex = 5;
            this._CmdGo_2.Text = "Go";
            this._CmdGo_2.UseVisualStyleBackColor = true;
            this._CmdGo_2.Click += new System.EventHandler(this._CmdGo_2_Click);
            // 
            // _CmdGo_1
            // 
            this._CmdGo_1.BackColor = System.Drawing.SystemColors.Control;
            this._CmdGo_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._CmdGo_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CmdGo_1.Location = new System.Drawing.Point(433, 46);
            this._CmdGo_1.Name = "_CmdGo_1";
            this._CmdGo_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._CmdGo_1.Size = new System.Drawing.Size(31, 20);
            this._CmdGo_1.TabIndex = 4;
            this._CmdGo_1.Text = "Go";
            this._CmdGo_1.UseVisualStyleBackColor = true;
            this._CmdGo_1.Click += new System.EventHandler(this._CmdGo_1_Click);
            // 
            // _CmdGo_0
            // 
            this._CmdGo_0.BackColor = System.Drawing.SystemColors.Control;
            this._CmdGo_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._CmdGo_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CmdGo_0.Location = new System.Drawing.Point(433, 19);
            this._CmdGo_0.Name = "_CmdGo_0";
            this._CmdGo_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._CmdGo_0.Size = new System.Drawing.Size(31, 20);
            this._CmdGo_0.TabIndex = 3;
            this._CmdGo_0.Text = "Go";
            this._CmdGo_0.UseVisualStyleBackColor = true;
            this._CmdGo_0.Click += new System.EventHandler(this._CmdGo_0_Click);
            // 
            // txtURLTechSpec
            // 
            this.txtURLTechSpec.AcceptsReturn = true;
            this.txtURLTechSpec.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtURLTechSpec.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spareSpirEquipBindingSource, "URLTechSpec", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtURLTechSpec.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtURLTechSpec.Location = new System.Drawing.Point(128, 20);
            this.txtURLTechSpec.MaxLength = 255;
            this.txtURLTechSpec.Name = "txtURLTechSpec";
            this.txtURLTechSpec.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtURLTechSpec.Size = new System.Drawing.Size(299, 20);
            this.txtURLTechSpec.TabIndex = 0;
            this.txtURLTechSpec.Text = "http://";
            this.txtURLTechSpec.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtURLTechSpec_KeyPress);
            this.txtURLTechSpec.Validating += new System.ComponentModel.CancelEventHandler(this.txtURLTechSpec_Validating);
            // 
            // spareSpirEquipBindingSource
            // 
            this.spareSpirEquipBindingSource.DataSource = typeof(Espir_Properties.SpareSpirEquip);
            this.spareSpirEquipBindingSource.CurrentItemChanged += new System.EventHandler(this.spareSpirEquipBindingSource_CurrentItemChanged);
            // 
            // txtURLManufDraw
            // 
            this.txtURLManufDraw.AcceptsReturn = true;
            this.txtURLManufDraw.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtURLManufDraw.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spareSpirEquipBindingSource, "URLManufDraw", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtURLManufDraw.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtURLManufDraw.Location = new System.Drawing.Point(128, 46);
            this.txtURLManufDraw.MaxLength = 255;
            this.txtURLManufDraw.Name = "txtURLManufDraw";
            this.txtURLManufDraw.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtURLManufDraw.Size = new System.Drawing.Size(299, 20);
            this.txtURLManufDraw.TabIndex = 1;
            this.txtURLManufDraw.Text = "http://";
            this.txtURLManufDraw.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtURLManufDraw_KeyPress);
            this.txtURLManufDraw.Validating += new System.ComponentModel.CancelEventHandler(this.txtURLManufDraw_Validating);
            // 
            // txtURLTechManual
            // 
            this.txtURLTechManual.AcceptsReturn = true;
            this.txtURLTechManual.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtURLTechManual.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spareSpirEquipBindingSource, "URLTechManual", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtURLTechManual.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtURLTechManual.Location = new System.Drawing.Point(128, 72);
            this.txtURLTechManual.MaxLength = 255;
            this.txtURLTechManual.Name = "txtURLTechManual";
            this.txtURLTechManual.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtURLTechManual.Size = new System.Drawing.Size(299, 20);
            this.txtURLTechManual.TabIndex = 2;
            this.txtURLTechManual.Text = "http://";
            this.txtURLTechManual.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtURLTechManual_KeyPress);
            this.txtURLTechManual.Validating += new System.ComponentModel.CancelEventHandler(this.txtURLTechManual_Validating);
            // 
            // lblTechSpec
            // 
            this.lblTechSpec.AutoSize = true;
            this.lblTechSpec.BackColor = System.Drawing.SystemColors.Control;
            this.lblTechSpec.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblTechSpec.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblTechSpec.Location = new System.Drawing.Point(6, 24);
            this.lblTechSpec.Name = "lblTechSpec";
            this.lblTechSpec.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblTechSpec.Size = new System.Drawing.Size(49, 13);
            this.lblTechSpec.TabIndex = 64;
            this.lblTechSpec.Text = "Parts list:";
            this.lblTechSpec.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblmanufDraw
            // 
            this.lblmanufDraw.AutoSize = true;
            this.lblmanufDraw.BackColor = System.Drawing.SystemColors.Control;
            this.lblmanufDraw.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblmanufDraw.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblmanufDraw.Location = new System.Drawing.Point(6, 50);
            this.lblmanufDraw.Name = "lblmanufDraw";
            this.lblmanufDraw.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblmanufDraw.Size = new System.Drawing.Size(118, 13);
            this.lblmanufDraw.TabIndex = 67;
            this.lblmanufDraw.Text = "Manufacturer drawings:";
            this.lblmanufDraw.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblManufManual
            // 
            this.lblManufManual.AutoSize = true;
            this.lblManufManual.BackColor = System.Drawing.SystemColors.Control;
            this.lblManufManual.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblManufManual.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblManufManual.Location = new System.Drawing.Point(6, 76);
            this.lblManufManual.Name = "lblManufManual";
            this.lblManufManual.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblManufManual.Size = new System.Drawing.Size(109, 13);
            this.lblManufManual.TabIndex = 70;
            this.lblManufManual.Text = "Maintenance manual:";
            this.lblManufManual.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Frame3
            // 
            this.Frame3.BackColor = System.Drawing.SystemColors.Control;
            this.Frame3.Controls.Add(this.lblCapMaterial);
            this.Frame3.Controls.Add(this.txtEPCArtNo);
            this.Frame3.Controls.Add(this.lblEPCArticleNo);
            this.Frame3.Controls.Add(this.lblMaterial);
            this.Frame3.Controls.Add(this.txtUserDef2);
            this.Frame3.Controls.Add(this.txtUserDef1);
            this.Frame3.Controls.Add(this.lblShelfLife);
            this.Frame3.Controls.Add(this.lblHazardous);
            this.Frame3.Controls.Add(this.lblDimension);
            this.Frame3.Controls.Add(this.lbldim);
            this.Frame3.Controls.Add(this.lblhaz);
            this.Frame3.Controls.Add(this.lblshelf);
            this.Frame3.Controls.Add(this.lblUserDef4);
            this.Frame3.Controls.Add(this.lblUserDef5);
            this.Frame3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame3.Location = new System.Drawing.Point(6, 236);
            this.Frame3.Name = "Frame3";
            this.Frame3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame3.Size = new System.Drawing.Size(468, 196);
            this.Frame3.TabIndex = 126;
            this.Frame3.TabStop = false;
            // 
            // lblCapMaterial
            // 
            this.lblCapMaterial.AutoSize = true;
            this.lblCapMaterial.BackColor = System.Drawing.SystemColors.Control;
            this.lblCapMaterial.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblCapMaterial.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblCapMaterial.Location = new System.Drawing.Point(6, 37);
            this.lblCapMaterial.Name = "lblCapMaterial";
            this.lblCapMaterial.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblCapMaterial.Size = new System.Drawing.Size(47, 13);
            this.lblCapMaterial.TabIndex = 141;
            this.lblCapMaterial.Text = "Material:";
            this.lblCapMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtEPCArtNo
            // 
            this.txtEPCArtNo.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spareSupplierBindingSource, "EPCArtNo", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtEPCArtNo.Location = new System.Drawing.Point(71, 112);
            this.txtEPCArtNo.MaxLength = 20;
            this.txtEPCArtNo.Name = "txtEPCArtNo";
            this.txtEPCArtNo.Size = new System.Drawing.Size(391, 20);
            this.txtEPCArtNo.TabIndex = 85;
            this.txtEPCArtNo.TextChanged += new System.EventHandler(this.txtEPCArtNo_TextChanged);
            this.txtEPCArtNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEPCArtNo_KeyPress);
            this.txtEPCArtNo.Validating += new System.ComponentModel.CancelEventHandler(this.txtEPCArtNo_Validating);
            // 
            // spareSupplierBindingSource
            // 
            this.spareSupplierBindingSource.DataSource = typeof(Espir_Properties.SpareSupplier);
            this.spareSupplierBindingSource.CurrentItemChanged += new System.EventHandler(this.spareSupplierBindingSource_CurrentItemChanged);
            // 
            // lblEPCArticleNo
            // 
            this.lblEPCArticleNo.Location = new System.Drawing.Point(6, 105);
            this.lblEPCArticleNo.Name = "lblEPCArticleNo";
            this.lblEPCArticleNo.Size = new System.Drawing.Size(59, 32);
            this.lblEPCArticleNo.TabIndex = 83;
            this.lblEPCArticleNo.Text = "EPC Article No.:";
            // 
            // lblMaterial
            // 
            this.lblMaterial.BackColor = System.Drawing.SystemColors.Control;
            this.lblMaterial.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMaterial.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblMaterial.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartBindingSource, "SparepartMaterial", true));
            this.lblMaterial.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblMaterial.Location = new System.Drawing.Point(73, 34);
            this.lblMaterial.Name = "lblMaterial";
            this.lblMaterial.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblMaterial.Size = new System.Drawing.Size(211, 19);
            this.lblMaterial.TabIndex = 140;
            this.lblMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMaterial.UseMnemonic = false;
            // 
            // txtUserDef2
            // 
            this.txtUserDef2.BackColor = System.Drawing.SystemColors.Control;
            this.txtUserDef2.Cursor = System.Windows.Forms.Cursors.Default;
            this.txtUserDef2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartBindingSource, "Userdef2", true));
            this.txtUserDef2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtUserDef2.Location = new System.Drawing.Point(73, 138);
            this.txtUserDef2.Multiline = true;
            this.txtUserDef2.Name = "txtUserDef2";
            this.txtUserDef2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtUserDef2.Size = new System.Drawing.Size(389, 50);
            this.txtUserDef2.TabIndex = 129;
            this.txtUserDef2.TextChanged += new System.EventHandler(this.txtUserDef2_TextChanged);
            // 
            // txtUserDef1
            // 
            this.txtUserDef1.BackColor = System.Drawing.SystemColors.Control;
            this.txtUserDef1.Cursor = System.Windows.Forms.Cursors.Default;
            this.txtUserDef1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartBindingSource, "Userdef1", true));
            this.txtUserDef1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtUserDef1.Location = new System.Drawing.Point(71, 56);
            this.txtUserDef1.Multiline = true;
            this.txtUserDef1.Name = "txtUserDef1";
            this.txtUserDef1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtUserDef1.Size = new System.Drawing.Size(391, 50);
            this.txtUserDef1.TabIndex = 128;
            this.txtUserDef1.TextChanged += new System.EventHandler(this.txtUserDef1_TextChanged);
            // 
            // lblShelfLife
            // 
            this.lblShelfLife.BackColor = System.Drawing.SystemColors.Control;
            this.lblShelfLife.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblShelfLife.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblShelfLife.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartBindingSource, "ShelfLife", true));
            this.lblShelfLife.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblShelfLife.Location = new System.Drawing.Point(356, 34);
            this.lblShelfLife.Name = "lblShelfLife";
            this.lblShelfLife.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblShelfLife.Size = new System.Drawing.Size(106, 19);
            this.lblShelfLife.TabIndex = 127;
            this.lblShelfLife.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblShelfLife.UseMnemonic = false;
            // 
            // lblHazardous
            // 
            this.lblHazardous.BackColor = System.Drawing.SystemColors.Control;
            this.lblHazardous.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHazardous.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblHazardous.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartBindingSource, "Hazardous", true));
            this.lblHazardous.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblHazardous.Location = new System.Drawing.Point(356, 10);
            this.lblHazardous.Name = "lblHazardous";
            this.lblHazardous.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblHazardous.Size = new System.Drawing.Size(106, 19);
            this.lblHazardous.TabIndex = 126;
            this.lblHazardous.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblHazardous.UseMnemonic = false;
            // 
            // lblDimension
            // 
            this.lblDimension.BackColor = System.Drawing.SystemColors.Control;
            this.lblDimension.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDimension.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblDimension.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartBindingSource, "Dimension", true));
            this.lblDimension.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDimension.Location = new System.Drawing.Point(73, 10);
            this.lblDimension.Name = "lblDimension";
            this.lblDimension.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblDimension.Size = new System.Drawing.Size(211, 19);
            this.lblDimension.TabIndex = 125;
            this.lblDimension.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDimension.UseMnemonic = false;
            // 
            // lbldim
            // 
            this.lbldim.AutoSize = true;
            this.lbldim.BackColor = System.Drawing.SystemColors.Control;
            this.lbldim.Cursor = System.Windows.Forms.Cursors.Default;
            this.lbldim.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbldim.Location = new System.Drawing.Point(5, 13);
            this.lbldim.Name = "lbldim";
            this.lbldim.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbldim.Size = new System.Drawing.Size(64, 13);
            this.lbldim.TabIndex = 93;
            this.lbldim.Text = "Dimensions:";
            this.lbldim.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblhaz
            // 
            this.lblhaz.AutoSize = true;
            this.lblhaz.BackColor = System.Drawing.SystemColors.Control;
            this.lblhaz.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblhaz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblhaz.Location = new System.Drawing.Point(289, 13);
            this.lblhaz.Name = "lblhaz";
            this.lblhaz.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblhaz.Size = new System.Drawing.Size(61, 13);
            this.lblhaz.TabIndex = 96;
            this.lblhaz.Text = "Hazardous:";
            this.lblhaz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblshelf
            // 
            this.lblshelf.AutoSize = true;
            this.lblshelf.BackColor = System.Drawing.SystemColors.Control;
            this.lblshelf.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblshelf.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblshelf.Location = new System.Drawing.Point(300, 37);
            this.lblshelf.Name = "lblshelf";
            this.lblshelf.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblshelf.Size = new System.Drawing.Size(50, 13);
            this.lblshelf.TabIndex = 97;
            this.lblshelf.Text = "Shelf life:";
            this.lblshelf.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUserDef4
            // 
            this.lblUserDef4.BackColor = System.Drawing.SystemColors.Control;
            this.lblUserDef4.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblUserDef4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblUserDef4.Location = new System.Drawing.Point(6, 59);
            this.lblUserDef4.Name = "lblUserDef4";
            this.lblUserDef4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblUserDef4.Size = new System.Drawing.Size(68, 50);
            this.lblUserDef4.TabIndex = 98;
            this.lblUserDef4.Text = "Extra mfr. info:";
            // 
            // lblUserDef5
            // 
            this.lblUserDef5.BackColor = System.Drawing.SystemColors.Control;
            this.lblUserDef5.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblUserDef5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblUserDef5.Location = new System.Drawing.Point(4, 141);
            this.lblUserDef5.Name = "lblUserDef5";
            this.lblUserDef5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblUserDef5.Size = new System.Drawing.Size(64, 50);
            this.lblUserDef5.TabIndex = 99;
            this.lblUserDef5.Text = "Advisor info:";
            // 
            // Frame1
            // 
            this.Frame1.BackColor = System.Drawing.SystemColors.Control;
            this.Frame1.Controls.Add(this.txtSPEqMfcAbbrevName);
            this.Frame1.Controls.Add(this._CmdEquipManuf_3);
            this.Frame1.Controls.Add(this.txtSPEquipManuPartNo);
            this.Frame1.Controls.Add(this.Label45);
            this.Frame1.Controls.Add(this.Label38);
            this.Frame1.Controls.Add(this.cmbSPEquipManuName);
            this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.Location = new System.Drawing.Point(6, 16);
            this.Frame1.Name = "Frame1";
            this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame1.Size = new System.Drawing.Size(468, 71);
            this.Frame1.TabIndex = 101;
            this.Frame1.TabStop = false;
            this.Frame1.Text = "Equipment manufacturer";
            // 
            // txtSPEqMfcAbbrevName
            // 
            this.txtSPEqMfcAbbrevName.Location = new System.Drawing.Point(386, 44);
            this.txtSPEqMfcAbbrevName.MaxLength = 8;
            this.txtSPEqMfcAbbrevName.Name = "txtSPEqMfcAbbrevName";
            this.txtSPEqMfcAbbrevName.ReadOnly = true;
            this.txtSPEqMfcAbbrevName.Size = new System.Drawing.Size(76, 20);
            this.txtSPEqMfcAbbrevName.TabIndex = 192;
            // 
            // txtSPEquipManuPartNo
            // 
            this.txtSPEquipManuPartNo.BackColor = System.Drawing.SystemColors.Control;
            this.txtSPEquipManuPartNo.Cursor = System.Windows.Forms.Cursors.Default;
            this.txtSPEquipManuPartNo.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spareSupplierBindingSource, "SupplOrderNumb", true));
            this.txtSPEquipManuPartNo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtSPEquipManuPartNo.Location = new System.Drawing.Point(73, 19);
            this.txtSPEquipManuPartNo.Name = "txtSPEquipManuPartNo";
            this.txtSPEquipManuPartNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSPEquipManuPartNo.Size = new System.Drawing.Size(367, 20);
            this.txtSPEquipManuPartNo.TabIndex = 118;
            this.txtSPEquipManuPartNo.TextChanged += new System.EventHandler(this.txtSPEquipManuPartNo_TextChanged);
            // 
            // Label45
            // 
            this.Label45.AutoSize = true;
            this.Label45.BackColor = System.Drawing.SystemColors.Control;
            this.Label45.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label45.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label45.Location = new System.Drawing.Point(5, 47);
            this.Label45.Name = "Label45";
            this.Label45.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label45.Size = new System.Drawing.Size(58, 13);
            this.Label45.TabIndex = 74;
            this.Label45.Text = "Name mfr.:";
            // 
            // Label38
            // 
            this.Label38.AutoSize = true;
            this.Label38.BackColor = System.Drawing.SystemColors.Control;
            this.Label38.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label38.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label38.Location = new System.Drawing.Point(5, 22);
            this.Label38.Name = "Label38";
            this.Label38.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label38.Size = new System.Drawing.Size(67, 13);
            this.Label38.TabIndex = 73;
            this.Label38.Text = "Part number:";
            // 
            // cmbSPEquipManuName
            // 
            this.cmbSPEquipManuName.BackColor = System.Drawing.SystemColors.Control;
            this.cmbSPEquipManuName.CausesValidation = false;
            this.cmbSPEquipManuName.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.spareSupplierBindingSource, "CompanyID", true));
            this.cmbSPEquipManuName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cmbSPEquipManuName.Enabled = false;
            this.cmbSPEquipManuName.Location = new System.Drawing.Point(73, 44);
            this.cmbSPEquipManuName.Name = "cmbSPEquipManuName";
            this.cmbSPEquipManuName.Size = new System.Drawing.Size(277, 19);
            this.cmbSPEquipManuName.TabIndex = 119;
            this.cmbSPEquipManuName.TextChanged += new System.EventHandler(this.cmbSPEquipManuName_TextChanged);
            this.cmbSPEquipManuName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbSPEquipManuName_KeyDown);
            this.cmbSPEquipManuName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbSPEquipManuName_KeyPress);
            // 
            // txtSPPosNo
            // 
            this.txtSPPosNo.AcceptsReturn = true;
            this.txtSPPosNo.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtSPPosNo.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spareSpirEquipBindingSource, "PosNo", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtSPPosNo.Location = new System.Drawing.Point(79, 213);
            this.txtSPPosNo.MaxLength = 80;
            this.txtSPPosNo.Name = "txtSPPosNo";
            this.txtSPPosNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSPPosNo.Size = new System.Drawing.Size(211, 20);
            this.txtSPPosNo.TabIndex = 125;
            this.txtSPPosNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSPPosNo_KeyPress);
            this.txtSPPosNo.Validating += new System.ComponentModel.CancelEventHandler(this.txtSPPosNo_Validating);
            // 
            // txtSPPartPerUnit
            // 
            this.txtSPPartPerUnit.AcceptsReturn = true;
            this.txtSPPartPerUnit.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtSPPartPerUnit.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spareSpirEquipBindingSource, "NoPartsEquip", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtSPPartPerUnit.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSPPartPerUnit.Location = new System.Drawing.Point(378, 213);
            this.txtSPPartPerUnit.MaxLength = 5;
            this.txtSPPartPerUnit.Name = "txtSPPartPerUnit";
            this.txtSPPartPerUnit.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSPPartPerUnit.Size = new System.Drawing.Size(47, 20);
            this.txtSPPartPerUnit.TabIndex = 126;
            this.txtSPPartPerUnit.Tag = "SAP";
            this.txtSPPartPerUnit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSPPartPerUnit_KeyPress);
            this.txtSPPartPerUnit.Validating += new System.ComponentModel.CancelEventHandler(this.txtSPPartPerUnit_Validating);
            // 
            // txtSPDrawNo
            // 
            this.txtSPDrawNo.AcceptsReturn = true;
            this.txtSPDrawNo.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtSPDrawNo.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spareSpirEquipBindingSource, "DrawNo", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtSPDrawNo.Location = new System.Drawing.Point(79, 190);
            this.txtSPDrawNo.MaxLength = 80;
            this.txtSPDrawNo.Name = "txtSPDrawNo";
            this.txtSPDrawNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSPDrawNo.Size = new System.Drawing.Size(179, 20);
            this.txtSPDrawNo.TabIndex = 123;
            this.txtSPDrawNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSPDrawNo_KeyPress);
            this.txtSPDrawNo.Validating += new System.ComponentModel.CancelEventHandler(this.txtSPDrawNo_Validating);
            // 
            // lblSPDeliveryTime
            // 
            this.lblSPDeliveryTime.BackColor = System.Drawing.SystemColors.Control;
            this.lblSPDeliveryTime.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSPDeliveryTime.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblSPDeliveryTime.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spareSupplierBindingSource, "SupplDelivTime", true));
            this.lblSPDeliveryTime.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSPDeliveryTime.Location = new System.Drawing.Point(378, 190);
            this.lblSPDeliveryTime.Name = "lblSPDeliveryTime";
            this.lblSPDeliveryTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblSPDeliveryTime.Size = new System.Drawing.Size(47, 19);
            this.lblSPDeliveryTime.TabIndex = 124;
            this.lblSPDeliveryTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSPDeliveryTime.UseMnemonic = false;
            this.lblSPDeliveryTime.TextChanged += new System.EventHandler(this.lblSPDeliveryTime_TextChanged);
            // 
            // lblSPUnitPrice
            // 
            this.lblSPUnitPrice.BackColor = System.Drawing.SystemColors.Control;
            this.lblSPUnitPrice.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSPUnitPrice.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblSPUnitPrice.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spareSupplierBindingSource, "SupplPrice", true));
            this.lblSPUnitPrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSPUnitPrice.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSPUnitPrice.Location = new System.Drawing.Point(347, 166);
            this.lblSPUnitPrice.Name = "lblSPUnitPrice";
            this.lblSPUnitPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblSPUnitPrice.Size = new System.Drawing.Size(78, 19);
            this.lblSPUnitPrice.TabIndex = 123;
            this.lblSPUnitPrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSPUnitPrice.UseMnemonic = false;
            this.lblSPUnitPrice.TextChanged += new System.EventHandler(this.lblSPUnitPrice_TextChanged);
            // 
            // txtSpDescription
            // 
            this.txtSpDescription.BackColor = System.Drawing.SystemColors.Control;
            this.txtSpDescription.Cursor = System.Windows.Forms.Cursors.Default;
            this.txtSpDescription.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartBindingSource, "SpareDescr", true));
            this.txtSpDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSpDescription.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtSpDescription.Location = new System.Drawing.Point(79, 166);
            this.txtSpDescription.Name = "txtSpDescription";
            this.txtSpDescription.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSpDescription.Size = new System.Drawing.Size(211, 20);
            this.txtSpDescription.TabIndex = 122;
            this.txtSpDescription.TextChanged += new System.EventHandler(this.txtSpDescription_TextChanged);
            // 
            // Label11
            // 
            this.Label11.AutoSize = true;
            this.Label11.BackColor = System.Drawing.SystemColors.Control;
            this.Label11.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label11.Location = new System.Drawing.Point(5, 216);
            this.Label11.Name = "Label11";
            this.Label11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label11.Size = new System.Drawing.Size(65, 13);
            this.Label11.TabIndex = 60;
            this.Label11.Text = "Position no.:";
            this.Label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDeliveTimeType
            // 
            this.lblDeliveTimeType.AutoSize = true;
            this.lblDeliveTimeType.BackColor = System.Drawing.SystemColors.Control;
            this.lblDeliveTimeType.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblDeliveTimeType.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spareSupplierBindingSource, "LeadTimeType", true));
            this.lblDeliveTimeType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDeliveTimeType.Location = new System.Drawing.Point(424, 193);
            this.lblDeliveTimeType.Name = "lblDeliveTimeType";
            this.lblDeliveTimeType.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblDeliveTimeType.Size = new System.Drawing.Size(41, 13);
            this.lblDeliveTimeType.TabIndex = 115;
            this.lblDeliveTimeType.Text = "Weeks";
            this.lblDeliveTimeType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDeliveTimeType.UseMnemonic = false;
            this.lblDeliveTimeType.TextChanged += new System.EventHandler(this.lblDeliveTimeType_TextChanged);
            // 
            // lblCurrency
            // 
            this.lblCurrency.BackColor = System.Drawing.SystemColors.Control;
            this.lblCurrency.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblCurrency.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spareSupplierBindingSource, "Currency", true));
            this.lblCurrency.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblCurrency.Location = new System.Drawing.Point(431, 170);
            this.lblCurrency.Name = "lblCurrency";
            this.lblCurrency.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblCurrency.Size = new System.Drawing.Size(37, 13);
            this.lblCurrency.TabIndex = 114;
            this.lblCurrency.Text = "Currency";
            this.lblCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCurrency.UseMnemonic = false;
            this.lblCurrency.TextChanged += new System.EventHandler(this.lblCurrency_TextChanged);
            // 
            // lblUnitsofMes
            // 
            this.lblUnitsofMes.BackColor = System.Drawing.SystemColors.Control;
            this.lblUnitsofMes.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblUnitsofMes.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblUnitsofMes.Location = new System.Drawing.Point(427, 216);
            this.lblUnitsofMes.Name = "lblUnitsofMes";
            this.lblUnitsofMes.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblUnitsofMes.Size = new System.Drawing.Size(41, 13);
            this.lblUnitsofMes.TabIndex = 108;
            this.lblUnitsofMes.Text = "UoM";
            this.lblUnitsofMes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label56
            // 
            this.Label56.AutoSize = true;
            this.Label56.BackColor = System.Drawing.SystemColors.Control;
            this.Label56.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label56.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label56.Location = new System.Drawing.Point(300, 216);
            this.Label56.Name = "Label56";
            this.Label56.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label56.Size = new System.Drawing.Size(72, 13);
            this.Label56.TabIndex = 0;
            this.Label56.Text = "Parts per unit:";
            this.Label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label54
            // 
            this.Label54.AutoSize = true;
            this.Label54.BackColor = System.Drawing.SystemColors.Control;
            this.Label54.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label54.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label54.Location = new System.Drawing.Point(302, 193);
            this.Label54.Name = "Label54";
            this.Label54.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label54.Size = new System.Drawing.Size(70, 13);
            this.Label54.TabIndex = 77;
            this.Label54.Text = "Delivery time:";
            this.Label54.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label53
            // 
            this.Label53.AutoSize = true;
            this.Label53.BackColor = System.Drawing.SystemColors.Control;
            this.Label53.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label53.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label53.Location = new System.Drawing.Point(5, 193);
            this.Label53.Name = "Label53";
            this.Label53.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label53.Size = new System.Drawing.Size(67, 13);
            this.Label53.TabIndex = 56;
            this.Label53.Text = "Drawing no.:";
            this.Label53.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label51
            // 
            this.Label51.AutoSize = true;
            this.Label51.BackColor = System.Drawing.SystemColors.Control;
            this.Label51.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label51.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label51.Location = new System.Drawing.Point(5, 170);
            this.Label51.Name = "Label51";
            this.Label51.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label51.Size = new System.Drawing.Size(63, 13);
            this.Label51.TabIndex = 75;
            this.Label51.Text = "Description:";
            this.Label51.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label50
            // 
            this.Label50.AutoSize = true;
            this.Label50.BackColor = System.Drawing.SystemColors.Control;
            this.Label50.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label50.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label50.Location = new System.Drawing.Point(293, 169);
            this.Label50.Name = "Label50";
            this.Label50.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label50.Size = new System.Drawing.Size(55, 13);
            this.Label50.TabIndex = 76;
            this.Label50.Text = "Unit price:";
            this.Label50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fraSpir
            // 
            this.fraSpir.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fraSpir.BackColor = System.Drawing.SystemColors.Control;
            this.fraSpir.Controls.Add(this.pnlSPIRAdvisor);
            this.fraSpir.Controls.Add(this.lblPurchaseOrder);
            this.fraSpir.Controls.Add(this.txtPurchaseOrder);
            this.fraSpir.Controls.Add(this.txtRevisionNo);
            this.fraSpir.Controls.Add(this.txtPlantNo);
            this.fraSpir.Controls.Add(this.txtPlant);
            this.fraSpir.Controls.Add(this.txtSpirDescription);
            this.fraSpir.Controls.Add(this.cmdSuppInfo);
            this.fraSpir.Controls.Add(this.cmdProjectInfo);
            this.fraSpir.Controls.Add(this.txtSupplierRef);
            this.fraSpir.Controls.Add(this.txtRemarks);
            this.fraSpir.Controls.Add(this.Label14);
            this.fraSpir.Controls.Add(this.Label13);
            this.fraSpir.Controls.Add(this.lblRevisionNo);
            this.fraSpir.Controls.Add(this.Label1);
            this.fraSpir.Controls.Add(this.Label2);
            this.fraSpir.Controls.Add(this.Label3);
            this.fraSpir.Controls.Add(this.Label20);
            this.fraSpir.Controls.Add(this.txtEquipmentSupplier);
            this.fraSpir.Controls.Add(this.cmbEquipSupp);
            this.fraSpir.Controls.Add(this.lblContactPerson);
            this.fraSpir.Controls.Add(this.Label5);
            this.fraSpir.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fraSpir.Location = new System.Drawing.Point(3, 34);
            this.fraSpir.Margin = new System.Windows.Forms.Padding(0);
            this.fraSpir.Name = "fraSpir";
            this.fraSpir.Size = new System.Drawing.Size(478, 560);
            this.fraSpir.TabIndex = 0;
            this.fraSpir.TabStop = false;
            this.fraSpir.Text = "SPIR";
            this.fraSpir.VisibleChanged += new System.EventHandler(this.fraSpir_VisibleChanged);
            // 
            // pnlSPIRAdvisor
            // 
            this.pnlSPIRAdvisor.Controls.Add(this.fraGridEntrySimulation);
            this.pnlSPIRAdvisor.Controls.Add(this.txtSPIRReviewComments);
            this.pnlSPIRAdvisor.Controls.Add(this.txtSpirNo);
            this.pnlSPIRAdvisor.Controls.Add(this.Label7);
            this.pnlSPIRAdvisor.Controls.Add(this.lblSPIRReviewComments);
            this.pnlSPIRAdvisor.Location = new System.Drawing.Point(6, 217);
            this.pnlSPIRAdvisor.Name = "pnlSPIRAdvisor";
            this.pnlSPIRAdvisor.Size = new System.Drawing.Size(469, 343);
            this.pnlSPIRAdvisor.TabIndex = 162;
            // 
            // fraGridEntrySimulation
            // 
            this.fraGridEntrySimulation.BackColor = System.Drawing.SystemColors.Control;
            this.fraGridEntrySimulation.Controls.Add(this.btnSendToUser);
            this.fraGridEntrySimulation.Controls.Add(this.cmbNext);
            this.fraGridEntrySimulation.Controls.Add(this.chkNotification);
            this.fraGridEntrySimulation.Controls.Add(this.cmbPrevious);
            this.fraGridEntrySimulation.Controls.Add(this.grdEntrySim);
            this.fraGridEntrySimulation.Controls.Add(this.cmdUpLine);
            this.fraGridEntrySimulation.Controls.Add(this.cmdDownLine);
            this.fraGridEntrySimulation.Controls.Add(this.cmdDeleteLine);
            this.fraGridEntrySimulation.Controls.Add(this.cmdInsertLine);
            this.fraGridEntrySimulation.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fraGridEntrySimulation.Location = new System.Drawing.Point(7, 29);
            this.fraGridEntrySimulation.Name = "fraGridEntrySimulation";
            this.fraGridEntrySimulation.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fraGridEntrySimulation.Size = new System.Drawing.Size(457, 239);
            this.fraGridEntrySimulation.TabIndex = 147;
            this.fraGridEntrySimulation.TabStop = false;
            // 
            // btnSendToUser
            // 
            this.btnSendToUser.Location = new System.Drawing.Point(174, 155);
            this.btnSendToUser.Name = "btnSendToUser";
            this.btnSendToUser.Size = new System.Drawing.Size(111, 55);
            this.btnSendToUser.TabIndex = 161;
            this.btnSendToUser.Text = "Send to user";
            this.btnSendToUser.UseVisualStyleBackColor = true;
            this.btnSendToUser.Click += new System.EventHandler(this.btnSendToUser_Click);
            // 
            // cmbNext
            // 
            this.cmbNext.Location = new System.Drawing.Point(290, 155);
            this.cmbNext.Name = "cmbNext";
            this.cmbNext.Size = new System.Drawing.Size(161, 55);
            this.cmbNext.TabIndex = 1;
            this.cmbNext.Text = "Move to ...";
            this.cmbNext.UseVisualStyleBackColor = true;
            this.cmbNext.Click += new System.EventHandler(this.cmbNext_Click);
            // 
            // chkNotification
            // 
            this.chkNotification.AutoSize = true;
            this.chkNotification.Location = new System.Drawing.Point(5, 216);
            this.chkNotification.Name = "chkNotification";
            this.chkNotification.Size = new System.Drawing.Size(169, 17);
            this.chkNotification.TabIndex = 155;
            this.chkNotification.Text = "Notify next user with an e-mail.";
            this.chkNotification.UseVisualStyleBackColor = true;
            // 
            // cmbPrevious
            // 
            this.cmbPrevious.Location = new System.Drawing.Point(5, 155);
            this.cmbPrevious.Name = "cmbPrevious";
            this.cmbPrevious.Size = new System.Drawing.Size(163, 55);
            this.cmbPrevious.TabIndex = 0;
            this.cmbPrevious.Text = "Move to ....";
            this.cmbPrevious.UseVisualStyleBackColor = true;
            this.cmbPrevious.Click += new System.EventHandler(this.cmbPrevious_Click);
            // 
            // grdEntrySim
            // 
            this.grdEntrySim.AllowEdit = true;
            this.grdEntrySim.AllowSelectionChange = true;
            this.grdEntrySim.AllowUserToAddRows = false;
            this.grdEntrySim.AllowUserToDeleteRows = false;
            this.grdEntrySim.AllowUserToResizeRows = false;
            this.grdEntrySim.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grdEntrySim.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.grdEntrySim.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdEntrySim.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.grdEntrySim.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdEntrySim.ColumnPropertiesRecovery = null;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdEntrySim.DefaultCellStyle = dataGridViewCellStyle5;
            this.grdEntrySim.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.grdEntrySim.Location = new System.Drawing.Point(6, 12);
            this.grdEntrySim.MultiSelect = false;
            this.grdEntrySim.Name = "grdEntrySim";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdEntrySim.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.grdEntrySim.RowHeadersVisible = false;
            this.grdEntrySim.RowHeadersWidth = 15;
            this.grdEntrySim.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.grdEntrySim.RowTemplate.Height = 15;
            this.grdEntrySim.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.grdEntrySim.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.grdEntrySim.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdEntrySim.Size = new System.Drawing.Size(386, 139);
            this.grdEntrySim.TabIndex = 159;
            this.grdEntrySim.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdEntrySim_CellLeave);
            this.grdEntrySim.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.grdEntrySim_DataError);
            // 
            // txtSPIRReviewComments
            // 
            this.txtSPIRReviewComments.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spirBindingSource, "SPIRReviewComments", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtSPIRReviewComments.Location = new System.Drawing.Point(103, 274);
            this.txtSPIRReviewComments.Multiline = true;
            this.txtSPIRReviewComments.Name = "txtSPIRReviewComments";
            this.txtSPIRReviewComments.Size = new System.Drawing.Size(356, 63);
            this.txtSPIRReviewComments.TabIndex = 160;
            this.txtSPIRReviewComments.TextChanged += new System.EventHandler(this.txtSPIRReviewComments_TextChanged);
            this.txtSPIRReviewComments.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSPIRReviewComments_KeyPress);
            // 
            // spirBindingSource
            // 
            this.spirBindingSource.DataSource = typeof(Espir_Properties.Spir);
            this.spirBindingSource.CurrentItemChanged += new System.EventHandler(this.spirBindingSource_CurrentItemChanged);
            // 
            // txtSpirNo
            // 
            this.txtSpirNo.AcceptsReturn = true;
            this.txtSpirNo.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtSpirNo.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spirBindingSource, "AdvSpirNo", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtSpirNo.Location = new System.Drawing.Point(104, 3);
            this.txtSpirNo.MaxLength = 18;
            this.txtSpirNo.Name = "txtSpirNo";
            this.txtSpirNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSpirNo.Size = new System.Drawing.Size(195, 20);
            this.txtSpirNo.TabIndex = 0;
            this.txtSpirNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSpirNo_KeyPress);
            this.txtSpirNo.Validating += new System.ComponentModel.CancelEventHandler(this.txtSpirNo_Validating);
            // 
            // Label7
            // 
            this.Label7.AutoSize = true;
            this.Label7.BackColor = System.Drawing.SystemColors.Control;
            this.Label7.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label7.Location = new System.Drawing.Point(2, 6);
            this.Label7.Name = "Label7";
            this.Label7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label7.Size = new System.Drawing.Size(80, 13);
            this.Label7.TabIndex = 22;
            this.Label7.Text = "Requisition no.:";
            // 
            // lblSPIRReviewComments
            // 
            this.lblSPIRReviewComments.Location = new System.Drawing.Point(9, 277);
            this.lblSPIRReviewComments.Name = "lblSPIRReviewComments";
            this.lblSPIRReviewComments.Size = new System.Drawing.Size(63, 44);
            this.lblSPIRReviewComments.TabIndex = 159;
            this.lblSPIRReviewComments.Text = "Review comments:";
            // 
            // lblPurchaseOrder
            // 
            this.lblPurchaseOrder.AutoSize = true;
            this.lblPurchaseOrder.BackColor = System.Drawing.SystemColors.Control;
            this.lblPurchaseOrder.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblPurchaseOrder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblPurchaseOrder.Location = new System.Drawing.Point(6, 197);
            this.lblPurchaseOrder.Name = "lblPurchaseOrder";
            this.lblPurchaseOrder.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblPurchaseOrder.Size = new System.Drawing.Size(95, 13);
            this.lblPurchaseOrder.TabIndex = 26;
            this.lblPurchaseOrder.Text = "Eqpt. purch. order:";
            this.lblPurchaseOrder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPurchaseOrder
            // 
            this.txtPurchaseOrder.AcceptsReturn = true;
            this.txtPurchaseOrder.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtPurchaseOrder.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spirBindingSource, "PurchaseOrder", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtPurchaseOrder.Location = new System.Drawing.Point(110, 194);
            this.txtPurchaseOrder.MaxLength = 30;
            this.txtPurchaseOrder.Name = "txtPurchaseOrder";
            this.txtPurchaseOrder.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtPurchaseOrder.Size = new System.Drawing.Size(195, 20);
            this.txtPurchaseOrder.TabIndex = 9;
            this.txtPurchaseOrder.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPurchaseOrder_KeyPress);
            this.txtPurchaseOrder.Validating += new System.ComponentModel.CancelEventHandler(this.txtPurchaseOrder_Validating);
            // 
            // txtRevisionNo
            // 
            this.txtRevisionNo.Location = new System.Drawing.Point(110, 168);
            this.txtRevisionNo.Name = "txtRevisionNo";
            this.txtRevisionNo.ReadOnly = true;
            this.txtRevisionNo.Size = new System.Drawing.Size(35, 20);
            this.txtRevisionNo.TabIndex = 156;
            this.txtRevisionNo.TabStop = false;
            // 
            // txtPlantNo
            // 
            this.txtPlantNo.Location = new System.Drawing.Point(341, 93);
            this.txtPlantNo.MaxLength = 50;
            this.txtPlantNo.Name = "txtPlantNo";
            this.txtPlantNo.Size = new System.Drawing.Size(124, 20);
            this.txtPlantNo.TabIndex = 5;
            this.txtPlantNo.TextChanged += new System.EventHandler(this.txtPlantNo_TextChanged);
            this.txtPlantNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPlantNo_KeyPress);
            this.txtPlantNo.Validating += new System.ComponentModel.CancelEventHandler(this.txtPlantNo_Validating);
            // 
            // txtPlant
            // 
            this.txtPlant.Location = new System.Drawing.Point(110, 91);
            this.txtPlant.MaxLength = 30;
            this.txtPlant.Name = "txtPlant";
            this.txtPlant.Size = new System.Drawing.Size(148, 20);
            this.txtPlant.TabIndex = 4;
            this.txtPlant.TextChanged += new System.EventHandler(this.txtPlant_TextChanged);
            this.txtPlant.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPlant_KeyPress);
            this.txtPlant.Validating += new System.ComponentModel.CancelEventHandler(this.txtPlant_Validating);
            // 
            // txtSpirDescription
            // 
            this.txtSpirDescription.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spirBindingSource, "SpirDescrip", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtSpirDescription.Location = new System.Drawing.Point(109, 15);
            this.txtSpirDescription.MaxLength = 40;
            this.txtSpirDescription.Name = "txtSpirDescription";
            this.txtSpirDescription.Size = new System.Drawing.Size(356, 20);
            this.txtSpirDescription.TabIndex = 0;
            this.txtSpirDescription.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSpirDescription_KeyPress);
            this.txtSpirDescription.Validating += new System.ComponentModel.CancelEventHandler(this.txtSpirDescription_Validating);
            // 
            // cmdSuppInfo
            // 
            this.cmdSuppInfo.BackColor = System.Drawing.SystemColors.Control;
            this.cmdSuppInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdSuppInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdSuppInfo.Location = new System.Drawing.Point(440, 40);
            this.cmdSuppInfo.Name = "cmdSuppInfo";
            this.cmdSuppInfo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdSuppInfo.Size = new System.Drawing.Size(25, 21);
            this.cmdSuppInfo.TabIndex = 2;
            this.cmdSuppInfo.Text = "...";
            this.cmdSuppInfo.UseVisualStyleBackColor = true;
            this.cmdSuppInfo.Click += new System.EventHandler(this.cmdSuppInfo_Click);
            // 
            // cmdProjectInfo
            // 
            this.cmdProjectInfo.BackColor = System.Drawing.SystemColors.Control;
            this.cmdProjectInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdProjectInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdProjectInfo.Location = new System.Drawing.Point(151, 166);
            this.cmdProjectInfo.Name = "cmdProjectInfo";
            this.cmdProjectInfo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdProjectInfo.Size = new System.Drawing.Size(87, 23);
            this.cmdProjectInfo.TabIndex = 7;
            this.cmdProjectInfo.Text = "Revision info";
            this.cmdProjectInfo.UseVisualStyleBackColor = true;
            this.cmdProjectInfo.Click += new System.EventHandler(this.cmdProjectInfo_Click);
            // 
            // txtSupplierRef
            // 
            this.txtSupplierRef.AcceptsReturn = true;
            this.txtSupplierRef.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtSupplierRef.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spirBindingSource, "SupplRef", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtSupplierRef.Location = new System.Drawing.Point(341, 67);
            this.txtSupplierRef.MaxLength = 10;
            this.txtSupplierRef.Name = "txtSupplierRef";
            this.txtSupplierRef.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSupplierRef.Size = new System.Drawing.Size(124, 20);
            this.txtSupplierRef.TabIndex = 3;
            this.txtSupplierRef.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSupplierRef_KeyPress);
            this.txtSupplierRef.Validating += new System.ComponentModel.CancelEventHandler(this.txtSupplierRef_Validating);
            // 
            // txtRemarks
            // 
            this.txtRemarks.AcceptsReturn = true;
            this.txtRemarks.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtRemarks.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spirBindingSource, "Remarks", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtRemarks.Location = new System.Drawing.Point(110, 117);
            this.txtRemarks.MaxLength = 132;
            this.txtRemarks.Multiline = true;
            this.txtRemarks.Name = "txtRemarks";
            this.txtRemarks.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtRemarks.Size = new System.Drawing.Size(355, 45);
            this.txtRemarks.TabIndex = 6;
            this.txtRemarks.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRemarks_KeyPress);
            this.txtRemarks.Validating += new System.ComponentModel.CancelEventHandler(this.txtRemarks_Validating);
            // 
            // Label14
            // 
            this.Label14.BackColor = System.Drawing.SystemColors.Control;
            this.Label14.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label14.Location = new System.Drawing.Point(268, 96);
            this.Label14.Name = "Label14";
            this.Label14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label14.Size = new System.Drawing.Size(80, 20);
            this.Label14.TabIndex = 12;
            this.Label14.Text = "Plant number:";
            // 
            // Label13
            // 
            this.Label13.AutoSize = true;
            this.Label13.BackColor = System.Drawing.SystemColors.Control;
            this.Label13.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label13.Location = new System.Drawing.Point(6, 96);
            this.Label13.Name = "Label13";
            this.Label13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label13.Size = new System.Drawing.Size(63, 13);
            this.Label13.TabIndex = 10;
            this.Label13.Text = "Plant name:";
            // 
            // lblRevisionNo
            // 
            this.lblRevisionNo.AutoSize = true;
            this.lblRevisionNo.BackColor = System.Drawing.SystemColors.Control;
            this.lblRevisionNo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblRevisionNo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblRevisionNo.Location = new System.Drawing.Point(6, 170);
            this.lblRevisionNo.Name = "lblRevisionNo";
            this.lblRevisionNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblRevisionNo.Size = new System.Drawing.Size(51, 13);
            this.lblRevisionNo.TabIndex = 16;
            this.lblRevisionNo.Text = "Revision:";
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label1.Location = new System.Drawing.Point(6, 43);
            this.Label1.Name = "Label1";
            this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label1.Size = new System.Drawing.Size(99, 13);
            this.Label1.TabIndex = 3;
            this.Label1.Text = "Equipment supplier:";
            // 
            // Label2
            // 
            this.Label2.BackColor = System.Drawing.SystemColors.Control;
            this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label2.Location = new System.Drawing.Point(6, 63);
            this.Label2.Name = "Label2";
            this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label2.Size = new System.Drawing.Size(97, 33);
            this.Label2.TabIndex = 6;
            this.Label2.Text = "Contact person (suppl):";
            // 
            // Label3
            // 
            this.Label3.BackColor = System.Drawing.SystemColors.Control;
            this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label3.Location = new System.Drawing.Point(256, 70);
            this.Label3.Name = "Label3";
            this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label3.Size = new System.Drawing.Size(87, 16);
            this.Label3.TabIndex = 8;
            this.Label3.Text = "Suppl SPIR ref.:";
            // 
            // Label20
            // 
            this.Label20.BackColor = System.Drawing.SystemColors.Control;
            this.Label20.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label20.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label20.Location = new System.Drawing.Point(6, 120);
            this.Label20.Name = "Label20";
            this.Label20.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label20.Size = new System.Drawing.Size(100, 27);
            this.Label20.TabIndex = 14;
            this.Label20.Text = "Commercial conditions:";
            // 
            // txtEquipmentSupplier
            // 
            this.txtEquipmentSupplier.Location = new System.Drawing.Point(109, 40);
            this.txtEquipmentSupplier.Name = "txtEquipmentSupplier";
            this.txtEquipmentSupplier.Size = new System.Drawing.Size(324, 20);
            this.txtEquipmentSupplier.TabIndex = 158;
            // 
            // cmbEquipSupp
            // 
            this.cmbEquipSupp.CausesValidation = false;
            this.cmbEquipSupp.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbEquipSupp.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.spirBindingSource, "EquipmSuppl", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cmbEquipSupp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEquipSupp.Location = new System.Drawing.Point(110, 41);
            this.cmbEquipSupp.Name = "cmbEquipSupp";
            this.cmbEquipSupp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbEquipSupp.Size = new System.Drawing.Size(323, 21);
            this.cmbEquipSupp.TabIndex = 1;
            this.cmbEquipSupp.SelectedIndexChanged += new System.EventHandler(this.cmbEquipSupp_SelectedIndexChanged);
            this.cmbEquipSupp.EnabledChanged += new System.EventHandler(this.cmbEquipSupp_EnabledChanged);
            this.cmbEquipSupp.TextChanged += new System.EventHandler(this.cmbEquipSupp_TextChanged);
            // 
            // lblContactPerson
            // 
            this.lblContactPerson.AutoEllipsis = true;
            this.lblContactPerson.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblContactPerson.Location = new System.Drawing.Point(110, 66);
            this.lblContactPerson.Name = "lblContactPerson";
            this.lblContactPerson.Size = new System.Drawing.Size(149, 20);
            this.lblContactPerson.TabIndex = 157;
            this.lblContactPerson.UseMnemonic = false;
            this.lblContactPerson.TextChanged += new System.EventHandler(this.lblContactPerson_TextChanged);
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.BackColor = System.Drawing.SystemColors.Control;
            this.Label5.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label5.Location = new System.Drawing.Point(6, 18);
            this.Label5.Name = "Label5";
            this.Label5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label5.Size = new System.Drawing.Size(89, 13);
            this.Label5.TabIndex = 1;
            this.Label5.Text = "SPIR description:";
            // 
            // cmdEquipDetails
            // 
            this.cmdEquipDetails.Location = new System.Drawing.Point(0, 159);
            this.cmdEquipDetails.Name = "cmdEquipDetails";
            this.cmdEquipDetails.Size = new System.Drawing.Size(73, 48);
            this.cmdEquipDetails.TabIndex = 14;
            this.cmdEquipDetails.Text = "Review equipment";
            this.cmdEquipDetails.UseVisualStyleBackColor = true;
            this.cmdEquipDetails.Visible = false;
            this.cmdEquipDetails.Click += new System.EventHandler(this.cmdEquipDetails_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(0, 36);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(73, 23);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "&Close";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // contextMnuTreeview
            // 
            this.contextMnuTreeview.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAdd,
            this.mnuCopySpir,
            this.mnuCopyEquipment,
            this.mnuDelete});
            this.contextMnuTreeview.Name = "contextMnuTreeview";
            this.contextMnuTreeview.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.contextMnuTreeview.Size = new System.Drawing.Size(153, 92);
            this.contextMnuTreeview.TabStop = true;
            // 
            // mnuAdd
            // 
            this.mnuAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddEquip,
            this.mnuAddSubEquip,
            this.mnuAddSpare});
            this.mnuAdd.Enabled = false;
            this.mnuAdd.Name = "mnuAdd";
            this.mnuAdd.Size = new System.Drawing.Size(152, 22);
            this.mnuAdd.Text = "&Add";
            // 
            // mnuAddEquip
            // 
            this.mnuAddEquip.Enabled = false;
            this.mnuAddEquip.Name = "mnuAddEquip";
            this.mnuAddEquip.Size = new System.Drawing.Size(146, 22);
            this.mnuAddEquip.Text = "E&quipment";
            this.mnuAddEquip.Click += new System.EventHandler(this.mnuAddEquip_Click);
            // 
            // mnuAddSubEquip
            // 
            this.mnuAddSubEquip.Enabled = false;
            this.mnuAddSubEquip.Name = "mnuAddSubEquip";
            this.mnuAddSubEquip.Size = new System.Drawing.Size(146, 22);
            this.mnuAddSubEquip.Text = "S&ub-Equipment";
            this.mnuAddSubEquip.Click += new System.EventHandler(this.mnuAddSubEquip_Click);
            // 
            // mnuAddSpare
            // 
            this.mnuAddSpare.Enabled = false;
            this.mnuAddSpare.Name = "mnuAddSpare";
            this.mnuAddSpare.Size = new System.Drawing.Size(146, 22);
            this.mnuAddSpare.Text = "&Spare Part";
            this.mnuAddSpare.Click += new System.EventHandler(this.mnuAddSpare_Click);
            // 
            // mnuCopySpir
            // 
            this.mnuCopySpir.Enabled = false;
            this.mnuCopySpir.Name = "mnuCopySpir";
            this.mnuCopySpir.Size = new System.Drawing.Size(152, 22);
            this.mnuCopySpir.Text = "&Copy Spir";
            this.mnuCopySpir.Click += new System.EventHandler(this.mnuCopySpir_Click);
            // 
            // mnuCopyEquipment
            // 
            this.mnuCopyEquipment.Enabled = false;
            this.mnuCopyEquipment.Name = "mnuCopyEquipment";
            this.mnuCopyEquipment.Size = new System.Drawing.Size(152, 22);
            this.mnuCopyEquipment.Text = "C&opy Equipment";
            this.mnuCopyEquipment.Click += new System.EventHandler(this.mnuCopyEquipment_Click);
            // 
            // mnuDelete
            // 
            this.mnuDelete.Enabled = false;
            this.mnuDelete.Name = "mnuDelete";
            this.mnuDelete.Size = new System.Drawing.Size(152, 22);
            this.mnuDelete.Text = "&Delete";
            this.mnuDelete.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // contextMnuLSpine
            // 
            this.contextMnuLSpine.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuChangeUser});
            this.contextMnuLSpine.Name = "contextMnuTreeview";
            this.contextMnuLSpine.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.contextMnuLSpine.Size = new System.Drawing.Size(153, 48);
            this.contextMnuLSpine.TabStop = true;
            // 
            // mnuChangeUser
            // 
            this.mnuChangeUser.Name = "mnuChangeUser";
            this.mnuChangeUser.Size = new System.Drawing.Size(152, 22);
            this.mnuChangeUser.Text = "&Login as user ...";
            this.mnuChangeUser.Click += new System.EventHandler(this.mnuChangeUser_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.SystemColors.Desktop;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel1.Controls.Add(this.RolesAndUsersSpine);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(3, 3, 0, 3);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel2.Controls.Add(this.TwoColumnGrid);
            this.splitContainer1.Size = new System.Drawing.Size(900, 667);
            this.splitContainer1.SplitterDistance = 125;
            this.splitContainer1.SplitterWidth = 3;
            this.splitContainer1.TabIndex = 196;
            this.splitContainer1.TabStop = false;
            // 
            // RolesAndUsersSpine
            // 
            this.RolesAndUsersSpine.AutoSize = true;
            this.RolesAndUsersSpine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.RolesAndUsersSpine.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.RolesAndUsersSpine.BackColor = System.Drawing.Color.Transparent;
            this.RolesAndUsersSpine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.RolesAndUsersSpine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RolesAndUsersSpine.Location = new System.Drawing.Point(3, 3);
            this.RolesAndUsersSpine.Margin = new System.Windows.Forms.Padding(4);
            this.RolesAndUsersSpine.MinimumSize = new System.Drawing.Size(25, 400);
            this.RolesAndUsersSpine.Name = "RolesAndUsersSpine";
            this.RolesAndUsersSpine.Size = new System.Drawing.Size(122, 661);
            this.RolesAndUsersSpine.TabIndex = 0;
            this.RolesAndUsersSpine.TabStop = false;
            this.RolesAndUsersSpine.RoleClicked += new Rentetix.Components.LeftSpine.SplineEventHandler(this.leftSpine1_RoleClicked);
            this.RolesAndUsersSpine.RoleButton1Clicked += new Rentetix.Components.LeftSpine.SplineEventHandler(this.leftSpine1_RoleButton1Clicked);
            this.RolesAndUsersSpine.RoleButton2Clicked += new Rentetix.Components.LeftSpine.SplineEventHandler(this.leftSpine1_RoleButton2Clicked);
            this.RolesAndUsersSpine.RoleButton3Clicked += new Rentetix.Components.LeftSpine.SplineEventHandler(this.leftSpine1_RoleButton3Clicked);
            this.RolesAndUsersSpine.RoleButton4Clicked += new Rentetix.Components.LeftSpine.SplineEventHandler(this.leftSpine1_RoleButton4Clicked);
            this.RolesAndUsersSpine.RoleButton5Clicked += new Rentetix.Components.LeftSpine.SplineEventHandler(this.leftSpine1_RoleButton5Clicked);
            this.RolesAndUsersSpine.RoleButton6Clicked += new Rentetix.Components.LeftSpine.SplineEventHandler(this.leftSpine1_RoleButton6Clicked);
            this.RolesAndUsersSpine.RoleButton7Clicked += new Rentetix.Components.LeftSpine.SplineEventHandler(this.leftSpine1_RoleButton7Clicked);
            this.RolesAndUsersSpine.RoleButton8Clicked += new Rentetix.Components.LeftSpine.SplineEventHandler(this.leftSpine1_RoleButton8Clicked);
            this.RolesAndUsersSpine.RightClick += new Rentetix.Components.LeftSpine.SplineMouseEventHandler(this.leftSpine1_RightClick);
            this.RolesAndUsersSpine.LeftClick += new Rentetix.Components.LeftSpine.SplineMouseEventHandler(this.leftSpine1_LeftClick);
            this.RolesAndUsersSpine.ItemClick += new Rentetix.Components.LeftSpine.SplineToolStripItemClickedEventHandler(this.leftSpine1_ItemClick);
            // 
            // TwoColumnGrid
            // 
            this.TwoColumnGrid.ColumnCount = 2;
            this.TwoColumnGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 89.89501F));
            this.TwoColumnGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.10499F));
            this.TwoColumnGrid.Controls.Add(this.buttonPanel, 1, 0);
            this.TwoColumnGrid.Controls.Add(this.splitContainer2, 0, 0);
            this.TwoColumnGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TwoColumnGrid.Location = new System.Drawing.Point(0, 0);
            this.TwoColumnGrid.Name = "TwoColumnGrid";
            this.TwoColumnGrid.RowCount = 1;
            this.TwoColumnGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.TwoColumnGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.TwoColumnGrid.Size = new System.Drawing.Size(772, 667);
            this.TwoColumnGrid.TabIndex = 5;
            // 
            // buttonPanel
            // 
            this.buttonPanel.AutoSize = true;
            this.buttonPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonPanel.Controls.Add(this.cmdOk);
            this.buttonPanel.Controls.Add(this.cmdCancel);
            this.buttonPanel.Controls.Add(this.cmdCancelPrintDate);
            this.buttonPanel.Controls.Add(this.cmdEditSparePart);
            this.buttonPanel.Controls.Add(this.cmdEquipDetails);
            this.buttonPanel.Controls.Add(this.cmdFind);
            this.buttonPanel.Controls.Add(this.cmdCodeSpPart);
            this.buttonPanel.Controls.Add(this.cmdCreatePartsDesc);
            this.buttonPanel.Controls.Add(this.cmdAdvice);
            this.buttonPanel.Controls.Add(this.cmdAddEquipment);
            this.buttonPanel.Controls.Add(this.cmdAddSparepart);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonPanel.Location = new System.Drawing.Point(696, 3);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(73, 661);
            this.buttonPanel.TabIndex = 119;
            // 
            // splitContainer2
            // 
            this.splitContainer2.BackColor = System.Drawing.SystemColors.Desktop;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer2.Panel1.Controls.Add(this.SpirTreeView);
            this.splitContainer2.Panel1.Controls.Add(this.panel1);
            this.splitContainer2.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer2.Panel1.Padding = new System.Windows.Forms.Padding(1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.AutoScroll = true;
            this.splitContainer2.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer2.Panel2.Controls.Add(this.fraProject);
            this.splitContainer2.Panel2.Controls.Add(this.fraSpir);
            this.splitContainer2.Panel2.Controls.Add(this.fraEquipment);
            this.splitContainer2.Panel2.Controls.Add(this.fraSpPart);
            this.splitContainer2.Panel2.Padding = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.splitContainer2.Size = new System.Drawing.Size(693, 667);
            this.splitContainer2.SplitterDistance = 190;
            this.splitContainer2.SplitterWidth = 3;
            this.splitContainer2.TabIndex = 119;
            this.splitContainer2.TabStop = false;
            // 
            // SpirTreeView
            // 
            this.SpirTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SpirTreeView.HideSelection = false;
            this.SpirTreeView.HotTracking = true;
            this.SpirTreeView.ImageIndex = 0;
            this.SpirTreeView.ImageList = this.ImageList1;
            this.SpirTreeView.Indent = 15;
            this.SpirTreeView.Location = new System.Drawing.Point(1, 37);
            this.SpirTreeView.Name = "SpirTreeView";
            this.SpirTreeView.SelectedImageIndex = 0;
            this.SpirTreeView.ShowNodeToolTips = true;
            this.SpirTreeView.Size = new System.Drawing.Size(188, 605);
            this.SpirTreeView.TabIndex = 1;
            this.SpirTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.SpirTreeView_BeforeExpand);
            this.SpirTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.SpirTreeView_BeforeSelect);
            this.SpirTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.SpirTreeView_AfterSelect);
            this.SpirTreeView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SpirTreeView_KeyUp);
            this.SpirTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SpirTreeView_MouseUp);
            this.SpirTreeView.Resize += new System.EventHandler(this.SpirTreeView_Resize);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.label18);
            this.panel1.Controls.Add(this.txtTotalNoOfSPIRS);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(1, 642);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.MinimumSize = new System.Drawing.Size(0, 24);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(3);
            this.panel1.Size = new System.Drawing.Size(188, 24);
            this.panel1.TabIndex = 3;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.BackColor = System.Drawing.SystemColors.Control;
            this.label18.Cursor = System.Windows.Forms.Cursors.Default;
            this.label18.Dock = System.Windows.Forms.DockStyle.Right;
            this.label18.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label18.Location = new System.Drawing.Point(25, 3);
            this.label18.MinimumSize = new System.Drawing.Size(0, 18);
            this.label18.Name = "label18";
            this.label18.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label18.Size = new System.Drawing.Size(99, 18);
            this.label18.TabIndex = 78;
            this.label18.Text = "Total no. of SPIRS:";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtTotalNoOfSPIRS
            // 
            this.txtTotalNoOfSPIRS.BackColor = System.Drawing.SystemColors.Control;
            this.txtTotalNoOfSPIRS.Cursor = System.Windows.Forms.Cursors.Default;
            this.txtTotalNoOfSPIRS.Dock = System.Windows.Forms.DockStyle.Right;
            this.txtTotalNoOfSPIRS.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtTotalNoOfSPIRS.Location = new System.Drawing.Point(124, 3);
            this.txtTotalNoOfSPIRS.Name = "txtTotalNoOfSPIRS";
            this.txtTotalNoOfSPIRS.ReadOnly = true;
            this.txtTotalNoOfSPIRS.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtTotalNoOfSPIRS.Size = new System.Drawing.Size(61, 20);
            this.txtTotalNoOfSPIRS.TabIndex = 118;
            this.txtTotalNoOfSPIRS.TextChanged += new System.EventHandler(this.txtSPEquipManuPartNo_TextChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox1.Controls.Add(this.rbSortByDescription);
            this.groupBox1.Controls.Add(this.rbSortByPO);
            this.groupBox1.Controls.Add(this.rbSortByRole);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(1, 1);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox1.MinimumSize = new System.Drawing.Size(0, 36);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(6, 0, 6, 3);
            this.groupBox1.Size = new System.Drawing.Size(188, 36);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Sort by";
            // 
            // rbSortByDescription
            // 
            this.rbSortByDescription.AutoSize = true;
            this.rbSortByDescription.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbSortByDescription.Location = new System.Drawing.Point(99, 13);
            this.rbSortByDescription.MinimumSize = new System.Drawing.Size(0, 16);
            this.rbSortByDescription.Name = "rbSortByDescription";
            this.rbSortByDescription.Size = new System.Drawing.Size(78, 20);
            this.rbSortByDescription.TabIndex = 3;
            this.rbSortByDescription.Text = "Description";
            this.rbSortByDescription.UseVisualStyleBackColor = true;
            this.rbSortByDescription.CheckedChanged += new System.EventHandler(this.rbSortByDescription_CheckedChanged);
            this.rbSortByDescription.Click += new System.EventHandler(this.rbSortByDescription_CheckedChanged);
            // 
            // rbSortByPO
            // 
            this.rbSortByPO.AutoSize = true;
            this.rbSortByPO.Checked = true;
            this.rbSortByPO.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbSortByPO.Location = new System.Drawing.Point(53, 13);
            this.rbSortByPO.MinimumSize = new System.Drawing.Size(0, 16);
            this.rbSortByPO.Name = "rbSortByPO";
            this.rbSortByPO.Size = new System.Drawing.Size(46, 20);
            this.rbSortByPO.TabIndex = 2;
            this.rbSortByPO.TabStop = true;
            this.rbSortByPO.Text = "P.O.";
            this.rbSortByPO.UseVisualStyleBackColor = true;
            this.rbSortByPO.CheckedChanged += new System.EventHandler(this.rbSortByPO_CheckedChanged);
            this.rbSortByPO.Click += new System.EventHandler(this.rbSortByPO_CheckedChanged);
            // 
            // rbSortByRole
            // 
            this.rbSortByRole.AutoSize = true;
            this.rbSortByRole.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbSortByRole.Location = new System.Drawing.Point(6, 13);
            this.rbSortByRole.MinimumSize = new System.Drawing.Size(0, 16);
            this.rbSortByRole.Name = "rbSortByRole";
            this.rbSortByRole.Size = new System.Drawing.Size(47, 20);
            this.rbSortByRole.TabIndex = 4;
            this.rbSortByRole.TabStop = true;
            this.rbSortByRole.Text = "Role";
            this.rbSortByRole.UseVisualStyleBackColor = true;
            this.rbSortByRole.CheckedChanged += new System.EventHandler(this.rbSortByRole_CheckedChanged);
            this.rbSortByRole.Click += new System.EventHandler(this.rbSortByRole_CheckedChanged);
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // equipmentUnitsBindingSource
            // 
            this.equipmentUnitsBindingSource.DataMember = "EquipmentUnits";
            this.equipmentUnitsBindingSource.DataSource = this.equipBindingSource;
            // 
            // errorProviderSAPMMArtNo
            // 
            this.errorProviderSAPMMArtNo.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProviderSAPMMArtNo.ContainerControl = this;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.pasteCtrlVToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(140, 48);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.ShiftKey | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteCtrlVToolStripMenuItem
            // 
            this.pasteCtrlVToolStripMenuItem.Name = "pasteCtrlVToolStripMenuItem";
            this.pasteCtrlVToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.pasteCtrlVToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.pasteCtrlVToolStripMenuItem.Text = "Paste";
            this.pasteCtrlVToolStripMenuItem.Click += new System.EventHandler(this.pasteCtrlVToolStripMenuItem_Click);
            // 
            // mdiOverview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.ClientSize = new System.Drawing.Size(900, 667);
            this.ControlBox = false;
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "mdiOverview";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.mdiOverview_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.mdiOverview_FormClosed);
            this.Load += new System.EventHandler(this.mdiOverview_Load);
            this.Frame2.ResumeLayout(false);
            this.Frame2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sparepartBindingSource)).EndInit();
            this.fraProject.ResumeLayout(false);
            this.fraProject.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.projectBindingSource)).EndInit();
            this.fraEquipment.ResumeLayout(false);
            this.fraEquipment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.equipBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdEquipSerNumbers)).EndInit();
            this.fraEqAdvisor.ResumeLayout(false);
            this.fraEqAdvisor.PerformLayout();
            this.fraSpPart.ResumeLayout(false);
            this.fraSpPart.PerformLayout();
            this.fraSpAdvisor.ResumeLayout(false);
            this.fraSpAdvisor.PerformLayout();
            this.fraSpComments.ResumeLayout(false);
            this.fraSpComments.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spareAdviceBindingSource)).EndInit();
            this.Frame4.ResumeLayout(false);
            this.Frame4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spareSpirEquipBindingSource)).EndInit();
            this.Frame3.ResumeLayout(false);
            this.Frame3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spareSupplierBindingSource)).EndInit();
            this.Frame1.ResumeLayout(false);
            this.Frame1.PerformLayout();
            this.fraSpir.ResumeLayout(false);
            this.fraSpir.PerformLayout();
            this.pnlSPIRAdvisor.ResumeLayout(false);
            this.pnlSPIRAdvisor.PerformLayout();
            this.fraGridEntrySimulation.ResumeLayout(false);
            this.fraGridEntrySimulation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdEntrySim)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spirBindingSource)).EndInit();
            this.contextMnuTreeview.ResumeLayout(false);
            this.contextMnuLSpine.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.TwoColumnGrid.ResumeLayout(false);
            this.TwoColumnGrid.PerformLayout();
            this.buttonPanel.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.equipmentUnitsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderSAPMMArtNo)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
