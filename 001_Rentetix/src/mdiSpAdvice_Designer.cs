/*
 * Builds the spare part advice form's controls, data bindings and event handlers.
 */
namespace Rentetix {
	public partial class mdiSpAdvice : System.Windows.Forms.Form {
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mdiSpAdvice));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.lblDeliveryTimeType = new System.Windows.Forms.Label();
			this.spareSupplierBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.lblTotalSparePartsInstalled = new System.Windows.Forms.Label();
			this.lblTotalSpares = new System.Windows.Forms.Label();
			this.lblLastPriceUpdate = new System.Windows.Forms.Label();
			this.txtEqOrgPartno = new Rentetix.Components.EspirTextBox();
			this.sparepartBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.lblLastPriceUpdateInput = new System.Windows.Forms.Label();
			this.txtOrgmanName = new Rentetix.Components.EspirTextBox();
			this.txtEQmanName = new Rentetix.Components.EspirTextBox();
			this.txtEqmanPartno = new Rentetix.Components.EspirTextBox();
			this.txtSpDescription = new Rentetix.Components.EspirTextBox();
			this.ImageList = new System.Windows.Forms.ImageList(this.components);
			this.cmdMatch = new System.Windows.Forms.Button();
			this.SpTreeview = new System.Windows.Forms.TreeView();
			this.lblSpDeliveryTime = new System.Windows.Forms.Label();
			this.cmdOk = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SparePartInformation = new System.Windows.Forms.GroupBox();
			this.lblDateFormat = new System.Windows.Forms.Label();
			this.lblUnitPriceType = new System.Windows.Forms.Label();
			this.lblSpUnitPrice = new System.Windows.Forms.Label();
			this.lblDeliveryTime = new System.Windows.Forms.Label();
			this.lblUnitPrice = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.lblNameManufacturer = new System.Windows.Forms.Label();
			this.lblOrgManufacturerPartNo = new System.Windows.Forms.Label();
			this.lblEquipmentNameManufacturer = new System.Windows.Forms.Label();
			this.lblEquipmentPartNo = new System.Windows.Forms.Label();
			this.lblOrginalManufacturer = new System.Windows.Forms.Label();
			this.lblEquipmentManufacturer = new System.Windows.Forms.Label();
			this.cmbSpirDescription = new System.Windows.Forms.ComboBox();
			this.SpirInformation = new System.Windows.Forms.GroupBox();
			this.txtSupplRef = new Rentetix.Components.EspirTextBox();
			this.spirBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.lblSpirNo = new System.Windows.Forms.Label();
			this.lblSupplierRef = new System.Windows.Forms.Label();
			this.labelSpirNo = new System.Windows.Forms.Label();
			this.lblSpirDescription = new System.Windows.Forms.Label();
			this.fraAdvisor = new System.Windows.Forms.Panel();
			this.dgvSparePartAdvice = new Rentetix.Components.VistaGrid();
			this.SparePartAdvice = new System.Windows.Forms.GroupBox();
			this.txtSupInitial = new Rentetix.Components.EspirTextBox();
			this.txtSupNormOper = new Rentetix.Components.EspirTextBox();
			this.txtSupCommis = new Rentetix.Components.EspirTextBox();
			this.lblTotalsparesSup = new System.Windows.Forms.Label();
			this.lblCommission = new System.Windows.Forms.Label();
			this.lblInitial = new System.Windows.Forms.Label();
			this.lblNormalOperation = new System.Windows.Forms.Label();
			this.SpartPartAdvice = new System.Windows.Forms.GroupBox();
			this.grpbxSharingScope = new System.Windows.Forms.GroupBox();
			this.rbScopeDatabase = new System.Windows.Forms.RadioButton();
			this.rbScopeRegion = new System.Windows.Forms.RadioButton();
			this.rbScopeProject = new System.Windows.Forms.RadioButton();
			this.lblUoM = new System.Windows.Forms.Label();
			this.lblSAPMMArticleNo = new System.Windows.Forms.Label();
			this.txtSAPMMArtNo = new Rentetix.Components.EspirTextBox();
			this.txtEPCNorm = new Rentetix.Components.EspirTextBox();
			this.sparepartAdviceBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.txtEPCInit = new Rentetix.Components.EspirTextBox();
			this.txtEPCComm = new Rentetix.Components.EspirTextBox();
			this.lblEPCCommission = new System.Windows.Forms.Label();
			this.lblEPCNormalOperation = new System.Windows.Forms.Label();
			this.lblEPCInitial = new System.Windows.Forms.Label();
			this.lblEPC = new System.Windows.Forms.Label();
			this.lblEPCArticleNo = new System.Windows.Forms.Label();
			this.txtEPCArtNo = new Rentetix.Components.EspirTextBox();
			this.pbSAPMatch = new System.Windows.Forms.PictureBox();
			this.txtEmergencyStock = new Rentetix.Components.EspirTextBox();
			this.txtMinimalStock = new Rentetix.Components.EspirTextBox();
			this.mskArtNo = new System.Windows.Forms.MaskedTextBox();
			this.txtOrderqty = new Rentetix.Components.EspirTextBox();
			this.txtAdvNormOper = new Rentetix.Components.EspirTextBox();
			this.txtAdvInit = new Rentetix.Components.EspirTextBox();
			this.txtAdvCommis = new Rentetix.Components.EspirTextBox();
			this.txtSuppNormOper = new Rentetix.Components.EspirTextBox();
			this.txtSuppInit = new Rentetix.Components.EspirTextBox();
			this.txtSuppCommis = new Rentetix.Components.EspirTextBox();
			this.lblAdvisorCommission = new System.Windows.Forms.Label();
			this.lblSupplierCommission = new System.Windows.Forms.Label();
			this.lblEmergencyStock = new System.Windows.Forms.Label();
			this.lblMinimumStock = new System.Windows.Forms.Label();
			this.lblSparePartIndicator = new System.Windows.Forms.Label();
			this.lblTotalNoOfPartsInstalled = new System.Windows.Forms.Label();
			this.lblTotalsparesAdv = new System.Windows.Forms.Label();
			this.lblSPIndicator = new System.Windows.Forms.Label();
			this.lblAdvisorNormalOperation = new System.Windows.Forms.Label();
			this.lblAdvisorInitial = new System.Windows.Forms.Label();
			this.lblSupplierNormalOperation = new System.Windows.Forms.Label();
			this.lblSupplierInitial = new System.Windows.Forms.Label();
			this.lblOrderQuantity = new System.Windows.Forms.Label();
			this.lblArticleNo = new System.Windows.Forms.Label();
			this.lblAdvisor = new System.Windows.Forms.Label();
			this.lblSupplier = new System.Windows.Forms.Label();
			this.lblSparepartindicatorInput = new System.Windows.Forms.Label();
			this.lblTypeIndicator = new System.Windows.Forms.Label();
			this.cmbTypeIndicator = new System.Windows.Forms.ComboBox();
			this.cmbPartIndicator = new System.Windows.Forms.ComboBox();
			this.errorProviderSparePart = new System.Windows.Forms.ErrorProvider(this.components);
			this.errorProviderSparePartAdvice = new System.Windows.Forms.ErrorProvider(this.components);
			this.btnSaveNext = new System.Windows.Forms.Button();
			this.btnCopy = new System.Windows.Forms.Button();
			this.cmdUnmerge = new System.Windows.Forms.Button();
			this.cmdDuplicateTest = new System.Windows.Forms.Button();
			this.errorProviderGeneral = new System.Windows.Forms.ErrorProvider(this.components);
			this.btnSAP = new System.Windows.Forms.Button();
			this.errorProviderAdvisorGrid = new System.Windows.Forms.ErrorProvider(this.components);
			this.errorProviderSAPMMArtno = new System.Windows.Forms.ErrorProvider(this.components);
			this.spareSpirEquipBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pasteCtrlVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.txtSupplRefPO = new Rentetix.Components.EspirTextBox();
			((System.ComponentModel.ISupportInitialize)(this.spareSupplierBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sparepartBindingSource)).BeginInit();
			this.SparePartInformation.SuspendLayout();
			this.SpirInformation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spirBindingSource)).BeginInit();
			this.fraAdvisor.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvSparePartAdvice)).BeginInit();
			this.SparePartAdvice.SuspendLayout();
			this.SpartPartAdvice.SuspendLayout();
			this.grpbxSharingScope.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sparepartAdviceBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbSAPMatch)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderSparePart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderSparePartAdvice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderGeneral)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderAdvisorGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderSAPMMArtno)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spareSpirEquipBindingSource)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblDeliveryTimeType
			// 
			this.lblDeliveryTimeType.BackColor = System.Drawing.SystemColors.Control;
			this.lblDeliveryTimeType.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblDeliveryTimeType.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spareSupplierBindingSource, "LeadTimeType", true));
			this.lblDeliveryTimeType.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDeliveryTimeType.Location = new System.Drawing.Point(166, 212);
			this.lblDeliveryTimeType.Name = "lblDeliveryTimeType";
			this.lblDeliveryTimeType.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblDeliveryTimeType.Size = new System.Drawing.Size(41, 17);
			this.lblDeliveryTimeType.TabIndex = 72;
			this.lblDeliveryTimeType.Text = "D/W/M";
			this.lblDeliveryTimeType.UseMnemonic = false;
			this.lblDeliveryTimeType.TextChanged += new System.EventHandler(this.lblDeliveryTimeType_TextChanged);
			// 
			// spareSupplierBindingSource
			// 
			this.spareSupplierBindingSource.DataSource = typeof(Espir_Properties.SpareSupplier);
			// 
			// lblTotalSparePartsInstalled
			// 
			this.lblTotalSparePartsInstalled.AutoSize = true;
			this.lblTotalSparePartsInstalled.BackColor = System.Drawing.SystemColors.Control;
			this.lblTotalSparePartsInstalled.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblTotalSparePartsInstalled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblTotalSparePartsInstalled.Location = new System.Drawing.Point(212, 212);
			this.lblTotalSparePartsInstalled.Name = "lblTotalSparePartsInstalled";
			this.lblTotalSparePartsInstalled.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblTotalSparePartsInstalled.Size = new System.Drawing.Size(130, 13);
			this.lblTotalSparePartsInstalled.TabIndex = 71;
			this.lblTotalSparePartsInstalled.Text = "Total spare parts installed:";
			this.lblTotalSparePartsInstalled.Visible = false;
			// 
			// lblTotalSpares
			// 
			this.lblTotalSpares.BackColor = System.Drawing.SystemColors.Control;
			this.lblTotalSpares.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblTotalSpares.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblTotalSpares.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblTotalSpares.Location = new System.Drawing.Point(345, 210);
			this.lblTotalSpares.Name = "lblTotalSpares";
			this.lblTotalSpares.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblTotalSpares.Size = new System.Drawing.Size(80, 19);
			this.lblTotalSpares.TabIndex = 70;
			this.lblTotalSpares.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTotalSpares.Visible = false;
			// 
			// lblLastPriceUpdate
			// 
			this.lblLastPriceUpdate.BackColor = System.Drawing.SystemColors.Control;
			this.lblLastPriceUpdate.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblLastPriceUpdate.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblLastPriceUpdate.Location = new System.Drawing.Point(263, 185);
			this.lblLastPriceUpdate.Name = "lblLastPriceUpdate";
			this.lblLastPriceUpdate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblLastPriceUpdate.Size = new System.Drawing.Size(92, 17);
			this.lblLastPriceUpdate.TabIndex = 69;
			this.lblLastPriceUpdate.Text = "Last price update:";
			// 
			// txtEqOrgPartno
			// 
			this.txtEqOrgPartno.BackColor = System.Drawing.SystemColors.Control;
			this.txtEqOrgPartno.Cursor = System.Windows.Forms.Cursors.Default;
			this.txtEqOrgPartno.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartBindingSource, "ManuFactOrderNo", true));
			this.txtEqOrgPartno.ForeColor = System.Drawing.SystemColors.ControlText;
			this.txtEqOrgPartno.Location = new System.Drawing.Point(73, 102);
			this.txtEqOrgPartno.Name = "txtEqOrgPartno";
			this.txtEqOrgPartno.ReadOnly = true;
			this.txtEqOrgPartno.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtEqOrgPartno.Size = new System.Drawing.Size(352, 20);
			this.txtEqOrgPartno.TabIndex = 58;
			this.txtEqOrgPartno.TextChanged += new System.EventHandler(this.txtEqOrgPartno_TextChanged);
			// 
			// sparepartBindingSource
			// 
			this.sparepartBindingSource.DataSource = typeof(Espir_Properties.Sparepart);
			this.sparepartBindingSource.CurrentItemChanged += new System.EventHandler(this.sparepartBindingSource_CurrentItemChanged);
			// 
			// lblLastPriceUpdateInput
			// 
			this.lblLastPriceUpdateInput.BackColor = System.Drawing.SystemColors.Control;
			this.lblLastPriceUpdateInput.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblLastPriceUpdateInput.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblLastPriceUpdateInput.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spareSupplierBindingSource, "SupplDate", true));
			this.lblLastPriceUpdateInput.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblLastPriceUpdateInput.Location = new System.Drawing.Point(361, 183);
			this.lblLastPriceUpdateInput.Name = "lblLastPriceUpdateInput";
			this.lblLastPriceUpdateInput.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblLastPriceUpdateInput.Size = new System.Drawing.Size(64, 19);
			this.lblLastPriceUpdateInput.TabIndex = 68;
			this.lblLastPriceUpdateInput.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblLastPriceUpdateInput.UseMnemonic = false;
			this.lblLastPriceUpdateInput.TextChanged += new System.EventHandler(this.lblLastPriceUpdate_TextChanged);
			// 
			// txtOrgmanName
			// 
			this.txtOrgmanName.BackColor = System.Drawing.SystemColors.Control;
			this.txtOrgmanName.Cursor = System.Windows.Forms.Cursors.Default;
			this.txtOrgmanName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartBindingSource, "Manufact", true));
			this.txtOrgmanName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.txtOrgmanName.Location = new System.Drawing.Point(73, 126);
			this.txtOrgmanName.Name = "txtOrgmanName";
			this.txtOrgmanName.ReadOnly = true;
			this.txtOrgmanName.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtOrgmanName.Size = new System.Drawing.Size(352, 20);
			this.txtOrgmanName.TabIndex = 57;
			this.txtOrgmanName.TextChanged += new System.EventHandler(this.txtOrgmanName_TextChanged);
			// 
			// txtEQmanName
			// 
			this.txtEQmanName.BackColor = System.Drawing.SystemColors.Control;
			this.txtEQmanName.Cursor = System.Windows.Forms.Cursors.Default;
			this.txtEQmanName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.txtEQmanName.Location = new System.Drawing.Point(73, 59);
			this.txtEQmanName.Name = "txtEQmanName";
			this.txtEQmanName.ReadOnly = true;
			this.txtEQmanName.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtEQmanName.Size = new System.Drawing.Size(352, 20);
			this.txtEQmanName.TabIndex = 56;
			// 
			// txtEqmanPartno
			// 
			this.txtEqmanPartno.BackColor = System.Drawing.SystemColors.Control;
			this.txtEqmanPartno.Cursor = System.Windows.Forms.Cursors.Default;
			this.txtEqmanPartno.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spareSupplierBindingSource, "SupplOrderNumb", true));
			this.txtEqmanPartno.ForeColor = System.Drawing.SystemColors.ControlText;
			this.txtEqmanPartno.Location = new System.Drawing.Point(73, 36);
			this.txtEqmanPartno.Name = "txtEqmanPartno";
			this.txtEqmanPartno.ReadOnly = true;
			this.txtEqmanPartno.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtEqmanPartno.Size = new System.Drawing.Size(352, 20);
			this.txtEqmanPartno.TabIndex = 55;
			this.txtEqmanPartno.TextChanged += new System.EventHandler(this.txtEqmanPartno_TextChanged);
			// 
			// txtSpDescription
			// 
			this.txtSpDescription.BackColor = System.Drawing.SystemColors.Control;
			this.txtSpDescription.Cursor = System.Windows.Forms.Cursors.Default;
			this.txtSpDescription.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartBindingSource, "SpareDescr", true));
			this.txtSpDescription.ForeColor = System.Drawing.SystemColors.ControlText;
			this.txtSpDescription.Location = new System.Drawing.Point(73, 162);
			this.txtSpDescription.Name = "txtSpDescription";
			this.txtSpDescription.ReadOnly = true;
			this.txtSpDescription.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtSpDescription.Size = new System.Drawing.Size(352, 20);
			this.txtSpDescription.TabIndex = 54;
			this.txtSpDescription.TextChanged += new System.EventHandler(this.txtSpDescription_TextChanged);
			// 
			// ImageList
			// 
			this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
			this.ImageList.TransparentColor = System.Drawing.Color.White;
			this.ImageList.Images.SetKeyName(0, "EQUIPMENT");
			this.ImageList.Images.SetKeyName(1, "SPAREPART_ADVICE");
			this.ImageList.Images.SetKeyName(2, "SPAREPART_ORDER_QUANTITY");
			this.ImageList.Images.SetKeyName(3, "SPAREPART_REQUISITION");
			this.ImageList.Images.SetKeyName(4, "SPAREPART_RECEIVED");
			this.ImageList.Images.SetKeyName(5, "SPAREPART_ADVICE_DUPLICATE");
			this.ImageList.Images.SetKeyName(6, "SPAREPART_ORDER_QUANTITY_DUPLICATE");
			this.ImageList.Images.SetKeyName(7, "SPAREPART_REQUISITION_DUPLICATE");
			this.ImageList.Images.SetKeyName(8, "SPAREPART_RECEIVED_DUPLICATE");
			// 
			// cmdMatch
			// 
			this.cmdMatch.BackColor = System.Drawing.SystemColors.Control;
			this.cmdMatch.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdMatch.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdMatch.Location = new System.Drawing.Point(774, 555);
			this.cmdMatch.Name = "cmdMatch";
			this.cmdMatch.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdMatch.Size = new System.Drawing.Size(75, 23);
			this.cmdMatch.TabIndex = 7;
			this.cmdMatch.Text = "&Merge";
			this.cmdMatch.UseVisualStyleBackColor = true;
			this.cmdMatch.Click += new System.EventHandler(this.cmdMatch_Click);
			// 
			// SpTreeview
			// 
			this.SpTreeview.HideSelection = false;
			this.SpTreeview.ImageIndex = 0;
			this.SpTreeview.ImageList = this.ImageList;
			this.SpTreeview.Indent = 12;
			this.SpTreeview.Location = new System.Drawing.Point(14, 115);
			this.SpTreeview.Name = "SpTreeview";
			this.SpTreeview.SelectedImageIndex = 0;
			this.SpTreeview.Size = new System.Drawing.Size(305, 353);
			this.SpTreeview.Sorted = true;
			this.SpTreeview.TabIndex = 0;
			this.SpTreeview.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.SpTreeview_BeforeExpand);
			this.SpTreeview.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.SpTreeview_BeforeSelect);
			this.SpTreeview.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.SpTreeview_AfterSelect);
			this.SpTreeview.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SpTreeview_KeyDown);
			this.SpTreeview.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SpTreeview_KeyUp);
			// 
			// lblSpDeliveryTime
			// 
			this.lblSpDeliveryTime.BackColor = System.Drawing.SystemColors.Control;
			this.lblSpDeliveryTime.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSpDeliveryTime.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblSpDeliveryTime.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spareSupplierBindingSource, "SupplDelivTime", true));
			this.lblSpDeliveryTime.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSpDeliveryTime.Location = new System.Drawing.Point(73, 210);
			this.lblSpDeliveryTime.Name = "lblSpDeliveryTime";
			this.lblSpDeliveryTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblSpDeliveryTime.Size = new System.Drawing.Size(90, 19);
			this.lblSpDeliveryTime.TabIndex = 53;
			this.lblSpDeliveryTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblSpDeliveryTime.UseMnemonic = false;
			this.lblSpDeliveryTime.TextChanged += new System.EventHandler(this.lblSpDeliveryTime_TextChanged);
			// 
			// cmdOk
			// 
			this.cmdOk.BackColor = System.Drawing.SystemColors.Control;
			this.cmdOk.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdOk.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdOk.Location = new System.Drawing.Point(774, 19);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdOk.Size = new System.Drawing.Size(75, 23);
			this.cmdOk.TabIndex = 1;
			this.cmdOk.Text = "&OK";
			this.cmdOk.UseVisualStyleBackColor = true;
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
			this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdCancel.Location = new System.Drawing.Point(774, 51);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 2;
			this.cmdCancel.Text = "&Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// SparePartInformation
			// 
			this.SparePartInformation.BackColor = System.Drawing.SystemColors.Control;
			this.SparePartInformation.Controls.Add(this.lblDateFormat);
			this.SparePartInformation.Controls.Add(this.lblUnitPriceType);
			this.SparePartInformation.Controls.Add(this.lblDeliveryTimeType);
			this.SparePartInformation.Controls.Add(this.lblTotalSparePartsInstalled);
			this.SparePartInformation.Controls.Add(this.lblTotalSpares);
			this.SparePartInformation.Controls.Add(this.lblLastPriceUpdate);
			this.SparePartInformation.Controls.Add(this.lblLastPriceUpdateInput);
			this.SparePartInformation.Controls.Add(this.txtEqOrgPartno);
			this.SparePartInformation.Controls.Add(this.txtOrgmanName);
			this.SparePartInformation.Controls.Add(this.txtEQmanName);
			this.SparePartInformation.Controls.Add(this.txtEqmanPartno);
			this.SparePartInformation.Controls.Add(this.txtSpDescription);
			this.SparePartInformation.Controls.Add(this.lblSpDeliveryTime);
			this.SparePartInformation.Controls.Add(this.lblSpUnitPrice);
			this.SparePartInformation.Controls.Add(this.lblDeliveryTime);
			this.SparePartInformation.Controls.Add(this.lblUnitPrice);
			this.SparePartInformation.Controls.Add(this.lblDescription);
			this.SparePartInformation.Controls.Add(this.lblNameManufacturer);
			this.SparePartInformation.Controls.Add(this.lblOrgManufacturerPartNo);
			this.SparePartInformation.Controls.Add(this.lblEquipmentNameManufacturer);
			this.SparePartInformation.Controls.Add(this.lblEquipmentPartNo);
			this.SparePartInformation.Controls.Add(this.lblOrginalManufacturer);
			this.SparePartInformation.Controls.Add(this.lblEquipmentManufacturer);
			this.SparePartInformation.ForeColor = System.Drawing.SystemColors.ControlText;
			this.SparePartInformation.Location = new System.Drawing.Point(326, 11);
			this.SparePartInformation.Name = "SparePartInformation";
			this.SparePartInformation.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SparePartInformation.Size = new System.Drawing.Size(441, 240);
			this.SparePartInformation.TabIndex = 80;
			this.SparePartInformation.TabStop = false;
			this.SparePartInformation.Text = "Spare part information";
			// 
			// lblDateFormat
			// 
			this.lblDateFormat.BackColor = System.Drawing.SystemColors.Control;
			this.lblDateFormat.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblDateFormat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDateFormat.Location = new System.Drawing.Point(359, 212);
			this.lblDateFormat.Name = "lblDateFormat";
			this.lblDateFormat.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblDateFormat.Size = new System.Drawing.Size(66, 17);
			this.lblDateFormat.TabIndex = 74;
			this.lblDateFormat.Text = "mm/dd/yyyy";
			// 
			// lblUnitPriceType
			// 
			this.lblUnitPriceType.BackColor = System.Drawing.SystemColors.Control;
			this.lblUnitPriceType.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblUnitPriceType.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spareSupplierBindingSource, "Currency", true));
			this.lblUnitPriceType.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblUnitPriceType.Location = new System.Drawing.Point(166, 188);
			this.lblUnitPriceType.Name = "lblUnitPriceType";
			this.lblUnitPriceType.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblUnitPriceType.Size = new System.Drawing.Size(41, 17);
			this.lblUnitPriceType.TabIndex = 73;
			this.lblUnitPriceType.Text = "Curr";
			this.lblUnitPriceType.UseMnemonic = false;
			this.lblUnitPriceType.TextChanged += new System.EventHandler(this.lblUnitPriceType_TextChanged);
			// 
			// lblSpUnitPrice
			// 
			this.lblSpUnitPrice.BackColor = System.Drawing.SystemColors.Control;
			this.lblSpUnitPrice.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSpUnitPrice.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblSpUnitPrice.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spareSupplierBindingSource, "SupplPrice", true));
			this.lblSpUnitPrice.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSpUnitPrice.Location = new System.Drawing.Point(73, 186);
			this.lblSpUnitPrice.Name = "lblSpUnitPrice";
			this.lblSpUnitPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblSpUnitPrice.Size = new System.Drawing.Size(90, 19);
			this.lblSpUnitPrice.TabIndex = 50;
			this.lblSpUnitPrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblSpUnitPrice.UseMnemonic = false;
			this.lblSpUnitPrice.TextChanged += new System.EventHandler(this.lblSpUnitPrice_TextChanged);
			// 
			// lblDeliveryTime
			// 
			this.lblDeliveryTime.BackColor = System.Drawing.SystemColors.Control;
			this.lblDeliveryTime.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblDeliveryTime.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDeliveryTime.Location = new System.Drawing.Point(6, 210);
			this.lblDeliveryTime.Name = "lblDeliveryTime";
			this.lblDeliveryTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblDeliveryTime.Size = new System.Drawing.Size(70, 17);
			this.lblDeliveryTime.TabIndex = 49;
			this.lblDeliveryTime.Text = "Delivery time:";
			// 
			// lblUnitPrice
			// 
			this.lblUnitPrice.BackColor = System.Drawing.SystemColors.Control;
			this.lblUnitPrice.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblUnitPrice.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblUnitPrice.Location = new System.Drawing.Point(6, 186);
			this.lblUnitPrice.Name = "lblUnitPrice";
			this.lblUnitPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblUnitPrice.Size = new System.Drawing.Size(57, 17);
			this.lblUnitPrice.TabIndex = 48;
			this.lblUnitPrice.Text = "Unit price:";
			// 
			// lblDescription
			// 
			this.lblDescription.BackColor = System.Drawing.SystemColors.Control;
			this.lblDescription.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblDescription.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDescription.Location = new System.Drawing.Point(6, 162);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblDescription.Size = new System.Drawing.Size(65, 17);
			this.lblDescription.TabIndex = 47;
			this.lblDescription.Text = "Description:";
			// 
			// lblNameManufacturer
			// 
			this.lblNameManufacturer.AutoSize = true;
			this.lblNameManufacturer.BackColor = System.Drawing.SystemColors.Control;
			this.lblNameManufacturer.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblNameManufacturer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblNameManufacturer.Location = new System.Drawing.Point(6, 128);
			this.lblNameManufacturer.Name = "lblNameManufacturer";
			this.lblNameManufacturer.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblNameManufacturer.Size = new System.Drawing.Size(58, 13);
			this.lblNameManufacturer.TabIndex = 46;
			this.lblNameManufacturer.Text = "Name mfr.:";
			// 
			// lblOrgManufacturerPartNo
			// 
			this.lblOrgManufacturerPartNo.AutoSize = true;
			this.lblOrgManufacturerPartNo.BackColor = System.Drawing.SystemColors.Control;
			this.lblOrgManufacturerPartNo.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblOrgManufacturerPartNo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblOrgManufacturerPartNo.Location = new System.Drawing.Point(6, 105);
			this.lblOrgManufacturerPartNo.Name = "lblOrgManufacturerPartNo";
			this.lblOrgManufacturerPartNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblOrgManufacturerPartNo.Size = new System.Drawing.Size(67, 13);
			this.lblOrgManufacturerPartNo.TabIndex = 45;
			this.lblOrgManufacturerPartNo.Text = "Part number:";
			// 
			// lblEquipmentNameManufacturer
			// 
			this.lblEquipmentNameManufacturer.AutoSize = true;
			this.lblEquipmentNameManufacturer.BackColor = System.Drawing.SystemColors.Control;
			this.lblEquipmentNameManufacturer.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblEquipmentNameManufacturer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblEquipmentNameManufacturer.Location = new System.Drawing.Point(6, 62);
			this.lblEquipmentNameManufacturer.Name = "lblEquipmentNameManufacturer";
			this.lblEquipmentNameManufacturer.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblEquipmentNameManufacturer.Size = new System.Drawing.Size(58, 13);
			this.lblEquipmentNameManufacturer.TabIndex = 44;
			this.lblEquipmentNameManufacturer.Text = "Name mfr.:";
			// 
			// lblEquipmentPartNo
			// 
			this.lblEquipmentPartNo.AutoSize = true;
			this.lblEquipmentPartNo.BackColor = System.Drawing.SystemColors.Control;
			this.lblEquipmentPartNo.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblEquipmentPartNo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblEquipmentPartNo.Location = new System.Drawing.Point(6, 39);
			this.lblEquipmentPartNo.Name = "lblEquipmentPartNo";
			this.lblEquipmentPartNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblEquipmentPartNo.Size = new System.Drawing.Size(67, 13);
			this.lblEquipmentPartNo.TabIndex = 43;
			this.lblEquipmentPartNo.Text = "Part number:";
			// 
			// lblOrginalManufacturer
			// 
			this.lblOrginalManufacturer.BackColor = System.Drawing.SystemColors.Control;
			this.lblOrginalManufacturer.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblOrginalManufacturer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblOrginalManufacturer.Location = new System.Drawing.Point(6, 86);
			this.lblOrginalManufacturer.Name = "lblOrginalManufacturer";
			this.lblOrginalManufacturer.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblOrginalManufacturer.Size = new System.Drawing.Size(153, 17);
			this.lblOrginalManufacturer.TabIndex = 42;
			this.lblOrginalManufacturer.Text = "Original manufacturer";
			// 
			// lblEquipmentManufacturer
			// 
			this.lblEquipmentManufacturer.BackColor = System.Drawing.SystemColors.Control;
			this.lblEquipmentManufacturer.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblEquipmentManufacturer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblEquipmentManufacturer.Location = new System.Drawing.Point(6, 20);
			this.lblEquipmentManufacturer.Name = "lblEquipmentManufacturer";
			this.lblEquipmentManufacturer.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblEquipmentManufacturer.Size = new System.Drawing.Size(129, 17);
			this.lblEquipmentManufacturer.TabIndex = 41;
			this.lblEquipmentManufacturer.Text = "Equipment manufacturer";
			// 
			// cmbSpirDescription
			// 
			this.cmbSpirDescription.BackColor = System.Drawing.SystemColors.Window;
			this.cmbSpirDescription.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbSpirDescription.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSpirDescription.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbSpirDescription.Location = new System.Drawing.Point(88, 16);
			this.cmbSpirDescription.Name = "cmbSpirDescription";
			this.cmbSpirDescription.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbSpirDescription.Size = new System.Drawing.Size(201, 21);
			this.cmbSpirDescription.Sorted = true;
			this.cmbSpirDescription.TabIndex = 0;
			this.cmbSpirDescription.SelectedIndexChanged += new System.EventHandler(this.cmbSpirDescription_SelectedIndexChanged);
			// 
			// SpirInformation
			// 
			this.SpirInformation.BackColor = System.Drawing.SystemColors.Control;
			this.SpirInformation.Controls.Add(this.txtSupplRefPO);
			this.SpirInformation.Controls.Add(this.cmbSpirDescription);
			this.SpirInformation.Controls.Add(this.txtSupplRef);
			this.SpirInformation.Controls.Add(this.lblSpirNo);
			this.SpirInformation.Controls.Add(this.lblSupplierRef);
			this.SpirInformation.Controls.Add(this.labelSpirNo);
			this.SpirInformation.Controls.Add(this.lblSpirDescription);
			this.SpirInformation.ForeColor = System.Drawing.SystemColors.ControlText;
			this.SpirInformation.Location = new System.Drawing.Point(14, 11);
			this.SpirInformation.Name = "SpirInformation";
			this.SpirInformation.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SpirInformation.Size = new System.Drawing.Size(305, 97);
			this.SpirInformation.TabIndex = 79;
			this.SpirInformation.TabStop = false;
			this.SpirInformation.Text = "SPIR information";
			// 
			// txtSupplRef
			// 
			this.txtSupplRef.BackColor = System.Drawing.SystemColors.Control;
			this.txtSupplRef.Cursor = System.Windows.Forms.Cursors.Default;
			this.txtSupplRef.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spirBindingSource, "SupplRef", true));
			this.txtSupplRef.ForeColor = System.Drawing.SystemColors.ControlText;
			this.txtSupplRef.Location = new System.Drawing.Point(88, 40);
			this.txtSupplRef.Name = "txtSupplRef";
			this.txtSupplRef.ReadOnly = true;
			this.txtSupplRef.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtSupplRef.Size = new System.Drawing.Size(201, 20);
			this.txtSupplRef.TabIndex = 52;
			this.txtSupplRef.TextChanged += new System.EventHandler(this.txtSupplRef_TextChanged);
			// 
			// spirBindingSource
			// 
			this.spirBindingSource.DataSource = typeof(Espir_Properties.Spir);
			// 
			// lblSpirNo
			// 
			this.lblSpirNo.BackColor = System.Drawing.SystemColors.Control;
			this.lblSpirNo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSpirNo.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblSpirNo.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spirBindingSource, "AdvSpirNo", true));
			this.lblSpirNo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSpirNo.Location = new System.Drawing.Point(88, 64);
			this.lblSpirNo.Name = "lblSpirNo";
			this.lblSpirNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblSpirNo.Size = new System.Drawing.Size(201, 19);
			this.lblSpirNo.TabIndex = 51;
			this.lblSpirNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblSpirNo.UseMnemonic = false;
			this.lblSpirNo.TextChanged += new System.EventHandler(this.lblSpirNo_TextChanged);
			// 
			// lblSupplierRef
			// 
			this.lblSupplierRef.BackColor = System.Drawing.SystemColors.Control;
			this.lblSupplierRef.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblSupplierRef.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSupplierRef.Location = new System.Drawing.Point(8, 41);
			this.lblSupplierRef.Name = "lblSupplierRef";
			this.lblSupplierRef.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblSupplierRef.Size = new System.Drawing.Size(74, 17);
			this.lblSupplierRef.TabIndex = 39;
			this.lblSupplierRef.Text = "Supplier ref.:";
			// 
			// labelSpirNo
			// 
			this.labelSpirNo.BackColor = System.Drawing.SystemColors.Control;
			this.labelSpirNo.Cursor = System.Windows.Forms.Cursors.Default;
			this.labelSpirNo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.labelSpirNo.Location = new System.Drawing.Point(8, 67);
			this.labelSpirNo.Name = "labelSpirNo";
			this.labelSpirNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.labelSpirNo.Size = new System.Drawing.Size(90, 14);
			this.labelSpirNo.TabIndex = 38;
			this.labelSpirNo.Text = "Requisition no.:";
			// 
			// lblSpirDescription
			// 
			this.lblSpirDescription.BackColor = System.Drawing.SystemColors.Control;
			this.lblSpirDescription.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblSpirDescription.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSpirDescription.Location = new System.Drawing.Point(8, 16);
			this.lblSpirDescription.Name = "lblSpirDescription";
			this.lblSpirDescription.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblSpirDescription.Size = new System.Drawing.Size(89, 17);
			this.lblSpirDescription.TabIndex = 0;
			this.lblSpirDescription.Text = "De&scription:";
			// 
			// fraAdvisor
			// 
			this.fraAdvisor.BackColor = System.Drawing.SystemColors.Control;
			this.fraAdvisor.Controls.Add(this.dgvSparePartAdvice);
			this.fraAdvisor.Cursor = System.Windows.Forms.Cursors.Default;
			this.fraAdvisor.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fraAdvisor.Location = new System.Drawing.Point(14, 474);
			this.fraAdvisor.Name = "fraAdvisor";
			this.fraAdvisor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fraAdvisor.Size = new System.Drawing.Size(753, 141);
			this.fraAdvisor.TabIndex = 82;
			// 
			// dgvSparePartAdvice
			// 
			this.dgvSparePartAdvice.AllowEdit = true;
			this.dgvSparePartAdvice.AllowSelectionChange = true;
			this.dgvSparePartAdvice.AllowUserToAddRows = false;
			this.dgvSparePartAdvice.AllowUserToDeleteRows = false;
			this.dgvSparePartAdvice.AllowUserToResizeRows = false;
			this.dgvSparePartAdvice.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dgvSparePartAdvice.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvSparePartAdvice.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dgvSparePartAdvice.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvSparePartAdvice.ColumnPropertiesRecovery = null;
			this.dgvSparePartAdvice.Dock = System.Windows.Forms.DockStyle.Top;
			this.dgvSparePartAdvice.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.dgvSparePartAdvice.Location = new System.Drawing.Point(0, 0);
			this.dgvSparePartAdvice.Name = "dgvSparePartAdvice";
			this.dgvSparePartAdvice.ReadOnly = true;
			this.dgvSparePartAdvice.RowHeadersVisible = false;
			this.dgvSparePartAdvice.RowHeadersWidth = 4;
			this.dgvSparePartAdvice.RowTemplate.Height = 18;
			this.dgvSparePartAdvice.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.dgvSparePartAdvice.Size = new System.Drawing.Size(753, 146);
			this.dgvSparePartAdvice.TabIndex = 0;
			this.dgvSparePartAdvice.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvSparePartAdvice_CellMouseUp);
			this.dgvSparePartAdvice.SelectionChanged += new System.EventHandler(this.dgvSparePartAdvice_SelectionChanged);
			this.dgvSparePartAdvice.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dgvSparePartAdvice_KeyUp);
			this.dgvSparePartAdvice.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvSparePartAdvice_MouseDown);
			// 
			// SparePartAdvice
			// 
			this.SparePartAdvice.BackColor = System.Drawing.SystemColors.Control;
			this.SparePartAdvice.Controls.Add(this.txtSupInitial);
			this.SparePartAdvice.Controls.Add(this.txtSupNormOper);
			this.SparePartAdvice.Controls.Add(this.txtSupCommis);
			this.SparePartAdvice.Controls.Add(this.lblTotalsparesSup);
			this.SparePartAdvice.Controls.Add(this.lblCommission);
			this.SparePartAdvice.Controls.Add(this.lblInitial);
			this.SparePartAdvice.Controls.Add(this.lblNormalOperation);
			this.SparePartAdvice.ForeColor = System.Drawing.SystemColors.ControlText;
			this.SparePartAdvice.Location = new System.Drawing.Point(326, 186);
			this.SparePartAdvice.Name = "SparePartAdvice";
			this.SparePartAdvice.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SparePartAdvice.Size = new System.Drawing.Size(441, 73);
			this.SparePartAdvice.TabIndex = 94;
			this.SparePartAdvice.TabStop = false;
			this.SparePartAdvice.Text = "Spare part advice";
			this.SparePartAdvice.Visible = false;
			// 
			// txtSupInitial
			// 
			this.txtSupInitial.AcceptsReturn = true;
			this.txtSupInitial.BackColor = System.Drawing.SystemColors.Window;
			this.txtSupInitial.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtSupInitial.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtSupInitial.Location = new System.Drawing.Point(200, 24);
			this.txtSupInitial.MaxLength = 8;
			this.txtSupInitial.Name = "txtSupInitial";
			this.txtSupInitial.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtSupInitial.Size = new System.Drawing.Size(41, 20);
			this.txtSupInitial.TabIndex = 6;
			// 
			// txtSupNormOper
			// 
			this.txtSupNormOper.AcceptsReturn = true;
			this.txtSupNormOper.BackColor = System.Drawing.SystemColors.Window;
			this.txtSupNormOper.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtSupNormOper.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtSupNormOper.Location = new System.Drawing.Point(368, 24);
			this.txtSupNormOper.MaxLength = 8;
			this.txtSupNormOper.Name = "txtSupNormOper";
			this.txtSupNormOper.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtSupNormOper.Size = new System.Drawing.Size(41, 20);
			this.txtSupNormOper.TabIndex = 8;
			// 
			// txtSupCommis
			// 
			this.txtSupCommis.AcceptsReturn = true;
			this.txtSupCommis.BackColor = System.Drawing.SystemColors.Window;
			this.txtSupCommis.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtSupCommis.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtSupCommis.Location = new System.Drawing.Point(80, 24);
			this.txtSupCommis.MaxLength = 8;
			this.txtSupCommis.Name = "txtSupCommis";
			this.txtSupCommis.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtSupCommis.Size = new System.Drawing.Size(41, 20);
			this.txtSupCommis.TabIndex = 4;
			// 
			// lblTotalsparesSup
			// 
			this.lblTotalsparesSup.BackColor = System.Drawing.SystemColors.Control;
			this.lblTotalsparesSup.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblTotalsparesSup.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblTotalsparesSup.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblTotalsparesSup.Location = new System.Drawing.Point(200, 48);
			this.lblTotalsparesSup.Name = "lblTotalsparesSup";
			this.lblTotalsparesSup.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblTotalsparesSup.Size = new System.Drawing.Size(41, 17);
			this.lblTotalsparesSup.TabIndex = 66;
			// 
			// lblCommission
			// 
			this.lblCommission.BackColor = System.Drawing.SystemColors.Control;
			this.lblCommission.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblCommission.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblCommission.Location = new System.Drawing.Point(16, 24);
			this.lblCommission.Name = "lblCommission";
			this.lblCommission.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblCommission.Size = new System.Drawing.Size(65, 17);
			this.lblCommission.TabIndex = 3;
			this.lblCommission.Text = "&Commission:";
			// 
			// lblInitial
			// 
			this.lblInitial.BackColor = System.Drawing.SystemColors.Control;
			this.lblInitial.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblInitial.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblInitial.Location = new System.Drawing.Point(152, 24);
			this.lblInitial.Name = "lblInitial";
			this.lblInitial.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblInitial.Size = new System.Drawing.Size(41, 17);
			this.lblInitial.TabIndex = 5;
			this.lblInitial.Text = "&Initial:";
			// 
			// lblNormalOperation
			// 
			this.lblNormalOperation.BackColor = System.Drawing.SystemColors.Control;
			this.lblNormalOperation.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblNormalOperation.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblNormalOperation.Location = new System.Drawing.Point(280, 24);
			this.lblNormalOperation.Name = "lblNormalOperation";
			this.lblNormalOperation.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblNormalOperation.Size = new System.Drawing.Size(89, 17);
			this.lblNormalOperation.TabIndex = 7;
			this.lblNormalOperation.Text = "&Normal operation:";
			// 
			// SpartPartAdvice
			// 
			this.SpartPartAdvice.BackColor = System.Drawing.SystemColors.Control;
			this.SpartPartAdvice.Controls.Add(this.grpbxSharingScope);
			this.SpartPartAdvice.Controls.Add(this.lblUoM);
			this.SpartPartAdvice.Controls.Add(this.lblSAPMMArticleNo);
			this.SpartPartAdvice.Controls.Add(this.txtSAPMMArtNo);
			this.SpartPartAdvice.Controls.Add(this.txtEPCNorm);
			this.SpartPartAdvice.Controls.Add(this.txtEPCInit);
			this.SpartPartAdvice.Controls.Add(this.txtEPCComm);
			this.SpartPartAdvice.Controls.Add(this.lblEPCCommission);
			this.SpartPartAdvice.Controls.Add(this.lblEPCNormalOperation);
			this.SpartPartAdvice.Controls.Add(this.lblEPCInitial);
			this.SpartPartAdvice.Controls.Add(this.lblEPC);
			this.SpartPartAdvice.Controls.Add(this.lblEPCArticleNo);
			this.SpartPartAdvice.Controls.Add(this.txtEPCArtNo);
			this.SpartPartAdvice.Controls.Add(this.pbSAPMatch);
			this.SpartPartAdvice.Controls.Add(this.txtEmergencyStock);
			this.SpartPartAdvice.Controls.Add(this.txtMinimalStock);
			this.SpartPartAdvice.Controls.Add(this.mskArtNo);
			this.SpartPartAdvice.Controls.Add(this.txtOrderqty);
			this.SpartPartAdvice.Controls.Add(this.txtAdvNormOper);
			this.SpartPartAdvice.Controls.Add(this.txtAdvInit);
			this.SpartPartAdvice.Controls.Add(this.txtAdvCommis);
			this.SpartPartAdvice.Controls.Add(this.txtSuppNormOper);
			this.SpartPartAdvice.Controls.Add(this.txtSuppInit);
			this.SpartPartAdvice.Controls.Add(this.txtSuppCommis);
			this.SpartPartAdvice.Controls.Add(this.lblAdvisorCommission);
			this.SpartPartAdvice.Controls.Add(this.lblSupplierCommission);
			this.SpartPartAdvice.Controls.Add(this.lblEmergencyStock);
			this.SpartPartAdvice.Controls.Add(this.lblMinimumStock);
			this.SpartPartAdvice.Controls.Add(this.lblSparePartIndicator);
			this.SpartPartAdvice.Controls.Add(this.lblTotalNoOfPartsInstalled);
			this.SpartPartAdvice.Controls.Add(this.lblTotalsparesAdv);
			this.SpartPartAdvice.Controls.Add(this.lblSPIndicator);
			this.SpartPartAdvice.Controls.Add(this.lblAdvisorNormalOperation);
			this.SpartPartAdvice.Controls.Add(this.lblAdvisorInitial);
			this.SpartPartAdvice.Controls.Add(this.lblSupplierNormalOperation);
			this.SpartPartAdvice.Controls.Add(this.lblSupplierInitial);
			this.SpartPartAdvice.Controls.Add(this.lblOrderQuantity);
			this.SpartPartAdvice.Controls.Add(this.lblArticleNo);
			this.SpartPartAdvice.Controls.Add(this.lblAdvisor);
			this.SpartPartAdvice.Controls.Add(this.lblSupplier);
			this.SpartPartAdvice.Controls.Add(this.lblSparepartindicatorInput);
			this.SpartPartAdvice.Controls.Add(this.lblTypeIndicator);
			this.SpartPartAdvice.Controls.Add(this.cmbTypeIndicator);
			this.SpartPartAdvice.Controls.Add(this.cmbPartIndicator);
			this.SpartPartAdvice.ForeColor = System.Drawing.SystemColors.ControlText;
			this.SpartPartAdvice.Location = new System.Drawing.Point(326, 254);
			this.SpartPartAdvice.Name = "SpartPartAdvice";
			this.SpartPartAdvice.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SpartPartAdvice.Size = new System.Drawing.Size(441, 215);
			this.SpartPartAdvice.TabIndex = 93;
			this.SpartPartAdvice.TabStop = false;
			this.SpartPartAdvice.Text = "Spare part advice";
			// 
			// grpbxSharingScope
			// 
			this.grpbxSharingScope.Controls.Add(this.rbScopeDatabase);
			this.grpbxSharingScope.Controls.Add(this.rbScopeRegion);
			this.grpbxSharingScope.Controls.Add(this.rbScopeProject);
			this.grpbxSharingScope.Location = new System.Drawing.Point(268, 178);
			this.grpbxSharingScope.Name = "grpbxSharingScope";
			this.grpbxSharingScope.Size = new System.Drawing.Size(173, 36);
			this.grpbxSharingScope.TabIndex = 106;
			this.grpbxSharingScope.TabStop = false;
			this.grpbxSharingScope.Text = "Scope";
			// 
			// rbScopeDatabase
			// 
			this.rbScopeDatabase.AutoSize = true;
			this.rbScopeDatabase.Location = new System.Drawing.Point(108, 14);
			this.rbScopeDatabase.Name = "rbScopeDatabase";
			this.rbScopeDatabase.Size = new System.Drawing.Size(71, 17);
			this.rbScopeDatabase.TabIndex = 2;
			this.rbScopeDatabase.Text = "Database";
			this.rbScopeDatabase.UseVisualStyleBackColor = true;
			this.rbScopeDatabase.CheckedChanged += new System.EventHandler(this.rbScopeDatabase_CheckedChanged);
			// 
			// rbScopeRegion
			// 
			this.rbScopeRegion.AutoSize = true;
			this.rbScopeRegion.Location = new System.Drawing.Point(55, 13);
			this.rbScopeRegion.Name = "rbScopeRegion";
			this.rbScopeRegion.Size = new System.Drawing.Size(59, 17);
			this.rbScopeRegion.TabIndex = 1;
			this.rbScopeRegion.Text = "Region";
			this.rbScopeRegion.UseVisualStyleBackColor = true;
			this.rbScopeRegion.CheckedChanged += new System.EventHandler(this.rbScopeRegion_CheckedChanged);
			// 
			// rbScopeProject
			// 
			this.rbScopeProject.AutoSize = true;
			this.rbScopeProject.Location = new System.Drawing.Point(3, 13);
			this.rbScopeProject.Name = "rbScopeProject";
			this.rbScopeProject.Size = new System.Drawing.Size(58, 17);
			this.rbScopeProject.TabIndex = 0;
			this.rbScopeProject.Text = "Project";
			this.rbScopeProject.UseVisualStyleBackColor = true;
			this.rbScopeProject.CheckedChanged += new System.EventHandler(this.rbScopeProject_CheckedChanged);
			// 
			// lblUoM
			// 
			this.lblUoM.AutoSize = true;
			this.lblUoM.Location = new System.Drawing.Point(237, 192);
			this.lblUoM.Name = "lblUoM";
			this.lblUoM.Size = new System.Drawing.Size(30, 13);
			this.lblUoM.TabIndex = 105;
			this.lblUoM.Text = "UoM";
			// 
			// lblSAPMMArticleNo
			// 
			this.lblSAPMMArticleNo.AutoSize = true;
			this.lblSAPMMArticleNo.BackColor = System.Drawing.SystemColors.Control;
			this.lblSAPMMArticleNo.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblSAPMMArticleNo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSAPMMArticleNo.Location = new System.Drawing.Point(6, 161);
			this.lblSAPMMArticleNo.Name = "lblSAPMMArticleNo";
			this.lblSAPMMArticleNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblSAPMMArticleNo.Size = new System.Drawing.Size(104, 13);
			this.lblSAPMMArticleNo.TabIndex = 103;
			this.lblSAPMMArticleNo.Text = "SAP MM Article No.:";
			// 
			// txtSAPMMArtNo
			// 
			this.txtSAPMMArtNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSAPMMArtNo.Location = new System.Drawing.Point(122, 161);
			this.txtSAPMMArtNo.Name = "txtSAPMMArtNo";
			this.txtSAPMMArtNo.ReadOnly = true;
			this.txtSAPMMArtNo.Size = new System.Drawing.Size(96, 20);
			this.txtSAPMMArtNo.TabIndex = 104;
			this.txtSAPMMArtNo.TextChanged += new System.EventHandler(this.txtSAPMMArtNo_TextChanged);
			// 
			// txtEPCNorm
			// 
			this.txtEPCNorm.AcceptsReturn = true;
			this.txtEPCNorm.BackColor = System.Drawing.SystemColors.Window;
			this.txtEPCNorm.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtEPCNorm.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartAdviceBindingSource, "EPCNorm", true));
			this.txtEPCNorm.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtEPCNorm.Location = new System.Drawing.Point(384, 40);
			this.txtEPCNorm.MaxLength = 8;
			this.txtEPCNorm.Name = "txtEPCNorm";
			this.txtEPCNorm.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtEPCNorm.Size = new System.Drawing.Size(41, 20);
			this.txtEPCNorm.TabIndex = 5;
			this.txtEPCNorm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEPCNorm_KeyPress);
			// 
			// sparepartAdviceBindingSource
			// 
			this.sparepartAdviceBindingSource.DataSource = typeof(Espir_Properties.SpareAdvice);
			this.sparepartAdviceBindingSource.CurrentItemChanged += new System.EventHandler(this.sparepartAdviceSource_CurrentItemChanged);
			// 
			// txtEPCInit
			// 
			this.txtEPCInit.AcceptsReturn = true;
			this.txtEPCInit.BackColor = System.Drawing.SystemColors.Window;
			this.txtEPCInit.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtEPCInit.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartAdviceBindingSource, "EPCInit", true));
			this.txtEPCInit.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtEPCInit.Location = new System.Drawing.Point(226, 39);
			this.txtEPCInit.MaxLength = 8;
			this.txtEPCInit.Name = "txtEPCInit";
			this.txtEPCInit.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtEPCInit.Size = new System.Drawing.Size(41, 20);
			this.txtEPCInit.TabIndex = 4;
			this.txtEPCInit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEPCInit_KeyPress);
			// 
			// txtEPCComm
			// 
			this.txtEPCComm.AcceptsReturn = true;
			this.txtEPCComm.BackColor = System.Drawing.SystemColors.Window;
			this.txtEPCComm.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtEPCComm.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartAdviceBindingSource, "EPCCom", true));
			this.txtEPCComm.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtEPCComm.Location = new System.Drawing.Point(122, 40);
			this.txtEPCComm.MaxLength = 8;
			this.txtEPCComm.Name = "txtEPCComm";
			this.txtEPCComm.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtEPCComm.Size = new System.Drawing.Size(41, 20);
			this.txtEPCComm.TabIndex = 3;
			this.txtEPCComm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEPCComm_KeyPress);
			// 
			// lblEPCCommission
			// 
			this.lblEPCCommission.AutoSize = true;
			this.lblEPCCommission.BackColor = System.Drawing.SystemColors.Control;
			this.lblEPCCommission.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblEPCCommission.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblEPCCommission.Location = new System.Drawing.Point(57, 42);
			this.lblEPCCommission.Name = "lblEPCCommission";
			this.lblEPCCommission.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblEPCCommission.Size = new System.Drawing.Size(65, 13);
			this.lblEPCCommission.TabIndex = 102;
			this.lblEPCCommission.Text = "Commission:";
			// 
			// lblEPCNormalOperation
			// 
			this.lblEPCNormalOperation.AutoSize = true;
			this.lblEPCNormalOperation.BackColor = System.Drawing.SystemColors.Control;
			this.lblEPCNormalOperation.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblEPCNormalOperation.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblEPCNormalOperation.Location = new System.Drawing.Point(285, 42);
			this.lblEPCNormalOperation.Name = "lblEPCNormalOperation";
			this.lblEPCNormalOperation.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblEPCNormalOperation.Size = new System.Drawing.Size(90, 13);
			this.lblEPCNormalOperation.TabIndex = 101;
			this.lblEPCNormalOperation.Text = "Normal operation:";
			// 
			// lblEPCInitial
			// 
			this.lblEPCInitial.AutoSize = true;
			this.lblEPCInitial.BackColor = System.Drawing.SystemColors.Control;
			this.lblEPCInitial.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblEPCInitial.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblEPCInitial.Location = new System.Drawing.Point(184, 42);
			this.lblEPCInitial.Name = "lblEPCInitial";
			this.lblEPCInitial.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblEPCInitial.Size = new System.Drawing.Size(34, 13);
			this.lblEPCInitial.TabIndex = 100;
			this.lblEPCInitial.Text = "Initial:";
			// 
			// lblEPC
			// 
			this.lblEPC.AutoSize = true;
			this.lblEPC.BackColor = System.Drawing.SystemColors.Control;
			this.lblEPC.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblEPC.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblEPC.Location = new System.Drawing.Point(6, 43);
			this.lblEPC.Name = "lblEPC";
			this.lblEPC.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblEPC.Size = new System.Drawing.Size(31, 13);
			this.lblEPC.TabIndex = 99;
			this.lblEPC.Text = "EPC:";
			// 
			// lblEPCArticleNo
			// 
			this.lblEPCArticleNo.AutoSize = true;
			this.lblEPCArticleNo.BackColor = System.Drawing.SystemColors.Control;
			this.lblEPCArticleNo.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblEPCArticleNo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblEPCArticleNo.Location = new System.Drawing.Point(6, 137);
			this.lblEPCArticleNo.Name = "lblEPCArticleNo";
			this.lblEPCArticleNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblEPCArticleNo.Size = new System.Drawing.Size(83, 13);
			this.lblEPCArticleNo.TabIndex = 94;
			this.lblEPCArticleNo.Text = "EPC Article No.:";
			// 
			// txtEPCArtNo
			// 
			this.txtEPCArtNo.BackColor = System.Drawing.SystemColors.Control;
			this.txtEPCArtNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtEPCArtNo.Location = new System.Drawing.Point(122, 137);
			this.txtEPCArtNo.Name = "txtEPCArtNo";
			this.txtEPCArtNo.ReadOnly = true;
			this.txtEPCArtNo.Size = new System.Drawing.Size(145, 20);
			this.txtEPCArtNo.TabIndex = 95;
			this.txtEPCArtNo.TextChanged += new System.EventHandler(this.txtEPCArtNo_TextChanged);
			// 
			// pbSAPMatch
			// 
			this.pbSAPMatch.Image = global::Rentetix.Properties.Resources.NoSAPIcon2;
			this.pbSAPMatch.InitialImage = null;
			this.pbSAPMatch.Location = new System.Drawing.Point(220, 159);
			this.pbSAPMatch.Name = "pbSAPMatch";
			this.pbSAPMatch.Size = new System.Drawing.Size(49, 25);
			this.pbSAPMatch.TabIndex = 93;
			this.pbSAPMatch.TabStop = false;
			// 
			// txtEmergencyStock
			// 
			this.txtEmergencyStock.AcceptsReturn = true;
			this.txtEmergencyStock.BackColor = System.Drawing.SystemColors.Window;
			this.txtEmergencyStock.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtEmergencyStock.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartBindingSource, "EmergencyStock", true));
			this.txtEmergencyStock.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtEmergencyStock.Location = new System.Drawing.Point(384, 134);
			this.txtEmergencyStock.MaxLength = 4;
			this.txtEmergencyStock.Name = "txtEmergencyStock";
			this.txtEmergencyStock.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtEmergencyStock.Size = new System.Drawing.Size(41, 20);
			this.txtEmergencyStock.TabIndex = 12;
			this.txtEmergencyStock.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEmergencyStock_KeyPress);
			this.txtEmergencyStock.Leave += new System.EventHandler(this.txtEmergencyStock_Leave);
			// 
			// txtMinimalStock
			// 
			this.txtMinimalStock.AcceptsReturn = true;
			this.txtMinimalStock.BackColor = System.Drawing.SystemColors.Control;
			this.txtMinimalStock.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtMinimalStock.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartBindingSource, "MinimalStock", true));
			this.txtMinimalStock.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtMinimalStock.Location = new System.Drawing.Point(384, 110);
			this.txtMinimalStock.MaxLength = 4;
			this.txtMinimalStock.Name = "txtMinimalStock";
			this.txtMinimalStock.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtMinimalStock.Size = new System.Drawing.Size(41, 20);
			this.txtMinimalStock.TabIndex = 11;
			this.txtMinimalStock.Tag = "SAP";
			this.txtMinimalStock.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMinimalStock_KeyPress);
			this.txtMinimalStock.Leave += new System.EventHandler(this.txtMinimalStock_Leave);
			// 
			// mskArtNo
			// 
			this.mskArtNo.AllowPromptAsInput = false;
			this.mskArtNo.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartBindingSource, "AdvArtNo", true));
			this.mskArtNo.Location = new System.Drawing.Point(122, 88);
			this.mskArtNo.Name = "mskArtNo";
			this.mskArtNo.PromptChar = ' ';
			this.mskArtNo.Size = new System.Drawing.Size(145, 20);
			this.mskArtNo.TabIndex = 9;
			this.mskArtNo.Tag = "SAP";
			this.mskArtNo.TextChanged += new System.EventHandler(this.mskArtNo_TextChanged);
			this.mskArtNo.Enter += new System.EventHandler(this.mskArtNo_Enter);
			this.mskArtNo.Leave += new System.EventHandler(this.mskArtNo_Leave);
			// 
			// txtOrderqty
			// 
			this.txtOrderqty.AcceptsReturn = true;
			this.txtOrderqty.BackColor = System.Drawing.SystemColors.Control;
			this.txtOrderqty.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtOrderqty.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartAdviceBindingSource, "OrderQnty", true));
			this.txtOrderqty.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtOrderqty.Location = new System.Drawing.Point(384, 88);
			this.txtOrderqty.MaxLength = 5;
			this.txtOrderqty.Name = "txtOrderqty";
			this.txtOrderqty.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtOrderqty.Size = new System.Drawing.Size(41, 20);
			this.txtOrderqty.TabIndex = 10;
			this.txtOrderqty.Tag = "SAP";
			this.txtOrderqty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtOrderqty_KeyPress);
			this.txtOrderqty.Leave += new System.EventHandler(this.txtOrderqty_Leave);
			// 
			// txtAdvNormOper
			// 
			this.txtAdvNormOper.AcceptsReturn = true;
			this.txtAdvNormOper.BackColor = System.Drawing.SystemColors.Window;
			this.txtAdvNormOper.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtAdvNormOper.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartAdviceBindingSource, "AdvNorm", true));
			this.txtAdvNormOper.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtAdvNormOper.Location = new System.Drawing.Point(384, 64);
			this.txtAdvNormOper.MaxLength = 8;
			this.txtAdvNormOper.Name = "txtAdvNormOper";
			this.txtAdvNormOper.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtAdvNormOper.Size = new System.Drawing.Size(41, 20);
			this.txtAdvNormOper.TabIndex = 8;
			this.txtAdvNormOper.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAdvNormOper_KeyPress);
			this.txtAdvNormOper.Validated += new System.EventHandler(this.txtAdvNormOper_Validated);
			// 
			// txtAdvInit
			// 
			this.txtAdvInit.AcceptsReturn = true;
			this.txtAdvInit.BackColor = System.Drawing.SystemColors.Window;
			this.txtAdvInit.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtAdvInit.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartAdviceBindingSource, "AdvInit", true));
			this.txtAdvInit.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtAdvInit.Location = new System.Drawing.Point(226, 64);
			this.txtAdvInit.MaxLength = 8;
			this.txtAdvInit.Name = "txtAdvInit";
			this.txtAdvInit.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtAdvInit.Size = new System.Drawing.Size(41, 20);
			this.txtAdvInit.TabIndex = 7;
			this.txtAdvInit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAdvInit_KeyPress);
			this.txtAdvInit.Validated += new System.EventHandler(this.txtAdvInit_Validated);
			// 
			// txtAdvCommis
			// 
			this.txtAdvCommis.AcceptsReturn = true;
			this.txtAdvCommis.BackColor = System.Drawing.SystemColors.Window;
			this.txtAdvCommis.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtAdvCommis.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartAdviceBindingSource, "AdvCom", true));
			this.txtAdvCommis.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtAdvCommis.Location = new System.Drawing.Point(122, 64);
			this.txtAdvCommis.MaxLength = 8;
			this.txtAdvCommis.Name = "txtAdvCommis";
			this.txtAdvCommis.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtAdvCommis.Size = new System.Drawing.Size(41, 20);
			this.txtAdvCommis.TabIndex = 6;
			this.txtAdvCommis.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAdvCommis_KeyPress);
			this.txtAdvCommis.Validated += new System.EventHandler(this.txtAdvCommis_Validated);
			// 
			// txtSuppNormOper
			// 
			this.txtSuppNormOper.AcceptsReturn = true;
			this.txtSuppNormOper.BackColor = System.Drawing.SystemColors.Window;
			this.txtSuppNormOper.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtSuppNormOper.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartAdviceBindingSource, "SupplNorm", true));
			this.txtSuppNormOper.Enabled = false;
			this.txtSuppNormOper.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtSuppNormOper.Location = new System.Drawing.Point(384, 16);
			this.txtSuppNormOper.MaxLength = 8;
			this.txtSuppNormOper.Name = "txtSuppNormOper";
			this.txtSuppNormOper.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtSuppNormOper.Size = new System.Drawing.Size(41, 20);
			this.txtSuppNormOper.TabIndex = 2;
			this.txtSuppNormOper.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSuppNormOper_KeyPress);
			this.txtSuppNormOper.Validated += new System.EventHandler(this.txtSuppNormOper_Validated);
			// 
			// txtSuppInit
			// 
			this.txtSuppInit.AcceptsReturn = true;
			this.txtSuppInit.BackColor = System.Drawing.SystemColors.Window;
			this.txtSuppInit.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtSuppInit.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartAdviceBindingSource, "SupplInit", true));
			this.txtSuppInit.Enabled = false;
			this.txtSuppInit.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtSuppInit.Location = new System.Drawing.Point(226, 16);
			this.txtSuppInit.MaxLength = 8;
			this.txtSuppInit.Name = "txtSuppInit";
			this.txtSuppInit.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtSuppInit.Size = new System.Drawing.Size(41, 20);
			this.txtSuppInit.TabIndex = 1;
			this.txtSuppInit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSuppInit_KeyPress);
			this.txtSuppInit.Validated += new System.EventHandler(this.txtSuppInit_Validated);
			// 
			// txtSuppCommis
			// 
			this.txtSuppCommis.AcceptsReturn = true;
			this.txtSuppCommis.BackColor = System.Drawing.SystemColors.Window;
			this.txtSuppCommis.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtSuppCommis.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sparepartAdviceBindingSource, "SupplCom", true));
			this.txtSuppCommis.Enabled = false;
			this.txtSuppCommis.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtSuppCommis.Location = new System.Drawing.Point(122, 16);
			this.txtSuppCommis.MaxLength = 8;
			this.txtSuppCommis.Name = "txtSuppCommis";
			this.txtSuppCommis.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtSuppCommis.Size = new System.Drawing.Size(41, 20);
			this.txtSuppCommis.TabIndex = 0;
			this.txtSuppCommis.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSuppCommis_KeyPress);
			this.txtSuppCommis.Validated += new System.EventHandler(this.txtSuppCommis_Validated);
			// 
			// lblAdvisorCommission
			// 
			this.lblAdvisorCommission.AutoSize = true;
			this.lblAdvisorCommission.BackColor = System.Drawing.SystemColors.Control;
			this.lblAdvisorCommission.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblAdvisorCommission.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblAdvisorCommission.Location = new System.Drawing.Point(57, 67);
			this.lblAdvisorCommission.Name = "lblAdvisorCommission";
			this.lblAdvisorCommission.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblAdvisorCommission.Size = new System.Drawing.Size(65, 13);
			this.lblAdvisorCommission.TabIndex = 91;
			this.lblAdvisorCommission.Text = "Commission:";
			// 
			// lblSupplierCommission
			// 
			this.lblSupplierCommission.AutoSize = true;
			this.lblSupplierCommission.BackColor = System.Drawing.SystemColors.Control;
			this.lblSupplierCommission.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblSupplierCommission.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSupplierCommission.Location = new System.Drawing.Point(57, 19);
			this.lblSupplierCommission.Name = "lblSupplierCommission";
			this.lblSupplierCommission.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblSupplierCommission.Size = new System.Drawing.Size(65, 13);
			this.lblSupplierCommission.TabIndex = 90;
			this.lblSupplierCommission.Text = "Commission:";
			// 
			// lblEmergencyStock
			// 
			this.lblEmergencyStock.AutoSize = true;
			this.lblEmergencyStock.BackColor = System.Drawing.SystemColors.Control;
			this.lblEmergencyStock.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblEmergencyStock.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblEmergencyStock.Location = new System.Drawing.Point(285, 137);
			this.lblEmergencyStock.Name = "lblEmergencyStock";
			this.lblEmergencyStock.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblEmergencyStock.Size = new System.Drawing.Size(92, 13);
			this.lblEmergencyStock.TabIndex = 75;
			this.lblEmergencyStock.Text = "&Emergency stock:";
			// 
			// lblMinimumStock
			// 
			this.lblMinimumStock.AutoSize = true;
			this.lblMinimumStock.BackColor = System.Drawing.SystemColors.Control;
			this.lblMinimumStock.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblMinimumStock.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblMinimumStock.Location = new System.Drawing.Point(285, 112);
			this.lblMinimumStock.Name = "lblMinimumStock";
			this.lblMinimumStock.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblMinimumStock.Size = new System.Drawing.Size(80, 13);
			this.lblMinimumStock.TabIndex = 28;
			this.lblMinimumStock.Text = "Minimum &stock:";
			// 
			// lblSparePartIndicator
			// 
			this.lblSparePartIndicator.AutoSize = true;
			this.lblSparePartIndicator.BackColor = System.Drawing.SystemColors.Control;
			this.lblSparePartIndicator.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblSparePartIndicator.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSparePartIndicator.Location = new System.Drawing.Point(6, 112);
			this.lblSparePartIndicator.Name = "lblSparePartIndicator";
			this.lblSparePartIndicator.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblSparePartIndicator.Size = new System.Drawing.Size(102, 13);
			this.lblSparePartIndicator.TabIndex = 31;
			this.lblSparePartIndicator.Text = "Spare part indicator:";
			// 
			// lblTotalNoOfPartsInstalled
			// 
			this.lblTotalNoOfPartsInstalled.BackColor = System.Drawing.SystemColors.Control;
			this.lblTotalNoOfPartsInstalled.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblTotalNoOfPartsInstalled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblTotalNoOfPartsInstalled.Location = new System.Drawing.Point(64, 192);
			this.lblTotalNoOfPartsInstalled.Name = "lblTotalNoOfPartsInstalled";
			this.lblTotalNoOfPartsInstalled.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblTotalNoOfPartsInstalled.Size = new System.Drawing.Size(137, 17);
			this.lblTotalNoOfPartsInstalled.TabIndex = 64;
			this.lblTotalNoOfPartsInstalled.Text = "Total no. of parts installed";
			// 
			// lblTotalsparesAdv
			// 
			this.lblTotalsparesAdv.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.lblTotalsparesAdv.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblTotalsparesAdv.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblTotalsparesAdv.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblTotalsparesAdv.Location = new System.Drawing.Point(6, 190);
			this.lblTotalsparesAdv.Name = "lblTotalsparesAdv";
			this.lblTotalsparesAdv.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblTotalsparesAdv.Size = new System.Drawing.Size(49, 17);
			this.lblTotalsparesAdv.TabIndex = 63;
			this.lblTotalsparesAdv.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblSPIndicator
			// 
			this.lblSPIndicator.BackColor = System.Drawing.SystemColors.Control;
			this.lblSPIndicator.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblSPIndicator.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSPIndicator.Location = new System.Drawing.Point(8, 112);
			this.lblSPIndicator.Name = "lblSPIndicator";
			this.lblSPIndicator.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblSPIndicator.Size = new System.Drawing.Size(65, 17);
			this.lblSPIndicator.TabIndex = 26;
			this.lblSPIndicator.Text = "&Part indicator:";
			this.lblSPIndicator.Visible = false;
			// 
			// lblAdvisorNormalOperation
			// 
			this.lblAdvisorNormalOperation.AutoSize = true;
			this.lblAdvisorNormalOperation.BackColor = System.Drawing.SystemColors.Control;
			this.lblAdvisorNormalOperation.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblAdvisorNormalOperation.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblAdvisorNormalOperation.Location = new System.Drawing.Point(285, 66);
			this.lblAdvisorNormalOperation.Name = "lblAdvisorNormalOperation";
			this.lblAdvisorNormalOperation.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblAdvisorNormalOperation.Size = new System.Drawing.Size(90, 13);
			this.lblAdvisorNormalOperation.TabIndex = 20;
			this.lblAdvisorNormalOperation.Text = "&Normal operation:";
			// 
			// lblAdvisorInitial
			// 
			this.lblAdvisorInitial.AutoSize = true;
			this.lblAdvisorInitial.BackColor = System.Drawing.SystemColors.Control;
			this.lblAdvisorInitial.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblAdvisorInitial.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblAdvisorInitial.Location = new System.Drawing.Point(184, 66);
			this.lblAdvisorInitial.Name = "lblAdvisorInitial";
			this.lblAdvisorInitial.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblAdvisorInitial.Size = new System.Drawing.Size(34, 13);
			this.lblAdvisorInitial.TabIndex = 18;
			this.lblAdvisorInitial.Text = "&Initial:";
			// 
			// lblSupplierNormalOperation
			// 
			this.lblSupplierNormalOperation.AutoSize = true;
			this.lblSupplierNormalOperation.BackColor = System.Drawing.SystemColors.Control;
			this.lblSupplierNormalOperation.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblSupplierNormalOperation.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSupplierNormalOperation.Location = new System.Drawing.Point(285, 18);
			this.lblSupplierNormalOperation.Name = "lblSupplierNormalOperation";
			this.lblSupplierNormalOperation.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblSupplierNormalOperation.Size = new System.Drawing.Size(90, 13);
			this.lblSupplierNormalOperation.TabIndex = 14;
			this.lblSupplierNormalOperation.Text = "Normal operation:";
			// 
			// lblSupplierInitial
			// 
			this.lblSupplierInitial.AutoSize = true;
			this.lblSupplierInitial.BackColor = System.Drawing.SystemColors.Control;
			this.lblSupplierInitial.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblSupplierInitial.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSupplierInitial.Location = new System.Drawing.Point(184, 18);
			this.lblSupplierInitial.Name = "lblSupplierInitial";
			this.lblSupplierInitial.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblSupplierInitial.Size = new System.Drawing.Size(34, 13);
			this.lblSupplierInitial.TabIndex = 12;
			this.lblSupplierInitial.Text = "Initial:";
			// 
			// lblOrderQuantity
			// 
			this.lblOrderQuantity.AutoSize = true;
			this.lblOrderQuantity.BackColor = System.Drawing.SystemColors.Control;
			this.lblOrderQuantity.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblOrderQuantity.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblOrderQuantity.Location = new System.Drawing.Point(285, 90);
			this.lblOrderQuantity.Name = "lblOrderQuantity";
			this.lblOrderQuantity.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblOrderQuantity.Size = new System.Drawing.Size(76, 13);
			this.lblOrderQuantity.TabIndex = 24;
			this.lblOrderQuantity.Text = "Order &quantity:";
			// 
			// lblArticleNo
			// 
			this.lblArticleNo.AutoSize = true;
			this.lblArticleNo.BackColor = System.Drawing.SystemColors.Control;
			this.lblArticleNo.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblArticleNo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblArticleNo.Location = new System.Drawing.Point(6, 88);
			this.lblArticleNo.Name = "lblArticleNo";
			this.lblArticleNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblArticleNo.Size = new System.Drawing.Size(57, 13);
			this.lblArticleNo.TabIndex = 22;
			this.lblArticleNo.Text = "&Article no.:";
			// 
			// lblAdvisor
			// 
			this.lblAdvisor.AutoSize = true;
			this.lblAdvisor.BackColor = System.Drawing.SystemColors.Control;
			this.lblAdvisor.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblAdvisor.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblAdvisor.Location = new System.Drawing.Point(6, 67);
			this.lblAdvisor.Name = "lblAdvisor";
			this.lblAdvisor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblAdvisor.Size = new System.Drawing.Size(45, 13);
			this.lblAdvisor.TabIndex = 16;
			this.lblAdvisor.Text = "A&dvisor:";
			// 
			// lblSupplier
			// 
			this.lblSupplier.AutoSize = true;
			this.lblSupplier.BackColor = System.Drawing.SystemColors.Control;
			this.lblSupplier.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblSupplier.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSupplier.Location = new System.Drawing.Point(6, 19);
			this.lblSupplier.Name = "lblSupplier";
			this.lblSupplier.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblSupplier.Size = new System.Drawing.Size(48, 13);
			this.lblSupplier.TabIndex = 10;
			this.lblSupplier.Text = "Supplier:";
			// 
			// lblSparepartindicatorInput
			// 
			this.lblSparepartindicatorInput.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSparepartindicatorInput.Location = new System.Drawing.Point(122, 112);
			this.lblSparepartindicatorInput.Name = "lblSparepartindicatorInput";
			this.lblSparepartindicatorInput.Size = new System.Drawing.Size(145, 21);
			this.lblSparepartindicatorInput.TabIndex = 92;
			this.lblSparepartindicatorInput.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblSparepartindicatorInput.TextChanged += new System.EventHandler(this.lblSparepartindicator_TextChanged);
			// 
			// lblTypeIndicator
			// 
			this.lblTypeIndicator.BackColor = System.Drawing.SystemColors.Control;
			this.lblTypeIndicator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblTypeIndicator.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblTypeIndicator.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblTypeIndicator.Location = new System.Drawing.Point(122, 112);
			this.lblTypeIndicator.Name = "lblTypeIndicator";
			this.lblTypeIndicator.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblTypeIndicator.Size = new System.Drawing.Size(113, 21);
			this.lblTypeIndicator.TabIndex = 73;
			this.lblTypeIndicator.Visible = false;
			// 
			// cmbTypeIndicator
			// 
			this.cmbTypeIndicator.BackColor = System.Drawing.SystemColors.Window;
			this.cmbTypeIndicator.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbTypeIndicator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTypeIndicator.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbTypeIndicator.Location = new System.Drawing.Point(122, 112);
			this.cmbTypeIndicator.Name = "cmbTypeIndicator";
			this.cmbTypeIndicator.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbTypeIndicator.Size = new System.Drawing.Size(145, 21);
			this.cmbTypeIndicator.TabIndex = 32;
			this.cmbTypeIndicator.SelectedValueChanged += new System.EventHandler(this.cmbTypeIndicator_SelectedValueChanged);
			this.cmbTypeIndicator.EnabledChanged += new System.EventHandler(this.cmbTypeIndicator_EnabledChanged);
			// 
			// cmbPartIndicator
			// 
			this.cmbPartIndicator.BackColor = System.Drawing.Color.LemonChiffon;
			this.cmbPartIndicator.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbPartIndicator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPartIndicator.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbPartIndicator.Location = new System.Drawing.Point(122, 112);
			this.cmbPartIndicator.Name = "cmbPartIndicator";
			this.cmbPartIndicator.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbPartIndicator.Size = new System.Drawing.Size(145, 21);
			this.cmbPartIndicator.TabIndex = 8;
			this.cmbPartIndicator.Visible = false;
			// 
			// errorProviderSparePart
			// 
			this.errorProviderSparePart.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProviderSparePart.ContainerControl = this;
			this.errorProviderSparePart.DataSource = this.sparepartBindingSource;
			// 
			// errorProviderSparePartAdvice
			// 
			this.errorProviderSparePartAdvice.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProviderSparePartAdvice.ContainerControl = this;
			this.errorProviderSparePartAdvice.DataSource = this.sparepartAdviceBindingSource;
			// 
			// btnSaveNext
			// 
			this.btnSaveNext.Location = new System.Drawing.Point(774, 230);
			this.btnSaveNext.Name = "btnSaveNext";
			this.btnSaveNext.Size = new System.Drawing.Size(75, 40);
			this.btnSaveNext.TabIndex = 4;
			this.btnSaveNext.Text = "&Save and next item";
			this.btnSaveNext.UseVisualStyleBackColor = true;
			this.btnSaveNext.Click += new System.EventHandler(this.btnSaveNext_Click);
			// 
			// btnCopy
			// 
			this.btnCopy.Location = new System.Drawing.Point(774, 199);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(75, 23);
			this.btnCopy.TabIndex = 3;
			this.btnCopy.Text = "Cop&y";
			this.btnCopy.UseVisualStyleBackColor = true;
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// cmdUnmerge
			// 
			this.cmdUnmerge.BackColor = System.Drawing.SystemColors.Control;
			this.cmdUnmerge.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdUnmerge.Enabled = false;
			this.cmdUnmerge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdUnmerge.Location = new System.Drawing.Point(774, 526);
			this.cmdUnmerge.Name = "cmdUnmerge";
			this.cmdUnmerge.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdUnmerge.Size = new System.Drawing.Size(75, 23);
			this.cmdUnmerge.TabIndex = 6;
			this.cmdUnmerge.Text = "&Unmerge";
			this.cmdUnmerge.UseVisualStyleBackColor = true;
			this.cmdUnmerge.Click += new System.EventHandler(this.cmdUnmerge_Click);
			// 
			// cmdDuplicateTest
			// 
			this.cmdDuplicateTest.Location = new System.Drawing.Point(774, 476);
			this.cmdDuplicateTest.Name = "cmdDuplicateTest";
			this.cmdDuplicateTest.Size = new System.Drawing.Size(75, 40);
			this.cmdDuplicateTest.TabIndex = 5;
			this.cmdDuplicateTest.Text = "&Test Duplicates";
			this.cmdDuplicateTest.UseVisualStyleBackColor = true;
			this.cmdDuplicateTest.Click += new System.EventHandler(this.cmdDuplicateTest_Click);
			// 
			// errorProviderGeneral
			// 
			this.errorProviderGeneral.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProviderGeneral.ContainerControl = this;
			// 
			// btnSAP
			// 
			this.btnSAP.BackColor = System.Drawing.SystemColors.Control;
			this.btnSAP.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnSAP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnSAP.Location = new System.Drawing.Point(774, 586);
			this.btnSAP.Name = "btnSAP";
			this.btnSAP.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnSAP.Size = new System.Drawing.Size(75, 34);
			this.btnSAP.TabIndex = 95;
			this.btnSAP.Text = "Match with &SAP";
			this.btnSAP.UseVisualStyleBackColor = true;
			this.btnSAP.Click += new System.EventHandler(this.btnSAP_Click);
			// 
			// errorProviderAdvisorGrid
			// 
			this.errorProviderAdvisorGrid.ContainerControl = this;
			// 
			// errorProviderSAPMMArtno
			// 
			this.errorProviderSAPMMArtno.ContainerControl = this;
			// 
			// spareSpirEquipBindingSource
			// 
			this.spareSpirEquipBindingSource.DataSource = typeof(Espir_Properties.SpareSpirEquip);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.pasteCtrlVToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(145, 48);
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.copyToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
			this.copyToolStripMenuItem.Text = "&Copy";
			this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
			// 
			// pasteCtrlVToolStripMenuItem
			// 
			this.pasteCtrlVToolStripMenuItem.Name = "pasteCtrlVToolStripMenuItem";
			this.pasteCtrlVToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.pasteCtrlVToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
			this.pasteCtrlVToolStripMenuItem.Text = "Paste";
			this.pasteCtrlVToolStripMenuItem.Click += new System.EventHandler(this.pasteCtrlVToolStripMenuItem_Click);
			// 
			// txtSupplRefPO
			// 
			this.txtSupplRefPO.BackColor = System.Drawing.SystemColors.Control;
			this.txtSupplRefPO.Cursor = System.Windows.Forms.Cursors.Default;
			this.txtSupplRefPO.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.spirBindingSource, "PurchaseOrder", true));
			this.txtSupplRefPO.ForeColor = System.Drawing.SystemColors.ControlText;
			this.txtSupplRefPO.Location = new System.Drawing.Point(88, 41);
			this.txtSupplRefPO.Name = "txtSupplRefPO";
			this.txtSupplRefPO.ReadOnly = true;
			this.txtSupplRefPO.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtSupplRefPO.Size = new System.Drawing.Size(201, 20);
			this.txtSupplRefPO.TabIndex = 53;
			// 
			// mdiSpAdvice
			// 
			this.AcceptButton = this.cmdOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(858, 620);
			this.Controls.Add(this.btnSAP);
			this.Controls.Add(this.cmdDuplicateTest);
			this.Controls.Add(this.SpartPartAdvice);
			this.Controls.Add(this.cmdUnmerge);
			this.Controls.Add(this.btnCopy);
			this.Controls.Add(this.btnSaveNext);
			this.Controls.Add(this.cmdMatch);
			this.Controls.Add(this.SpTreeview);
			this.Controls.Add(this.cmdOk);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.SparePartInformation);
			this.Controls.Add(this.SpirInformation);
			this.Controls.Add(this.fraAdvisor);
			this.Controls.Add(this.SparePartAdvice);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(4, 23);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "mdiSpAdvice";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Spare part advice";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.mdiSpAdvice_FormClosing);
			this.Load += new System.EventHandler(this.mdiSpAdvice_Load);
			((System.ComponentModel.ISupportInitialize)(this.spareSupplierBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sparepartBindingSource)).EndInit();
			this.SparePartInformation.ResumeLayout(false);
			this.SparePartInformation.PerformLayout();
			this.SpirInformation.ResumeLayout(false);
			this.SpirInformation.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.spirBindingSource)).EndInit();
			this.fraAdvisor.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvSparePartAdvice)).EndInit();
			this.SparePartAdvice.ResumeLayout(false);
			this.SparePartAdvice.PerformLayout();
			this.SpartPartAdvice.ResumeLayout(false);
			this.SpartPartAdvice.PerformLayout();
			this.grpbxSharingScope.ResumeLayout(false);
			this.grpbxSharingScope.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.sparepartAdviceBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbSAPMatch)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderSparePart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderSparePartAdvice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderGeneral)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderAdvisorGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderSAPMMArtno)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spareSpirEquipBindingSource)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
