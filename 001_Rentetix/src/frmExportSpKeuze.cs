/*
 * Edits one export set: a name plus one boolean flag per exportable field, each flag bound to a
 * checkbox. The constructor gets the set's table from the parent form's base_bus, either an
 * existing set by id or, through id -1, a table to which it adds one new row. It then binds every
 * control to that row through a BindingSource in SetBoxes and colors the checkboxes by user role.
 * Select all and Deselect all write straight into row 0 and refresh the bindings. OK commits the
 * row edit and passes the table to SaveExportSpSets only when the name is not blank. All reads and
 * writes go through row 0 of exportSet, so that row must exist before SetBoxes or any button
 * handler runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using ObmeRex;

namespace Rentetix
{
	public class frmExportSpKeuze : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Parent form whose base_bus both loads the set in the constructor and saves it in
		/// cmdOK_Click.
		/// </summary>
		private frmExportSpKeuzes m_parent;
		
		/// <summary>
		/// Table whose row 0 is the set under edit; the bindings, the select and deselect handlers
		/// and the save all work on that single row.
		/// </summary>
		private DataTable exportSet;
		/// <summary>
		/// Id parsed from the constructor argument; it is assigned only when an id is passed in.
		/// </summary>
		int SETID;
		/// <summary>
		/// Source the controls bind to, rather than binding to the table directly, so one
		/// ResetBindings call can repaint every checkbox after the button handlers change the row
		/// in code.
		/// </summary>
		System.Windows.Forms.BindingSource exportBinding;

		#region "NSpir Code"
		/// <summary>
		/// Role value compared against the Enums.UserRole members in swapColorsBasedOnUserRole to
		/// decide which checkboxes turn green.
		/// </summary>
		long mUserRole;
		#endregion

		public System.Windows.Forms.CheckBox chkSupplDelivTime;
		public System.Windows.Forms.CheckBox chkTypeIndicator;
		public System.Windows.Forms.CheckBox chkMaterial;
		public System.Windows.Forms.CheckBox chkUserdef2;
		public System.Windows.Forms.CheckBox chkHazardous;
		public System.Windows.Forms.CheckBox chkShelfLife;
		public System.Windows.Forms.CheckBox chkSupplPrice;
		public System.Windows.Forms.Button cmdCancel;
		public System.Windows.Forms.CheckBox chkAdvArtNo;
		public System.Windows.Forms.CheckBox chkUserDef1;
		public System.Windows.Forms.Button cmdOK;
		public System.Windows.Forms.CheckBox chkSparepartMaterial;
		public System.Windows.Forms.CheckBox chkDimension;
		public System.Windows.Forms.CheckBox chkManufactOrderNo;
		public System.Windows.Forms.CheckBox chkManufact;
		public System.Windows.Forms.CheckBox chkManufactCode;
		public System.Windows.Forms.CheckBox chkSpareDescr;
		public System.Windows.Forms.CheckBox chkSpirDescrip;
		public System.Windows.Forms.CheckBox chkSupplRef;
		public System.Windows.Forms.CheckBox chkSupplInit;
		public System.Windows.Forms.CheckBox chkSupplOrderName;
		public System.Windows.Forms.CheckBox chkSupplOrderCode;
		public System.Windows.Forms.CheckBox chkTotUnits;
		public System.Windows.Forms.Button cmdDeselectAll;
		public System.Windows.Forms.CheckBox chkSupplOrderNumb;
		public System.Windows.Forms.CheckBox chkMeasure;
		public System.Windows.Forms.Button cmdSelectAll;
		public System.Windows.Forms.CheckBox chkSPIRItemNo;
		public System.Windows.Forms.CheckBox chkEmergencyStock;
		public System.Windows.Forms.CheckBox chkMinimalStock;
		public System.Windows.Forms.CheckBox chkSupplNorm;
		public System.Windows.Forms.CheckBox chkAdvCom;
		public System.Windows.Forms.CheckBox chkOrderQnty;
		public System.Windows.Forms.CheckBox chkAdvNorm;
		public System.Windows.Forms.CheckBox chkAdvInit;
		public System.Windows.Forms.GroupBox fraName;
		public System.Windows.Forms.TextBox txtName;
		public System.Windows.Forms.CheckBox chkSupplCom;
		public System.Windows.Forms.GroupBox fraKeuzes;
        public System.Windows.Forms.CheckBox chkCurrency;
        public System.Windows.Forms.CheckBox chkEPCNorm;
        public System.Windows.Forms.CheckBox chkEPCComm;
        public System.Windows.Forms.CheckBox chkEPCInit;
		public System.Windows.Forms.CheckBox chkSAPMMArtNo;
        public System.Windows.Forms.CheckBox chkEPCArtNo;
		#region "Windows Form Designer generated code "
		/// <summary>
		/// A null SET_ID creates a new set; any value loads that set. pUserRole only affects colors
		/// and label suffixes, not which fields can be ticked.
		/// </summary>
		public frmExportSpKeuze(frmExportSpKeuzes frmExpKeuzes, int? SET_ID, Int64 pUserRole) : base()
		{
            BaseTablesBus baseTables = new BaseTablesBus();
            // The two user-defined labels are read from the first row of this defaults table.
            DataTable defaults = baseTables.getDefaults().Copy();
            mUserRole = pUserRole;
			
			m_parent = frmExpKeuzes;


			// Must come before the label assignments below, because the checkboxes are created
			// here.
			InitializeComponent();
            try
            {

                // If the defaults table has no rows or lacks a label column, the exception is
                // swallowed and the designer texts such as "Userdef1 (modifiable)" stay. The
                // suffix added here is stripped again by swapColorsBasedOnUserRole when the box
                // stays red.
                chkUserDef1.Text = defaults.Rows[0]["UserDefLabel1"].ToString() + " (modifiable)";
                chkUserdef2.Text = defaults.Rows[0]["UserDefLabel2"].ToString() + " (modifiable)";

            }
            catch {
            }
			//Add any initialization after the InitializeComponent() call
            
			
			#region "load if set_id is set, else create a new one  and then load it"
			if (SET_ID!= null)
			{
				// The int is turned into a string and parsed back, which succeeds for any int
				// value, so this branch runs whenever an id is given.
				if (int.TryParse(SET_ID.Value.ToString(),out SETID))
				{
					exportSet = m_parent.base_bus.GetExportSpSets(SETID);
					this.exportBinding = new System.Windows.Forms.BindingSource();
					this.exportBinding.DataSource = exportSet;
					// From here on, binding changes are held as proposed values until cmdOK_Click
					// calls EndEdit. If the lookup returns no rows, Rows[0] throws, both here and
					// in every handler below.
					exportSet.Rows[0].BeginEdit();
					SetBoxes();
				}
			}
			else
			{
				// No existing set is asked for; the table returned is only used for its columns,
				// and a fresh row is appended below.
				exportSet = m_parent.base_bus.GetExportSpSets(-1);
				exportBinding = new System.Windows.Forms.BindingSource();
				exportBinding.DataSource = exportSet;
				// The new row becomes row 0, the row that SetBoxes binds and cmdOK_Click saves;
				// unlike the load path, no BeginEdit is called on it.
				exportSet.Rows.Add(exportSet.NewRow());
				// Boolean columns are set to false so each bound checkbox starts unchecked rather
				// than receiving DBNull; SPIRItemNo, which is always on, is set to true. The
				// bindings in SetBoxes have formatting turned off, so they do no null conversion.
				foreach (DataColumn dc in exportSet.Columns)
				{
					// Compares against the same Type object as typeof(bool), so only the boolean
					// columns are reset; the Name column keeps its default.
					if (dc.DataType == Type.GetType("System.Boolean"))
					{
						exportSet.Rows[0][dc]= false;
					}
					
				}
				// Matches the designer, where the item number box is checked and disabled, so
				// every new set exports that field.
				exportSet.Rows[0]["SPIRItemNo"] = true;
				SetBoxes();
			}
			#endregion

            // Runs after the bindings exist, and only changes colors and label texts, never the
            // bound values.
            swapColorsBasedOnUserRole();

		}

        /// <summary>
        /// Colors the checkboxes of the fields that the current user role may modify green, and keeps the
        /// " (modifiable)" suffix of every checkbox text in line with its color.
        /// </summary>
        private void swapColorsBasedOnUserRole()
        {

            // mUserRole is a long compared with the enum's int value. A role that matches none of
            // the branches leaves every checkbox red, and the loop below then strips each "
            // (modifiable)" suffix.
            if (mUserRole == (int)Enums.UserRole.EPChange_Admin)
            {
                chkDimension.ForeColor = Color.Green;
                chkSparepartMaterial.ForeColor = Color.Green;
                chkHazardous.ForeColor = Color.Green;
                chkShelfLife.ForeColor = Color.Green;
                chkUserDef1.ForeColor = Color.Green;
                chkUserdef2.ForeColor = Color.Green;
                chkTypeIndicator.ForeColor = Color.Green;
                chkMaterial.ForeColor = Color.Green;
                chkEPCComm.ForeColor = Color.Green;
                chkEPCInit.ForeColor = Color.Green;
                chkEPCNorm.ForeColor = Color.Green;
				// The review comments box turns green in every role branch below as well.
				chkReviewComments.ForeColor = Color.Green;
            }
            else if (mUserRole == (int)Enums.UserRole.EPChange_Purchaser)
            {
                chkDimension.ForeColor = Color.Green;
                chkSparepartMaterial.ForeColor = Color.Green;
                chkHazardous.ForeColor = Color.Green;
                chkShelfLife.ForeColor = Color.Green;
                chkUserDef1.ForeColor = Color.Green;
                chkUserdef2.ForeColor = Color.Green;
                chkTypeIndicator.ForeColor = Color.Green;
                chkMaterial.ForeColor = Color.Green;
				chkSAPMMArtNo.ForeColor = Color.Green;
				chkEPCArtNo.ForeColor = Color.Green;
				chkReviewComments.ForeColor = Color.Green;
            }
            else if (mUserRole == (int)Enums.UserRole.EPChange_Stockist)
            {
                chkDimension.ForeColor = Color.Green;
                chkSparepartMaterial.ForeColor = Color.Green;
                chkHazardous.ForeColor = Color.Green;
                chkShelfLife.ForeColor = Color.Green;
                chkUserDef1.ForeColor = Color.Green;
                chkUserdef2.ForeColor = Color.Green;
                chkTypeIndicator.ForeColor = Color.Green;
                chkMaterial.ForeColor = Color.Green;
				chkSAPMMArtNo.ForeColor = Color.Green;
				chkEPCArtNo.ForeColor = Color.Green;
				chkReviewComments.ForeColor = Color.Green;
            }
            else if (mUserRole == (int)Enums.UserRole.EPChange_Advisor)
            {
                // The advisor's green boxes are the stock, advice and order quantity fields plus
                // the type indicator, and none of the dimension or material boxes.
                chkMinimalStock.ForeColor = Color.Green;
                chkEmergencyStock.ForeColor = Color.Green;
                chkTypeIndicator.ForeColor = Color.Green;
                chkAdvCom.ForeColor = Color.Green;
                chkAdvInit.ForeColor = Color.Green;
                chkAdvNorm.ForeColor = Color.Green;
                chkOrderQnty.ForeColor = Color.Green;
				chkReviewComments.ForeColor = Color.Green;

            }
			else if (mUserRole == (int)Enums.UserRole.EPChange_Reviewer)
			{
				chkReviewComments.ForeColor = Color.Green;
			}
            // red checkboxes lose the " (modifiable)" suffix, green ones get it
            foreach (Control c in this.Controls)
            {
                // Only checkboxes directly inside a GroupBox are visited. Here that is fraKeuzes,
                // since fraName holds only the text box, so a checkbox placed straight on the form
                // would be skipped.
                if (c is GroupBox) {
                    foreach (Control cw in c.Controls)
                    {
                        if (cw is CheckBox) {
                            CheckBox check = cw as CheckBox;
                            if (check.ForeColor == Color.Red)
                            {
                                // 13 is the length of " (modifiable)". For a red "Dimension
                                // (modifiable)" (22 chars), Substring(9, 13) matches and the text
                                // becomes "Dimension". The length check keeps Substring from
                                // getting a negative start on short texts such as "Item no." (8
                                // chars).
                                if (check.Text.Length >= 13
                                    && check.Text.Substring(check.Text.Length - 13, 13) == " (modifiable)")
                                {
                                    check.Text = check.Text.Substring(0, check.Text.Length - 13);
                                }
                            }
                            else if (check.ForeColor == Color.Green)
                            {
                                // Green boxes gain the suffix only if they lack it, so "EPC advice
                                // commission" becomes "EPC advice commission (modifiable)" while
                                // "Dimension (modifiable)" is left alone.
                                if (check.Text.Length < 13
                                    || check.Text.Substring(check.Text.Length - 13, 13) != " (modifiable)")
                                {
                                    check.Text += " (modifiable)";
                                }
                            }
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Binds each control to a column of row 0 by exact column name, including the lower-case
		/// ones such as "dimension" and "userdef1"; a name the table lacks makes the binding fail.
		/// Formatting is off, so Checked takes the raw column value, which is why new rows get
		/// false instead of DBNull. OnPropertyChanged writes each click into the row at once. This
		/// must run only once per form, because binding the same property again raises an error.
		/// </summary>
		void SetBoxes()
		{
			// The name typed here is the value cmdOK_Click tests before saving.
			this.txtName.DataBindings.Add("Text",exportBinding,"Name",false,DataSourceUpdateMode.OnPropertyChanged,string.Empty);
			this.chkAdvArtNo.DataBindings.Add("Checked",exportBinding,"AdvArtNo",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkAdvCom.DataBindings.Add("Checked",exportBinding,"AdvCom",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkAdvInit.DataBindings.Add("Checked",exportBinding,"AdvInit",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkAdvNorm.DataBindings.Add("Checked",exportBinding,"AdvNorm",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkCurrency.DataBindings.Add("Checked",exportBinding,"Currency",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkDimension.DataBindings.Add("Checked",exportBinding,"dimension",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkEmergencyStock.DataBindings.Add("Checked",exportBinding,"EmergencyStock",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkHazardous.DataBindings.Add("Checked",exportBinding,"hazardous",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkManufact.DataBindings.Add("Checked",exportBinding,"Manufact",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkManufactCode.DataBindings.Add("Checked",exportBinding,"ManufactCode",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkManufactOrderNo.DataBindings.Add("Checked",exportBinding,"ManufactOrderNo",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkMaterial.DataBindings.Add("Checked",exportBinding,"Material",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkMeasure.DataBindings.Add("Checked",exportBinding,"Measure",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkMinimalStock.DataBindings.Add("Checked",exportBinding,"MinimalStock",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkOrderQnty.DataBindings.Add("Checked",exportBinding,"OrderQnty",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkShelfLife.DataBindings.Add("Checked",exportBinding,"ShelfLife",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkSpareDescr.DataBindings.Add("Checked",exportBinding,"SpareDescr",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkSparepartMaterial.DataBindings.Add("Checked",exportBinding,"sparepartmaterial",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkSpirDescrip.DataBindings.Add("Checked",exportBinding,"SPIRDescrip",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkSPIRItemNo.DataBindings.Add("Checked",exportBinding,"SPIRItemNo",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkSupplCom.DataBindings.Add("Checked",exportBinding,"SupplCom",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkSupplDelivTime.DataBindings.Add("Checked",exportBinding,"SupplDelivTime",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkSupplInit.DataBindings.Add("Checked",exportBinding,"SupplInit",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkSupplNorm.DataBindings.Add("Checked",exportBinding,"SupplNorm",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkSupplOrderCode.DataBindings.Add("Checked",exportBinding,"SupplOrderCode",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkSupplOrderName.DataBindings.Add("Checked",exportBinding,"SupplOrderName",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkSupplOrderNumb.DataBindings.Add("Checked",exportBinding,"SupplOrderNumb",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkSupplPrice.DataBindings.Add("Checked",exportBinding,"SupplPrice",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkSupplRef.DataBindings.Add("Checked",exportBinding,"SupplRef",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkTotUnits.DataBindings.Add("Checked",exportBinding,"TotUnits",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkTypeIndicator.DataBindings.Add("Checked",exportBinding,"TypeIndicator",false,DataSourceUpdateMode.OnPropertyChanged);
			this.chkUserDef1.DataBindings.Add("Checked",exportBinding,"userdef1",false,DataSourceUpdateMode.OnPropertyChanged);
            this.chkUserdef2.DataBindings.Add("Checked", exportBinding, "userdef2", false, DataSourceUpdateMode.OnPropertyChanged);
            this.chkEPCArtNo.DataBindings.Add("Checked", exportBinding, "EPCArtNo", false, DataSourceUpdateMode.OnPropertyChanged);
			this.chkSAPMMArtNo.DataBindings.Add("Checked", exportBinding, "SAPMMArtNo", false, DataSourceUpdateMode.OnPropertyChanged);
            this.chkEPCComm.DataBindings.Add("Checked", exportBinding, "EPCCom", false, DataSourceUpdateMode.OnPropertyChanged);
            this.chkEPCInit.DataBindings.Add("Checked", exportBinding, "EPCInit", false, DataSourceUpdateMode.OnPropertyChanged);
            this.chkEPCNorm.DataBindings.Add("Checked", exportBinding, "EPCNorm", false, DataSourceUpdateMode.OnPropertyChanged);
            // chkReviewComments is declared at the end of the class, but it is created in
            // InitializeComponent, so it exists by the time this runs.
            this.chkReviewComments.DataBindings.Add("Checked", exportBinding, "SpReviewComments", false, DataSourceUpdateMode.OnPropertyChanged);

		}
		/// <summary>
		/// Writes true to every flag column, SPIRItemNo included. Values set on the row in code do
		/// not reach the checkboxes by themselves, so ResetBindings re-reads them; false means the
		/// column layout is unchanged.
		/// </summary>
		private void cmdSelectAll_Click(System.Object sender, System.EventArgs e)
		{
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
            this.exportSet.Rows[0]["EPCArtNo"] = true;
			this.exportSet.Rows[0]["SAPMMArtNo"] = true;
            this.exportSet.Rows[0]["EPCCom"] = true;
            this.exportSet.Rows[0]["EPCInit"] = true;
            this.exportSet.Rows[0]["EPCNorm"] = true;
            this.exportSet.Rows[0]["SpReviewComments"] = true;
			exportBinding.ResetBindings(false);
		}
		
		/// <summary>
		/// Clears every flag except SPIRItemNo, so the item number stays exported, as on a new set.
		/// </summary>
		private void cmdDeselectAll_Click(System.Object sender, System.EventArgs e)
		{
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
            this.exportSet.Rows[0]["EPCArtNo"] = false;
			this.exportSet.Rows[0]["SAPMMArtNo"] = false;
            this.exportSet.Rows[0]["EPCCom"] = false;
            this.exportSet.Rows[0]["EPCInit"] = false;
            this.exportSet.Rows[0]["EPCNorm"] = false;
            this.exportSet.Rows[0]["SpReviewComments"] = false;
            exportBinding.ResetBindings(false);
		}
		
		/// <summary>
		/// Closes without EndEdit and without calling SaveExportSpSets, so none of the edits made
		/// in this dialog are saved.
		/// </summary>
		private void cmdCancel_Click(System.Object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		private void cmdOK_Click(System.Object sender, System.EventArgs e)
		{
			// A name made only of spaces counts as empty. Trim is used only for the test; the
			// bound column keeps the text exactly as typed.
			if (txtName.Text.Trim()!=string.Empty)
			{
				// Commits the proposed values, which for a loaded set closes the BeginEdit opened
				// in the constructor, before the table is handed to the save call.
				this.exportSet.Rows[0].EndEdit();
				m_parent.base_bus.SaveExportSpSets(exportSet);
				this.Close();
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("Please specify a name for the export Set.");
			}
		}
		
		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			// Releases the designer's component container only on an explicit dispose, not during
			// finalization.
			if (disposing)
			{
				if ((components != null))
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Every checkbox starts with a red ForeColor, which swapColorsBasedOnUserRole reads to
		/// decide whether to strip the suffix. The boxes that any role can turn green start with "
		/// (modifiable)" in their text, and SPIRItemNo starts checked and disabled. The click
		/// handlers for the four buttons are wired up here.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExportSpKeuze));
            this.chkSupplDelivTime = new System.Windows.Forms.CheckBox();
            this.chkTypeIndicator = new System.Windows.Forms.CheckBox();
            this.chkMaterial = new System.Windows.Forms.CheckBox();
            this.chkUserdef2 = new System.Windows.Forms.CheckBox();
            this.chkHazardous = new System.Windows.Forms.CheckBox();
            this.chkShelfLife = new System.Windows.Forms.CheckBox();
            this.chkSupplPrice = new System.Windows.Forms.CheckBox();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.chkAdvArtNo = new System.Windows.Forms.CheckBox();
            this.chkUserDef1 = new System.Windows.Forms.CheckBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.chkSparepartMaterial = new System.Windows.Forms.CheckBox();
            this.chkDimension = new System.Windows.Forms.CheckBox();
            this.chkManufactOrderNo = new System.Windows.Forms.CheckBox();
            this.chkManufact = new System.Windows.Forms.CheckBox();
            this.chkManufactCode = new System.Windows.Forms.CheckBox();
            this.chkSpareDescr = new System.Windows.Forms.CheckBox();
            this.chkSpirDescrip = new System.Windows.Forms.CheckBox();
            this.chkSupplRef = new System.Windows.Forms.CheckBox();
            this.chkSupplInit = new System.Windows.Forms.CheckBox();
            this.chkSupplOrderName = new System.Windows.Forms.CheckBox();
            this.chkSupplOrderCode = new System.Windows.Forms.CheckBox();
            this.chkTotUnits = new System.Windows.Forms.CheckBox();
            this.cmdDeselectAll = new System.Windows.Forms.Button();
            this.chkSupplOrderNumb = new System.Windows.Forms.CheckBox();
            this.chkMeasure = new System.Windows.Forms.CheckBox();
            this.cmdSelectAll = new System.Windows.Forms.Button();
            this.chkSPIRItemNo = new System.Windows.Forms.CheckBox();
            this.chkEmergencyStock = new System.Windows.Forms.CheckBox();
            this.chkMinimalStock = new System.Windows.Forms.CheckBox();
            this.chkSupplNorm = new System.Windows.Forms.CheckBox();
            this.chkAdvCom = new System.Windows.Forms.CheckBox();
            this.chkOrderQnty = new System.Windows.Forms.CheckBox();
            this.chkAdvNorm = new System.Windows.Forms.CheckBox();
            this.chkAdvInit = new System.Windows.Forms.CheckBox();
            this.fraName = new System.Windows.Forms.GroupBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.chkSupplCom = new System.Windows.Forms.CheckBox();
            this.fraKeuzes = new System.Windows.Forms.GroupBox();
            this.chkSAPMMArtNo = new System.Windows.Forms.CheckBox();
            this.chkEPCArtNo = new System.Windows.Forms.CheckBox();
            this.chkEPCNorm = new System.Windows.Forms.CheckBox();
            this.chkEPCComm = new System.Windows.Forms.CheckBox();
            this.chkEPCInit = new System.Windows.Forms.CheckBox();
            this.chkCurrency = new System.Windows.Forms.CheckBox();
            this.chkReviewComments = new System.Windows.Forms.CheckBox();
            this.fraName.SuspendLayout();
            this.fraKeuzes.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkSupplDelivTime
            // 
            this.chkSupplDelivTime.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSupplDelivTime.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSupplDelivTime.ForeColor = System.Drawing.Color.Red;
            this.chkSupplDelivTime.Location = new System.Drawing.Point(224, 152);
            this.chkSupplDelivTime.Name = "chkSupplDelivTime";
            this.chkSupplDelivTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSupplDelivTime.Size = new System.Drawing.Size(233, 17);
            this.chkSupplDelivTime.TabIndex = 22;
            this.chkSupplDelivTime.Text = "Delivery time && type";
            this.chkSupplDelivTime.UseVisualStyleBackColor = false;
            // 
            // chkTypeIndicator
            // 
            this.chkTypeIndicator.BackColor = System.Drawing.SystemColors.Control;
            this.chkTypeIndicator.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkTypeIndicator.ForeColor = System.Drawing.Color.Red;
            this.chkTypeIndicator.Location = new System.Drawing.Point(224, 48);
            this.chkTypeIndicator.Name = "chkTypeIndicator";
            this.chkTypeIndicator.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkTypeIndicator.Size = new System.Drawing.Size(177, 17);
            this.chkTypeIndicator.TabIndex = 18;
            this.chkTypeIndicator.Text = "Spare part indicator (modifiable)";
            this.chkTypeIndicator.UseVisualStyleBackColor = false;
            // 
            // chkMaterial
            // 
            this.chkMaterial.BackColor = System.Drawing.SystemColors.Control;
            this.chkMaterial.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkMaterial.ForeColor = System.Drawing.Color.Red;
            this.chkMaterial.Location = new System.Drawing.Point(224, 72);
            this.chkMaterial.Name = "chkMaterial";
            this.chkMaterial.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkMaterial.Size = new System.Drawing.Size(177, 17);
            this.chkMaterial.TabIndex = 19;
            this.chkMaterial.Text = "Material group (modifiable)";
            this.chkMaterial.UseVisualStyleBackColor = false;
            // 
            // chkUserdef2
            // 
            this.chkUserdef2.BackColor = System.Drawing.SystemColors.Control;
            this.chkUserdef2.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkUserdef2.ForeColor = System.Drawing.Color.Red;
            this.chkUserdef2.Location = new System.Drawing.Point(16, 384);
            this.chkUserdef2.Name = "chkUserdef2";
            this.chkUserdef2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkUserdef2.Size = new System.Drawing.Size(177, 17);
            this.chkUserdef2.TabIndex = 14;
            this.chkUserdef2.Text = "Userdef2 (modifiable)";
            this.chkUserdef2.UseVisualStyleBackColor = false;
            // 
            // chkHazardous
            // 
            this.chkHazardous.BackColor = System.Drawing.SystemColors.Control;
            this.chkHazardous.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkHazardous.ForeColor = System.Drawing.Color.Red;
            this.chkHazardous.Location = new System.Drawing.Point(16, 312);
            this.chkHazardous.Name = "chkHazardous";
            this.chkHazardous.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkHazardous.Size = new System.Drawing.Size(177, 17);
            this.chkHazardous.TabIndex = 11;
            this.chkHazardous.Text = "Hazardous (modifiable)";
            this.chkHazardous.UseVisualStyleBackColor = false;
            // 
            // chkShelfLife
            // 
            this.chkShelfLife.BackColor = System.Drawing.SystemColors.Control;
            this.chkShelfLife.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkShelfLife.ForeColor = System.Drawing.Color.Red;
            this.chkShelfLife.Location = new System.Drawing.Point(16, 336);
            this.chkShelfLife.Name = "chkShelfLife";
            this.chkShelfLife.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkShelfLife.Size = new System.Drawing.Size(177, 17);
            this.chkShelfLife.TabIndex = 12;
            this.chkShelfLife.Text = "Shelf Life (modifiable)";
            this.chkShelfLife.UseVisualStyleBackColor = false;
            // 
            // chkSupplPrice
            // 
            this.chkSupplPrice.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSupplPrice.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSupplPrice.ForeColor = System.Drawing.Color.Red;
            this.chkSupplPrice.Location = new System.Drawing.Point(224, 104);
            this.chkSupplPrice.Name = "chkSupplPrice";
            this.chkSupplPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSupplPrice.Size = new System.Drawing.Size(233, 17);
            this.chkSupplPrice.TabIndex = 20;
            this.chkSupplPrice.Text = "Unit price";
            this.chkSupplPrice.UseVisualStyleBackColor = false;
            // 
            // cmdCancel
            // 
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
            // 
            // chkAdvArtNo
            // 
            this.chkAdvArtNo.BackColor = System.Drawing.SystemColors.Control;
            this.chkAdvArtNo.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkAdvArtNo.ForeColor = System.Drawing.Color.Red;
            this.chkAdvArtNo.Location = new System.Drawing.Point(16, 408);
            this.chkAdvArtNo.Name = "chkAdvArtNo";
            this.chkAdvArtNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkAdvArtNo.Size = new System.Drawing.Size(177, 17);
            this.chkAdvArtNo.TabIndex = 15;
            this.chkAdvArtNo.Text = "Article no.";
            this.chkAdvArtNo.UseVisualStyleBackColor = false;
            // 
            // chkUserDef1
            // 
            this.chkUserDef1.BackColor = System.Drawing.SystemColors.Control;
            this.chkUserDef1.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkUserDef1.ForeColor = System.Drawing.Color.Red;
            this.chkUserDef1.Location = new System.Drawing.Point(16, 360);
            this.chkUserDef1.Name = "chkUserDef1";
            this.chkUserDef1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkUserDef1.Size = new System.Drawing.Size(177, 17);
            this.chkUserDef1.TabIndex = 13;
            this.chkUserDef1.Text = "Userdef1 (modifiable)";
            this.chkUserDef1.UseVisualStyleBackColor = false;
            // 
            // cmdOK
            // 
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
            // 
            // chkSparepartMaterial
            // 
            this.chkSparepartMaterial.BackColor = System.Drawing.SystemColors.Control;
            this.chkSparepartMaterial.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSparepartMaterial.ForeColor = System.Drawing.Color.Red;
            this.chkSparepartMaterial.Location = new System.Drawing.Point(16, 288);
            this.chkSparepartMaterial.Name = "chkSparepartMaterial";
            this.chkSparepartMaterial.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSparepartMaterial.Size = new System.Drawing.Size(177, 17);
            this.chkSparepartMaterial.TabIndex = 10;
            this.chkSparepartMaterial.Text = "Material (modifiable)";
            this.chkSparepartMaterial.UseVisualStyleBackColor = false;
            // 
            // chkDimension
            // 
            this.chkDimension.BackColor = System.Drawing.SystemColors.Control;
            this.chkDimension.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkDimension.ForeColor = System.Drawing.Color.Red;
            this.chkDimension.Location = new System.Drawing.Point(16, 264);
            this.chkDimension.Name = "chkDimension";
            this.chkDimension.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkDimension.Size = new System.Drawing.Size(177, 17);
            this.chkDimension.TabIndex = 9;
            this.chkDimension.Text = "Dimension (modifiable)";
            this.chkDimension.UseVisualStyleBackColor = false;
            // 
            // chkManufactOrderNo
            // 
            this.chkManufactOrderNo.BackColor = System.Drawing.SystemColors.Menu;
            this.chkManufactOrderNo.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkManufactOrderNo.ForeColor = System.Drawing.Color.Red;
            this.chkManufactOrderNo.Location = new System.Drawing.Point(16, 104);
            this.chkManufactOrderNo.Name = "chkManufactOrderNo";
            this.chkManufactOrderNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkManufactOrderNo.Size = new System.Drawing.Size(177, 17);
            this.chkManufactOrderNo.TabIndex = 3;
            this.chkManufactOrderNo.Text = "Original manufacturer part no";
            this.chkManufactOrderNo.UseVisualStyleBackColor = false;
            // 
            // chkManufact
            // 
            this.chkManufact.BackColor = System.Drawing.SystemColors.Menu;
            this.chkManufact.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkManufact.ForeColor = System.Drawing.Color.Red;
            this.chkManufact.Location = new System.Drawing.Point(16, 128);
            this.chkManufact.Name = "chkManufact";
            this.chkManufact.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkManufact.Size = new System.Drawing.Size(177, 17);
            this.chkManufact.TabIndex = 4;
            this.chkManufact.Text = "Original manufacturer name";
            this.chkManufact.UseVisualStyleBackColor = false;
            // 
            // chkManufactCode
            // 
            this.chkManufactCode.BackColor = System.Drawing.SystemColors.Menu;
            this.chkManufactCode.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkManufactCode.ForeColor = System.Drawing.Color.Red;
            this.chkManufactCode.Location = new System.Drawing.Point(16, 152);
            this.chkManufactCode.Name = "chkManufactCode";
            this.chkManufactCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkManufactCode.Size = new System.Drawing.Size(177, 17);
            this.chkManufactCode.TabIndex = 5;
            this.chkManufactCode.Text = "Original manufacturer code";
            this.chkManufactCode.UseVisualStyleBackColor = false;
            // 
            // chkSpareDescr
            // 
            this.chkSpareDescr.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSpareDescr.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSpareDescr.ForeColor = System.Drawing.Color.Red;
            this.chkSpareDescr.Location = new System.Drawing.Point(16, 72);
            this.chkSpareDescr.Name = "chkSpareDescr";
            this.chkSpareDescr.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSpareDescr.Size = new System.Drawing.Size(177, 17);
            this.chkSpareDescr.TabIndex = 2;
            this.chkSpareDescr.Text = "Spare Part Description";
            this.chkSpareDescr.UseVisualStyleBackColor = false;
            // 
            // chkSpirDescrip
            // 
            this.chkSpirDescrip.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSpirDescrip.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSpirDescrip.ForeColor = System.Drawing.Color.Red;
            this.chkSpirDescrip.Location = new System.Drawing.Point(16, 48);
            this.chkSpirDescrip.Name = "chkSpirDescrip";
            this.chkSpirDescrip.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSpirDescrip.Size = new System.Drawing.Size(177, 17);
            this.chkSpirDescrip.TabIndex = 1;
            this.chkSpirDescrip.Text = "SPIR Description";
            this.chkSpirDescrip.UseVisualStyleBackColor = false;
            // 
            // chkSupplRef
            // 
            this.chkSupplRef.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSupplRef.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSupplRef.ForeColor = System.Drawing.Color.Red;
            this.chkSupplRef.Location = new System.Drawing.Point(16, 24);
            this.chkSupplRef.Name = "chkSupplRef";
            this.chkSupplRef.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSupplRef.Size = new System.Drawing.Size(177, 17);
            this.chkSupplRef.TabIndex = 0;
            this.chkSupplRef.Text = "Purchase order";
            this.chkSupplRef.UseVisualStyleBackColor = false;
            // 
            // chkSupplInit
            // 
            this.chkSupplInit.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSupplInit.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSupplInit.ForeColor = System.Drawing.Color.Red;
            this.chkSupplInit.Location = new System.Drawing.Point(224, 208);
            this.chkSupplInit.Name = "chkSupplInit";
            this.chkSupplInit.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSupplInit.Size = new System.Drawing.Size(233, 17);
            this.chkSupplInit.TabIndex = 24;
            this.chkSupplInit.Text = "Supplier advice initial";
            this.chkSupplInit.UseVisualStyleBackColor = false;
            // 
            // chkSupplOrderName
            // 
            this.chkSupplOrderName.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSupplOrderName.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSupplOrderName.ForeColor = System.Drawing.Color.Red;
            this.chkSupplOrderName.Location = new System.Drawing.Point(16, 208);
            this.chkSupplOrderName.Name = "chkSupplOrderName";
            this.chkSupplOrderName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSupplOrderName.Size = new System.Drawing.Size(177, 17);
            this.chkSupplOrderName.TabIndex = 7;
            this.chkSupplOrderName.Text = "Equipment manufacturer name";
            this.chkSupplOrderName.UseVisualStyleBackColor = false;
            // 
            // chkSupplOrderCode
            // 
            this.chkSupplOrderCode.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSupplOrderCode.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSupplOrderCode.ForeColor = System.Drawing.Color.Red;
            this.chkSupplOrderCode.Location = new System.Drawing.Point(16, 232);
            this.chkSupplOrderCode.Name = "chkSupplOrderCode";
            this.chkSupplOrderCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSupplOrderCode.Size = new System.Drawing.Size(177, 17);
            this.chkSupplOrderCode.TabIndex = 8;
            this.chkSupplOrderCode.Text = "Equipment manufacturer code";
            this.chkSupplOrderCode.UseVisualStyleBackColor = false;
            // 
            // chkTotUnits
            // 
            this.chkTotUnits.BackColor = System.Drawing.SystemColors.Menu;
            this.chkTotUnits.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkTotUnits.ForeColor = System.Drawing.Color.Red;
            this.chkTotUnits.Location = new System.Drawing.Point(16, 456);
            this.chkTotUnits.Name = "chkTotUnits";
            this.chkTotUnits.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkTotUnits.Size = new System.Drawing.Size(177, 17);
            this.chkTotUnits.TabIndex = 32;
            this.chkTotUnits.Text = "Total no. of parts in SPIR";
            this.chkTotUnits.UseVisualStyleBackColor = false;
            // 
            // cmdDeselectAll
            // 
            this.cmdDeselectAll.BackColor = System.Drawing.SystemColors.Control;
            this.cmdDeselectAll.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdDeselectAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdDeselectAll.Location = new System.Drawing.Point(505, 146);
            this.cmdDeselectAll.Name = "cmdDeselectAll";
            this.cmdDeselectAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdDeselectAll.Size = new System.Drawing.Size(75, 23);
            this.cmdDeselectAll.TabIndex = 3;
            this.cmdDeselectAll.Text = "&Deselect all";
            this.cmdDeselectAll.UseVisualStyleBackColor = true;
            this.cmdDeselectAll.Click += new System.EventHandler(this.cmdDeselectAll_Click);
            // 
            // chkSupplOrderNumb
            // 
            this.chkSupplOrderNumb.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSupplOrderNumb.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSupplOrderNumb.ForeColor = System.Drawing.Color.Red;
            this.chkSupplOrderNumb.Location = new System.Drawing.Point(16, 184);
            this.chkSupplOrderNumb.Name = "chkSupplOrderNumb";
            this.chkSupplOrderNumb.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSupplOrderNumb.Size = new System.Drawing.Size(177, 17);
            this.chkSupplOrderNumb.TabIndex = 6;
            this.chkSupplOrderNumb.Text = "Equipment manufacturer part no";
            this.chkSupplOrderNumb.UseVisualStyleBackColor = false;
            // 
            // chkMeasure
            // 
            this.chkMeasure.BackColor = System.Drawing.SystemColors.Menu;
            this.chkMeasure.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkMeasure.ForeColor = System.Drawing.Color.Red;
            this.chkMeasure.Location = new System.Drawing.Point(16, 432);
            this.chkMeasure.Name = "chkMeasure";
            this.chkMeasure.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkMeasure.Size = new System.Drawing.Size(185, 17);
            this.chkMeasure.TabIndex = 16;
            this.chkMeasure.Text = "Unit of Measure";
            this.chkMeasure.UseVisualStyleBackColor = false;
            // 
            // cmdSelectAll
            // 
            this.cmdSelectAll.BackColor = System.Drawing.SystemColors.Control;
            this.cmdSelectAll.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdSelectAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdSelectAll.Location = new System.Drawing.Point(505, 114);
            this.cmdSelectAll.Name = "cmdSelectAll";
            this.cmdSelectAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdSelectAll.Size = new System.Drawing.Size(75, 23);
            this.cmdSelectAll.TabIndex = 2;
            this.cmdSelectAll.Text = "&Select all";
            this.cmdSelectAll.UseVisualStyleBackColor = true;
            this.cmdSelectAll.Click += new System.EventHandler(this.cmdSelectAll_Click);
            // 
            // chkSPIRItemNo
            // 
            this.chkSPIRItemNo.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSPIRItemNo.Checked = true;
            this.chkSPIRItemNo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSPIRItemNo.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSPIRItemNo.Enabled = false;
            this.chkSPIRItemNo.ForeColor = System.Drawing.Color.Red;
            this.chkSPIRItemNo.Location = new System.Drawing.Point(224, 24);
            this.chkSPIRItemNo.Name = "chkSPIRItemNo";
            this.chkSPIRItemNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSPIRItemNo.Size = new System.Drawing.Size(177, 17);
            this.chkSPIRItemNo.TabIndex = 17;
            this.chkSPIRItemNo.Text = "Item no.";
            this.chkSPIRItemNo.UseVisualStyleBackColor = false;
            // 
            // chkEmergencyStock
            // 
            this.chkEmergencyStock.BackColor = System.Drawing.SystemColors.Control;
            this.chkEmergencyStock.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkEmergencyStock.ForeColor = System.Drawing.Color.Red;
            this.chkEmergencyStock.Location = new System.Drawing.Point(16, 504);
            this.chkEmergencyStock.Name = "chkEmergencyStock";
            this.chkEmergencyStock.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkEmergencyStock.Size = new System.Drawing.Size(177, 17);
            this.chkEmergencyStock.TabIndex = 31;
            this.chkEmergencyStock.Text = "Emergency stock (modifiable)";
            this.chkEmergencyStock.UseVisualStyleBackColor = false;
            // 
            // chkMinimalStock
            // 
            this.chkMinimalStock.BackColor = System.Drawing.SystemColors.Control;
            this.chkMinimalStock.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkMinimalStock.ForeColor = System.Drawing.Color.Red;
            this.chkMinimalStock.Location = new System.Drawing.Point(16, 480);
            this.chkMinimalStock.Name = "chkMinimalStock";
            this.chkMinimalStock.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkMinimalStock.Size = new System.Drawing.Size(177, 17);
            this.chkMinimalStock.TabIndex = 30;
            this.chkMinimalStock.Text = "Minimum stock (modifiable)";
            this.chkMinimalStock.UseVisualStyleBackColor = false;
            // 
            // chkSupplNorm
            // 
            this.chkSupplNorm.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSupplNorm.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSupplNorm.ForeColor = System.Drawing.Color.Red;
            this.chkSupplNorm.Location = new System.Drawing.Point(224, 232);
            this.chkSupplNorm.Name = "chkSupplNorm";
            this.chkSupplNorm.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSupplNorm.Size = new System.Drawing.Size(233, 17);
            this.chkSupplNorm.TabIndex = 25;
            this.chkSupplNorm.Text = "Supplier advice normal operation";
            this.chkSupplNorm.UseVisualStyleBackColor = false;
            // 
            // chkAdvCom
            // 
            this.chkAdvCom.BackColor = System.Drawing.SystemColors.Control;
            this.chkAdvCom.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkAdvCom.ForeColor = System.Drawing.Color.Red;
            this.chkAdvCom.Location = new System.Drawing.Point(224, 264);
            this.chkAdvCom.Name = "chkAdvCom";
            this.chkAdvCom.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkAdvCom.Size = new System.Drawing.Size(233, 17);
            this.chkAdvCom.TabIndex = 26;
            this.chkAdvCom.Text = "Advisor advice commission (modifiable)";
            this.chkAdvCom.UseVisualStyleBackColor = false;
            // 
            // chkOrderQnty
            // 
            this.chkOrderQnty.BackColor = System.Drawing.SystemColors.Control;
            this.chkOrderQnty.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkOrderQnty.ForeColor = System.Drawing.Color.Red;
            this.chkOrderQnty.Location = new System.Drawing.Point(224, 336);
            this.chkOrderQnty.Name = "chkOrderQnty";
            this.chkOrderQnty.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkOrderQnty.Size = new System.Drawing.Size(233, 17);
            this.chkOrderQnty.TabIndex = 29;
            this.chkOrderQnty.Text = "Advisor advice order quantity (modifiable)";
            this.chkOrderQnty.UseVisualStyleBackColor = false;
            // 
            // chkAdvNorm
            // 
            this.chkAdvNorm.BackColor = System.Drawing.SystemColors.Control;
            this.chkAdvNorm.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkAdvNorm.ForeColor = System.Drawing.Color.Red;
            this.chkAdvNorm.Location = new System.Drawing.Point(224, 312);
            this.chkAdvNorm.Name = "chkAdvNorm";
            this.chkAdvNorm.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkAdvNorm.Size = new System.Drawing.Size(233, 17);
            this.chkAdvNorm.TabIndex = 28;
            this.chkAdvNorm.Text = "Advisor advice normal operation (modifiable)";
            this.chkAdvNorm.UseVisualStyleBackColor = false;
            // 
            // chkAdvInit
            // 
            this.chkAdvInit.BackColor = System.Drawing.SystemColors.Control;
            this.chkAdvInit.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkAdvInit.ForeColor = System.Drawing.Color.Red;
            this.chkAdvInit.Location = new System.Drawing.Point(224, 288);
            this.chkAdvInit.Name = "chkAdvInit";
            this.chkAdvInit.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkAdvInit.Size = new System.Drawing.Size(233, 17);
            this.chkAdvInit.TabIndex = 27;
            this.chkAdvInit.Text = "Advisor advice initial (modifiable)";
            this.chkAdvInit.UseVisualStyleBackColor = false;
            // 
            // fraName
            // 
            this.fraName.BackColor = System.Drawing.SystemColors.Control;
            this.fraName.Controls.Add(this.txtName);
            this.fraName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fraName.Location = new System.Drawing.Point(9, 10);
            this.fraName.Name = "fraName";
            this.fraName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fraName.Size = new System.Drawing.Size(481, 49);
            this.fraName.TabIndex = 43;
            this.fraName.TabStop = false;
            this.fraName.Text = "Name of set";
            // 
            // txtName
            // 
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
            // 
            // chkSupplCom
            // 
            this.chkSupplCom.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSupplCom.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSupplCom.ForeColor = System.Drawing.Color.Red;
            this.chkSupplCom.Location = new System.Drawing.Point(224, 184);
            this.chkSupplCom.Name = "chkSupplCom";
            this.chkSupplCom.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSupplCom.Size = new System.Drawing.Size(233, 17);
            this.chkSupplCom.TabIndex = 23;
            this.chkSupplCom.Text = "Supplier advice commission";
            this.chkSupplCom.UseVisualStyleBackColor = false;
            // 
            // fraKeuzes
            // 
            this.fraKeuzes.BackColor = System.Drawing.SystemColors.Control;
            this.fraKeuzes.Controls.Add(this.chkReviewComments);
            this.fraKeuzes.Controls.Add(this.chkSAPMMArtNo);
            this.fraKeuzes.Controls.Add(this.chkEPCArtNo);
            this.fraKeuzes.Controls.Add(this.chkEPCNorm);
            this.fraKeuzes.Controls.Add(this.chkEPCComm);
            this.fraKeuzes.Controls.Add(this.chkEPCInit);
            this.fraKeuzes.Controls.Add(this.chkCurrency);
            this.fraKeuzes.Controls.Add(this.chkMeasure);
            this.fraKeuzes.Controls.Add(this.chkSPIRItemNo);
            this.fraKeuzes.Controls.Add(this.chkSupplOrderNumb);
            this.fraKeuzes.Controls.Add(this.chkSupplOrderName);
            this.fraKeuzes.Controls.Add(this.chkSupplOrderCode);
            this.fraKeuzes.Controls.Add(this.chkTotUnits);
            this.fraKeuzes.Controls.Add(this.chkEmergencyStock);
            this.fraKeuzes.Controls.Add(this.chkMinimalStock);
            this.fraKeuzes.Controls.Add(this.chkSupplNorm);
            this.fraKeuzes.Controls.Add(this.chkAdvCom);
            this.fraKeuzes.Controls.Add(this.chkOrderQnty);
            this.fraKeuzes.Controls.Add(this.chkAdvNorm);
            this.fraKeuzes.Controls.Add(this.chkAdvInit);
            this.fraKeuzes.Controls.Add(this.chkSupplCom);
            this.fraKeuzes.Controls.Add(this.chkSupplInit);
            this.fraKeuzes.Controls.Add(this.chkSupplDelivTime);
            this.fraKeuzes.Controls.Add(this.chkTypeIndicator);
            this.fraKeuzes.Controls.Add(this.chkMaterial);
            this.fraKeuzes.Controls.Add(this.chkSupplPrice);
            this.fraKeuzes.Controls.Add(this.chkAdvArtNo);
            this.fraKeuzes.Controls.Add(this.chkUserdef2);
            this.fraKeuzes.Controls.Add(this.chkHazardous);
            this.fraKeuzes.Controls.Add(this.chkShelfLife);
            this.fraKeuzes.Controls.Add(this.chkUserDef1);
            this.fraKeuzes.Controls.Add(this.chkSparepartMaterial);
            this.fraKeuzes.Controls.Add(this.chkDimension);
            this.fraKeuzes.Controls.Add(this.chkManufactOrderNo);
            this.fraKeuzes.Controls.Add(this.chkManufact);
            this.fraKeuzes.Controls.Add(this.chkManufactCode);
            this.fraKeuzes.Controls.Add(this.chkSpareDescr);
            this.fraKeuzes.Controls.Add(this.chkSpirDescrip);
            this.fraKeuzes.Controls.Add(this.chkSupplRef);
            this.fraKeuzes.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fraKeuzes.Location = new System.Drawing.Point(9, 66);
            this.fraKeuzes.Name = "fraKeuzes";
            this.fraKeuzes.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fraKeuzes.Size = new System.Drawing.Size(481, 526);
            this.fraKeuzes.TabIndex = 42;
            this.fraKeuzes.TabStop = false;
            this.fraKeuzes.Text = "Select fields to export";
            // 
            // chkSAPMMArtNo
            // 
            this.chkSAPMMArtNo.BackColor = System.Drawing.SystemColors.Menu;
            this.chkSAPMMArtNo.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSAPMMArtNo.ForeColor = System.Drawing.Color.Red;
            this.chkSAPMMArtNo.Location = new System.Drawing.Point(224, 472);
            this.chkSAPMMArtNo.Name = "chkSAPMMArtNo";
            this.chkSAPMMArtNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSAPMMArtNo.Size = new System.Drawing.Size(233, 17);
            this.chkSAPMMArtNo.TabIndex = 37;
            this.chkSAPMMArtNo.Text = "SAP MM Article No.";
            this.chkSAPMMArtNo.UseVisualStyleBackColor = false;
            // 
            // chkEPCArtNo
            // 
            this.chkEPCArtNo.BackColor = System.Drawing.SystemColors.Menu;
            this.chkEPCArtNo.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkEPCArtNo.ForeColor = System.Drawing.Color.Red;
            this.chkEPCArtNo.Location = new System.Drawing.Point(224, 448);
            this.chkEPCArtNo.Name = "chkEPCArtNo";
            this.chkEPCArtNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkEPCArtNo.Size = new System.Drawing.Size(233, 17);
            this.chkEPCArtNo.TabIndex = 36;
            this.chkEPCArtNo.Text = "EPC Article no.";
            this.chkEPCArtNo.UseVisualStyleBackColor = false;
            // 
            // chkEPCNorm
            // 
            this.chkEPCNorm.BackColor = System.Drawing.SystemColors.Menu;
            this.chkEPCNorm.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkEPCNorm.ForeColor = System.Drawing.Color.Red;
            this.chkEPCNorm.Location = new System.Drawing.Point(224, 416);
            this.chkEPCNorm.Name = "chkEPCNorm";
            this.chkEPCNorm.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkEPCNorm.Size = new System.Drawing.Size(233, 17);
            this.chkEPCNorm.TabIndex = 35;
            this.chkEPCNorm.Text = "EPC advice normal operation";
            this.chkEPCNorm.UseVisualStyleBackColor = false;
            // 
            // chkEPCComm
            // 
            this.chkEPCComm.BackColor = System.Drawing.SystemColors.Menu;
            this.chkEPCComm.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkEPCComm.ForeColor = System.Drawing.Color.Red;
            this.chkEPCComm.Location = new System.Drawing.Point(224, 368);
            this.chkEPCComm.Name = "chkEPCComm";
            this.chkEPCComm.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkEPCComm.Size = new System.Drawing.Size(233, 17);
            this.chkEPCComm.TabIndex = 33;
            this.chkEPCComm.Text = "EPC advice commission";
            this.chkEPCComm.UseVisualStyleBackColor = false;
            // 
            // chkEPCInit
            // 
            this.chkEPCInit.BackColor = System.Drawing.SystemColors.Menu;
            this.chkEPCInit.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkEPCInit.ForeColor = System.Drawing.Color.Red;
            this.chkEPCInit.Location = new System.Drawing.Point(224, 392);
            this.chkEPCInit.Name = "chkEPCInit";
            this.chkEPCInit.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkEPCInit.Size = new System.Drawing.Size(233, 17);
            this.chkEPCInit.TabIndex = 34;
            this.chkEPCInit.Text = "EPC advice initial";
            this.chkEPCInit.UseVisualStyleBackColor = false;
            // 
            // chkCurrency
            // 
            this.chkCurrency.BackColor = System.Drawing.SystemColors.Menu;
            this.chkCurrency.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkCurrency.ForeColor = System.Drawing.Color.Red;
            this.chkCurrency.Location = new System.Drawing.Point(224, 127);
            this.chkCurrency.Name = "chkCurrency";
            this.chkCurrency.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkCurrency.Size = new System.Drawing.Size(233, 17);
            this.chkCurrency.TabIndex = 21;
            this.chkCurrency.Text = "Unit currency";
            this.chkCurrency.UseVisualStyleBackColor = false;
            // 
            // chkReviewComments
            // 
            this.chkReviewComments.AutoSize = true;
            this.chkReviewComments.ForeColor = System.Drawing.Color.Red;
            this.chkReviewComments.Location = new System.Drawing.Point(224, 496);
            this.chkReviewComments.Name = "chkReviewComments";
            this.chkReviewComments.Size = new System.Drawing.Size(131, 17);
            this.chkReviewComments.TabIndex = 38;
            this.chkReviewComments.Text = "Review Commments";
            this.chkReviewComments.UseVisualStyleBackColor = true;
            // 
            // frmExportSpKeuze
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(590, 605);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdDeselectAll);
            this.Controls.Add(this.cmdSelectAll);
            this.Controls.Add(this.fraName);
            this.Controls.Add(this.fraKeuzes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportSpKeuze";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Export choice";
            this.fraName.ResumeLayout(false);
            this.fraName.PerformLayout();
            this.fraKeuzes.ResumeLayout(false);
            this.fraKeuzes.PerformLayout();
            this.ResumeLayout(false);

		}
        /// <summary>
        /// Bound to the SpReviewComments column and turned green for each role that
        /// swapColorsBasedOnUserRole handles.
        /// </summary>
        private CheckBox chkReviewComments;
		#endregion
	}
	
}
