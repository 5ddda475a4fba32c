/*
 * Shows a project's SPIRs in a checkbox grid, lets the user pick several, and on Export hands back
 * their IDs through SpirIds. Users whose role code is 7 get the list from SpirBus and also get a
 * role column, a role sort and a role filter; everyone else sees the project's own Spirs. Each
 * sort rebuilds the grid from the re-sorted list. It then restores the checks from
 * checkedSpirList, which is keyed by the row's display text, and reapplies the filters, which only
 * hide rows. The constructor fills the grid and selects the PO-number sort; Load then sets the
 * title for the mode and pre-checks the SPIR selected in the parent screen.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Espir_Properties;
using ObmeRex;
using Rentetix;
using System.Globalization;

namespace Rentetix
{
    public partial class frmExportSpirs : Form
    {
        /// <summary>
        /// Only picks the window title in Load and whether the multi-SPIR import note is shown; the
        /// grid and the export work the same in every mode.
        /// </summary>
        private readonly FormModeExportSpirs formMode;
        private readonly mdiOverview parentScreen;
        private readonly SpirBus spirBus = new SpirBus();
        private readonly Project selectedProject = new Project();
        /// <summary>
        /// Replaced by the sorted list on every sort, so the grid rows always follow its order
        /// after a sort.
        /// </summary>
        private SpirList fullSpirList;
        /// <summary>
        /// Holds the display strings of checked rows, not SPIR IDs, so checks survive a rebuild of
        /// the grid. Two SPIRs with the same display text share one check state.
        /// </summary>
        private readonly ArrayList checkedSpirList = new ArrayList();
        private readonly bool isUserSpirCoordinator;
        private readonly long userRole;
        private readonly BaseTablesBus baseTableBus = new BaseTablesBus();
        /// <summary>
        /// Stored trimmed and lower-cased, because ApplySpirFilters compares it against lower-cased
        /// cell text; an empty value disables this filter.
        /// </summary>
        private string filterSpirDescription = string.Empty;
        private string filterRole = string.Empty;
        private bool filterSpirNegate = false;
        private bool filterRoleNegate = false;

        public frmExportSpirs(mdiOverview mdiOverview, Project selectedProject, FormModeExportSpirs formMode)
        {
            InitializeComponent();

            this.formMode = formMode;
            this.parentScreen = mdiOverview;
            this.selectedProject = selectedProject;
            this.userRole = this.parentScreen.RoleCode;
            // The role code is read once here, so every later choice about the role column and
            // role filter uses this value for the life of the form.
            this.isUserSpirCoordinator = this.userRole == 7;

            if (this.isUserSpirCoordinator)
            {
                SpirBus spirBus = new SpirBus();
                this.fullSpirList = spirBus.getTreeviewSpirs(this.selectedProject.ProjectCode, true);
            }
            else
            {
                this.fullSpirList = this.selectedProject.Spirs;
            }

            this.InitializeDataGrid();
            this.FillDataGrid();
            // Setting Checked fires rdSortOnPONumber_CheckedChanged, which sorts and refills the
            // grid a second time before Load runs. checkedSpirList is still empty then, so every
            // row starts unchecked.
            this.rdSortOnPONumber.Checked = true;
        }

        public ArrayList SpirIds { get; private set; }

        /// <summary>
        /// Runs after the constructor's sort, so the pre-check in SetSelectedSpir lands on the rows
        /// in their sorted order.
        /// </summary>
        private void frmExportSpirs_Load(object sender, EventArgs e)
        {
            switch (this.formMode)
            {
                case FormModeExportSpirs.ExportMultipleAdvisorSpirs:
                    this.Text = ESPIRText.ExportMultipleSPIRS;
                    break;

                case FormModeExportSpirs.ExportTagNumbers:
                    this.Text = ESPIRText.ExportTagNumbersForMultipleSPIRS;
                    break;

                case FormModeExportSpirs.ExportSparePartInformation:
                    this.Text = ESPIRText.ExportSparePartInformationForMultipleSPIRS;
                    this.lblImportSpInfoMultiSPIR.Visible = true;
                    break;

                case FormModeExportSpirs.ExportEquipmentInformation:
                    this.Text = ESPIRText.ExportEquipmentInformationForMultipleSPIRS;
                    break;

                case FormModeExportSpirs.SpirProgressTrackingReport:
                    this.Text = ESPIRText.SpirProgressTrackingReport;
                    break;

                default:
                    break;
            }


            // The role controls start hidden in the designer and are shown only for the
            // coordinator role. For others txtFilterRole never gets text, so filterRole stays
            // empty.
            if (this.isUserSpirCoordinator)
            {
                this.rdSortOnRole.Visible = true;
                this.lblFilterRole.Visible = true;
                this.txtFilterRole.Visible = true;
                this.chkNegateRoleFilter.Visible = true;
            }

            this.SetSelectedSpir();
        }

        /// <summary>
        /// Column names "selectedSpirs", "spirDescription" and "role" are the keys every other
        /// method uses to reach cells. Column 0 must stay the checkbox column because
        /// grdSpirs_CellContentClick tests ColumnIndex == 0.
        /// </summary>
        private void InitializeDataGrid()
        {
            DataGridViewColumn spirCheckBoxes = new DataGridViewColumn();
            spirCheckBoxes.HeaderText = ESPIRText.SelectSpirs;
            spirCheckBoxes.Name = "selectedSpirs"; // For reference
            spirCheckBoxes.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            spirCheckBoxes.SortMode = DataGridViewColumnSortMode.NotSortable;
            spirCheckBoxes.CellTemplate = new DataGridViewCheckBoxCell();
            this.grdSpirs.Columns.Insert(0, spirCheckBoxes);

            DataGridViewColumn spirDescriptions = new DataGridViewColumn();
            spirDescriptions.HeaderText = ESPIRText.SpirDescription;
            spirDescriptions.Name = "spirDescription"; // For reference
            spirDescriptions.SortMode = DataGridViewColumnSortMode.NotSortable;
            spirDescriptions.ReadOnly = true;
            spirDescriptions.CellTemplate = new DataGridViewTextBoxCell();
            this.grdSpirs.Columns.Insert(1, spirDescriptions);

            DataGridViewColumn role = new DataGridViewColumn();
            role.HeaderText = ESPIRText.Role;
            role.Name = "role"; // For reference
            role.SortMode = DataGridViewColumnSortMode.NotSortable;
            role.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            role.ReadOnly = true;
            role.Visible = false;
            role.CellTemplate = new DataGridViewTextBoxCell();
            this.grdSpirs.Columns.Insert(2, role);

            if (this.isUserSpirCoordinator)
            {
                role.Visible = true;
            }
        }

        /// <summary>
        /// Appends one row per SPIR; counter tracks the index of the row just added. Rows are
        /// appended, so callers clear the grid first.
        /// </summary>
        private void FillDataGrid()
        {
            int counter = 0;
            string spirDescription;

            if (this.fullSpirList != null)
            {
                foreach (Spir spir in this.fullSpirList)
                {
                    this.grdSpirs.Rows.Add();

                    if (CurrentBuild.IsAdvisorBuild)
                    {
                        // This text format must match the one built in SetSelectedSpir, since rows
                        // are found and re-checked by comparing this exact string.
                        spirDescription = string.Format("{0} - {1}", spir.PurchaseOrder, spir.SpirDescrip);
                    }
                    else
                    {
                        spirDescription = string.Format("{0} - {1} - {2}", spir.SupplRef, spir.SpirDescrip, spir.PurchaseOrder);
                    }

                    this.grdSpirs.Rows[counter].Cells["spirDescription"].Value = spirDescription;
                    // The ID is kept as an invariant-culture string in the Tag, and
                    // cmdExport_Click turns it back into an int.
                    this.grdSpirs.Rows[counter].Cells["spirDescription"].Tag = spir.SpirID.ToString(CultureInfo.InvariantCulture);

                    if (this.isUserSpirCoordinator)
                    {
                        // An empty RoleDescr is fetched once and written back onto the Spir, so
                        // later refills after a sort reuse it instead of asking again.
                        if (spir.RoleDescr == string.Empty)
                        {
                            spir.RoleDescr = this.baseTableBus.getUserDescr(this.selectedProject.ProjectCode, spir.UserCode, spir.SpirID, false);
                        }

                        // All dashes are removed and the ends trimmed, e.g. "- Engineer -" becomes
                        // "Engineer".
                        this.grdSpirs.Rows[counter].Cells["role"].Value = spir.RoleDescr.Replace("-", string.Empty).Trim();
                    }

                    counter++;
                }
                // The rows take the height of their cells when added, before the description is
                // set; Mono does not size them again when it is, and leaves the text out of a row
                // too low for it.
                this.grdSpirs.AutoResizeRows();
            }
            else
            {
                CYMessageBox.Show("There is no SPIR available.", Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
            }
        }

        /// <summary>
        /// Pre-checks the SPIR the parent screen has selected. If getSelectedSpir throws, or no
        /// SPIR is selected, nothing is checked.
        /// </summary>
        private void SetSelectedSpir()
        {
            Spir selectedSpir;
            string selectedSpirInformation;

            try
            {
                selectedSpir = this.parentScreen.getSelectedSpir();
            }
            catch
            {
                return;
            }

            if (this.fullSpirList == null)
            {
                return;
            }

            foreach (Spir spir in this.fullSpirList)
            {
                if (selectedSpir != null && selectedSpir.SpirID == spir.SpirID)
                {
                    if (CurrentBuild.IsAdvisorBuild)
                    {
                        selectedSpirInformation = spir.PurchaseOrder + " - " + spir.SpirDescrip;
                        // The string is added to checkedSpirList before the row is searched for,
                        // so it stays in the list even when no matching row is found.
                        this.AddCheckedSpirInformationToList(spir.PurchaseOrder + " - " + spir.SpirDescrip);
                    }
                    else
                    {
                        selectedSpirInformation = spir.SupplRef + " - " + spir.SpirDescrip + " - " + spir.PurchaseOrder;
                        this.AddCheckedSpirInformationToList(spir.SupplRef + " - " + spir.SpirDescrip + " - " + spir.PurchaseOrder);
                    }

                    // Find correct row
                    int selectedRow = this.FindRowBasedOnSpirInformation(selectedSpirInformation);

                    if (selectedRow == -1)
                    {
                        break;
                    }

                    this.grdSpirs.Rows[selectedRow].Cells["selectedSpirs"].Value = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Scans every row without stopping, so with duplicate descriptions it returns the last
        /// match; it returns -1 when none match.
        /// </summary>
        private int FindRowBasedOnSpirInformation(string spirDescription)
        {
            int selectedRow = -1;

            foreach (DataGridViewRow row in this.grdSpirs.Rows)
            {
                if (row.Cells["spirDescription"].Value.ToString() == spirDescription)
                {
                    selectedRow = row.Index;
                }
            }

            return selectedRow;
        }

        /// <summary>
        /// Acts only on visible rows, so rows hidden by a filter keep their current check state.
        /// </summary>
        private void cmbSelectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in this.grdSpirs.Rows)
            {
                if (row.Visible)
                {
                    row.Cells["selectedSpirs"].Value = true;
                    this.AddCheckedSpirInformationToList(row.Cells["spirDescription"].Value.ToString());
                }
            }
        }

        private void cmbDeselectAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in this.grdSpirs.Rows)
            {
                if (row.Visible)
                {
                    row.Cells["selectedSpirs"].Value = false;
                    this.RemoveCheckedSpirFromList(row.Cells["spirDescription"].Value.ToString());
                }
            }
        }

        /// <summary>
        /// Only rows that are both visible and checked are exported. A checked row that is hidden
        /// by a filter is left out, and SpirIds stays null unless Export is clicked.
        /// </summary>
        private void cmdExport_Click(object sender, EventArgs e)
        {
            this.SpirIds = new ArrayList();

            foreach (DataGridViewRow row in this.grdSpirs.Rows)
            {
                if (row.Visible && Convert.ToBoolean(row.Cells["selectedSpirs"].Value))
                {
                    this.SpirIds.Add(Convert.ToInt32(row.Cells["spirDescription"].Tag));
                }
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
            base.Dispose();
        }

        private void ClearDataGrid()
        {
            this.grdSpirs.Rows.Clear();
        }

        private void rdSortOnRole_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdSortOnRole.Checked)
            {
                this.SortSpirs(SortColumn.Role);
            }
        }

        private void rdSortOnDescription_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdSortOnDescription.Checked)
            {
                this.SortSpirs(SortColumn.SpirDescription);
            }
        }

        private void rdSortOnPONumber_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdSortOnPONumber.Checked)
            {
                this.SortSpirs(SortColumn.PurchaseOrder);
            }
        }

        /// <summary>
        /// Order matters: refill from the sorted list, then restore checks by display text, then
        /// hide rows again. A refill resets every row to visible and unchecked.
        /// </summary>
        private void SortSpirs(SortColumn sortMode)
        {
            this.fullSpirList = this.spirBus.sortSpirs(this.fullSpirList, (int)sortMode);
            this.ClearDataGrid();
            this.FillDataGrid();
            this.CheckSpirs();
            this.ApplySpirFilters();
        }

        /// <summary>
        /// Sets each row from checkedSpirList, unchecking any row whose text is not in the list.
        /// </summary>
        private void CheckSpirs()
        {
            foreach (DataGridViewRow row in this.grdSpirs.Rows)
            {
                row.Cells["selectedSpirs"].Value = this.checkedSpirList.Contains(row.Cells["spirDescription"].Value.ToString());
            }
        }

        private void AddCheckedSpirInformationToList(string spirInformation)
        {
            if (!this.checkedSpirList.Contains(spirInformation))
            {
                this.checkedSpirList.Add(spirInformation);
            }
        }

        private void RemoveCheckedSpirFromList(string spirDescription)
        {
            if (this.checkedSpirList.Contains(spirDescription))
            {
                this.checkedSpirList.Remove(spirDescription);
            }
        }

        /// <summary>
        /// The grid's edit mode is programmatic, so a click on a checkbox does not toggle it on its
        /// own; this handler flips the value and keeps checkedSpirList in step. RowIndex -1 is the
        /// header row.
        /// </summary>
        private void grdSpirs_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex != -1)
            {
                if (Convert.ToBoolean(this.grdSpirs.Rows[e.RowIndex].Cells["selectedSpirs"].Value))
                {
                    this.RemoveCheckedSpirFromList(this.grdSpirs.Rows[e.RowIndex].Cells["spirDescription"].Value.ToString());
                    this.grdSpirs.Rows[e.RowIndex].Cells["selectedSpirs"].Value = false;
                }
                else
                {
                    this.AddCheckedSpirInformationToList(this.grdSpirs.Rows[e.RowIndex].Cells["spirDescription"].Value.ToString());
                    this.grdSpirs.Rows[e.RowIndex].Cells["selectedSpirs"].Value = true;
                }
            }
        }

        /// <summary>
        /// A row is shown when it passes both filters. "Contains != negate" keeps matching rows
        /// when negate is off and non-matching rows when it is on. For example, with the filter
        /// "pump" and negate on, "po1 - pump a" contains "pump", so true != true is false and the
        /// row is hidden. role is null for non-coordinators and is only read when filterRole is
        /// non-empty.
        /// </summary>
        private void ApplySpirFilters()
        {
            foreach (DataGridViewRow row in this.grdSpirs.Rows)
            {
                string spirDescription = row.Cells["spirDescription"].Value.ToString().ToLower();
                string role = this.isUserSpirCoordinator ? row.Cells["role"].Value.ToString().ToLower() : null;

                if ((this.filterSpirDescription == string.Empty || spirDescription.Contains(this.filterSpirDescription) != this.filterSpirNegate)
                    && (this.filterRole == string.Empty || role.Contains(this.filterRole) != this.filterRoleNegate))
                {
                    row.Visible = true;
                }
                else
                {
                    row.Visible = false;
                }
            }
        }

        /// <summary>
        /// Also wired to chkNegateSpirFilter.CheckedChanged, so toggling negate re-reads both
        /// values, relabels the button "~" or "!~" and refilters the rows.
        /// </summary>
        private void txtFilterSpirs_TextChanged(object sender, EventArgs e)
        {
            this.filterSpirDescription = this.txtFilterSpirs.Text.Trim().ToLower();
            this.filterSpirNegate = this.chkNegateSpirFilter.Checked;
            this.chkNegateSpirFilter.Text = this.filterSpirNegate ? "!~" : "~";
            this.ApplySpirFilters();
        }

        /// <summary>
        /// Also wired to chkNegateRoleFilter.CheckedChanged, and works the same way as the SPIR
        /// filter but for the role column.
        /// </summary>
        private void txtFilterRole_TextChanged(object sender, EventArgs e)
        {
            this.filterRole = this.txtFilterRole.Text.Trim().ToLower();
            this.filterRoleNegate = this.chkNegateRoleFilter.Checked;
            this.chkNegateRoleFilter.Text = this.filterRoleNegate ? "!~" : "~";
            this.ApplySpirFilters();
        }
    }
}
