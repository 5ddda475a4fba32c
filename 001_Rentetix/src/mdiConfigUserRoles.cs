/*
 * Manages the user-role rows of one project in the current region: list them, add, edit, delete,
 * import from XML and export to XML. ResetDatasource loads the selected project's roles into the
 * userRoles DataSet and binds it to RolesGrid through a new BindingSource; Textboxes_DataBind then
 * ties the detail controls to the cells of one grid row. Add and Edit set blnAdd/blnEdit, turn
 * validation on and call EditMode(true), so the Validated handlers can raise the shared error
 * flag. OK runs the checks, saves the whole DataSet and reloads it; Cancel discards the edit and
 * also reloads. Closing first cancels any open edit, then refuses to close while the SPIR
 * coordinator or role-group rules fail.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Rentetix.Components;
using ObmeRex;
using Espir_Properties;
using Espir.Properties;

namespace Rentetix
{
    public partial class mdiConfigUserRoles : Form
    {
        #region Private Fields

        // Local definitions
        BindingSource bindingSource;
        /// <summary>
        /// Business object used for loading roles, user names and projects' role data, for the
        /// duplicate and SPIR-count checks, and for every save.
        /// </summary>
        BaseTablesBus baseTablesBus = new BaseTablesBus();
        /// <summary>
        /// Held for the form's lifetime, so the decision handler attached on the first import stays
        /// attached and ActiveLogFilePath can still be read after each import.
        /// </summary>
        ImportBaseTables importBaseTables = new ImportBaseTables();
        /// <summary>
        /// Role lookup bound to UserRoleComboBox; RoleDescr is used as both value and display text,
        /// so the bound Role cell receives the description itself.
        /// </summary>
        DataTable rolesTable;
        /// <summary>
        /// Rows of the selected project. It is replaced by the DataSet that getUserRoles and
        /// SaveUserRoles return, so a reference taken before a save or reload points at the old
        /// data.
        /// </summary>
        DataSet userRoles = new DataSet("UserRoles");
        /// <summary>
        /// Distinct user names for the region and project. Its row order matches the
        /// UserNameComboBox items, because cmbUserName_SelectedValueChanged reads it by the combo's
        /// SelectedIndex.
        /// </summary>
        DataTable userNamesTable = new DataTable();
        ProjectBus projectBus = new ProjectBus();

        ProjectList projects;
        /// <summary>
        /// UserName of the row being edited, or of a user just picked or searched. When it is
        /// non-empty, OK copies the detail fields into every dataset row with this name; empty
        /// means nothing is copied.
        /// </summary>
        String editName = String.Empty;

        /// <summary>
        /// Set true in Load only after the first DataSource assignment, so that binding the
        /// projects combo there does not already run EditMode(false) and ResetDatasource.
        /// </summary>
        bool blnSelect;
        /// <summary>
        /// UserCode of the row being edited, passed to both duplicate checks; it is 0 while adding
        /// and is reset to 0 by OK and Cancel.
        /// </summary>
        long lngUserCode;
        /// <summary>
        /// While true, changing the role hides the grid rows of other roles; Add and Edit set it,
        /// and EditMode(false) clears it.
        /// </summary>
        bool blnMakeRowsInvisible;
        bool blnAdd;
        bool blnEdit;
        /// <summary>
        /// Raised by the Validated handlers and reset only at the start of OK. Cancel reads it to
        /// decide whether a just-added row must be removed.
        /// </summary>
        bool error;
        /// <summary>
        /// Becomes true the first time the grid shows exactly one row, so the missing-password
        /// warning for the Read Only user appears at most once per form instance.
        /// </summary>
        bool firsttime;
        /// <summary>
        /// While true, the Windows authentication CheckedChanged handler does nothing; Load and the
        /// binding step of Edit set it around their work.
        /// </summary>
        bool formIsLoading;
        /// <summary>
        /// Domain last used in the SelectUser dialog, passed back to it on the next search.
        /// </summary>
        string lastSelectedDomain = String.Empty;
        #endregion

        #region Public Fields
        public  ArrayList Domains = new ArrayList();
        /// <summary>
        /// Must be set before Import is used, because its ShowUserDecisions method is attached as
        /// the import's decision handler.
        /// </summary>
        public mdiMainForm parentMdiMainForm;
        #endregion

        #region Constructor

        public mdiConfigUserRoles()
        {
            InitializeComponent();
        }

        #endregion

        #region Helper Methods Region

        /// <summary>
        /// Switches between editing one row (On) and browsing the list. The button caption
        /// "&amp;OK" or "C&amp;lose" set here is the mode marker that cmdOk_Click and
        /// cmdCancel_Click test, so the captions must stay in step with those comparisons.
        /// </summary>
        private void EditMode (bool On)
        {
            // If the edit mode, then update all the screen texts

            if (On == true)
            {
                //  Select project 

                ProjectTextBox.Text = ProjectsComboBox.Text;

                UserNameComboBox.Enabled = true;
                EmailTextBox.Enabled = true;
                UserRoleComboBox.Enabled = true;
                PasswordTextBox.Enabled = true;
                VerifyPasswordTextBox.Enabled = true;
                SequenceNoTextBox.Enabled = true;
                TelephoneNumberTextBox.Enabled = true;

                // Focus starts on the user name, the first field that has to be filled.
                UserNameComboBox.Focus();
                AddButton.Enabled = false;
                DeleteButton.Enabled = false;
                EditButton.Enabled = false;
                ImportButton.Enabled = false;
                ExportButton.Enabled = false;
                DoCancelButton.Enabled = true;
                // This caption is what cmdOk_Click and cmdCancel_Click read to know that an edit
                // is open.
                OkOrCloseButton.Text = "&OK";
                DoCancelButton.Visible = true;
                // Selection is locked so the row the detail controls are bound to stays the
                // selected row until OK or Cancel.
                RolesGrid.AllowSelectionChange = false;
                ProjectsComboBox.Enabled = false;

                WindowsAuthenticationCheckBox.Enabled = true;
                // Applies the checkbox state to the password fields and search button; it acts
                // only because Add and Edit set blnAdd or blnEdit before calling EditMode(true).
                SetWindowsAutenticationScreen();
            }
            else
            {
                // Browse mode: the detail fields are disabled and cleared. ProjectsComboBox is set
                // false here and true again further down, so it ends enabled.
                WindowsAuthenticationCheckBox.Enabled = false;
                SearchUserButton.Enabled = false;
                ProjectsComboBox.Enabled = false;
                UserNameComboBox.Enabled = false;
                EmailTextBox.Enabled = false;
                UserRoleComboBox.Enabled = false;
                PasswordTextBox.Enabled = false;
                VerifyPasswordTextBox.Enabled = false;
                SequenceNoTextBox.Enabled = false;
                TelephoneNumberTextBox.Enabled = false;

                // The project code box and user name combo are not cleared here; the user name is
                // reset by the next ResetDatasource.
                EmailTextBox.Clear();
                PasswordTextBox.Clear();
                VerifyPasswordTextBox.Clear();
                SequenceNoTextBox.Clear();
                ProjectTextBox.Clear();
                TelephoneNumberTextBox.Clear();

                // Clearing the role text leaves the role combo without a visible choice until a
                // row is bound again.
                UserRoleComboBox.Text = "";

                AddButton.Enabled = true;
                EditButton.Enabled = true;
                ImportButton.Enabled = true;
                ExportButton.Enabled = true;
                DeleteButton.Enabled = true;
                DoCancelButton.Enabled = false;
                // Back to "C&lose", so the OK button closes the form and Cancel does nothing.
                OkOrCloseButton.Text = "C&lose";
                DoCancelButton.Visible = false;
                RolesGrid.AllowSelectionChange = true;
                ProjectsComboBox.Enabled = true;
                // Row hiding stops; rows hidden earlier get their height back only when
                // ResetDatasource rebuilds the grid.
                blnMakeRowsInvisible = false;
            }
        }

        /// <summary>
        /// Puts the form in its start state: only the project can be chosen and every detail field
        /// is empty. Nothing is done for On == false. Add, Edit and Delete stay disabled until
        /// EditMode(false) runs, for example through cmbProjects_SelectedIndexChanged.
        /// </summary>
        private void SelectProject(bool On)
        {
            //show only the project box
            if (On == true)
            {
                ProjectsComboBox.Enabled = true;
                UserNameComboBox.Enabled = false;
                EmailTextBox.Enabled = false;
                UserRoleComboBox.Enabled = false;
                PasswordTextBox.Enabled = false;
                VerifyPasswordTextBox.Enabled = false;
                SequenceNoTextBox.Enabled = false;
                TelephoneNumberTextBox.Enabled = false;

                EmailTextBox.Clear();
                PasswordTextBox.Clear();
                VerifyPasswordTextBox.Clear();
                SequenceNoTextBox.Clear();
                TelephoneNumberTextBox.Clear();
                ProjectsComboBox.Text = String.Empty;
                UserRoleComboBox.Text = String.Empty;
                UserNameComboBox.Text = String.Empty;

                // Unchecking here can fire the CheckedChanged handler, which Load keeps inactive
                // through formIsLoading.
                WindowsAuthenticationCheckBox.Checked = false;

                AddButton.Enabled = false;
                EditButton.Enabled = false;
                DeleteButton.Enabled = false;
                // Cancel is enabled but hidden, so it cannot be clicked in this state.
                DoCancelButton.Enabled = true;
                OkOrCloseButton.Text = "C&lose";
                DoCancelButton.Visible = false;
                ProjectTextBox.Enabled = false;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Order matters: validation is switched off before any control is filled, the combos are
        /// bound, the start state is applied, and only then is blnSelect raised and the data
        /// loaded.
        /// </summary>
        private void mdiConfigUserRoles_Load(object sender, EventArgs e)
        {
            // Keeps the Windows authentication handler idle while controls are bound and reset
            // during loading.
            formIsLoading = true;

            // disable all the validations
            DisableValidation(Controls);

            // Change the name of the form
            Text = "Users in region " + Settings.Default.RegionName;

            // Get the projects 
            projects = projectBus.getProject(Settings.Default.RegionCode);
            // With no projects the combo gets no source, its SelectedValue stays null and
            // ResetDatasource loads no rows.
            if (projects.Count > 0)
            {
                ProjectsComboBox.DataSource = projects;
                ProjectsComboBox.DisplayMember = "PROJECTNAME";
                ProjectsComboBox.ValueMember = "PROJECTCODE";
            }

            // If no role table comes back, the role combo stays unbound and the role check then
            // fails on every add or edit.
            rolesTable = baseTablesBus.getRoles();
            if (rolesTable != null)
            {
                UserRoleComboBox.DataSource = rolesTable;
                UserRoleComboBox.ValueMember = "RoleDescr";
                UserRoleComboBox.DisplayMember = "RoleDescr";
                // No role is preselected, so a new row starts without a role.
                UserRoleComboBox.SelectedIndex = -1;
            }

            SelectProject(true);
            // From here on a project change in the combo reloads the grid.
            blnSelect = true;
            // Reloads the project list, keeps any selected project and fills the grid through
            // ResetDatasource.
            cmbRefresh_Click(null, null);//to refresh project info

            // Loading is over; checkbox changes are handled from now on.
            formIsLoading = false;
        }

        /// <summary>
        /// Also called from FormClosing, so closing the form while editing discards the open edit.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            
                // With the "C&lose" caption no edit is open and there is nothing to cancel.
                if (OkOrCloseButton.Text == "C&lose")
                    return;

                HandleCancellationAction();
        }

        /// <summary>
        /// Discards the open add or edit and returns to browse mode with data reloaded from the
        /// store.
        /// </summary>
        private void HandleCancellationAction()
        {
            // Clears the edited row's key so a later add does not reuse it in the duplicate
            // checks.
            lngUserCode = 0;

            // Reverts the pending changes of the current row in the binding source.
            bindingSource.CancelEdit();
            // A row added through AddNew is removed only when validation has flagged an error; the
            // reload below drops unsaved rows in any case.
            if (error && blnAdd)
            {
                bindingSource.RemoveCurrent();
                blnAdd = false;
            }

            // Both mode flags and editName are cleared so no later OK copies values into other
            // rows.
            blnAdd = false;
            blnEdit = false;
            editName = String.Empty;

            EditMode(false);
            // With validation off, moving the focus in browse mode does not fire the Validated
            // handlers.
            DisableValidation(Controls);
            // Removes the error icons left by the aborted edit.
            errorProvider.Clear();
            // Rebuilds the grid from stored data, dropping any unsaved changes.
            ResetDatasource();
        }

        /// <summary>
        /// In browse mode this closes the form. In edit mode it validates, checks duplicates and
        /// the SPIR ordering, copies shared user details to the user's other rows, saves and
        /// reloads. A failed check leaves edit mode on.
        /// </summary>
        private void cmdOk_Click(object sender, EventArgs e)
        {
            // The caption tells the two modes apart, see EditMode.
            if (OkOrCloseButton.Text == "C&lose")
            {
                Close();
                return;
            }

            // Cleared before ValidateChildren so only problems in the current input count.
            error = false;

            // Validate the child controls 
            ValidateChildren();

            String strUserID;
            // Read from the selected row before any copying; OK requires a selected grid row.
            strUserID = RolesGrid.SelectedRows[0].Cells["UserID"].Value.ToString();

            // Written into the grid before any check, so the cell keeps this value even when a
            // check below returns.
            RolesGrid.SelectedRows[0].Cells["WindowsAuthentication"].Value=WindowsAuthenticationCheckBox.Checked; 

            // Check for errors and mandatory fields
            if (blnAdd || blnEdit)
            {

                // The && keeps Convert.ToInt64 from running once error is set. A duplicate
                // reported by the business object (same role, sequence, project code and user
                // name, with lngUserCode passed along) stops the save. Sequence input is digits
                // only, at most 4 long, and empty becomes "0" on Leave.
                if ((!error) && baseTablesBus.CheckDuplicateUserRoles ((String) UserRoleComboBox.Text,
                                                                (Convert.ToInt64(SequenceNoTextBox.Text)) ,
                                                                (String) ProjectCodeTextBox.Text,
                                                                (String) UserNameComboBox.Text,
                                                                  lngUserCode))
                {
                    // Returning here keeps the form in edit mode so the user can change the input.
                    CYMessageBox.Show("Please select another user name or another sequence number.\nIt is not allowed to have one user twice in the same role." , Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
                    return;
                }


                // A second sequence-number check per project code; on a match the save stops.
                if ((!error) && baseTablesBus.CheckDuplicateSequenceNo(
                    Convert.ToInt64(SequenceNoTextBox.Text),
                    ProjectCodeTextBox.Text,lngUserCode))
                {
                    // Edit mode stays on after this warning.
                    CYMessageBox.Show("Please select another sequence number. It is not allowed to have two identical sequence numbers.", Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
                    return;
                }

                // Check if users with role SPIR coordinator have highest sequence nr
                if(!error & !SpirCoordinatorsHaveTheHighestSequenceNumbers(userRoles.Tables[0].Select("Role = 'SPIR coordinator'")))
                {
                    // The condition above uses &, so the SPIR check, and its warning, runs even
                    // when error is already set; a failing SPIR check stops the save here.
                    return;
                }

                // Copies the shared details into every row with the same name. Example: a user in
                // two roles, with the e-mail changed while editing one row, gets the new e-mail in
                // both rows.
                if (!(editName == string.Empty))
                {
                    // the data already exisits in dataset, so the modifications are copied from the current to the existing record

                    foreach (DataRow dr in userRoles.Tables[0].Rows)
                    {
                        if (dr["UserName"].ToString() == editName)
                        {
                            // An empty user name leaves the stored name as it was.
                            if (UserNameComboBox.Text != string.Empty)
                            {
                                dr["UserName"] = UserNameComboBox.Text;
                            }
                            // Every row of this user gets the UserID read from the selected row
                            // above.
                            dr["UserID"] = strUserID;
                            dr["UserPassword"] = PasswordTextBox.Text;
                            dr["UserEmail"] = EmailTextBox.Text;
                            dr["TelephoneNumber"] = TelephoneNumberTextBox.Text;
                            dr["WindowsAuthentication"] = WindowsAuthenticationCheckBox.Checked;
                        }
                    }
                }
                // Cleared after the copy so a later OK does not copy again.
                editName = String.Empty;
            }
            // Show error message if data fields are not complete 
            if (error)
            {
                // Any Validated handler that raised error leads here; edit mode stays on.
                CYMessageBox.Show("Some fields contain erroneous data, or are not completed, please correct.",
                 Application.ProductName,  CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
                return;
            }
            // The edited row's key is no longer needed once the save starts.
            lngUserCode = 0;
            // Saves the whole DataSet for the selected project and takes the returned DataSet as
            // the new userRoles; the binding source still points at the old table until
            // ResetDatasource.
            userRoles = baseTablesBus.SaveUserRoles(userRoles, ProjectsComboBox.SelectedValue.ToString());
            // Commits the pending edit of the binding source after the save.
            bindingSource.EndEdit();

            blnAdd = false;
            blnEdit = false;
            EditMode(false);
            // Reloads the grid so it shows the saved state.
            ResetDatasource();
            EditButton.Enabled = true;
        }

        /// <summary>
        /// Adds an empty row, binds the detail fields to it and opens edit mode. On Cancel the row
        /// is removed or dropped by the reload.
        /// </summary>
        private void cmdAdd_Click(object sender, EventArgs e)
        {
            // Set before EditMode(true) so SetWindowsAutenticationScreen acts on the checkbox.
            blnAdd = true;

            // Enable validation checks
            EnableValidation(Controls);
            // Add a datarow 
            
            bindingSource.AddNew();

            // Binds the detail controls to the grid's selected row; requires a selected row.
            Textboxes_DataBind(RolesGrid.SelectedRows[0].Index);

            // Both combos start empty so nothing is taken over from the previous row.
            UserRoleComboBox.SelectedIndex = -1;
            UserNameComboBox.SelectedIndex = -1;
            // Once a role is chosen, rows of other roles are hidden.
            blnMakeRowsInvisible = true;
            // A new row starts with password login, so the password fields are enabled.
            WindowsAuthenticationCheckBox.Checked = false;
            EditMode(true);

            // Flags the still-empty mandatory fields right away.
            ValidateChildren();

        }

        /// <summary>
        /// Opens edit mode on the selected row. For the protected Read Only row (sequence 9999)
        /// only its password can be changed, through a separate dialog.
        /// </summary>
        private void cmdEdit_Click(object sender, EventArgs e)
        {
            // Set before EditMode(true) so the Windows authentication screen is applied.
            blnEdit = true;
            EnableValidation(Controls);

            // Without a selected row no edit mode is entered.
            if (RolesGrid.SelectedRows.Count > 0 && RolesGrid.SelectedRows[0].Index >= 0)
            {
                // The password of the read only user is editable only
                if (RolesGrid.SelectedRows[0].Cells["UserName"].Value.ToString() == "Read Only" &&
                    RolesGrid.SelectedRows[0].Cells["SequenceNo"].Value.ToString() == "9999")
                {
                    CYMessageBox.Show("You are only allowed to edit the password of the read only user.", Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
                    // UserCode and ProjCode come from hidden grid columns; the grid must still
                    // contain them.
                    long userCode = Convert.ToInt64(RolesGrid.SelectedRows[0].Cells["UserCode"].Value);
                    string projCode = RolesGrid.SelectedRows[0].Cells["ProjCode"].Value.ToString();
                    // The password dialog works on this user and project directly; this form's
                    // data is not reloaded afterwards.
                    frmPassword frm = new frmPassword("Read Only", projCode, userCode);
                    frm.ShowDialog();
                    // Returns to browse mode without opening the edit fields.
                    blnEdit = false;
                    DisableValidation(Controls);
                    return;
                }
                else
                {

                    // Passed to the duplicate checks in OK.
                    lngUserCode = Convert.ToInt64(RolesGrid.SelectedRows[0].Cells["UserCode"].Value);

                    // Binding sets the checkbox value; formIsLoading keeps CheckedChanged from
                    // running during it.
                    formIsLoading = true;
                    Textboxes_DataBind(RolesGrid.SelectedRows[0].Index);
                    formIsLoading = false;

                    EditMode(true);
                    blnMakeRowsInvisible = true;
                    // Captured so OK can copy the edited details to all rows of this user.
                    editName = RolesGrid.SelectedRows[0].Cells["UserName"].Value.ToString();
                    // Called directly to hide the rows of other roles for the role just bound.
                    cmbUserRole_SelectedValueChanged(null, null);
                }
            }
            // Shows error icons for existing rows that fail the checks.
            ValidateChildren();
        }

        /// <summary>
        /// Deletes the selected row and saves at once. The Read Only row (sequence 9999) and users
        /// the business object reports as working on SPIRs cannot be deleted.
        /// </summary>
        private void cmdDelete_Click(object sender, EventArgs e)
        {
            // An empty grid leaves nothing to delete or edit.
            if (RolesGrid.Rows.Count == 0)
            {
                this.EditButton.Enabled = false;
                return;
            }
            // Delete a selected row from datagrid 
            if (RolesGrid.SelectedRows.Count > 0 && RolesGrid.SelectedRows[0].Index >= 0)
            {

                // The Read Only row is recognised by name "Read Only" together with sequence
                // number "9999".
                if (RolesGrid.SelectedRows[0].Cells["UserName"].Value.ToString() == "Read Only" &&
                    RolesGrid.SelectedRows[0].Cells["SequenceNo"].Value.ToString() == "9999")
                {
                    //Show a warning message : The Read Only roles can not be deleted.
                    CYMessageBox.Show("You are not allowed to delete the read only user.",
                                Application.ProductName,CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
                    return;
                }

                // A non-zero count from SpirCount for this UserCode blocks the delete.
                if (baseTablesBus.SpirCount((Convert.ToInt64(RolesGrid.SelectedRows[0].Cells["UserCode"].Value))) != 0)
                {
                    CYMessageBox.Show("You cannot remove a user who is working on SPIRS", Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
                    return;
                }

                if (RolesGrid.SelectedRows.Count > 0 && RolesGrid.SelectedRows[0].Index >= 0)
                {
                    // Removes the binding source's current row from the table.
                    bindingSource.RemoveCurrent();
                    // Saved immediately; the delete has no separate OK step.
                    userRoles = baseTablesBus.SaveUserRoles(userRoles, ProjectsComboBox.SelectedValue.ToString());
                    // Reloads so the grid matches the stored state.
                    ResetDatasource();
                }
            }
        }

        /// <summary>
        /// Binds the detail controls to the cells of the grid row RowIndex; a negative index, as
        /// used by ResetDatasource, does nothing. The eight bindings are added and removed
        /// together, so the count of the user name combo stands for all of them.
        /// </summary>
        void Textboxes_DataBind(int RowIndex)
        {
            if (RowIndex >= 0)
            {
                // Remove all Databindings
                if (UserNameComboBox.DataBindings.Count > 0)
                {
                    // Each control carries at most one binding, so removing index 0 clears it.
                    this.ProjectCodeTextBox.DataBindings.RemoveAt(0);
                    this.UserRoleComboBox.DataBindings.RemoveAt(0);
                    this.UserNameComboBox.DataBindings.RemoveAt(0);
                    this.PasswordTextBox.DataBindings.RemoveAt(0);
                    this.SequenceNoTextBox.DataBindings.RemoveAt(0);
                    this.EmailTextBox.DataBindings.RemoveAt(0);
                    this.TelephoneNumberTextBox.DataBindings.RemoveAt(0);
                    this.WindowsAuthenticationCheckBox.DataBindings.RemoveAt(0);
                }

                // Add databindings for textboxes
                if (RolesGrid.Rows.Count != 0)
                {
                    // The Read Only row (sequence 9999) gets no bindings, so its cells cannot be
                    // changed through these fields.
                    if (!(RolesGrid.SelectedRows[0].Cells["UserName"].Value.ToString() == "Read Only" &&
                        RolesGrid.SelectedRows[0].Cells["SequenceNo"].Value.ToString() == "9999"))
                    {
                        // Each control is bound to a grid cell's Value, so edits go into that cell
                        // and from there into the bound table row.
                        ProjectCodeTextBox.DataBindings.Add("Text", RolesGrid["ProjCode", RowIndex], "Value",false);
                        UserRoleComboBox.DataBindings.Add("SelectedValue", RolesGrid["Role", RowIndex], "Value", false);
                        UserNameComboBox.DataBindings.Add("Text", RolesGrid["UserName", RowIndex], "Value", false);
                        // Formatting is enabled here, so a DBNull password shows as an empty box.
                        PasswordTextBox.DataBindings.Add("Text", RolesGrid["UserPassword", RowIndex], "Value", true);
                        SequenceNoTextBox.DataBindings.Add("Text", RolesGrid["SequenceNo", RowIndex], "Value", false);
                        EmailTextBox.DataBindings.Add("Text", RolesGrid["UserEmail", RowIndex], "Value", false);
                        TelephoneNumberTextBox.DataBindings.Add("Text", RolesGrid["TelephoneNumber", RowIndex], "Value", false);
                        // OnPropertyChanged writes every click straight into the cell, without
                        // waiting for validation.
                        WindowsAuthenticationCheckBox.DataBindings.Add("Checked", RolesGrid["WindowsAuthentication", RowIndex], "Value", true,DataSourceUpdateMode.OnPropertyChanged);
                    }
                }
                // The verify box starts equal to the password so an unchanged password passes its
                // check.
                VerifyPasswordTextBox.Text = PasswordTextBox.Text;
                // Focusing the project code box, setting its text and then focusing the user name
                // moves focus off that box; with the default OnValidation mode that is when its
                // text is written to the bound cell.
                ProjectCodeTextBox.Focus();
                if (ProjectsComboBox.SelectedValue != null)
                {
                    // The project code always follows the selected project, whatever the row held.
                    ProjectCodeTextBox.Text = ProjectsComboBox.SelectedValue.ToString();
                }
                else
                {
                    // Without a selected project the code falls back to "1".
                    ProjectCodeTextBox.Text = "1";
                }
                UserNameComboBox.Focus();
            }
        }

        /// <summary>
        /// Reloads the grid and the user-name list for the selected project. A new BindingSource is
        /// made each time, so earlier pending edits and the old current row are dropped.
        /// </summary>
        private void ResetDatasource()
        {
            bindingSource = new BindingSource(); 

            // Clear the user and usernames dataset table
            userRoles.Reset();
            // The combo's old names are cleared before loading new ones.
            userNamesTable.Clear();
            bindingSource.Clear();

            // Without a selected project nothing is loaded and the grid keeps whatever source it
            // had.
            if (ProjectsComboBox.SelectedValue != null)
            {
                // fill the data for the specified projects
                userRoles = baseTablesBus.getUserRoles(ProjectsComboBox.SelectedValue.ToString());

                //Create binding with dataset table
                bindingSource.DataSource = userRoles.Tables[0];
                // Binding creates the grid columns, which the steps below look up by name.
                RolesGrid.DataSource = bindingSource;

                // Columns are not sortable
                for (int i = 0; i < RolesGrid.Columns.Count; i++)
                {
                    // Sorting is disabled so grid rows stay in the order of the bound table.
                    RolesGrid.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                }
                //First nonvisible entry in list=no entry 

                Textboxes_DataBind(-1);

                // Dont allow users to modify the read only password
                RolesGrid.Columns["UserPassword"].Visible = false;
                // Hidden columns still exist; Edit and Delete read UserCode and ProjCode from
                // them.
                RolesGrid.Columns["UserCode"].Visible = false;
                RolesGrid.Columns["ProjCode"].Visible = false;

                // Any exception from the name lookup is ignored; userNamesTable then stays the
                // table cleared above.
                try
                {
                    // get the distinct user names 
                    userNamesTable = baseTablesBus.GetUserNamesUnique(Settings.Default.RegionCode, ProjectsComboBox.SelectedValue.ToString());
                    // Row order of this table must match the combo items, see
                    // cmbUserName_SelectedValueChanged.
                    if (userNamesTable != null)
                    {
                        UserNameComboBox.DataSource = userNamesTable;
                        UserNameComboBox.DisplayMember = "UserName";
                        UserNameComboBox.ValueMember = "UserCode";
                        // No user is preselected.
                        UserNameComboBox.SelectedIndex = -1;
                    }
                }
                catch { }
            }
            // Runs even without a project; it only renames the columns that exist.
            SetDatagridColumnNames();

            RolesGrid.Refresh();
            // Only a project whose one row is the Read Only user with an empty or whitespace
            // password gets the warning. Example: a new project listing just "Read Only", 9999 and
            // no password.
            if (RolesGrid.Rows.Count == 1 && !firsttime)
            {
                if (RolesGrid.Rows[0].Cells["UserName"].Value.ToString() == "Read Only" && 
                    RolesGrid.Rows[0].Cells["SequenceNo"].Value.ToString() == "9999" && 
                    string.IsNullOrWhiteSpace(RolesGrid.Rows[0].Cells["UserPassword"].Value as string))
                {
                    // Show warning message
                    CYMessageBox.Show("The 'Read Only' user is setup without a password by default.\nPlease edit the 'Read Only' user to initiate the password.",
                        Application.ProductName, CYMessageBox.CYButtons.OK,
                        CYMessageBox.CYIcon.Warning);
                }
                // Set whenever one row is shown, so later one-row reloads stay silent.
                firsttime = true;
            }
        }

        /// <summary>
        /// Changing the project closes any edit mode and reloads the grid; before Load finishes,
        /// blnSelect is false and nothing happens.
        /// </summary>
        private void cmbProjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (blnSelect)
            {
                EditMode(false);
                ResetDatasource();
            }
        }

        private void txtSequence_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and backspace pass; for example 'a' or '-' is dropped before it reaches
            // the box.
            if (!((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == '\b')))
                e.Handled = true;
        }

        /// <summary>
        /// Leave runs before Validated, so an empty box becomes "0" and txtSequence_Validated then
        /// sees a value.
        /// </summary>
        private void txtSequence_Leave(object sender, EventArgs e)
        {
            if (this.SequenceNoTextBox.Text == string.Empty)
            { 
                this.SequenceNoTextBox.Text = "0";
            }
        }

        /// <summary>
        /// Public, so code holding this form can trigger the refresh; Load calls it with null
        /// arguments.
        /// </summary>
        public void cmbRefresh_Click(object sender, EventArgs e)
        {
            RefreshProjectInformation();
        }

        /// <summary>
        /// Reloads the project list of the region, keeps the selected project where it can and
        /// reloads the grid.
        /// </summary>
        public void RefreshProjectInformation()
        {
            // refresh project information
            projects = projectBus.getProject(Settings.Default.RegionCode);

            // Taken before the rebinding below changes the selection.
            string lastProjectCode = ProjectsComboBox.SelectedValue != null ? ProjectsComboBox.SelectedValue.ToString() : string.Empty;

            // An empty result leaves the old list and grid unchanged.
            if (projects.Count == 0)
            {
                return;
            }

            // Rebinding the combo can change its selection, which with blnSelect true reloads the
            // grid on its own.
            ProjectsComboBox.DataSource = projects;
            ProjectsComboBox.DisplayMember = "PROJECTNAME";
            ProjectsComboBox.ValueMember = "PROJECTCODE";
            if (lastProjectCode != string.Empty)
            {
                // Restores the project that was selected before the refresh.
                ProjectsComboBox.SelectedValue = lastProjectCode;
            }
            // Loads the rows of the project now selected.
            ResetDatasource();
        
        }

        /// <summary>
        /// While editing, shows only the rows whose Role equals the chosen role text or is empty,
        /// and hides the rest by setting their height to 0. Example: with "Standardiser" chosen,
        /// rows of other roles disappear and the new, empty row stays visible.
        /// </summary>
        private void cmbUserRole_SelectedValueChanged(object sender, EventArgs e)
        {
            // Display the row related to the selected role, others will be invisible
            if (blnMakeRowsInvisible)
            {
                foreach (DataGridViewRow dr in RolesGrid.Rows)
                {
                    // Rows with a DBNull role keep their height.
                    if (dr.Cells["Role"].Value != DBNull.Value)
                    {
                        if ((string)dr.Cells["Role"].Value == UserRoleComboBox.Text || (string)dr.Cells["Role"].Value == string.Empty)
                        {
                            dr.Height = RolesGrid.RowTemplate.Height;
                        }
                        else
                        { 
                            dr.Height = 0; 
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closing cancels any open edit, then checks the saved rows; a failing SPIR ordering or
        /// role-group limit keeps the form open.
        /// </summary>
        private void mdiConfigUserRoles_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Discards any unsaved edit before the checks.
            cmdCancel_Click(null, null);

            // No table loaded means nothing to check.
            if (userRoles.Tables.Count == 0) { return; }

            // Check if users with role SPIR coordinator have highest sequence nr
            DataRow[] spirCoordinators = userRoles.Tables[0].Select("Role = 'SPIR coordinator'");
            // A failure shows its warning inside the check and cancels closing.
            if (!SpirCoordinatorsHaveTheHighestSequenceNumbers(spirCoordinators))
            {
                e.Cancel = true;
                return;
            }
            // The limit is counted over the loaded rows in table order.
            if (ProjectExceedMaximumCountOfUsersRoles())
            {
                //Show a warning message : The maximum number of users and roles within a project can not exceed 9.
                CYMessageBox.Show("Please make sure that there are at most 9 groups of the same role in the list.", 
                    Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
                // Closing is cancelled until the groups are fixed.
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Counts, for seven fixed role names, the runs of adjacent rows with that role, not the
        /// rows. More than 9 runs of any of them returns true. Example: Standardiser, Standardiser,
        /// Review specialist, Standardiser counts two Standardiser groups. Role names must match
        /// exactly, including case.
        /// </summary>
        private bool ProjectExceedMaximumCountOfUsersRoles()
        {
            int EPCCOntractorCount = 0;
            int standardiserCount = 0;
            int reviewSpecialistCount = 0;
            int maintenanceAdvisorCount = 0;
            int poAuthorizerCount = 0;
            int dataUploadSpecialistCount = 0;
            int spirCoordinatorCount = 0;
            // Starts empty so the first row always opens a run.
            string previousRoleName = string.Empty;
            string currentRoleName;

            foreach (DataRow dr in userRoles.Tables[0].Rows)
            {
                currentRoleName = dr["Role"].ToString();
                //EPC Contractor
                if (previousRoleName != "EPC Contractor" && currentRoleName == "EPC Contractor")
                {
                    EPCCOntractorCount = EPCCOntractorCount + 1;
                }

               //Standardiser
                if (previousRoleName != "Standardiser" && currentRoleName == "Standardiser")
                {
                    standardiserCount = standardiserCount + 1;
                }
 
                //Review Specialist
                if (previousRoleName != "Review specialist" && currentRoleName == "Review specialist")
                {
                    reviewSpecialistCount = reviewSpecialistCount + 1;
                }

                //Maintenance Advisor
                if (previousRoleName != "Maintenance Advisor" && currentRoleName == "Maintenance Advisor")
                {
                    maintenanceAdvisorCount = maintenanceAdvisorCount + 1;
                }
 
                //PO Authorizer
                if (previousRoleName != "PO Authorizer" && currentRoleName == "PO Authorizer")
                {
                    poAuthorizerCount = poAuthorizerCount + 1;
                }

                //Data Upload Specialist
                if (previousRoleName != "Data upload specialist" && currentRoleName == "Data upload specialist")
                {
                    dataUploadSpecialistCount = dataUploadSpecialistCount + 1;
                }

                //Spir Coordinator
                if (previousRoleName != "SPIR coordinator" && currentRoleName == "SPIR coordinator")
                {
                    spirCoordinatorCount = spirCoordinatorCount + 1;
                }
                // Remembered so a following row of the same role is not counted again.
                previousRoleName = dr["Role"].ToString();
            }

            // Ten runs of one role make this true; nine are allowed.
            if (EPCCOntractorCount > 9 ||
                standardiserCount > 9 ||
                reviewSpecialistCount > 9 ||
                maintenanceAdvisorCount > 9 ||
                poAuthorizerCount > 9 ||
                dataUploadSpecialistCount > 9 ||
                spirCoordinatorCount > 9)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when at least one SPIR coordinator row is passed; otherwise it shows a warning and
        /// returns false.
        /// </summary>
        private bool ProjectHasSpirCoordinators(DataRow[] spirCoordinators)
        {
            
            if (spirCoordinators.Length == 0)
            {
                CYMessageBox.Show("Please add a SPIR coordinator to the project.", Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
                return false; 
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Checks that no other row, except rows named "Read Only", has a higher sequence number
        /// than any passed SPIR coordinator row. Example: coordinator 5 and a Standardiser with 7
        /// gives 7 &gt; 5, a warning naming 5, and false. With no coordinators the check passes.
        /// </summary>
        private bool SpirCoordinatorsHaveTheHighestSequenceNumbers(IEnumerable spirCoordinators)
        {
            ArrayList alSequenceNumbers = new ArrayList();

            // Callers pass the rows selected with the filter Role = 'SPIR coordinator'.
            foreach (DataRow dr in spirCoordinators)
            {
                alSequenceNumbers.Add(dr["SequenceNo"]);
            }
            
            foreach (DataRow dr in userRoles.Tables[0].Rows)
            {
                // Rows are skipped by name alone: any row named "Read Only" is left out, whatever
                // its role.
                if ((dr["Role"].ToString() != "SPIR coordinator") && (dr["UserName"].ToString() != "Read Only"))
                {
                    // Check if nr in alSequenceNumbers < dr["SequenceNo"]
                    for (int i = 0; i < alSequenceNumbers.Count; i++)
                    {
                        long sequenceNr = Convert.ToInt64(alSequenceNumbers[i]);
                        // The first higher number ends the check, so only one coordinator is named
                        // per call.
                        if (Convert.ToInt64(dr["SequenceNo"]) > sequenceNr)
                        {
                            // The message names the coordinator's sequence number that has to be
                            // raised.
                            CYMessageBox.Show("Please make sure that all SPIR coordinator(s) have the highest sequence number (with exception of the read only role).\n\r\nPlease modify the role with sequence number: " + sequenceNr + ".",
                              Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
                            return false;
                        }
                    }
                }
            }

            // No row beats a coordinator, so the order is accepted.
            return true;

        }

        private void txtEmail_Validated(object sender, EventArgs e)
        {
            Regex objRegEmail = new Regex(@"^[\w-\.]+@([\w-]+\.)+[\w-]{2,4}");
            if ((!objRegEmail.IsMatch(this.EmailTextBox.Text.Trim())) && this.EmailTextBox.Text.Trim() != string.Empty)
            {
                errorProvider.SetError(EmailTextBox, "E-mail address is not valid");
                // error is only raised here; it is cleared at the start of OK.
                error = true;
            }
            else
            {
                // An empty error text removes the icon next to the box.
                errorProvider.SetError(EmailTextBox, string.Empty);
            }
        }

        private void txtTelephoneNumber_Validated(object sender, EventArgs e)
        {
            // Allows an optional bracketed prefix with optional + and digits, then digits, spaces,
            // underscores, hyphens and brackets. Example: "+31 (0)10-123" passes, "abc" fails.
            Regex objRegTelNr = new Regex(@"^(\(?\+?[0-9]*\)?)?[0-9_\- \(\)]*$");
            if ((!objRegTelNr.IsMatch(this.TelephoneNumberTextBox.Text.Trim())) && this.TelephoneNumberTextBox.Text.Trim() != string.Empty)
            {
                errorProvider.SetError(this.TelephoneNumberTextBox, "Telephone number is not numeric.");
                error = true;
            }
            else
            {
                errorProvider.SetError(this.TelephoneNumberTextBox, string.Empty);
            }
        }

        /// <summary>
        /// A role is required for every added or edited row.
        /// </summary>
        private void cmbUserRole_Validated(object sender, EventArgs e)
        {
            if (this.UserRoleComboBox.Text.Trim() == string.Empty)
            {
                errorProvider.SetError(this.UserRoleComboBox, "Please select a user role.");
                error = true;
            }
            else
            {
                errorProvider.SetError(this.UserRoleComboBox, string.Empty);
            }
        }

        /// <summary>
        /// A password is required only while the box is enabled; with Windows authentication the
        /// box is disabled and its error icon cleared.
        /// </summary>
        private void txtPassword_Validated(object sender, EventArgs e)
        {
            if (this.PasswordTextBox.Enabled)
            {
                if (this.PasswordTextBox.Text.Trim() == string.Empty)
                {
                    errorProvider.SetError(this.PasswordTextBox, "Please enter a password.");
                    error = true;
                }
                else
                {
                    errorProvider.SetError(this.PasswordTextBox, string.Empty);
                }
            }
            else
            { 
                errorProvider.SetError(this.PasswordTextBox, string.Empty);
            }
        }

        /// <summary>
        /// The trimmed verify text must equal the password text as typed.
        /// </summary>
        private void txtPasswordVerify_Validated(object sender, EventArgs e)
        {
            if (this.VerifyPasswordTextBox.Enabled)
            {
                if (this.VerifyPasswordTextBox.Text.Trim() != this.PasswordTextBox.Text)
                {
                    errorProvider.SetError(this.VerifyPasswordTextBox, "The two entered passwords differ, please enter again.");
                    error = true;
                }
                else
                {
                    errorProvider.SetError(VerifyPasswordTextBox, string.Empty);
                }
            }
            else
            {
                errorProvider.SetError(this.VerifyPasswordTextBox, string.Empty);
            }
        }

        /// <summary>
        /// Leave usually puts "0" into an empty box first, so this mainly catches a box that was
        /// never left.
        /// </summary>
        private void txtSequence_Validated(object sender, EventArgs e)
        {
            if (this.SequenceNoTextBox.Text.Trim() == string.Empty)
            {
                errorProvider.SetError(this.SequenceNoTextBox, "Please enter a sequence number.");
                error = true;
            }
            else
            {
                errorProvider.SetError(SequenceNoTextBox, string.Empty);
            }
        }

        //Helper functions

        void EnableValidation(Control.ControlCollection controlCollection)
        {
            // Sets CausesValidation on every control, walking into nested containers such as the
            // group box. WinForms runs validation on a focus change only when the control
            // receiving focus has it set, so the Validated handlers fire only between Enable and
            // Disable.
            foreach (Control c in controlCollection)
            {
                c.CausesValidation = true;
                if (c.HasChildren)
                {
                    EnableValidation(c.Controls);
                }
            }
        }

        /// <summary>
        /// The counterpart used in Load, on Cancel and after the Read Only password dialog.
        /// </summary>
        void DisableValidation(Control.ControlCollection controlCollection)
        {
            foreach (Control c in controlCollection)
            {
                c.CausesValidation = false;
                if (c.HasChildren)
                {
                    DisableValidation(c.Controls);
                }
            }
        }

        /// <summary>
        /// "Read Only" is reserved for the protected row; the focus goes back to the name box.
        /// </summary>
        private void cmbUserName_Leave(object sender, EventArgs e)
        {
            if (UserNameComboBox.Text == "Read Only")
            {
                CYMessageBox.Show("This username is not allowed", Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
                UserNameComboBox.Focus();
            }
        }

        /// <summary>
        /// Checks only while the combo is enabled: a name is required and BOFunctions.isValidString
        /// must accept it.
        /// </summary>
        private void cmbUserName_Validated(object sender, EventArgs e)
        {
            if (this.UserNameComboBox.Enabled)
            {
                if (this.UserNameComboBox.Text.Trim() == string.Empty)
                {
                    errorProvider.SetError(this.UserNameComboBox, "Please enter or select a username.");
                    error = true;
                }
                else if (!BOFunctions.isValidString(this.UserNameComboBox.Text.Trim()))
                {
                    errorProvider.SetError(this.UserNameComboBox, "Username contains an invalid character.");
                    error = true;
                }
                else
                {
                    errorProvider.SetError(this.UserNameComboBox, string.Empty);
                }
            }
            else
            {
                errorProvider.SetError(this.UserNameComboBox, string.Empty);
            }
        }

        /// <summary>
        /// When an existing user is picked while adding or editing, copies that user's UserID,
        /// Windows authentication, password, e-mail and phone into the row, and sets editName so OK
        /// updates the user's other rows too.
        /// </summary>
        private void cmbUserName_SelectedValueChanged(object sender, EventArgs e)
        {
            // Cleared first, so picking no entry or picking outside edit mode leaves no name to
            // propagate.
            editName = string.Empty;
            // If this is an existing user, fill the user related data
            if (UserNameComboBox.SelectedIndex != -1 && RolesGrid.SelectedRows.Count > 0)
            {
                if (blnEdit || blnAdd)
                {
                    // Both indexes rely on userNamesTable rows matching the combo items one to
                    // one.
                    this.RolesGrid.SelectedRows[0].Cells["UserID"].Value = userNamesTable.Rows[UserNameComboBox.SelectedIndex]["UserID"].ToString();

                    // An empty value, for example DBNull, leaves the checkbox as it is.
                    if (userNamesTable.Rows[UserNameComboBox.SelectedIndex]["WindowsAuthentication"].ToString() != "")
                    {
                        if ((bool)userNamesTable.Rows[UserNameComboBox.SelectedIndex]["WindowsAuthentication"] == true)
                        {
                            WindowsAuthenticationCheckBox.Checked = true;
                        }
                        else
                        {
                            WindowsAuthenticationCheckBox.Checked = false;
                        }
                    }

                    // Each box gets focus after its text is set and loses it to the next; with the
                    // default OnValidation binding that is when each value reaches its bound cell.
                    PasswordTextBox.Text = userNamesTable.Rows[UserNameComboBox.SelectedIndex]["UserPassword"].ToString();
                    PasswordTextBox.Focus();
                    VerifyPasswordTextBox.Text = PasswordTextBox.Text;
                    VerifyPasswordTextBox.Focus();
                    EmailTextBox.Text = userNamesTable.Rows[UserNameComboBox.SelectedIndex]["UserEmail"].ToString();
                    EmailTextBox.Focus();
                    TelephoneNumberTextBox.Text = userNamesTable.Rows[UserNameComboBox.SelectedIndex]["TelephoneNumber"].ToString();
                    TelephoneNumberTextBox.Focus();
                    UserNameComboBox.Focus();
                    // The picked name becomes the key for copying details in OK.
                    editName = UserNameComboBox.Text;
                }
            }
        }

        /// <summary>
        /// While editing, entering the role combo opens its list at once.
        /// </summary>
        private void cmbUserRole_Enter(object sender, EventArgs e)
        {
            // focus class and active combobox (d'not have to click)
            if ((blnMakeRowsInvisible) && (!UserRoleComboBox.DroppedDown))
            { UserRoleComboBox.DroppedDown = true; }
        }

        /// <summary>
        /// Rejects a project text that BOFunctions.isValidString refuses.
        /// </summary>
        private void txtProject_Validated(object sender, EventArgs e)
        {
            if (!BOFunctions.isValidString(this.ProjectTextBox.Text.Trim()))
            {
                errorProvider.SetError(this.ProjectTextBox, "Project contains an invalid character.");
                error = true;
            }
            else
            {
                errorProvider.SetError(this.ProjectTextBox, string.Empty);
            }
        }

        /// <summary>
        /// Only when the user clears the box by typing (it has focus) is editName dropped; clearing
        /// it from code leaves editName as it is.
        /// </summary>
        private void cmbUserName_TextChanged(object sender, EventArgs e)
        {
            if ((UserNameComboBox.Text == string.Empty) && (UserNameComboBox.Focused))
            {
                editName = string.Empty;
            }
        }

        /// <summary>
        /// Lets the user pick an account in the SelectUser dialog and fills name, UserID, e-mail
        /// and phone from it, switching the row to Windows authentication.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Open option form
            SelectUser frm = new SelectUser(this);
            
            // The dialog opens on the domain used last time.
            frm.LastSelectedDomain = this.lastSelectedDomain;

            DialogResult resultOption = frm.ShowDialog();

            if (resultOption == DialogResult.OK)
            {
                // User clicked on ok button
                if (frm.SelectedUser.ToString() == string.Empty)
                {
                    // If a username is empty, than this user has no logon name, so the user ID will be used
                    UserNameComboBox.Text = frm.SelectedUserID;
                }
                else
                {
                    // An empty logon name is replaced by the user ID above.
                    UserNameComboBox.Text = frm.SelectedUser;
                }
                // Requires a selected grid row; the UserID goes straight into its cell.
                this.RolesGrid.SelectedRows[0].Cells["UserID"].Value = frm.SelectedUserID;
                EmailTextBox.Text = frm.SelectedMail;
                TelephoneNumberTextBox.Text = frm.SelectedPhone;
                // Checking the box disables the password fields through CheckedChanged.
                WindowsAuthenticationCheckBox.Checked = true;
                // OK will copy the new details to every row of this name.
                editName = UserNameComboBox.Text;
            }
            // Kept even when the dialog was cancelled.
            this.lastSelectedDomain = frm.LastSelectedDomain;
            // Refreshes the error icons for the filled fields.
            this.ValidateChildren();
        }

        /// <summary>
        /// Keeps the row's WindowsAuthentication cell non-null and updates the password and search
        /// controls; does nothing while formIsLoading is set.
        /// </summary>
        private void chkWindowsAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            if (formIsLoading)return;
            object tmpValue = this.RolesGrid["WindowsAuthentication", this.RolesGrid.SelectedRows[0].Index].Value;
            // An empty cell gets false, so the column holds a boolean for this row from now on.
            if ((tmpValue == null) || (tmpValue == DBNull.Value)) this.RolesGrid["WindowsAuthentication", this.RolesGrid.SelectedRows[0].Index].Value = false;
            SetWindowsAutenticationScreen();
        }

        /// <summary>
        /// Only while adding or editing: a checked box enables the user search and disables both
        /// password boxes, an unchecked box does the reverse. Example: checked gives search
        /// enabled, passwords greyed.
        /// </summary>
        private void SetWindowsAutenticationScreen()
        {
            if (blnEdit || blnAdd)
            {
                SearchUserButton.Enabled = WindowsAuthenticationCheckBox.Checked;
                PasswordTextBox.Enabled = (!(WindowsAuthenticationCheckBox.Checked));
                VerifyPasswordTextBox.Enabled = (!(WindowsAuthenticationCheckBox.Checked));
                if (PasswordTextBox.Enabled)
                {
                    PasswordTextBox.BackColor = SystemColors.Window;
                    VerifyPasswordTextBox.BackColor = SystemColors.Window;
                }
                else
                {
                    PasswordTextBox.BackColor = SystemColors.InactiveCaptionText;
                    VerifyPasswordTextBox.BackColor = SystemColors.InactiveCaptionText;
                }
                // Re-validates, so the password errors clear once the boxes are disabled.
                this.ValidateChildren();
            }
        }

        /// <summary>
        /// Renames the headers of known columns, matched case-insensitively; other columns keep
        /// their names.
        /// </summary>
        private void SetDatagridColumnNames()
        {
            foreach (DataGridViewColumn clm in RolesGrid.Columns)
            {
                switch (clm.Name.ToLower())
                {
                    case "username":
                        clm.HeaderText = "Name";
                        break;
                    case "useremail":
                        clm.HeaderText = "E-mail address";
                        break;
                    case "telephonenumber":
                        clm.HeaderText = "Telephone number";
                        break;
                    case "sequenceno":
                        clm.HeaderText = "Sequence number";
                        break;
                    case "windowsauthentication":
                        clm.HeaderText = "Windows authentication";
                        break;
                    default:
                        break;
                }
            }

            if (RolesGrid.ColumnCount > 0)
            {
                // Whenever the grid has columns, one named UserID must be among them, or the
                // lookup fails.
                RolesGrid.Columns["UserID"].DisplayIndex = 3;
            }
        }

        /// <summary>
        /// Greys both password boxes whenever the password box is disabled, whatever disabled it.
        /// </summary>
        private void txtPassword_EnabledChanged(object sender, EventArgs e)
        {
            if (PasswordTextBox.Enabled)
            {
                PasswordTextBox.BackColor = SystemColors.Window;
                VerifyPasswordTextBox.BackColor = SystemColors.Window;
            }
            else
            {
                PasswordTextBox.BackColor = SystemColors.InactiveCaptionText;
                VerifyPasswordTextBox.BackColor = SystemColors.InactiveCaptionText;
            }
        }
        #endregion

        #region Export/Import

        /// <summary>
        /// Writes the selected project's user roles to an XML file picked by the user. Cancelling
        /// the dialog ends silently; any other failure is shown in a message.
        /// </summary>
        private void cmdExport_Click(object sender, EventArgs e)
        {
            try
            {
                // A typed list fetched separately; this local shadows the userRoles field inside
                // the method.
                List<UserRole> userRoles = baseTablesBus.GetUserRoles(ProjectsComboBox.SelectedValue.ToString());
                // An empty project is reported as an error instead of writing an empty file.
                if (userRoles == null || userRoles.Count == 0)
                    throw new Exception("No users found.");

                // Cancelling the dialog throws OperationCanceledException, caught below without a
                // message.
                string exportPath = GetExportPath();
                //If exportPath is invalid, a DirectoryNotFoundException or FileNotFoundException is thrown
                IsValidExportPath(exportPath);

                // Only reached after the path and write access checks pass.
                importBaseTables.SaveUserRolesToXml(userRoles, exportPath);
                    
                CYMessageBox.Show("User role info succesfully exported.", Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
            }
            catch (OperationCanceledException)
            { }
            catch (Exception ex)
            {
                // Example result: the fixed text, two line breaks, "The following error occurred:
                // ", a line break and then the exception's message, such as "No users found.".
                string message = "User role info could not be exported.";
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    message += String.Format("{0}{0}The following error occurred: {0}", Environment.NewLine);
                    message += ex.Message;
                }
                else
                    message += String.Format("{0}{0}An unknown error occurred.", Environment.NewLine);

                CYMessageBox.Show(message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
            }
        }

        /// <summary>
        /// Imports user roles from an XML file into the selected project, reloads the grid and
        /// opens the import log in Notepad when one was written.
        /// </summary>
        private void cmdImport_Click(object sender, EventArgs e)
        {
            try
            {
                string importPath = GetImportPath();
                //If importPath is invalid, a FileNotFoundException is thrown
                IsValidImportPath(importPath);

                // If user decisions are needed, this is done by a delegate in the Mdiform
                if (importBaseTables.OnDecisionRequiredIsNull())
                {
                    // Attached once, because importBaseTables lives as long as the form; requires
                    // parentMdiMainForm to be set.
                    importBaseTables.OnDecisionRequired += new DecisionRequired(parentMdiMainForm.ShowUserDecisions);
                }

                // Imports into the selected project; a project must be selected.
                importBaseTables.ImportUserRolesFromXml(importPath, ProjectsComboBox.SelectedValue.ToString());

                // Reloads so the grid shows the imported rows.
                ResetDatasource();
                if (!string.IsNullOrEmpty(importBaseTables.ActiveLogFilePath))
                    Process.Start("Notepad.exe", importBaseTables.ActiveLogFilePath);

                // The log placeholders are appended only when a log exists. Example with a log:
                // "...imported.", two line breaks, "(Log file: <path>)".
                string message = string.Format("User role info succesfully imported." + (string.IsNullOrEmpty(importBaseTables.ActiveLogFilePath) ? string.Empty : "{0}{0}(Log file: {1})"),
                    Environment.NewLine,
                    importBaseTables.ActiveLogFilePath);

                CYMessageBox.Show(message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
            }
            catch (OperationCanceledException)
            {
                
                // in case at least one record is processed, show the log file
                if (!string.IsNullOrEmpty(importBaseTables.ActiveLogFilePath))
                    Process.Start("Notepad.exe", importBaseTables.ActiveLogFilePath);
            }
            catch (Exception ex)
            {
                // Same message layout as the export failure.
                string message = "User role info could not be imported.";
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    message += String.Format("{0}{0}The following error occurred: {0}", Environment.NewLine);
                    message += ex.Message;
                }
                else
                    message += String.Format("{0}{0}An unknown error occurred.", Environment.NewLine);

                CYMessageBox.Show(message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
                // When a log was started, the error is added to it before it is opened.
                if (!string.IsNullOrEmpty(importBaseTables.ActiveLogFilePath))
                {
                    importBaseTables.AddToActiveLog(message);
                    Process.Start("Notepad.exe", importBaseTables.ActiveLogFilePath);
                }
            }
        }

        /// <summary>
        /// Throws when the path is empty or BOFunctions.CheckWriteAccess reports it cannot be
        /// written; returns normally otherwise.
        /// </summary>
        private void IsValidExportPath(string exportPath)
        {
            if (string.IsNullOrEmpty(exportPath))
                throw new FileNotFoundException("File path is invalid");

            if (!BOFunctions.CheckWriteAccess(exportPath, true))
                throw new Exception("The selected directory is not writable, please select another directory to save the file.");
        }

        /// <summary>
        /// The file must exist and end in ".xml"; the comparison is exact, so only a lowercase
        /// extension passes.
        /// </summary>
        private void IsValidImportPath(string importPath)
        {
            if (string.IsNullOrEmpty(importPath) || !File.Exists(importPath))
                throw new FileNotFoundException("File path is invalid");

            FileInfo file = new FileInfo(importPath);
            if (file.Extension != ".xml")
                throw new Exception("The selected file is not a valid XML file, please select a valid XML file.");
        }

        /// <summary>
        /// Returns the chosen file name on OK and throws OperationCanceledException on Cancel; any
        /// other dialog result gives an empty string, which IsValidExportPath then rejects.
        /// </summary>
        private string GetExportPath()
        {
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.Filter = ESPIRText.FileFilterXML;
            saveFileDlg.FilterIndex = 1;
            saveFileDlg.OverwritePrompt = true;
            saveFileDlg.RestoreDirectory = true;
            saveFileDlg.ValidateNames = true;
            saveFileDlg.Title = ESPIRText.SaveFileAs;
            // The suggested name is made from the selected project code.
            saveFileDlg.FileName = ESPIR_Utility.GenerateUniqueFileName(ProjectsComboBox.SelectedValue.ToString());

            DialogResult result = saveFileDlg.ShowDialog();
            if (result == DialogResult.OK)
                return saveFileDlg.FileName;
            
            if (result == DialogResult.Cancel)
                throw new OperationCanceledException();

            return string.Empty;
        }

        /// <summary>
        /// Returns the chosen file on OK with a name, throws OperationCanceledException on Cancel
        /// and otherwise returns an empty string, which IsValidImportPath rejects.
        /// </summary>
        private string GetImportPath()
        {
            OpenFileDialog importFileDlg = new OpenFileDialog();
                importFileDlg.Filter = ESPIRText.FileFilterXML;
                importFileDlg.FilterIndex = 1;
                importFileDlg.RestoreDirectory = true;
                importFileDlg.Title = "Browse for import file";

                DialogResult result = importFileDlg.ShowDialog();
                if (result == DialogResult.OK && importFileDlg.FileName != String.Empty)
                    return importFileDlg.FileName;
                
                if (result == DialogResult.Cancel)
                    throw new OperationCanceledException();
            
            return string.Empty;

        }
        #endregion
    }
}
