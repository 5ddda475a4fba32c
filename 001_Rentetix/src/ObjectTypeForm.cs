/*
 * Shows the object types read from the database in an editable grid and, depending on the
 * constructor flags, acts either as an administrator editor (add, edit, delete, save) or as a
 * read-only picker with an optional type/text search. The constructor loads the objectTypes
 * collection. The Load handler builds the columns, copies the collection into the grid, applies
 * the layout, and only then sets loadingIsFinished so that grid events start tracking selection
 * and edits. Each row's Tag holds its ObjectType. Cell validation copies typed values back into
 * that object, and Save persists dirty or new entries of the collection, not the grid rows, before
 * reloading everything from the database.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rentetix.Components;
using ObmeRex;
using Espir_Properties;
using Espir_Properties.Objects;

#endregion

namespace Rentetix
{
    /// <summary>
    /// Manage the ObjectType Table
    /// </summary>
    public class ObjectTypeForm : Form
    {
        #region Variables Declaration

        /// <summary>
        /// These names key the columns when InitializeColumns creates them and when LoadGridData
        /// writes cells. Validate(int) reads Type and Text by position 0 and 1 instead, so the
        /// column order matters.
        /// </summary>
        private const string ObjectTextColumnName = "ObjText";
        private const string ObjectTypeColumnName = "ObjType";
        private const string ObjectTypeIndexColumnName = "ObjectTypeIndex";

        private IContainer components;
        public Button AddButton;
        public Button OkButton;
        private readonly IDatabase database;
        public Button DeleteButton;
        private Button DoCloseButton;
        /// <summary>
        /// True selects the administrator layout. False gives a read-only grid where a double click
        /// closes the form with OK.
        /// </summary>
        private readonly bool editmode;
        private string errorMessage;
        private Button FindButton;
        /// <summary>
        /// Set by cell edits and checked in FormClosing to ask about unsaved changes. Save, Cancel,
        /// OK and a picking double click clear it.
        /// </summary>
        private bool isDirty;
        /// <summary>
        /// Stays false until the Load handler has filled the grid, so RowEnter, CellValueChanged
        /// and RowValidating ignore the events raised while rows are added.
        /// </summary>
        private bool loadingIsFinished;
        private Label ObjectTypeSearchLabel;
        private TextBox ObjectTypeSearchTextBox;
        private Label ObjectTextSearchLabel;
        private TextBox ObjectTextSearchTextBox;
        private VistaGrid ObjectTypeGrid;
        private Panel SearchPanel;
        private Button SaveButton;
        public Button DoCancelButton;
        /// <summary>
        /// In the user layout this shows the search panel. When false, InitializeGrid makes the
        /// grid taller by the panel's height.
        /// </summary>
        private readonly bool withSearch;

        /// <summary>
        /// The full in-memory list. Find filters a copy for display but leaves this intact, and
        /// ReloadObjectTypes replaces it.
        /// </summary>
        private ObjectTypes objectTypes = new ObjectTypes();

        #endregion

        #region Constructors

        /// <summary>
        /// ObjectTypeFom Constructor
        /// </summary>
        /// <param name="editmode"></param>
        /// <param name="withSearch"></param>
        public ObjectTypeForm(bool editmode, bool withSearch)
        {
            this.editmode = editmode;
            this.withSearch = withSearch;
            InitializeComponent();
            // The data is loaded before the form is shown; the Load handler only puts it into the
            // grid.
            database = DatabaseBus.GetDatabase();
            objectTypes.Load(database);
        }

        #endregion

        #region Interface

        /// <summary>
        /// ObjectType control property
        /// </summary>
        public ObjectType SelectedObjectType { get; private set; }

        #endregion

        #region Private Methods

        #region Initialization

        /// <summary>
        /// Builds a fresh collection from the database, so in-memory edits and unsaved new entries
        /// are dropped. Selection is then taken from whatever row the grid selected, possibly none.
        /// </summary>
        private void ReloadObjectTypes()
        {
            objectTypes = new ObjectTypes();
            objectTypes.Load(database);
            ObjectTypeGrid.Rows.Clear();
            LoadGridData(objectTypes);
            ChangeSelectedObjectType();
        }

        /// <summary>
        /// Columns must exist before LoadGridData writes cells by name. The flag is set after
        /// layout, and the first row is focused so SelectedObjectType starts out set; on an empty
        /// grid SetFocusOnRow does nothing.
        /// </summary>
        private void ObjectTypeFormLoad(object sender, EventArgs e)
        {
            InitializeGrid();
            LoadGridData(objectTypes);
            SetScreenLayout();
            loadingIsFinished = true;
            SetFocusOnRow(0);
        }

        /// <summary>
        /// Storing the ObjectType itself in the row's Tag lets handlers reach the object from a row
        /// index without a lookup. Index goes to a hidden column.
        /// </summary>
        private void LoadGridData(IEnumerable<ObjectType> listOfObjectTypes)
        {
            ObjectTypeGrid.Rows.Clear();
            foreach (var objectType in listOfObjectTypes)
            {
                var rowindex = ObjectTypeGrid.Rows.Add();
                ObjectTypeGrid.Rows[rowindex].Tag = objectType;
                ObjectTypeGrid[ObjectTypeIndexColumnName, rowindex].Value = objectType.Index;
                ObjectTypeGrid[ObjectTypeColumnName, rowindex].Value = objectType.Type;
                ObjectTypeGrid[ObjectTextColumnName, rowindex].Value = objectType.Text;
            }
        }

        private void InitializeGrid()
        {
            ObjectTypeGrid.ReadOnly = false;
            InitializeColumns();
            // With the designer sizes, a grid of height 350 plus a panel of 61 becomes 411,
            // filling the space the hidden search panel leaves.
            if (!withSearch)
            {
                ObjectTypeGrid.Height = ObjectTypeGrid.Height + SearchPanel.Height;
            }
        }

        private void InitializeColumns()
        {
            ObjectTypeGrid.Columns.Add(ObjectTypeColumnName, ESPIRText.ObjectTypes);
            ObjectTypeGrid.Columns.Add(ObjectTextColumnName, ESPIRText.ObjectText);
            // Added last with an empty header and hidden, so the visible Type and Text columns
            // stay at positions 0 and 1.
            ObjectTypeGrid.Columns.Add(ObjectTypeIndexColumnName, string.Empty);
            var dataGridViewColumn = ObjectTypeGrid.Columns[ObjectTypeIndexColumnName];
            if (dataGridViewColumn != null)
                dataGridViewColumn.Visible = false;
        }

        #endregion

        #region Screen Layout

        /// <summary>
        /// Edit mode returns early, so the search panel stays hidden for administrators even when
        /// withSearch is true. SaveButtonClicked calls this again to restore the buttons that
        /// adding a row changed.
        /// </summary>
        private void SetScreenLayout()
        {
            if (editmode)
            {
                ApplyAdministratorLayout();
                return;
            }

            ApplyUserLayout();
            if (withSearch)
                ToggleSearchFunctionality();
        }

        /// <summary>
        /// Cancel is hidden here and reappears only while a row added by AddButtonClicked is
        /// pending.
        /// </summary>
        private void ApplyAdministratorLayout()
        {
            SaveButton.Show();
            AddButton.Show();
            SearchPanel.Hide();
            OkButton.Hide();
            DoCancelButton.Hide();
            ToggleDeleteButton();
        }

        #endregion

        #region Grid Data Manipulation

        /// <summary>
        /// Only ever enables and shows the button; with zero rows its current state is left as it
        /// was.
        /// </summary>
        private void ToggleDeleteButton()
        {
            if (ObjectTypeGrid.RowCount > 0)
            {
                DeleteButton.Enabled = true;
                DeleteButton.Visible = true;
            }
        }

        /// <summary>
        /// A null selection is ignored. A type linked to equipment is refused with a warning and
        /// nothing is deleted. Otherwise the record is deleted and the whole list is reloaded,
        /// which also drops other unsaved edits.
        /// </summary>
        private void DeleteButtonClicked(object sender, EventArgs e)
        {
            if (SelectedObjectType == null) return;

            Cursor.Current = Cursors.WaitCursor;

            if (SelectedObjectType.IsConnectedToEquipment(database))
            {
                CYMessageBox.Show(
                    ESPIRText.CannotDeleteObjectType + Environment.NewLine + ESPIRText.ObjectTypeIsConnected,
                    Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
                return;
            }

            Delete();
            ReloadObjectTypes();
            Cursor.Current = Cursors.Default;
        }

        private void Delete()
        {
            if (SelectedObjectType == null) return;
            SelectedObjectType.Delete(database);
        }

        #endregion

        #region Grid Manipulation

        /// <summary>
        /// Appends an empty row whose Tag is a fresh ObjectType and focuses it, which also makes it
        /// SelectedObjectType. Delete, Add and Save stay locked until the row is edited or
        /// cancelled.
        /// </summary>
        private void AddButtonClicked(object sender, EventArgs e)
        {
            var rowindex = ObjectTypeGrid.Rows.Add();
            AssignObjectTypeToAddedRow(rowindex);
            SetFocusOnRow(rowindex);
            DeleteButton.Enabled = false;
            AddButton.Hide();
            DoCancelButton.Show();
            SaveButton.Enabled = false;
        }

        private void AssignObjectTypeToAddedRow(int indexOfAddedRow)
        {
            var objectType = new ObjectType();
            ObjectTypeGrid.Rows[indexOfAddedRow].Tag = objectType;
        }

        /// <summary>
        /// Only an empty grid is guarded, so rowToFocus must be a valid index whenever rows exist.
        /// SelectedObjectType is set directly here instead of relying on RowEnter.
        /// </summary>
        private void SetFocusOnRow(int rowToFocus)
        {
            if (ObjectTypeGrid.Rows.Count == 0)
                return;

            ObjectTypeGrid.FirstDisplayedCell = ObjectTypeGrid.Rows[rowToFocus].Cells[0];
            ObjectTypeGrid.Rows[rowToFocus].Cells[0].Selected = true;
            SelectedObjectType = ObjectTypeGrid.Rows[rowToFocus].Tag as ObjectType;
        }

        private void FindButtonClicked(object sender, EventArgs e)
        {
            Find();
        }

        /// <summary>
        /// Each single quote in both search texts is doubled before reaching the filter. The grid
        /// then shows only the matches, but objectTypes keeps every entry, so validation and Save
        /// still cover rows that are not shown.
        /// </summary>
        private void Find()
        {
            var searchedObjectType = ObjectTypeSearchTextBox.Text.Replace("'", "''");
            var searchedObjectText = ObjectTextSearchTextBox.Text.Replace("'", "''");
            var filter = new ObjectTypesFilter(objectTypes);
            var args = new ObjectTypesFilterArguments(searchedObjectType, searchedObjectText);
            var filteredObjectTypes = filter.Filter(args);
            ObjectTypeGrid.Rows.Clear();
            LoadGridData(filteredObjectTypes);

            // With no match the grid stays empty and no row is focused.
            if (filteredObjectTypes.Count > 0)
                SetFocusOnRow(0);
        }

        #endregion

        #region User Layout

        /// <summary>
        /// The close button takes the Cancel button's caption before Cancel is hidden. The grid
        /// becomes read-only again after InitializeGrid enabled editing.
        /// </summary>
        private void ApplyUserLayout()
        {
            ObjectTypeGrid.ReadOnly = true;
            SaveButton.Hide();
            SearchPanel.Hide();
            DoCloseButton.Text = DoCancelButton.Text;
            DoCancelButton.Hide();
            AddButton.Hide();
            DeleteButton.Hide();
        }

        private void ToggleSearchFunctionality()
        {
            SearchPanel.Show();
        }

        #endregion

        #region Control Events Handlers

        private void DoCloseButtonClicked(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Row Validation

        /// <summary>
        /// Checks the values already stored in the object. The &amp;&amp; stops at the first
        /// failure, so errorMessage describes that one.
        /// </summary>
        private bool Validate(ObjectType objectType)
        {
            return ValidateTypeOfObjectType(objectType) && ValidateTextOfObjectType(objectType);
        }

        /// <summary>
        /// Checks what is typed in the row's cells, including an edit not yet committed, by reading
        /// EditedFormattedValue.
        /// </summary>
        private bool Validate(int rowIndex)
        {
            return
                ValidateTypeOfObjectType(ObjectTypeGrid[0, rowIndex].EditedFormattedValue.ToString()) &&
                ValidateTextOfObjectType(ObjectTypeGrid[1, rowIndex].EditedFormattedValue.ToString());
        }

        /// <summary>
        /// A type may hold at most 10 characters: "ABCDEFGHIJK" (11) fails as too long before its
        /// characters are checked. An empty string passes here; emptiness is rejected only in
        /// ObjectTypeGridCellValidating.
        /// </summary>
        private bool ValidateTypeOfObjectType(string type)
        {
            if (type.Length > 10)
            {
                errorMessage = string.Format(ESPIRText.ObjectTypeTooLong, type, Environment.NewLine);
                return false;
            }

            if (!BOFunctions.isValidString(type))
            {
                errorMessage = string.Format(ESPIRText.ObjectTypeUnsupportedCharacters, type, Environment.NewLine);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same checks as for the type, with a limit of 20 characters.
        /// </summary>
        private bool ValidateTextOfObjectType(string text)
        {
            if (text.Length > 20)
            {
                errorMessage = string.Format(ESPIRText.ObjectTextTooLong, text, Environment.NewLine);
                return false;
            }

            if (!BOFunctions.isValidString(text))
            {
                errorMessage = string.Format(ESPIRText.ObjectTextUnsupportedCharacters, text, Environment.NewLine);
                return false;
            }

            return true;
        }

        private bool ValidateTypeOfObjectType(ObjectType objectType)
        {
            return ValidateTypeOfObjectType(objectType.Type);
        }

        private bool ValidateTextOfObjectType(ObjectType objectType)
        {
            return ValidateTextOfObjectType(objectType.Text);
        }

        /// <summary>
        /// Only new or dirty entries are checked, stopping at the first invalid one. A row added by
        /// AddButtonClicked but never edited has not joined objectTypes, so it is not checked.
        /// </summary>
        private bool ValidateDirtyRecords()
        {
            foreach (var objectType in objectTypes)
            {
                if (objectType.IsDirty || objectType.IsNew)
                {
                    if (!Validate(objectType))
                    {
                        ShowInvalidObjectTypeMessage();
                        return false;
                    }
                }
            }
            return true;
        }

        private void ShowInvalidObjectTypeMessage()
        {
            CYMessageBox.Show(
                errorMessage,
                Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
        }

        #endregion

        #region Grid DataControl Management 

        /// <summary>
        /// The button's DialogResult is OK, so the form closes after this handler runs. Clearing
        /// isDirty first keeps FormClosing from asking about unsaved changes.
        /// </summary>
        private void OkButtonClicked(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            ValidateDirtyRecords();
            isDirty = false;
            Cursor.Current = Cursors.Default;
        }

        private void CancelButtonClicked(object sender, EventArgs e)
        {
            // AllowUserToAddRows is false, so there is no placeholder row, and the last row is the
            // one AddButtonClicked appended; its type leaves the saved list as well.
            var lastRowIndex = ObjectTypeGrid.Rows.Count - 1;
            objectTypes.Remove(ObjectTypeGrid.Rows[lastRowIndex].Tag as ObjectType);
            ObjectTypeGrid.Rows.RemoveAt(lastRowIndex);
            // Re-enables Delete when rows remain after the pending row is removed.
            ToggleDeleteButton();
            isDirty = false;
            DoCancelButton.Hide();
            AddButton.Show();
        }

        private void ObjectTypeFormFormClosing(object sender, FormClosingEventArgs e)
        {
            // With AutoValidate set to EnablePreventFocusChange, ValidateChildren runs the control
            // validation, and a failure cancels the close.
            if (!ValidateChildren())
                e.Cancel = true;

            if (!isDirty) return;
            var outcome = CYMessageBox.Show(ESPIRText.UnsavedChangesAndCloseMessage, Application.ProductName,
                                            CYMessageBox.CYButtons.YesNo, CYMessageBox.CYIcon.Question);
            // Any answer other than "no", compared case-insensitively, lets the form close.
            e.Cancel = outcome.ToLowerInvariant().Equals("no");
        }

        /// <summary>
        /// Persists only entries marked dirty or new; unchanged ones cause no database work.
        /// </summary>
        private void Save()
        {
            foreach (var objectType in objectTypes)
            {
                if (objectType.IsDirty || objectType.IsNew)
                    objectType.Save(database);
            }
        }

        private void SaveButtonClicked(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Invalid entries stop the save before anything is written.
            if (!ValidateDirtyRecords()) return;
            Save();
            // Restores the administrator buttons, then reloads so the grid shows what the database
            // now holds.
            SetScreenLayout();
            ReloadObjectTypes();

            isDirty = false;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Acts only on a cell with an uncommitted edit. Save stays disabled while the edit is
        /// checked and is re-enabled at the end only if the edit is accepted; a cancel keeps focus
        /// in the cell.
        /// </summary>
        private void ObjectTypeGridCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (ObjectTypeGrid.IsCurrentCellDirty)
            {
                SaveButton.Enabled = true;
                isDirty = true;
            }

            if (!ObjectTypeGrid.IsCurrentCellDirty) return;

            SaveButton.Enabled = false;
            if (e.ColumnIndex == 0)
            {
                var objectType = ObjectTypeGrid.Rows[e.RowIndex].Tag as ObjectType;
                if (objectType == null) return;

                var editedObjectTypeCellValue =
                    ObjectTypeGrid.Rows[e.RowIndex].Cells[ObjectTypeColumnName].EditedFormattedValue.ToString();
                if (string.IsNullOrEmpty(editedObjectTypeCellValue))
                {
                    CYMessageBox.Show(ESPIRText.ObjectTypeCannotBeEmpty,
                                      Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
                    e.Cancel = true;
                    return;
                }

                // The match is an exact, case-sensitive comparison, and only the first match is
                // checked. Example: renaming the row with Index 3 to a type held by Index 5 is
                // rejected, while retyping a row's own type passes because the first match has the
                // same Index.
                var objTypes = objectTypes.FindAll(objecttype => objecttype.Type.Equals(editedObjectTypeCellValue));
                if (objTypes.Count > 0 && !objTypes[0].Index.Equals(objectType.Index))
                {
                    CYMessageBox.Show(ESPIRText.ObjectTypeAlreadyInUse,
                                          Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
                    e.Cancel = true;
                    return;
                }
            }

            // Both cells are copied from whichever column was edited, so the row's object always
            // reflects the whole row as typed.
            var objectText = ObjectTypeGrid.Rows[e.RowIndex].Cells[ObjectTextColumnName].EditedFormattedValue;
            var objectTypeObjectType = ObjectTypeGrid.Rows[e.RowIndex].Cells[ObjectTypeColumnName].EditedFormattedValue;
            var rowObjectType = ObjectTypeGrid.Rows[e.RowIndex].Tag as ObjectType;
            if (rowObjectType != null)
            {
                rowObjectType.Type = objectTypeObjectType.ToString();
                rowObjectType.Text = objectText.ToString();
                // A new type joins objectTypes here, once it is edited. Save and
                // ValidateDirtyRecords walk only that collection, not the grid rows.
                if (rowObjectType.IsNew && !objectTypes.Contains(rowObjectType))
                    objectTypes.Add(rowObjectType);
            }

            SaveButton.Enabled = true;
        }

        private void ObjectTypeGridCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Changes before loading finishes or with no selection do not count as edits, so
            // filling the grid leaves isDirty false.
            if (!loadingIsFinished || SelectedObjectType == null) return;
            isDirty = true;
        }

        private void ObjectTypeGridRowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // RowEnter also fires during the initial fill, before any row holds its final
            // selection. The entered row is taken, since Mono selects it only after RowEnter.
            if (loadingIsFinished)
                SelectedObjectType = ObjectTypeGrid.Rows[e.RowIndex].Tag as ObjectType;
        }

        private void ChangeSelectedObjectType()
        {
            // MultiSelect is off and selection is full-row, so at most one row is selected; with
            // none the property becomes null.
            SelectedObjectType = ObjectTypeGrid.SelectedRows.Count == 1
                                     ? ObjectTypeGrid.SelectedRows[0].Tag as ObjectType
                                     : null;
        }

        /// <summary>
        /// Runs when a row is left. An invalid typed value shows the stored error message and keeps
        /// the user on the row.
        /// </summary>
        private void ObjectTypeGridRowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!loadingIsFinished)
                return;

            if (!Validate(e.RowIndex))
            {
                ShowInvalidObjectTypeMessage();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// In edit mode a double click only edits cells. In picker mode, setting DialogResult
        /// closes a form shown with ShowDialog, and SelectedObjectType is the choice; isDirty is
        /// cleared first so closing does not prompt.
        /// </summary>
        private void ObjectTypeGridCellMouseDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (editmode) return;

            Cursor.Current = Cursors.WaitCursor;
            ValidateDirtyRecords();
            isDirty = false;
            Cursor.Current = Cursors.Default;

            DialogResult = DialogResult.OK;
        }

        #endregion

        #endregion

        #region Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container when it exists, then lets the base form
            // dispose its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof (ObjectTypeForm));
            AddButton = new Button();
            OkButton = new Button();
            DeleteButton = new Button();
            DoCloseButton = new Button();
            SearchPanel = new Panel();
            FindButton = new Button();
            ObjectTypeSearchLabel = new Label();
            ObjectTypeSearchTextBox = new TextBox();
            ObjectTextSearchLabel = new Label();
            ObjectTextSearchTextBox = new TextBox();
            SaveButton = new Button();
            DoCancelButton = new Button();
            ObjectTypeGrid = new VistaGrid();
            SearchPanel.SuspendLayout();
            ((ISupportInitialize) (ObjectTypeGrid)).BeginInit();
            SuspendLayout();
            // 
            // AddButton
            // 
            AddButton.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
            AddButton.BackColor = SystemColors.Control;
            AddButton.Cursor = Cursors.Default;
            AddButton.ForeColor = SystemColors.ControlText;
            AddButton.Location = new Point(522, 368);
            AddButton.Name = "AddButton";
            AddButton.RightToLeft = RightToLeft.No;
            AddButton.Size = new Size(75, 23);
            AddButton.TabIndex = 16;
            AddButton.Text = "&Add";
            AddButton.UseVisualStyleBackColor = true;
            AddButton.Click += AddButtonClicked;
            // 
            // OkButton
            // 
            OkButton.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
            OkButton.BackColor = SystemColors.Control;
            OkButton.Cursor = Cursors.Default;
            OkButton.DialogResult = DialogResult.OK;
            OkButton.ForeColor = SystemColors.ControlText;
            OkButton.Location = new Point(521, 8);
            OkButton.Name = "OkButton";
            OkButton.RightToLeft = RightToLeft.No;
            OkButton.Size = new Size(75, 23);
            OkButton.TabIndex = 13;
            OkButton.Text = "&OK";
            OkButton.UseVisualStyleBackColor = true;
            OkButton.Click += OkButtonClicked;
            // 
            // DeleteButton
            // 
            DeleteButton.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
            DeleteButton.BackColor = SystemColors.Control;
            DeleteButton.Cursor = Cursors.Default;
            DeleteButton.ForeColor = SystemColors.ControlText;
            DeleteButton.Location = new Point(521, 397);
            DeleteButton.Name = "DeleteButton";
            DeleteButton.RightToLeft = RightToLeft.No;
            DeleteButton.Size = new Size(75, 23);
            DeleteButton.TabIndex = 17;
            DeleteButton.Text = "&Delete";
            DeleteButton.UseVisualStyleBackColor = true;
            DeleteButton.Click += DeleteButtonClicked;
            // 
            // DoCloseButton
            // 
            DoCloseButton.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
            DoCloseButton.Location = new Point(521, 37);
            DoCloseButton.Name = "DoCloseButton";
            DoCloseButton.Size = new Size(74, 23);
            DoCloseButton.TabIndex = 18;
            DoCloseButton.Text = "Cl&ose";
            DoCloseButton.UseVisualStyleBackColor = true;
            DoCloseButton.Click += DoCloseButtonClicked;
            // 
            // SearchPanel
            // 
            SearchPanel.Anchor = ((AnchorStyles) ((((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right))));
            SearchPanel.BackColor = SystemColors.Control;
            SearchPanel.Controls.Add(FindButton);
            SearchPanel.Controls.Add(ObjectTypeSearchLabel);
            SearchPanel.Controls.Add(ObjectTypeSearchTextBox);
            SearchPanel.Controls.Add(ObjectTextSearchLabel);
            SearchPanel.Controls.Add(ObjectTextSearchTextBox);
            SearchPanel.Location = new Point(8, 364);
            SearchPanel.Name = "SearchPanel";
            SearchPanel.Size = new Size(504, 61);
            SearchPanel.TabIndex = 19;
            // 
            // FindButton
            // 
            FindButton.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            FindButton.Location = new Point(426, 9);
            FindButton.Name = "FindButton";
            FindButton.Size = new Size(78, 44);
            FindButton.TabIndex = 5;
            FindButton.Text = "&Find";
            FindButton.UseVisualStyleBackColor = true;
            FindButton.Click += FindButtonClicked;
            // 
            // ObjectTypeSearchLabel
            // 
            ObjectTypeSearchLabel.AutoSize = true;
            ObjectTypeSearchLabel.Location = new Point(4, 12);
            ObjectTypeSearchLabel.Name = "ObjectTypeSearchLabel";
            ObjectTypeSearchLabel.Size = new Size(61, 13);
            ObjectTypeSearchLabel.TabIndex = 1;
            ObjectTypeSearchLabel.Text = "Object type";
            // 
            // ObjectTypeSearchTextBox
            // 
            ObjectTypeSearchTextBox.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right))));
            ObjectTypeSearchTextBox.Location = new Point(125, 9);
            ObjectTypeSearchTextBox.Name = "ObjectTypeSearchTextBox";
            ObjectTypeSearchTextBox.Size = new Size(282, 20);
            ObjectTypeSearchTextBox.TabIndex = 2;
            // 
            // ObjectTextSearchLabel
            // 
            ObjectTextSearchLabel.AutoSize = true;
            ObjectTextSearchLabel.Location = new Point(4, 36);
            ObjectTextSearchLabel.Name = "ObjectTextSearchLabel";
            ObjectTextSearchLabel.Size = new Size(58, 13);
            ObjectTextSearchLabel.TabIndex = 1;
            ObjectTextSearchLabel.Text = "Object text";
            // 
            // ObjectTextSearchTextBox
            // 
            ObjectTextSearchTextBox.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right))));
            ObjectTextSearchTextBox.Location = new Point(125, 33);
            ObjectTextSearchTextBox.Name = "ObjectTextSearchTextBox";
            ObjectTextSearchTextBox.Size = new Size(282, 20);
            ObjectTextSearchTextBox.TabIndex = 3;
            // 
            // SaveButton
            // 
            SaveButton.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
            SaveButton.Location = new Point(522, 8);
            SaveButton.Name = "SaveButton";
            SaveButton.Size = new Size(74, 23);
            SaveButton.TabIndex = 22;
            SaveButton.Text = "&Save";
            SaveButton.UseVisualStyleBackColor = true;
            SaveButton.Visible = false;
            SaveButton.Click += SaveButtonClicked;
            // 
            // DoCancelButton
            // 
            DoCancelButton.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
            DoCancelButton.BackColor = SystemColors.Control;
            DoCancelButton.Cursor = Cursors.Default;
            DoCancelButton.ForeColor = SystemColors.ControlText;
            DoCancelButton.Location = new Point(521, 368);
            DoCancelButton.Name = "DoCancelButton";
            DoCancelButton.RightToLeft = RightToLeft.No;
            DoCancelButton.Size = new Size(75, 23);
            DoCancelButton.TabIndex = 23;
            DoCancelButton.Text = "&Cancel";
            DoCancelButton.UseVisualStyleBackColor = true;
            DoCancelButton.Click += CancelButtonClicked;
            // 
            // ObjectTypeGrid
            // 
            ObjectTypeGrid.AllowEdit = true;
            ObjectTypeGrid.AllowSelectionChange = true;
            ObjectTypeGrid.AllowUserToAddRows = false;
            ObjectTypeGrid.AllowUserToDeleteRows = false;
            ObjectTypeGrid.AllowUserToResizeRows = false;
            ObjectTypeGrid.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            ObjectTypeGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            ObjectTypeGrid.BorderStyle = BorderStyle.Fixed3D;
            ObjectTypeGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            ObjectTypeGrid.ColumnPropertiesRecovery = null;
            ObjectTypeGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
            ObjectTypeGrid.Location = new Point(8, 8);
            ObjectTypeGrid.MultiSelect = false;
            ObjectTypeGrid.Name = "ObjectTypeGrid";
            ObjectTypeGrid.ReadOnly = true;
            ObjectTypeGrid.RowHeadersVisible = false;
            ObjectTypeGrid.RowTemplate.Height = 18;
            ObjectTypeGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ObjectTypeGrid.Size = new Size(504, 350);
            ObjectTypeGrid.TabIndex = 20;
            ObjectTypeGrid.CellDoubleClick += ObjectTypeGridCellMouseDoubleClick;
            ObjectTypeGrid.CellValidating += ObjectTypeGridCellValidating;
            ObjectTypeGrid.CellValueChanged += ObjectTypeGridCellValueChanged;
            ObjectTypeGrid.RowEnter += ObjectTypeGridRowEnter;
            ObjectTypeGrid.RowValidating += ObjectTypeGridRowValidating;
            // 
            // ObjectTypeForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            AutoValidate = AutoValidate.EnablePreventFocusChange;
            ClientSize = new Size(601, 428);
            Controls.Add(DoCancelButton);
            Controls.Add(SaveButton);
            Controls.Add(ObjectTypeGrid);
            Controls.Add(SearchPanel);
            Controls.Add(AddButton);
            Controls.Add(OkButton);
            Controls.Add(DeleteButton);
            Controls.Add(DoCloseButton);
            Icon = ((Icon) (resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(617, 466);
            Name = "ObjectTypeForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Object Type Table";
            FormClosing += ObjectTypeFormFormClosing;
            Load += ObjectTypeFormLoad;
            SearchPanel.ResumeLayout(false);
            SearchPanel.PerformLayout();
            ((ISupportInitialize) (ObjectTypeGrid)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
