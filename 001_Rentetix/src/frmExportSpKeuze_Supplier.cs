/*
 * Shows a Windows Forms dialog that edits one export set: a name plus Boolean column flags, held
 * in row 0 of a DataTable that the parent form's base_bus loads and saves. The constructor fetches
 * an existing set or builds a new one, then SetBoxes binds the name box and checkboxes to that row
 * through one BindingSource. Select all and Deselect all write flags straight into the row and
 * then refresh the bindings. OK saves the table only when a non-blank name is given, and Cancel
 * closes without saving. InitializeComponent must run before SetBoxes, because the bindings attach
 * to controls it creates.
 */
using System;
using System.Data;
using System.Drawing;

namespace Rentetix {
    public class frmExportSpKeuze_Supplier : System.Windows.Forms.Form {
        #region " Declarations "

        /// <summary>
        /// Owning form; its base_bus both fetches the set in the constructor and saves it in
        /// cmdOK_Click.
        /// </summary>
        frmExportSpKeuzes m_parent;

        /// <summary>
        /// Table for the set being edited; every method here reads and writes only Rows[0].
        /// </summary>
        DataTable exportSet;
        /// <summary>
        /// Set id, assigned only when an id is passed; for a new set it keeps the default 0.
        /// </summary>
        int SETID;
        /// <summary>
        /// Sits between exportSet and the controls; after direct row writes, ResetBindings makes
        /// the checkboxes show the new values.
        /// </summary>
        System.Windows.Forms.BindingSource exportBinding;

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.CheckBox chkCurrency;
        public System.Windows.Forms.CheckBox chkSupplPrice;
        public System.Windows.Forms.CheckBox chkHazardous;
        public System.Windows.Forms.CheckBox chkUserDef1;
        public System.Windows.Forms.CheckBox chkSparepartMaterial;
        public System.Windows.Forms.Button cmdCancel;
        public System.Windows.Forms.CheckBox chkShelfLife;
        public System.Windows.Forms.CheckBox chkDimension;
        public System.Windows.Forms.Button cmdOK;
        public System.Windows.Forms.CheckBox chkManufactOrderNo;
        public System.Windows.Forms.CheckBox chkManufact;
        public System.Windows.Forms.CheckBox chkSpareDescr;
        public System.Windows.Forms.CheckBox chkSpirDescrip;
        public System.Windows.Forms.CheckBox chkPurchOrder;
        public System.Windows.Forms.CheckBox chkSupplDelivTime;
        public System.Windows.Forms.CheckBox chkSPIRItemNo;
        public System.Windows.Forms.Button cmdDeselectAll;
        public System.Windows.Forms.CheckBox chkSupplOrderNumb;
        public System.Windows.Forms.Button cmdSelectAll;
        public System.Windows.Forms.CheckBox chkMeasure;
        public System.Windows.Forms.CheckBox chkSupplOrderName;
        public System.Windows.Forms.CheckBox chkSupplNorm;
        public System.Windows.Forms.CheckBox chkSupplRef;
        public System.Windows.Forms.CheckBox chkSupplCom;
        public System.Windows.Forms.GroupBox fraName;
        public System.Windows.Forms.TextBox txtName;
        public System.Windows.Forms.CheckBox chkSupplInit;
        public System.Windows.Forms.GroupBox fraKeuzes;

        #endregion

        #region " Constructor "

        /// <summary>
        /// A null SET_ID starts a new set with every flag false except SPIRItemNo. Any other value
        /// loads that set for editing.
        /// </summary>
        public frmExportSpKeuze_Supplier(frmExportSpKeuzes frmExpKeuzes, int? SET_ID) {
            ObmeRex.BaseTablesBus bus = new ObmeRex.BaseTablesBus();
            // Only row 0's UserDefLabel1 is read from this copy, to label chkUserDef1.
            DataTable dtDefaults = bus.getDefaults().Copy();

            m_parent = frmExpKeuzes;

            // Creates the controls, so it has to come before the label change and SetBoxes below.
            InitializeComponent();

            // If the defaults table has no row or no such column, the exception is swallowed and
            // the designer text "Userdef1 (modifiable)" stays.
            try {
                chkUserDef1.Text = dtDefaults.Rows[0]["UserDefLabel1"].ToString() + " (modifiable)";
            } catch {
            }

            if (!(SET_ID == null)) {
                // Parsing the string of an int value succeeds, so every non-null SET_ID takes this
                // branch.
                if (int.TryParse(SET_ID.Value.ToString(), out SETID)) {
                    exportSet = m_parent.base_bus.GetExportSpSets(SETID);

                    exportBinding = new System.Windows.Forms.BindingSource();
                    exportBinding.DataSource = exportSet;

                    // Rows[0] throws if the fetch returns no rows; BeginEdit keeps the bound
                    // changes as proposed values until EndEdit in cmdOK_Click.
                    this.exportSet.Rows[0].BeginEdit();

                    this.SetBoxes();
                }
            } else {
                // The new-set branch adds one row and then treats Rows[0] as that set, so it
                // depends on the table fetched with -1 having no rows.
                this.exportSet = this.m_parent.base_bus.GetExportSpSets(-1);
                this.exportBinding = new System.Windows.Forms.BindingSource();
                this.exportBinding.DataSource = this.exportSet;

                this.exportSet.Rows.Add(this.exportSet.NewRow());

                // Every Boolean column except SPIRItemNo, which is always on, starts false, so each
                // bound checkbox reads a bool and not DBNull. This also covers columns that have no
                // checkbox, so the saved set never holds null flags.
                foreach (DataColumn x in this.exportSet.Columns) {
                    if (x.DataType == Type.GetType("System.Boolean")) {
                        this.exportSet.Rows[ 0][x] = false;
                    }
                }
                // Item no is forced on; its checkbox is disabled in InitializeComponent, so the
                // user cannot clear it.
                this.exportSet.Rows[0]["SPIRItemNo"] = true;

                this.SetBoxes();
            }
        }

        #endregion

        #region " Private Methods "

        /// <summary>
        /// Binds each control once to a column of the single row; calling it a second time would
        /// add a duplicate binding for the same property, which WinForms rejects with an exception.
        /// Columns such as AdvArtNo or TotUnits have no control, so only the select buttons change
        /// them.
        /// </summary>
        private void SetBoxes() {
            // With OnPropertyChanged, every keystroke is pushed into Name, so the row and the text
            // box agree when OK checks txtName.Text.
            this.txtName.DataBindings.Add("Text", this.exportBinding, "Name", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, string.Empty);

            this.chkCurrency.DataBindings.Add("Checked", this.exportBinding, "Currency", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.chkDimension.DataBindings.Add("Checked", this.exportBinding, "dimension", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.chkHazardous.DataBindings.Add("Checked", this.exportBinding, "hazardous", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.chkManufact.DataBindings.Add("Checked", this.exportBinding, "Manufact", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.chkManufactOrderNo.DataBindings.Add("Checked", this.exportBinding, "ManufactOrderNo", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.chkMeasure.DataBindings.Add("Checked", this.exportBinding, "Measure", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.chkShelfLife.DataBindings.Add("Checked", this.exportBinding, "ShelfLife", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.chkSpareDescr.DataBindings.Add("Checked", this.exportBinding, "SpareDescr", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.chkSparepartMaterial.DataBindings.Add("Checked", this.exportBinding, "sparepartmaterial", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.chkSpirDescrip.DataBindings.Add("Checked", this.exportBinding, "SPIRDescrip", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.chkSPIRItemNo.DataBindings.Add("Checked", this.exportBinding, "SPIRItemNo", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.chkSupplCom.DataBindings.Add("Checked", this.exportBinding, "SupplCom", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.chkSupplDelivTime.DataBindings.Add("Checked", this.exportBinding, "SupplDelivTime", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.chkSupplInit.DataBindings.Add("Checked", this.exportBinding, "SupplInit", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.chkSupplNorm.DataBindings.Add("Checked", this.exportBinding, "SupplNorm", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.chkSupplOrderName.DataBindings.Add("Checked", this.exportBinding, "SupplOrderName", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.chkSupplOrderNumb.DataBindings.Add("Checked", this.exportBinding, "SupplOrderNumb", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.chkSupplPrice.DataBindings.Add("Checked", this.exportBinding, "SupplPrice", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.chkSupplRef.DataBindings.Add("Checked", this.exportBinding, "SupplRef", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            // The Purchase order checkbox is stored in the TypeIndicator column, not a column
            // named after it.
            this.chkPurchOrder.DataBindings.Add("Checked", this.exportBinding, "TypeIndicator", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            // Column userdef1 pairs with the checkbox whose caption comes from the defaults label.
            this.chkUserDef1.DataBindings.Add("Checked", this.exportBinding, "userdef1", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        }

        #endregion

        #region " Events "

        /// <summary>
        /// Sets 33 flags to true, including 12 columns with no checkbox on this form; each name
        /// must exist in the table, or the indexer throws part-way and leaves the earlier flags
        /// already set.
        /// </summary>
        private void cmdSelectAll_Click(System.Object sender, System.EventArgs e) {
            this.exportSet.Rows[0]["AdvArtNo"] = true;
            this.exportSet.Rows[0]["AdvCom"] = true;
            this.exportSet.Rows[0]["AdvInit"] = true;
            this.exportSet.Rows[0]["AdvNorm"] = true;
            this.exportSet.Rows[0]["Currency"] = true;
            this.exportSet.Rows[0]["dimension"] = true;
            this.exportSet.Rows[0]["EmergencyStock"] = true;
            this.exportSet.Rows[0]["hazardous"] = true;
            this.exportSet.Rows[0]["Manufact"] = true;
            this.exportSet.Rows[0]["ManufactCode"] = true;
            this.exportSet.Rows[0]["ManufactOrderNo"] = true;
            this.exportSet.Rows[0]["Material"] = true;
            this.exportSet.Rows[0]["Measure"] = true;
            this.exportSet.Rows[0]["MinimalStock"] = true;
            this.exportSet.Rows[0]["OrderQnty"] = true;
            this.exportSet.Rows[0]["ShelfLife"] = true;
            this.exportSet.Rows[0]["SpareDescr"] = true;
            this.exportSet.Rows[0]["sparepartmaterial"] = true;
            this.exportSet.Rows[0]["SPIRDescrip"] = true;
            this.exportSet.Rows[0]["SPIRItemNo"] = true;
            this.exportSet.Rows[0]["SupplCom"] = true;
            this.exportSet.Rows[0]["SupplDelivTime"] = true;
            this.exportSet.Rows[0]["SupplInit"] = true;
            this.exportSet.Rows[0]["SupplNorm"] = true;
            this.exportSet.Rows[0]["SupplOrderCode"] = true;
            this.exportSet.Rows[0]["SupplOrderName"] = true;
            this.exportSet.Rows[0]["SupplOrderNumb"] = true;
            this.exportSet.Rows[0]["SupplPrice"] = true;
            this.exportSet.Rows[0]["SupplRef"] = true;
            this.exportSet.Rows[0]["TotUnits"] = true;
            this.exportSet.Rows[0]["TypeIndicator"] = true;
            this.exportSet.Rows[0]["userdef1"] = true;
            this.exportSet.Rows[0]["userdef2"] = true;

            // Values written through the row indexer are not pushed to bound controls, so this
            // rereads them; false means the column list itself is unchanged.
            this.exportBinding.ResetBindings(false);
        }

        /// <summary>
        /// Clears the same list as Select all except SPIRItemNo, so 32 flags turn false and Item no
        /// keeps its value.
        /// </summary>
        private void cmdDeselectAll_Click(System.Object sender, System.EventArgs e) {
            this.exportSet.Rows[0]["AdvArtNo"] = false;
            this.exportSet.Rows[0]["AdvCom"] = false;
            this.exportSet.Rows[0]["AdvInit"] = false;
            this.exportSet.Rows[0]["AdvNorm"] = false;
            this.exportSet.Rows[0]["Currency"] = false;
            this.exportSet.Rows[0]["dimension"] = false;
            this.exportSet.Rows[0]["EmergencyStock"] = false;
            this.exportSet.Rows[0]["hazardous"] = false;
            this.exportSet.Rows[0]["Manufact"] = false;
            this.exportSet.Rows[0]["ManufactCode"] = false;
            this.exportSet.Rows[0]["ManufactOrderNo"] = false;
            this.exportSet.Rows[0]["Material"] = false;
            this.exportSet.Rows[0]["Measure"] = false;
            this.exportSet.Rows[0]["MinimalStock"] = false;
            this.exportSet.Rows[0]["OrderQnty"] = false;
            this.exportSet.Rows[0]["ShelfLife"] = false;
            this.exportSet.Rows[0]["SpareDescr"] = false;
            this.exportSet.Rows[0]["sparepartmaterial"] = false;
            this.exportSet.Rows[0]["SPIRDescrip"] = false;
            this.exportSet.Rows[0]["SupplCom"] = false;
            this.exportSet.Rows[0]["SupplDelivTime"] = false;
            this.exportSet.Rows[0]["SupplInit"] = false;
            this.exportSet.Rows[0]["SupplNorm"] = false;
            this.exportSet.Rows[0]["SupplOrderCode"] = false;
            this.exportSet.Rows[0]["SupplOrderName"] = false;
            this.exportSet.Rows[0]["SupplOrderNumb"] = false;
            this.exportSet.Rows[0]["SupplPrice"] = false;
            this.exportSet.Rows[0]["SupplRef"] = false;
            this.exportSet.Rows[0]["TotUnits"] = false;
            this.exportSet.Rows[0]["TypeIndicator"] = false;
            this.exportSet.Rows[0]["userdef1"] = false;
            this.exportSet.Rows[0]["userdef2"] = false;

            // Refreshes the checkboxes after the direct row writes above.
            this.exportBinding.ResetBindings(false);
        }

        /// <summary>
        /// Closes without calling EndEdit or SaveExportSpSets, so nothing is passed to the save
        /// call.
        /// </summary>
        private void cmdCancel_Click(System.Object sender, System.EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// A name made only of spaces, such as "   ", trims to empty and gets the message, and the
        /// dialog stays open for another try.
        /// </summary>
        private void cmdOK_Click(System.Object sender, System.EventArgs e) {
            if (this.txtName.Text.Trim() != string.Empty) {
                // Commits the proposed values from BeginEdit; for a new set no edit was begun, and
                // the row is still saved as it stands.
                this.exportSet.Rows[0].EndEdit();

                // The whole table goes to the save call, including flags that no checkbox shows.
                this.m_parent.base_bus.SaveExportSpSets(this.exportSet);

                // Closed only after the save call returns; if it throws, the form stays open.
                this.Close();
            } else {
                System.Windows.Forms.MessageBox.Show("Please specify a name for the export Set.");
            }
        }

        #endregion

        #region " Designer "

        /// <summary>
        /// Frees the designer container's components before the base form disposes itself and its
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the dialog: the name box, 21 checkboxes in the field group, and four buttons.
        /// Only the buttons get Click handlers; checkbox values travel through the bindings added
        /// in SetBoxes. chkSPIRItemNo starts checked and disabled, so Item no cannot be changed by
        /// the user.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExportSpKeuze_Supplier));
            this.chkCurrency = new System.Windows.Forms.CheckBox();
            this.chkSupplPrice = new System.Windows.Forms.CheckBox();
            this.chkHazardous = new System.Windows.Forms.CheckBox();
            this.chkUserDef1 = new System.Windows.Forms.CheckBox();
            this.chkSparepartMaterial = new System.Windows.Forms.CheckBox();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.chkShelfLife = new System.Windows.Forms.CheckBox();
            this.chkDimension = new System.Windows.Forms.CheckBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.chkManufactOrderNo = new System.Windows.Forms.CheckBox();
            this.chkManufact = new System.Windows.Forms.CheckBox();
            this.chkSpareDescr = new System.Windows.Forms.CheckBox();
            this.chkSpirDescrip = new System.Windows.Forms.CheckBox();
            this.chkPurchOrder = new System.Windows.Forms.CheckBox();
            this.chkSupplDelivTime = new System.Windows.Forms.CheckBox();
            this.chkSPIRItemNo = new System.Windows.Forms.CheckBox();
            this.cmdDeselectAll = new System.Windows.Forms.Button();
            this.chkSupplOrderNumb = new System.Windows.Forms.CheckBox();
            this.cmdSelectAll = new System.Windows.Forms.Button();
            this.chkMeasure = new System.Windows.Forms.CheckBox();
            this.chkSupplOrderName = new System.Windows.Forms.CheckBox();
            this.chkSupplNorm = new System.Windows.Forms.CheckBox();
            this.chkSupplRef = new System.Windows.Forms.CheckBox();
            this.chkSupplCom = new System.Windows.Forms.CheckBox();
            this.fraName = new System.Windows.Forms.GroupBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.chkSupplInit = new System.Windows.Forms.CheckBox();
            this.fraKeuzes = new System.Windows.Forms.GroupBox();
            this.fraName.SuspendLayout();
            this.fraKeuzes.SuspendLayout();
            this.SuspendLayout();

            // chkCurrency
            this.chkCurrency.AutoSize = true;
            this.chkCurrency.BackColor = System.Drawing.SystemColors.Menu;
            this.chkCurrency.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkCurrency.ForeColor = System.Drawing.Color.Red;
            this.chkCurrency.Location = new System.Drawing.Point(224, 120);
            this.chkCurrency.Name = "chkCurrency";
            this.chkCurrency.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkCurrency.Size = new System.Drawing.Size(89, 17);
            this.chkCurrency.TabIndex = 13;
            this.chkCurrency.Text = "Unit currency";
            this.chkCurrency.UseVisualStyleBackColor = false;

            // chkSupplPrice
            this.chkSupplPrice.AutoSize = true;
            this.chkSupplPrice.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSupplPrice.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSupplPrice.ForeColor = System.Drawing.Color.Red;
            this.chkSupplPrice.Location = new System.Drawing.Point(224, 96);
            this.chkSupplPrice.Name = "chkSupplPrice";
            this.chkSupplPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSupplPrice.Size = new System.Drawing.Size(71, 17);
            this.chkSupplPrice.TabIndex = 12;
            this.chkSupplPrice.Text = "Unit price";
            this.chkSupplPrice.UseVisualStyleBackColor = false;

            // chkHazardous
            this.chkHazardous.AutoSize = true;
            this.chkHazardous.BackColor = System.Drawing.SystemColors.Control;
            this.chkHazardous.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkHazardous.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
            this.chkHazardous.Location = new System.Drawing.Point(224, 24);
            this.chkHazardous.Name = "chkHazardous";
            this.chkHazardous.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkHazardous.Size = new System.Drawing.Size(133, 17);
            this.chkHazardous.TabIndex = 8;
            this.chkHazardous.Text = "Hazardous (modifiable)";
            this.chkHazardous.UseVisualStyleBackColor = false;

            // chkUserDef1
            this.chkUserDef1.AutoSize = true;
            this.chkUserDef1.BackColor = System.Drawing.SystemColors.Control;
            this.chkUserDef1.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkUserDef1.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
            this.chkUserDef1.Location = new System.Drawing.Point(224, 72);
            this.chkUserDef1.Name = "chkUserDef1";
            this.chkUserDef1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkUserDef1.Size = new System.Drawing.Size(125, 17);
            this.chkUserDef1.TabIndex = 10;
            this.chkUserDef1.Text = "Userdef1 (modifiable)";
            this.chkUserDef1.UseVisualStyleBackColor = false;

            // chkSparepartMaterial
            this.chkSparepartMaterial.AutoSize = true;
            this.chkSparepartMaterial.BackColor = System.Drawing.SystemColors.Control;
            this.chkSparepartMaterial.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSparepartMaterial.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
            this.chkSparepartMaterial.Location = new System.Drawing.Point(16, 280);
            this.chkSparepartMaterial.Name = "chkSparepartMaterial";
            this.chkSparepartMaterial.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSparepartMaterial.Size = new System.Drawing.Size(119, 17);
            this.chkSparepartMaterial.TabIndex = 7;
            this.chkSparepartMaterial.Text = "Material (modifiable)";
            this.chkSparepartMaterial.UseVisualStyleBackColor = false;

            // cmdCancel
            this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
            this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdCancel.Location = new System.Drawing.Point(505, 41);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 1;
            this.cmdCancel.Text = "&Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);

            // chkShelfLife
            this.chkShelfLife.AutoSize = true;
            this.chkShelfLife.BackColor = System.Drawing.SystemColors.Control;
            this.chkShelfLife.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkShelfLife.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
            this.chkShelfLife.Location = new System.Drawing.Point(224, 47);
            this.chkShelfLife.Name = "chkShelfLife";
            this.chkShelfLife.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkShelfLife.Size = new System.Drawing.Size(126, 17);
            this.chkShelfLife.TabIndex = 9;
            this.chkShelfLife.Text = "Shelf Life (modifiable)";
            this.chkShelfLife.UseVisualStyleBackColor = false;

            // chkDimension
            this.chkDimension.AutoSize = true;
            this.chkDimension.BackColor = System.Drawing.SystemColors.Control;
            this.chkDimension.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkDimension.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
            this.chkDimension.Location = new System.Drawing.Point(16, 256);
            this.chkDimension.Name = "chkDimension";
            this.chkDimension.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkDimension.Size = new System.Drawing.Size(131, 17);
            this.chkDimension.TabIndex = 6;
            this.chkDimension.Text = "Dimension (modifiable)";
            this.chkDimension.UseVisualStyleBackColor = false;

            // cmdOK
            this.cmdOK.BackColor = System.Drawing.SystemColors.Control;
            this.cmdOK.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdOK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdOK.Location = new System.Drawing.Point(505, 12);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 0;
            this.cmdOK.Text = "&OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);

            // chkManufactOrderNo
            this.chkManufactOrderNo.AutoSize = true;
            this.chkManufactOrderNo.BackColor = System.Drawing.SystemColors.Menu;
            this.chkManufactOrderNo.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkManufactOrderNo.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
            this.chkManufactOrderNo.Location = new System.Drawing.Point(16, 208);
            this.chkManufactOrderNo.Name = "chkManufactOrderNo";
            this.chkManufactOrderNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkManufactOrderNo.Size = new System.Drawing.Size(162, 17);
            this.chkManufactOrderNo.TabIndex = 4;
            this.chkManufactOrderNo.Text = "Original manufacturer part no";
            this.chkManufactOrderNo.UseVisualStyleBackColor = false;

            // chkManufact
            this.chkManufact.AutoSize = true;
            this.chkManufact.BackColor = System.Drawing.SystemColors.Menu;
            this.chkManufact.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkManufact.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
            this.chkManufact.Location = new System.Drawing.Point(16, 232);
            this.chkManufact.Name = "chkManufact";
            this.chkManufact.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkManufact.Size = new System.Drawing.Size(155, 17);
            this.chkManufact.TabIndex = 5;
            this.chkManufact.Text = "Original manufacturer name";
            this.chkManufact.UseVisualStyleBackColor = false;

            // chkSpareDescr
            this.chkSpareDescr.AutoSize = true;
            this.chkSpareDescr.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSpareDescr.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSpareDescr.ForeColor = System.Drawing.Color.Red;
            this.chkSpareDescr.Location = new System.Drawing.Point(16, 120);
            this.chkSpareDescr.Name = "chkSpareDescr";
            this.chkSpareDescr.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSpareDescr.Size = new System.Drawing.Size(132, 17);
            this.chkSpareDescr.TabIndex = 3;
            this.chkSpareDescr.Text = "Spare Part Description";
            this.chkSpareDescr.UseVisualStyleBackColor = false;

            // chkSpirDescrip
            this.chkSpirDescrip.AutoSize = true;
            this.chkSpirDescrip.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSpirDescrip.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSpirDescrip.ForeColor = System.Drawing.Color.Red;
            this.chkSpirDescrip.Location = new System.Drawing.Point(16, 96);
            this.chkSpirDescrip.Name = "chkSpirDescrip";
            this.chkSpirDescrip.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSpirDescrip.Size = new System.Drawing.Size(107, 17);
            this.chkSpirDescrip.TabIndex = 2;
            this.chkSpirDescrip.Text = "SPIR Description";
            this.chkSpirDescrip.UseVisualStyleBackColor = false;

            // chkPurchOrder
            this.chkPurchOrder.AutoSize = true;
            this.chkPurchOrder.BackColor = System.Drawing.SystemColors.Menu;
            this.chkPurchOrder.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkPurchOrder.ForeColor = System.Drawing.Color.Red;
            this.chkPurchOrder.Location = new System.Drawing.Point(16, 72);
            this.chkPurchOrder.Name = "chkPurchOrder";
            this.chkPurchOrder.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkPurchOrder.Size = new System.Drawing.Size(98, 17);
            this.chkPurchOrder.TabIndex = 1;
            this.chkPurchOrder.Text = "Purchase order";
            this.chkPurchOrder.UseVisualStyleBackColor = false;

            // chkSupplDelivTime
            this.chkSupplDelivTime.AutoSize = true;
            this.chkSupplDelivTime.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSupplDelivTime.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSupplDelivTime.ForeColor = System.Drawing.Color.Red;
            this.chkSupplDelivTime.Location = new System.Drawing.Point(224, 153);
            this.chkSupplDelivTime.Name = "chkSupplDelivTime";
            this.chkSupplDelivTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSupplDelivTime.Size = new System.Drawing.Size(118, 17);
            this.chkSupplDelivTime.TabIndex = 14;
            this.chkSupplDelivTime.Text = "Delivery time && type";
            this.chkSupplDelivTime.UseVisualStyleBackColor = false;

            // chkSPIRItemNo
            this.chkSPIRItemNo.AutoSize = true;
            this.chkSPIRItemNo.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSPIRItemNo.Checked = true;
            this.chkSPIRItemNo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSPIRItemNo.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSPIRItemNo.Enabled = false;
            this.chkSPIRItemNo.ForeColor = System.Drawing.Color.Red;
            this.chkSPIRItemNo.Location = new System.Drawing.Point(16, 24);
            this.chkSPIRItemNo.Name = "chkSPIRItemNo";
            this.chkSPIRItemNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSPIRItemNo.Size = new System.Drawing.Size(64, 17);
            this.chkSPIRItemNo.TabIndex = 11;
            this.chkSPIRItemNo.Text = "Item no.";
            this.chkSPIRItemNo.UseVisualStyleBackColor = false;

            // cmdDeselectAll
            this.cmdDeselectAll.BackColor = System.Drawing.SystemColors.Control;
            this.cmdDeselectAll.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdDeselectAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdDeselectAll.Location = new System.Drawing.Point(505, 145);
            this.cmdDeselectAll.Name = "cmdDeselectAll";
            this.cmdDeselectAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdDeselectAll.Size = new System.Drawing.Size(75, 23);
            this.cmdDeselectAll.TabIndex = 3;
            this.cmdDeselectAll.Text = "&Deselect all";
            this.cmdDeselectAll.UseVisualStyleBackColor = true;
            this.cmdDeselectAll.Click += new System.EventHandler(this.cmdDeselectAll_Click);

            // chkSupplOrderNumb
            this.chkSupplOrderNumb.AutoSize = true;
            this.chkSupplOrderNumb.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSupplOrderNumb.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSupplOrderNumb.ForeColor = System.Drawing.Color.Red;
            this.chkSupplOrderNumb.Location = new System.Drawing.Point(16, 153);
            this.chkSupplOrderNumb.Name = "chkSupplOrderNumb";
            this.chkSupplOrderNumb.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSupplOrderNumb.Size = new System.Drawing.Size(177, 17);
            this.chkSupplOrderNumb.TabIndex = 15;
            this.chkSupplOrderNumb.Text = "Equipment manufacturer part no";
            this.chkSupplOrderNumb.UseVisualStyleBackColor = false;

            // cmdSelectAll
            this.cmdSelectAll.BackColor = System.Drawing.SystemColors.Control;
            this.cmdSelectAll.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdSelectAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdSelectAll.Location = new System.Drawing.Point(505, 116);
            this.cmdSelectAll.Name = "cmdSelectAll";
            this.cmdSelectAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdSelectAll.Size = new System.Drawing.Size(75, 23);
            this.cmdSelectAll.TabIndex = 2;
            this.cmdSelectAll.Text = "&Select all";
            this.cmdSelectAll.UseVisualStyleBackColor = true;
            this.cmdSelectAll.Click += new System.EventHandler(this.cmdSelectAll_Click);

            // chkMeasure
            this.chkMeasure.AutoSize = true;
            this.chkMeasure.BackColor = System.Drawing.SystemColors.Menu;
            this.chkMeasure.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkMeasure.ForeColor = System.Drawing.Color.Red;
            this.chkMeasure.Location = new System.Drawing.Point(224, 256);
            this.chkMeasure.Name = "chkMeasure";
            this.chkMeasure.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkMeasure.Size = new System.Drawing.Size(101, 17);
            this.chkMeasure.TabIndex = 20;
            this.chkMeasure.Text = "Unit of Measure";
            this.chkMeasure.UseVisualStyleBackColor = false;

            // chkSupplOrderName
            this.chkSupplOrderName.AutoSize = true;
            this.chkSupplOrderName.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSupplOrderName.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSupplOrderName.ForeColor = System.Drawing.Color.Red;
            this.chkSupplOrderName.Location = new System.Drawing.Point(16, 176);
            this.chkSupplOrderName.Name = "chkSupplOrderName";
            this.chkSupplOrderName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSupplOrderName.Size = new System.Drawing.Size(170, 17);
            this.chkSupplOrderName.TabIndex = 16;
            this.chkSupplOrderName.Text = "Equipment manufacturer name";
            this.chkSupplOrderName.UseVisualStyleBackColor = false;

            // chkSupplNorm
            this.chkSupplNorm.AutoSize = true;
            this.chkSupplNorm.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSupplNorm.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSupplNorm.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
            this.chkSupplNorm.Location = new System.Drawing.Point(224, 232);
            this.chkSupplNorm.Name = "chkSupplNorm";
            this.chkSupplNorm.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSupplNorm.Size = new System.Drawing.Size(180, 17);
            this.chkSupplNorm.TabIndex = 19;
            this.chkSupplNorm.Text = "Supplier advice normal operation";
            this.chkSupplNorm.UseVisualStyleBackColor = false;

            // chkSupplRef
            this.chkSupplRef.AutoSize = true;
            this.chkSupplRef.BackColor = System.Drawing.SystemColors.Control;
            this.chkSupplRef.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSupplRef.ForeColor = System.Drawing.Color.Red;
            this.chkSupplRef.Location = new System.Drawing.Point(16, 47);
            this.chkSupplRef.Name = "chkSupplRef";
            this.chkSupplRef.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSupplRef.Size = new System.Drawing.Size(110, 17);
            this.chkSupplRef.TabIndex = 0;
            this.chkSupplRef.Text = "Supplier SPIR ref.";
            this.chkSupplRef.UseVisualStyleBackColor = false;

            // chkSupplCom
            this.chkSupplCom.AutoSize = true;
            this.chkSupplCom.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSupplCom.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSupplCom.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
            this.chkSupplCom.Location = new System.Drawing.Point(224, 176);
            this.chkSupplCom.Name = "chkSupplCom";
            this.chkSupplCom.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSupplCom.Size = new System.Drawing.Size(156, 17);
            this.chkSupplCom.TabIndex = 17;
            this.chkSupplCom.Text = "Supplier advice commission";
            this.chkSupplCom.UseVisualStyleBackColor = false;

            // fraName
            this.fraName.BackColor = System.Drawing.SystemColors.Control;
            this.fraName.Controls.Add(this.txtName);
            this.fraName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fraName.Location = new System.Drawing.Point(9, 9);
            this.fraName.Name = "fraName";
            this.fraName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fraName.Size = new System.Drawing.Size(481, 49);
            this.fraName.TabIndex = 33;
            this.fraName.TabStop = false;
            this.fraName.Text = "Name of set";

            // txtName
            this.txtName.AcceptsReturn = true;
            this.txtName.BackColor = System.Drawing.SystemColors.Window;
            this.txtName.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtName.Location = new System.Drawing.Point(16, 20);
            this.txtName.MaxLength = 0;
            this.txtName.Name = "txtName";
            this.txtName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtName.Size = new System.Drawing.Size(441, 20);
            this.txtName.TabIndex = 0;

            // chkSupplInit
            this.chkSupplInit.AutoSize = true;
            this.chkSupplInit.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSupplInit.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSupplInit.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
            this.chkSupplInit.Location = new System.Drawing.Point(224, 208);
            this.chkSupplInit.Name = "chkSupplInit";
            this.chkSupplInit.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSupplInit.Size = new System.Drawing.Size(125, 17);
            this.chkSupplInit.TabIndex = 18;
            this.chkSupplInit.Text = "Supplier advice initial";
            this.chkSupplInit.UseVisualStyleBackColor = false;

            // fraKeuzes
            this.fraKeuzes.BackColor = System.Drawing.SystemColors.Control;
            this.fraKeuzes.Controls.Add(this.chkMeasure);
            this.fraKeuzes.Controls.Add(this.chkSPIRItemNo);
            this.fraKeuzes.Controls.Add(this.chkSupplOrderNumb);
            this.fraKeuzes.Controls.Add(this.chkSupplOrderName);
            this.fraKeuzes.Controls.Add(this.chkSupplNorm);
            this.fraKeuzes.Controls.Add(this.chkSupplRef);
            this.fraKeuzes.Controls.Add(this.chkSupplCom);
            this.fraKeuzes.Controls.Add(this.chkSupplInit);
            this.fraKeuzes.Controls.Add(this.chkSupplDelivTime);
            this.fraKeuzes.Controls.Add(this.chkCurrency);
            this.fraKeuzes.Controls.Add(this.chkSupplPrice);
            this.fraKeuzes.Controls.Add(this.chkHazardous);
            this.fraKeuzes.Controls.Add(this.chkShelfLife);
            this.fraKeuzes.Controls.Add(this.chkUserDef1);
            this.fraKeuzes.Controls.Add(this.chkSparepartMaterial);
            this.fraKeuzes.Controls.Add(this.chkDimension);
            this.fraKeuzes.Controls.Add(this.chkManufactOrderNo);
            this.fraKeuzes.Controls.Add(this.chkManufact);
            this.fraKeuzes.Controls.Add(this.chkSpareDescr);
            this.fraKeuzes.Controls.Add(this.chkSpirDescrip);
            this.fraKeuzes.Controls.Add(this.chkPurchOrder);
            this.fraKeuzes.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fraKeuzes.Location = new System.Drawing.Point(9, 65);
            this.fraKeuzes.Name = "fraKeuzes";
            this.fraKeuzes.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fraKeuzes.Size = new System.Drawing.Size(481, 313);
            this.fraKeuzes.TabIndex = 0;
            this.fraKeuzes.TabStop = false;
            this.fraKeuzes.Text = "Select fields to export";

            // frmExportSpKeuze_Supplier
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(589, 387);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdDeselectAll);
            this.Controls.Add(this.cmdSelectAll);
            this.Controls.Add(this.fraName);
            this.Controls.Add(this.fraKeuzes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportSpKeuze_Supplier";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Detail for set";
            this.fraName.ResumeLayout(false);
            this.fraName.PerformLayout();
            this.fraKeuzes.ResumeLayout(false);
            this.fraKeuzes.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
