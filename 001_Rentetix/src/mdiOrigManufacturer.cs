/*
 * Lets the user list, add, rename, merge and delete original spare manufacturers, or edit or view
 * a single one. ResetDataSource loads the manufacturer table from baseTablesBus into a fresh
 * BindingSource shown in ConfigGrid. Grid selection and the Edit and Add buttons call
 * TextBoxesDataBind, which binds the description box and supplier labels to cells of the chosen
 * row. OK sends the entered name to AddOriginalManufacturer or EditOriginalManufacturer, and both
 * call FinishEditMode on success. The editMode and addingMode flags, oldCompanyName and the text
 * of CmdOk ("&OK" or "&Close") carry the form's state between these handlers.
 */
namespace Rentetix
{
    using System;
    using System.Data;
    using System.Text;
    using System.Windows.Forms;
    using ObmeRex;
    using Espir_Properties;

    public partial class mdiOrigManufacturer : Form
    {
        #region Fields

        /// <summary>
        /// Set only by the two-argument constructor. When it is empty the form runs in grid mode;
        /// when it is not, Load opens straight into editing that company and FinishEditMode closes
        /// the form after a save.
        /// </summary>
        private readonly string companyName = string.Empty;

        private readonly BaseTablesBus baseTablesBus = new BaseTablesBus();
        /// <summary>
        /// True from the default constructor; the other constructor copies its editMode argument
        /// here. When it is false, Load hides the grid frame and shrinks the form.
        /// </summary>
        private readonly bool userHasEditRights;

		/// <summary>
		/// Default view of the abbreviated supplier table. TextBoxesDataBind rewrites its RowFilter
		/// so lblOAbbreviatedName shows the entry for the selected supplier code.
		/// </summary>
		private DataView abbreviatedSupplierData;
        /// <summary>
        /// Replaced with a new instance on every ResetDataSource, so rows added through AddNew on
        /// an earlier instance are not kept.
        /// </summary>
        private BindingSource bindingSource = new BindingSource();
		/// <summary>
		/// Row used by Edit and Delete; it keeps its previous value when the grid has no current
		/// row.
		/// </summary>
		private int currentRowIndex;
        private DataTable origSpareManufData = new DataTable();
        private bool addingMode;
	    private bool editMode;
        /// <summary>
        /// Name the record had before editing. It is passed as the key to update and merge, and
        /// OriginalManufacturerExists compares against it.
        /// </summary>
        private string oldCompanyName = string.Empty;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Opens in grid mode with full edit rights.
        /// </summary>
        public mdiOrigManufacturer()
        {
            InitializeComponent();
            this.userHasEditRights = true;
        }

        /// <summary>
        /// The chained this() call runs InitializeComponent first, so the controls exist before
        /// DisableEditControls touches them. Passing false gives a view-only form.
        /// </summary>
        public mdiOrigManufacturer(string manufacturer, bool editMode)
            : this()
        {
            this.companyName = manufacturer;

            this.userHasEditRights = editMode;
            this.editMode = editMode;

            if (!editMode)
            {
				this.DisableEditControls();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows a warning and changes nothing; the caller stays in edit mode so the user can type
        /// another name.
        /// </summary>
        private static void ShowMessageAlreadyExistChooseAnother(string existingCompanyName)
        {
            string message = string.Format(
                "The new company name '{0}' already exists.{1}Please choose another company name.",
                existingCompanyName.Trim(), Environment.NewLine);

            CYMessageBox.Show(
                message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
        }

        /// <summary>
        /// Counts the spare parts linked to each name and builds a question whose wording depends
        /// on the old name's count. For example, a count of 3 asks whether to reconnect 3 parts and
        /// then remove the old name, while 0 asks only whether to remove it. Returns true only when
        /// the returned button text equals "yes", ignoring case.
        /// </summary>
        private bool AskQuestionAlreadyExistMerge(string companyNameToMerge, string existingCompanyName)
        {
            int companyNameToMergeSpareCount =
                baseTablesBus.GetNumberOfConnectedSparesToManufacturer(companyNameToMerge);
            int existingCompanyNameSpareCount =
                baseTablesBus.GetNumberOfConnectedSparesToManufacturer(existingCompanyName);

            var questionMessage = new StringBuilder();
            questionMessage.AppendLine(
                string.Format(
                    "The new company name '{0}' already exists and has '{1}' connected spare part(s).",
                    existingCompanyName.Trim(),
                    existingCompanyNameSpareCount));
            questionMessage.AppendLine(
                string.Format(
                    "The old original manufacturer '{0}' has {1} connected spare part(s).",
                    companyNameToMerge.Trim(),
                    companyNameToMergeSpareCount));
            if (companyNameToMergeSpareCount > 0)
            {
                questionMessage.AppendLine(
                    string.Format(
                        "Do you want to proceed reconnecting {0} spare part(s) from old original manufacturer '{1}'",
                        companyNameToMergeSpareCount,
                        companyNameToMerge.Trim()));
                questionMessage.AppendFormat(
                    "to new original manufacturer '{0}' and remove '{1}'?",
                    existingCompanyName.Trim(),
                    companyNameToMerge.Trim());
            }
            else
            {
                questionMessage.AppendFormat(
                    "Do you want to proceed removing the original manufacturer '{0}'?", companyNameToMerge.Trim());
            }

            var button = CYMessageBox.Show(
                questionMessage.ToString(),
                Application.ProductName,
                CYMessageBox.CYButtons.YesNo,
                CYMessageBox.CYIcon.Question);
            return button.ToLowerInvariant().Equals("yes");
        }

		/// <summary>
		/// Visits only the form's top-level controls, so the buttons and grid inside Frame1 are not
		/// reached here. Labels and panels are skipped.
		/// </summary>
		private void DisableEditControls()
		{
			foreach (Control myControl in Controls)
			{
				if (myControl is Label || myControl is Panel)
				{
					continue;
				}

				if (myControl.Name == "CmdOAbbrevName")
				{
					myControl.Visible = false;
				}

				if (myControl.Name == "txtDescription")
				{
					myControl.Enabled = false;
				}
			}
		}

		/// <summary>
		/// EditMode(true) locks the grid and its buttons and enables the description box and
		/// Cancel. It does not set editMode or addingMode, so callers set those flags themselves.
		/// Advisor builds keep the supplier code and abbreviation fields visible. Other builds hide
		/// them and move the description row up to the top. EditMode(false) clears both flags and
		/// relabels OK as "&amp;Close", the text CmdOkClick checks to decide whether to close.
		/// </summary>
		private void EditMode(bool on)
		{
			if (on)
			{
				if (CurrentBuild.IsAdvisorBuild)
				{
					this.CmdOAbbrevName.Visible = true;
					this.cmdCancel.Visible = true;
					this.cmdCancel.Enabled = true;
					this.txtDescription.Enabled = true;
					this.cmdEdit.Enabled = false;
					this.cmdDelete.Enabled = false;
					this.btnAdd.Enabled = false;
					this.ConfigGrid.Enabled = false;
					this.CmdOk.Text = "&OK";
				}
				else
				{
					this.lblSupplCode.Visible = false;
					this.lblSupplierCode.Visible = false;
					this.lblOAbbreviatedName.Visible = false;
					this.lblOAbbrevName.Visible = false;
					this.CmdOAbbrevName.Visible = false;
					this.cmdCancel.Visible = true;
					this.cmdCancel.Enabled = true;
					this.txtDescription.Enabled = true;
					// In grid mode companyName is empty, so callers that bind the box afterwards
					// supply the real value.
					this.txtDescription.Text = this.companyName;
					this.txtDescription.Top = 8;
					this.lblDescription.Top = 8;
					this.cmdEdit.Enabled = false;
					this.cmdDelete.Enabled = false;
					this.btnAdd.Enabled = false;
					this.ConfigGrid.Enabled = false;
					this.CmdOk.Text = "&OK";
				}
			}
			else
			{
				this.editMode = false;
				this.addingMode = false;
				this.CmdOAbbrevName.Visible = false;
				this.cmdCancel.Visible = false;
				this.txtDescription.Enabled = false;
				this.cmdEdit.Enabled = true;
				this.cmdDelete.Enabled = true;
				this.btnAdd.Enabled = true;
				this.ConfigGrid.Enabled = true;
				this.CmdOk.Text = "&Close";
			}
		}

        /// <summary>
        /// The abbreviated supplier view is loaded before anything else because ShowCompanyInGrid
        /// calls TextBoxesDataBind, which filters that view.
        /// </summary>
        private void MdiOrigManufacturerLoad(object sender, EventArgs e)
        {
            var abbrevSuppl = this.baseTablesBus.getAbbrevSuppl();
            this.abbreviatedSupplierData = abbrevSuppl.DefaultView;

            this.ResetDataSource();
            this.SetupConfigGridColumns();

            if (this.companyName != string.Empty)
            {
                this.ShowCompanyInGrid();
            }

            foreach (DataGridViewColumn myColumn in this.ConfigGrid.Columns)
            {
                switch (myColumn.Name.ToLower())
                {
                    case "companyname":
                        myColumn.HeaderText = ESPIRText.CompanyName;
                        break;
                }
            }

            // Captured before the frame is hidden, so the form can shrink by the frame's height.
            int myHeight = this.Frame1.Height;

            if (!this.userHasEditRights)
            {
                this.Frame1.Visible = false;

                this.MinimumSize = new System.Drawing.Size(0, 0);
                this.SizeGripStyle = SizeGripStyle.Hide;
                this.FormBorderStyle = FormBorderStyle.FixedDialog;
                this.Height = this.Height - myHeight;
                this.cmdCancel.Focus();
            }

            // Single-company editing: the frame is hidden as in the read-only case, and
            // oldCompanyName is set so that OK renames this record.
            if (!string.IsNullOrEmpty(this.companyName) && this.userHasEditRights)
            {
                this.EditMode(true);
				this.Frame1.Visible = false;
                this.MinimumSize = new System.Drawing.Size(0, 0);
                this.SizeGripStyle = SizeGripStyle.Hide;
                this.FormBorderStyle = FormBorderStyle.FixedDialog;
                this.Height = this.Height - myHeight;
                this.cmdCancel.Focus();
				this.oldCompanyName = this.companyName;
            }
            else
            {
                // Reached in grid mode and also by a view-only form, which leaves OK labelled
                // "&Close".
                this.EditMode(false);
            }
        }

        /// <summary>
        /// Each lookup by name returns null if the bound table has no such column, hence the
        /// checks. OriginalCompanyName is hidden but is still read by Edit and Delete as the record
        /// key.
        /// </summary>
        private void SetupConfigGridColumns()
        {
            var companyNameColumn = this.ConfigGrid.Columns["CompanyName"];
            if (companyNameColumn != null)
            {
                companyNameColumn.Visible = true;
            }

            var abbrevSupplNameColumn = this.ConfigGrid.Columns["AbbrevSupplName"];
            if (abbrevSupplNameColumn != null)
            {
                abbrevSupplNameColumn.HeaderText = "Abbrev. Name";
                abbrevSupplNameColumn.Visible = CurrentBuild.IsAdvisorBuild;
            }

            var supplierCodeColumn = this.ConfigGrid.Columns["SupplierCode"];
            if (supplierCodeColumn != null)
            {
                supplierCodeColumn.Visible = false;
            }

            var originalCompanyNameColumn = this.ConfigGrid.Columns["OriginalCompanyName"];
            if (originalCompanyNameColumn != null)
            {
                originalCompanyNameColumn.Visible = false;
            }
        }

		/// <summary>
		/// Linear search for the first row whose CompanyName cell text exactly equals companyName.
		/// That row is selected, scrolled into view and bound; if no row matches, nothing changes.
		/// </summary>
		private void ShowCompanyInGrid()
		{
			for (int index = 0; index < this.ConfigGrid.Rows.Count; index++)
			{

				if (this.ConfigGrid["CompanyName", index].Value.ToString() == this.companyName)
				{
					this.ConfigGrid.Rows[index].Selected = true;

					this.ConfigGrid.FirstDisplayedCell = this.ConfigGrid.Rows[index].Cells[0];

					this.TextBoxesDataBind(index);

					break;
				}
			}
		}

		/// <summary>
		/// Takes oldCompanyName from the hidden OriginalCompanyName column rather than the visible
		/// CompanyName cell, so the key stays fixed even if the visible cell is edited through the
		/// binding.
		/// </summary>
		private void CmdEditClick(object sender, EventArgs e)
		{
			this.EditMode(true);

			this.editMode = true;

			var currentRow = this.ConfigGrid.CurrentRow;
			if (currentRow != null)
			{
				this.currentRowIndex = currentRow.Index;
			}

			this.oldCompanyName = this.ConfigGrid.Rows[this.currentRowIndex].Cells["OriginalCompanyName"].Value.ToString();

			this.TextBoxesDataBind(this.currentRowIndex);
		}

		/// <summary>
		/// Reloading the table discards unsaved changes written into grid cells through the
		/// bindings, including the blank row added by BtnAddClick. A height under 200 means Load
		/// shrank the form for single-company use, so Cancel closes it. The designer sets
		/// CausesValidation to false on Cancel, so an invalid description does not block this
		/// handler.
		/// </summary>
		private void CmdCancelClick(object sender, EventArgs e)
		{
			this.ResetDataSource();
			this.EditMode(false);

			if (this.Height < 200)
			{
				this.Close();
				this.Dispose();
			}
		}

        private void CmdOkClick(object sender, EventArgs e)
        {
            // Grid mode: OK acts as a plain Close button.
            if (this.CmdOk.Text == "&Close")
            {
                this.Close();
                this.Dispose();
                this.editMode = false;
                this.addingMode = false;
                return;
            }

            if (string.IsNullOrWhiteSpace(this.txtDescription.Text))
            {
                CYMessageBox.Show(
                    "Please provide a valid company name.",
                    Application.ProductName,
                    CYMessageBox.CYButtons.OK,
                    CYMessageBox.CYIcon.Warning);
                return;
            }

            // Runs TxtDescriptionValidating; a cancelled validation leaves the form in edit mode
            // without saving.
            if (!this.ValidateChildren())
            {
                return;
            }

            string newCompanyName = this.txtDescription.Text.Trim();
            // Taken from the label bound to the selected row's SupplierCode cell.
            string supplierCode = this.lblSupplCode.Text;
            // Non-advisor builds add in adding mode and treat every other OK as a rename of the
            // current company. In advisor builds, OK with neither flag set just closes.
            if (CurrentBuild.IsAdvisorBuild)
            {
                if (this.editMode)
                {
                    this.EditOriginalManufacturer(newCompanyName, supplierCode);
                    return;
                }

                if (this.addingMode)
                {
                    this.AddOriginalManufacturer(newCompanyName, supplierCode);
                    return;
                }

                this.Close();
                this.Dispose();
            }
            else if (this.addingMode)
            {
                this.AddOriginalManufacturer(newCompanyName, supplierCode);
            }
            else
            {
                this.EditOriginalManufacturer(newCompanyName, supplierCode);
            }
        }

        /// <summary>
        /// Rejects a name that already exists in the store. On success the form leaves edit mode;
        /// on failure it stays in edit mode after the warning.
        /// </summary>
        private void AddOriginalManufacturer(string newCompanyName, string supplierCode)
        {
            if (this.baseTablesBus.OriginalManufacturerExists(newCompanyName))
            {
                ShowMessageAlreadyExistChooseAnother(newCompanyName);
                return;
            }

            bool noErrors = this.baseTablesBus.SaveOriginalManufacturer(newCompanyName, supplierCode);
            if (noErrors)
            {
                this.FinishEditMode();
            }
            else
            {
                CYMessageBox.Show(
                    string.Format("The company name {0} could not be saved.", newCompanyName.Trim()),
                    Application.ProductName,
                    CYMessageBox.CYButtons.OK,
                    CYMessageBox.CYIcon.Warning);
            }
        }

        /// <summary>
        /// If the new name belongs to another record, a local admin with a known old name is
        /// offered a merge; everyone else gets the choose-another warning. The merge call's result
        /// is not checked before FinishEditMode. Keeping the same name skips the duplicate check
        /// and goes straight to the update.
        /// </summary>
        private void EditOriginalManufacturer(string newCompanyName, string supplierCode)
        {
            if (this.OriginalManufacturerExists(newCompanyName))
            {
                if (ESPIR_Environment.IsLocalAdminSelected && !string.IsNullOrWhiteSpace(this.oldCompanyName))
                {
                    if (this.AskQuestionAlreadyExistMerge(this.oldCompanyName, newCompanyName))
                    {
                        this.baseTablesBus.MergeWithExistingOriginalManufacturer(this.oldCompanyName, newCompanyName);
                        this.FinishEditMode();
                    }
                }
                else
                {
                    ShowMessageAlreadyExistChooseAnother(newCompanyName);
                }

                return;
            }

            bool noErrors = this.baseTablesBus.UpdateOriginalSpareManufacturer(
                this.oldCompanyName, newCompanyName, supplierCode);

            if (noErrors)
            {
                this.FinishEditMode();
            }
            else
            {
                CYMessageBox.Show(
                    "The update of the Original Manufacturer was not successful.",
                    Application.ProductName,
                    CYMessageBox.CYButtons.OK,
                    CYMessageBox.CYIcon.Warning);
            }
        }

        /// <summary>
        /// Returns false when the new name equals the trimmed old name, so saving an unchanged name
        /// does not count as a duplicate. For example, an old name "Acme " and a new name "Acme"
        /// give false without querying the store.
        /// </summary>
        private bool OriginalManufacturerExists(string newCompanyName)
        {
            return (newCompanyName != this.oldCompanyName.Trim())
                   && this.baseTablesBus.OriginalManufacturerExists(newCompanyName);
        }

        /// <summary>
        /// Reloads the grid and leaves edit mode. The form closes only when it was opened for a
        /// single company.
        /// </summary>
        private void FinishEditMode()
        {
            this.ResetDataSource();
            this.EditMode(false);

            if (string.IsNullOrEmpty(this.companyName))
            {
                return;
            }

            this.Close();
            this.Dispose();
        }

        private void CmdOAbbrevNameClick(object sender, EventArgs e)
        {
            var myForm = new fraAbbrevSupplName(this);
            myForm.ShowDialog();
        }

        /// <summary>
        /// Needs a current row and a confirmation; this check compares with "Yes" exactly, unlike
        /// the case-insensitive check in the merge question. The key comes from the hidden
        /// OriginalCompanyName column. A manufacturer with linked spare parts is refused, while a
        /// blank name skips the spare-count query. On an exception the grid is reloaded, a message
        /// is shown and the exception is rethrown; finally reloads again in every case.
        /// </summary>
        private void CmdDeleteClick(object sender, EventArgs e)
        {
            var currentRow = this.ConfigGrid.CurrentRow;
            if (currentRow == null)
            {
                CYMessageBox.Show(
                    "Please select an original spare manufacturer in the grid.",
                    Application.ProductName,
                    CYMessageBox.CYButtons.OK,
                    CYMessageBox.CYIcon.Error);
                return;
            }

            var button = CYMessageBox.Show(
                "Do you really want to delete this original spare manufacturer?",
                Application.ProductName,
                CYMessageBox.CYButtons.YesNo,
                CYMessageBox.CYIcon.Question);

            if (button != "Yes")
            {
                return;
            }

            this.currentRowIndex = currentRow.Index;
            var companyName = this.ConfigGrid.Rows[this.currentRowIndex].Cells["OriginalCompanyName"].Value.ToString();

            try
            {
                if (this.currentRowIndex < 0)
                {
                    return;
                }

                if (!string.IsNullOrWhiteSpace(companyName)
                    && this.baseTablesBus.GetNumberOfConnectedSparesToManufacturer(companyName) > 0)
                {
                    CYMessageBox.Show(
                        "You cannot remove an original spare manufacturer that is connected to a spare part.",
                        Application.ProductName,
                        CYMessageBox.CYButtons.OK,
                        CYMessageBox.CYIcon.Error);
                    return;
                }

                this.baseTablesBus.DeleteOriginalManufacturer(companyName);
                this.ResetDataSource();
            }
            catch
            {
                this.ResetDataSource();
                CYMessageBox.Show(
                    string.Format(
                        "An unknown error has occured.{0}The selected spare part manufacturer is not deleted.",
                        Environment.NewLine),
                    Application.ProductName,
                    CYMessageBox.CYButtons.OK,
                    CYMessageBox.CYIcon.Error);
                throw;
            }
            finally
            {
                this.ResetDataSource();
            }
        }

        /// <summary>
        /// Gives the grid a fresh BindingSource over a newly fetched table, so no pending AddNew
        /// row or cell edit survives.
        /// </summary>
        private void ResetDataSource()
        {
            this.bindingSource = new BindingSource();
            this.origSpareManufData = this.baseTablesBus.GetOriginalSpareManufacturers();

            this.bindingSource.DataSource = this.origSpareManufData;
            this.ConfigGrid.DataSource = this.bindingSource;
        }

        private void ConfigGridSelectionChanged(object sender, EventArgs e)
        {
            if (this.ConfigGrid.CurrentRow == null)
            {
                return;
            }

            var selectedRowIndex = this.ConfigGrid.CurrentRow.Index;
            this.TextBoxesDataBind(selectedRowIndex);
        }

		/// <summary>
		/// Binds the description box and supplier code label to the Value of the selected row's
		/// grid cells, so typing in the box writes into the cell. The abbreviation view is then
		/// filtered on the code the label just received, with quotes doubled: O'Neil becomes
		/// SupplCode ='O''Neil'. The count check assumes all three controls carry exactly one
		/// binding after the first call, so RemoveAt(0) drops the old one. A negative index, such
		/// as IndexOf finding no row, returns early.
		/// </summary>
		private void TextBoxesDataBind(int selectedRowIndex)
		{
			if (selectedRowIndex < 0)
			{
				return;
			}

			if (this.txtDescription.DataBindings.Count > 0)
			{
				this.txtDescription.DataBindings.RemoveAt(0);
				this.txtDescription.DataBindings.Add("Text", this.ConfigGrid["CompanyName", selectedRowIndex], "Value", false);

				this.lblSupplCode.DataBindings.RemoveAt(0);
				this.lblSupplCode.DataBindings.Add("Text", this.ConfigGrid["SupplierCode", selectedRowIndex], "Value", false);

				this.abbreviatedSupplierData.RowFilter = @"SupplCode ='" + this.lblSupplCode.Text.Replace("'", "''") + @"'";
				this.lblOAbbreviatedName.DataBindings.RemoveAt(0);
				// Cleared before rebinding so the previous abbreviation does not stay on the label
				// if the new binding supplies no value.
				this.lblOAbbreviatedName.Text = string.Empty;
				this.lblOAbbreviatedName.DataBindings.Add("Text", this.abbreviatedSupplierData, "AbbrevSupplName");
			}
			else
			{
				this.txtDescription.DataBindings.Add("Text", this.ConfigGrid["CompanyName", selectedRowIndex], "Value", false);

				this.lblSupplCode.DataBindings.Add("Text", this.ConfigGrid["SupplierCode", selectedRowIndex], "Value", false);

				this.abbreviatedSupplierData.RowFilter = @"SupplCode ='" + this.lblSupplCode.Text.Replace("'", "''") + @"'";
				this.lblOAbbreviatedName.DataBindings.Add("Text", this.abbreviatedSupplierData, "AbbrevSupplName");
			}
		}

        private void TxtDescriptionKeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled to true drops a typed character that this rule set does not support.
            var charBigRules = new SAPBigRulesCharacters();
            // if the character is not valid
            e.Handled = !charBigRules.IsSupported(e.KeyChar);
        }

        /// <summary>
        /// The flag is set before EditMode so OK takes the add path. AddNew appends a blank row to
        /// the bound table and the controls are bound to it. Validation then runs at once, so the
        /// error provider reflects the blank entry straight away.
        /// </summary>
        private void BtnAddClick(object sender, EventArgs e)
        {
            this.addingMode = true;
            this.EditMode(true);
            object newRow = this.bindingSource.AddNew();
            this.TextBoxesDataBind(this.bindingSource.IndexOf(newRow));
            this.ValidateChildren();
        }

		/// <summary>
		/// Cancelling keeps focus in the box and makes ValidateChildren in CmdOkClick return false;
		/// an empty error string removes the icon.
		/// </summary>
		private void TxtDescriptionValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!BOFunctions.isValidString(this.txtDescription.Text.Trim()))
			{
				this.errorProvider.SetError(this.txtDescription, "Description contains an invalid number.");
				e.Cancel = true;
			}
			else
			{
				this.errorProvider.SetError(this.txtDescription, string.Empty);
			}
		}
		#endregion
    }
}
