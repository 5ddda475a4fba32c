/*
 * Shows every equipment item of one spir in a grid and lets the user regenerate, clear or
 * hand-edit their BoM titles before saving. Each row's Tag holds its EquipmentBoMTitle, and grid
 * row selection is copied into a check box column; the checked rows, cached in selectedRows, are
 * what every button acts on. When exactly one row is checked, four segment text boxes show that
 * title's segments, and leaving a box writes its text back, rechecks duplicates and redraws the
 * row. dataHasChanged tracks unsaved edits: it enables Save, which writes all rows' titles and
 * closes, and it triggers a confirmation when closing. isInitializing stays true for the whole
 * constructor so that selection and segment handlers do nothing while the grid is being built.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using ObmeRex;
using Espir_Properties;

namespace Rentetix
{
	public partial class frmBoMTitleGeneration : Form
	{
		/// <summary>
		/// InitializeForm must run before InitializeGrid, and the columns must exist before
		/// PopulateGrid looks cells up by column name. DeselectAllRows runs while isInitializing is
		/// still true, so the RowStateChanged handler ignores the selection changes it causes.
		/// </summary>
		public frmBoMTitleGeneration (Espir_Properties.Spir spir)
		{
			isInitializing = true;

			InitializeComponent ();

			this.spir = spir;

			InitializeForm ();
			InitializeGrid ();

			PopulateGrid ();
			DeselectAllRows ();

			OnDataChanged += frmBoMTitleGenerationOnDataChanged;

			isInitializing = false;
		}

		/// <summary>
		/// In this form, SegmentTextBoxLeave raises the event and the form itself handles it to
		/// update the changed flag.
		/// </summary>
		public delegate void DataChangedHandler (object sender, EventArgs e);

		public event DataChangedHandler OnDataChanged;

		#region Private Attributes

		/// <summary>
		/// Used as the Tag of the four segment text boxes; SegmentTextBoxLeave switches on it and
		/// the data-changed handler uses it to recognise segment boxes.
		/// </summary>
		private enum Segments
		{
			Segment1,
			Segment2,
			Segment3,
			Segment4
		}
		/// <summary>
		/// Used both as column Name and as the key for every cell lookup, so renaming one breaks
		/// the lookups that use it.
		/// </summary>
		private const string ErrorProviderColumn = "ErrorProviderColumn";
		private const string EquipmentNumberColumn = "EquipmentNumberColumn";
		private const string BoMTitleColumn = "BoMTitleColumn";
		private const string CheckBoxColumn = "CheckBoxColumn";
		/// <summary>
		/// Header text for the title column: numbers marking every tenth character up to 100, which
		/// line up with title characters because the grid uses a monospace font.
		/// </summary>
		private const string CharachterCountNumbers = "         10        20        30        40        50        60        70        80        90       100";
		private readonly Espir_Properties.Spir spir;

		/// <summary>
		/// The selected rows as the user see in UI.
		/// </summary>
		private List<DataGridViewRow> selectedRows;

		/// <summary>
		/// Starts true and is set to false only at the end of the constructor; being readonly, it
		/// cannot change after construction.
		/// </summary>
		private readonly bool isInitializing = true;

		private readonly System.Drawing.Font fontForGrid = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular);
		/// <summary>
		/// Yellow marks edited segments and rows, silver marks segment boxes whose rule is not
		/// editable, and Window is the normal colour.
		/// </summary>
		private readonly System.Drawing.Color editedDataBackColor = System.Drawing.Color.Yellow;
		private readonly System.Drawing.Color defaultDataBackColor = System.Drawing.SystemColors.Window;
		private readonly System.Drawing.Color disabledDataBackColor = System.Drawing.Color.Silver;

		#endregion

		#region Private properties, methods and event handlers
		/// <summary>
		/// Returns the one checked row, or null when zero or two or more rows are checked, so the
		/// segment editors work only on a single row.
		/// </summary>
		private DataGridViewRow SelectedRow
		{
			get
			{
				List<DataGridViewRow> selectedRows = GetSelectedRows ();

				if (selectedRows.Count != 1)
					return null;

				return selectedRows [0];
			}
		}

		/// <summary>
		/// Null either when there is no single checked row or when that row's Tag is not an
		/// EquipmentBoMTitle.
		/// </summary>
		private EquipmentBoMTitle SelectedBoMTitle
		{
			get
			{
				if (SelectedRow == null)
					return null;

				return SelectedRow.Tag as EquipmentBoMTitle;
			}
		}

		/// <summary>
		/// True while there are unsaved edits; ToggleButtons copies it into Save's enabled state
		/// and FormClosing asks for confirmation when it is set.
		/// </summary>
		private bool dataHasChanged;

		/// <summary>
		/// Any sender other than a segment box sets the flag outright. Once the flag is set, a
		/// later invalid segment text does not reset it, because of the OR assignment.
		/// </summary>
		private void frmBoMTitleGenerationOnDataChanged (object sender, EventArgs e)
		{
			if (sender is TextBox) 
			{
				var textbox = sender as TextBox;
				if (textbox.Tag is Segments)
				{
					// For segment boxes the changed flag is set only when the character check
					// passes, so text with disallowed characters does not set it.
					dataHasChanged |= SegmentTextBoxTextIsValid (textbox);
				} else 
				{
					dataHasChanged = true;
				}
			} else 
			{
				dataHasChanged = true;
			}
			SaveButton.Enabled = true;
			ToggleButtons ();
		}

		/// <summary>
		/// Runs before the grid has columns or rows, so ToggleButtons here finds no checked rows
		/// and caches an empty list, which stays until RowStateChanged clears the cache.
		/// </summary>
		private void InitializeForm ()
		{
			Text = string.Format ("Equipment BoM title - [{0} - {1}]", spir.PurchaseOrder, spir.SpirDescrip);
			SaveButton.Enabled = false;
			// These tags must be set before any Leave event fires, because SegmentTextBoxLeave
			// casts Tag to Segments.
			Segment1TextBox.Tag = Segments.Segment1;
			Segment2TextBox.Tag = Segments.Segment2;
			Segment3TextBox.Tag = Segments.Segment3;
			Segment4TextBox.Tag = Segments.Segment4;
			ClearSegmentTextBoxes ();
			DisableSegmentTextBoxes ();
            ToggleButtons();
		}

        /// <summary>
        /// Replaces several designer settings, such as a row height of 22 instead of 18, and builds
        /// the four columns in code.
        /// </summary>
        private void InitializeGrid()
        {
            BoMTitleGenerationGrid.RowTemplate.Height = 22;
            BoMTitleGenerationGrid.ShowRowErrors = true;
            BoMTitleGenerationGrid.ShowCellErrors = true;
            BoMTitleGenerationGrid.AllowSelectionChange = true;
            BoMTitleGenerationGrid.Font = fontForGrid;

            // Columns are added in display order: error icon, equipment number, title, check box.
            AddColumnsToGrid();

            BoMTitleGenerationGrid.ColumnHeadersDefaultCellStyle = GetDefaultStyle();

            // Must follow AddColumnsToGrid, because it looks up the title column by name and
            // quietly does nothing if the column is missing.
            SetUpBoMTitleTruncationLine();

            BoMTitleGenerationGrid.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            BoMTitleGenerationGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

            BoMTitleGenerationGrid.CellContentClick += BoMTitleGenerationGrid_CellContentClick;

        }

        /// <summary>
        /// Commits the clicked cell right away, so a check box value is stored without waiting for
        /// the cell to lose focus.
        /// </summary>
        private void BoMTitleGenerationGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            BoMTitleGenerationGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void AddColumnsToGrid()
        {
            ConfigureErrorProviderColumn();
            ConfigureEquipmentNumberColumn();
            ConfigureBoMTitleColumn();
            ConfigureCheckBoxColumn();
        }

        /// <summary>
        /// Sets the grid font on the column header style and returns that same style object for the
        /// columns to use, instead of making a new style.
        /// </summary>
        private DataGridViewCellStyle GetDefaultStyle()
        {
            var style = BoMTitleGenerationGrid.ColumnHeadersDefaultCellStyle;
            style.Font = fontForGrid;
            return style; 
        }
        private void ConfigureErrorProviderColumn()
        {
            var column = new DataGridViewTextBoxColumn
            {
                Name = ErrorProviderColumn,
                HeaderText = string.Empty,
                Width = 22,
                ReadOnly = true,
                DefaultCellStyle = GetDefaultStyle()
            };

            BoMTitleGenerationGrid.Columns.Add(column);
        }

        private void ConfigureEquipmentNumberColumn()
        {
            var column = new DataGridViewTextBoxColumn
            {
                Name = EquipmentNumberColumn,
                HeaderText = string.Empty,
                Width = 50,
                ReadOnly = true,
                DefaultCellStyle = GetDefaultStyle()
            };

            BoMTitleGenerationGrid.Columns.Add(column);
        }

        /// <summary>
        /// The 100-character input limit matches the ruler in the header text.
        /// </summary>
        private void ConfigureBoMTitleColumn()
        {
            var column = new DataGridViewTextBoxColumn
            {
                MaxInputLength = 100,
                HeaderText = CharachterCountNumbers,
                Name = BoMTitleColumn,
                Width = 600,
                ReadOnly = true,
                DefaultCellStyle = GetDefaultStyle(),
                Resizable = DataGridViewTriState.True
            };

            BoMTitleGenerationGrid.Columns.Add(column);
        }

        /// <summary>
        /// The only column not marked ReadOnly; its value is what GetSelectedRows reads as
        /// selection.
        /// </summary>
        private void ConfigureCheckBoxColumn()
        {
            var column = new DataGridViewCheckBoxColumn
            {
                Name = CheckBoxColumn,
                HeaderText = string.Empty,
                Width = 20,
                DefaultCellStyle = GetDefaultStyle()
            };

            BoMTitleGenerationGrid.Columns.Add(column);

        }

        /// <summary>
        /// Hands the configured truncation threshold and the title column's index to the grid,
        /// which draws the truncation marker.
        /// </summary>
        private void SetUpBoMTitleTruncationLine()
        {
            if (BoMTitleGenerationGrid == null || BoMTitleGenerationGrid.Columns [BoMTitleColumn] == null) {
                return;
            }
            var index = BoMTitleGenerationGrid.Columns [BoMTitleColumn].Index;
         BoMTitleGenerationGrid.InitializeTruncationLine (BoMTitleConfiguration.GetInstance ().TruncationThreshold, index);
        }

        /// <summary>
        /// Adds one row per equipment item of this spir, in the order the query returns them.
        /// </summary>
        private void PopulateGrid()
        {

            var equipments = EquipmentBus.GetAllEquipmentsInSpir(spir.SpirID);
            foreach (var equipment in equipments)
            {
                AddRowToGrid(equipment);
            }
        }

        /// <summary>
        /// The order matters: PopulateBoMTitleColumn sets the row Tag and may set the
        /// imported-title warning, and CheckDuplicates and SetRowBackgroundColor both read that
        /// state.
        /// </summary>
        private void AddRowToGrid(Equipment equipment)
        {
            var newRowIndex = BoMTitleGenerationGrid.Rows.Add();

            PopulateEquipmentNumberColumn(equipment, newRowIndex);
            PopulateBoMTitleColumn(equipment, newRowIndex);
            CheckDuplicates(BoMTitleGenerationGrid.Rows[newRowIndex]);

            SetRowBackgroundColor(BoMTitleGenerationGrid.Rows[newRowIndex]);
        }

        /// <summary>
        /// A row without a title has its error cleared. A row showing the imported-title warning
        /// keeps it, and the duplicate check is skipped for that row. Otherwise the database is
        /// queried for titles shared within this spir's project.
        /// </summary>
        private void CheckDuplicates(DataGridViewRow row)
        {
            var bomTitle = row.Tag as EquipmentBoMTitle;

            if (bomTitle == null)
            {
                row.Cells[ErrorProviderColumn].ErrorText = string.Empty;
                return;
            }

            if (row.Cells[ErrorProviderColumn].ErrorText.Equals(ESPIRText.BoMTitleImportedTitleWarning))
                return;

            var projectCode = spir.ProjectCode;
			var hasDuplicates = bomTitle.HasDuplicates(
				DatabaseBus.GetDatabase(), 
			    EquipmentBoMTitle.BoMTitleUniquenessScope.Project, 
				projectCode);

            // The scope name is lowercased into the message, so for Project the text ends with "in
            // the project.".
            var errorText = hasDuplicates ? string.Format("There are one or more equipment with the same BoM title in the {0}.", EquipmentBoMTitle.BoMTitleUniquenessScope.Project.ToString().ToLowerInvariant())
                                          : string.Empty;

            row.Cells[ErrorProviderColumn].ErrorText = errorText;
        }

        /// <summary>
        /// The number is the row position plus one, not an equipment ID; for example, a
        /// sub-equipment in the third row shows "SE3". Sub-sub is tested first, so it wins if both
        /// flags are set.
        /// </summary>
        private void PopulateEquipmentNumberColumn(Equipment equipment, int rowIndex)
        {
            var equipmentIdentifier = equipment.IsSubSubEquipment ? "SS{0}" :
                                        equipment.IsSubEquipment ? "SE{0}" :
                                                                       "EQ{0}";
         
            BoMTitleGenerationGrid[EquipmentNumberColumn, rowIndex].Value = string.Format(equipmentIdentifier, rowIndex + 1);
        }

        private void PopulateBoMTitleColumn(Equipment equipment, int rowIndex)
        {
            BoMTitleGenerationGrid.Rows[rowIndex].Tag = equipment.BoMTitle;
            // An empty truncated title with a non-empty edited title is treated as an imported
            // title: the edited text is shown and the row is flagged with the import warning.
            if (string.IsNullOrEmpty(equipment.BoMTitle.TruncatedTitle) && !string.IsNullOrEmpty(equipment.BoMTitle.EditedTitle))
            {
                BoMTitleGenerationGrid[BoMTitleColumn, rowIndex].Value = equipment.BoMTitle.EditedTitle;
                BoMTitleGenerationGrid[ErrorProviderColumn, rowIndex].ErrorText = ESPIRText.BoMTitleImportedTitleWarning;
            }
            else
            {
                // TruncatedTitle is read with ForceTruncationToMaxLength switched off, and the
                // caller's setting is then restored so the title object is left as it was found.
                var oldValue = equipment.BoMTitle.ForceTruncationToMaxLength;
                equipment.BoMTitle.ForceTruncationToMaxLength = false;
                BoMTitleGenerationGrid[BoMTitleColumn, rowIndex].Value = equipment.BoMTitle.TruncatedTitle;
                equipment.BoMTitle.ForceTruncationToMaxLength = oldValue;
            }
		}
		
        /// <summary>
        /// Rebuilds the list from the check box column only when the cache is null; otherwise it
        /// returns the same list instance, so callers must not change it. A null cell counts as
        /// unchecked.
        /// </summary>
        private List<DataGridViewRow> GetSelectedRows()
        {
            if (selectedRows != null)
                return selectedRows;

            selectedRows = new List<DataGridViewRow>();

            foreach (DataGridViewRow row in BoMTitleGenerationGrid.Rows)
            {
                if (row.Cells[CheckBoxColumn].Value != null && (bool)(row.Cells[CheckBoxColumn].Value))
                {
                    selectedRows.Add(row);
                }
            }

            return selectedRows;
        }

        /// <summary>
        /// After construction, every row that loses selection raises RowStateChanged, and that
        /// handler unchecks its box.
        /// </summary>
        private void DeselectAllRows()
        {
            BoMTitleGenerationGrid.ClearSelection();
        }

        /// <summary>
        /// Saves the titles of all rows, checked or not, and skips rows without a title.
        /// </summary>
        private void SaveBoMTitles()
        {
            foreach (DataGridViewRow row in BoMTitleGenerationGrid.Rows)
            {
                var bomTitle = row.Tag as EquipmentBoMTitle;

                if (bomTitle == null)
                    continue;

                bomTitle.Save(DatabaseBus.GetDatabase());
            }
            dataHasChanged = false;
        }

        /// <summary>
        /// Unlike ClearBoMTitles, this throws when a checked row has no title. It sets the changed
        /// flag even when no rows are checked.
        /// </summary>
        private void RegenerateBoMTitles()
        {
            var selectedRows = GetSelectedRows();

            foreach (DataGridViewRow row in selectedRows)
            {
                var bomTitle = row.Tag as EquipmentBoMTitle;

                if (bomTitle == null)
                    throw new System.InvalidOperationException(string.Format("The row with index {0} has no B.o.M. title assigned to it.", row.Index));

                bomTitle.Regenerate(DatabaseBus.GetDatabase());
                var oldValue = bomTitle.ForceTruncationToMaxLength;
                bomTitle.ForceTruncationToMaxLength = false;
                row.Cells[BoMTitleColumn].Value = bomTitle.TruncatedTitle;
                bomTitle.ForceTruncationToMaxLength = oldValue;
                // The error text is cleared first so that an imported-title warning no longer
                // stops CheckDuplicates from running.
                row.Cells[ErrorProviderColumn].ErrorText = string.Empty;
                CheckDuplicates(row);

                SetRowBackgroundColor(row);
            }
            dataHasChanged = true;
        }

        #endregion

        #region Private event handlers

        /// <summary>
        /// Clears selection and segment boxes again once the form loads, then labels each box with
        /// its configured segment description, passed through BOFunctions.Truncate with 45, plus a
        /// colon.
        /// </summary>
        private void frmBoMTitleGenerationLoad(object sender, EventArgs e)
        {
            BoMTitleGenerationGrid.ClearSelection();

            Segment1TextBox.Text = string.Empty;
            Segment2TextBox.Text = string.Empty;
            Segment3TextBox.Text = string.Empty;
            Segment4TextBox.Text = string.Empty;

            var bomTitleConfig = BoMTitleConfiguration.GetInstance();

            Segment1Label.Text = BOFunctions.Truncate(bomTitleConfig.Segment1.TypeDescription(), 45) + ":";
            Segment2Label.Text = BOFunctions.Truncate(bomTitleConfig.Segment2.TypeDescription(), 45) + ":";
            Segment3Label.Text = BOFunctions.Truncate(bomTitleConfig.Segment3.TypeDescription(), 45) + ":";
            Segment4Label.Text = BOFunctions.Truncate(bomTitleConfig.Segment4.TypeDescription(), 45) + ":";
        }

        /// <summary>
        /// The flag is reset before Close, so FormClosing does not ask about unsaved changes.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            SaveBoMTitles();
            DeselectAllRows();
            dataHasChanged = false;
            ToggleButtons();
            Close();
        }

        /// <summary>
        /// Any unsaved-changes prompt is handled in FormClosing.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The result is OK by default, including a cancel with no changes. With unsaved changes,
        /// "yes" closes with OK without saving; any other answer sets Cancel and keeps the form
        /// open.
        /// </summary>
        private void frmBoMTitleGeneration_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            if (dataHasChanged)
            {
                var result = CYMessageBox.Show(ESPIRText.DialogCancelMessageUnsavedChanges, Application.ProductName, CYMessageBox.CYButtons.YesNo, CYMessageBox.CYIcon.Question);

                DialogResult = result.ToLowerInvariant().Equals("yes") ? DialogResult.OK : DialogResult.Cancel;

                e.Cancel = result.ToLowerInvariant().Equals("yes") ? false : true;

            }
        }

        /// <summary>
        /// Regenerate and Clear need at least one checked row. Save follows dataHasChanged, which
        /// overrides any earlier direct setting of Save.
        /// </summary>
        private void ToggleButtons()
        {
            var selectedRows = GetSelectedRows();

            ClearButton.Enabled = selectedRows.Count >= 1;

            GenerateButton.Enabled = selectedRows.Count >= 1;



            SaveButton.Enabled = dataHasChanged;

        }

        /// <summary>
        /// If any checked row has edited segments, the user must confirm, with "regenerate"
        /// inserted into the message. Declining skips regeneration, but the segment boxes and
        /// buttons are still refreshed.
        /// </summary>
        private void GenerateButton_Click(object sender, EventArgs e)
        {
            bool canRegenerateBBoMTitle = true;
            if (SelectedRowsAreEdited())
            {
                var result = CYMessageBox.Show(string.Format(ESPIRText.BoMTitleAllowRegenerationOrClearing, "regenerate"), Application.ProductName, CYMessageBox.CYButtons.YesNo, CYMessageBox.CYIcon.Question);
                canRegenerateBBoMTitle = result.ToLowerInvariant().Equals("yes") ? true : false;

            }
            if (canRegenerateBBoMTitle)
                RegenerateBoMTitles();
            PopulateSegmentTextBoxes();
            ToggleButtons();
        }

        /// <summary>
        /// Returns true at the first checked row whose title has edited segments; with no checked
        /// rows it returns false.
        /// </summary>
        private bool SelectedRowsAreEdited()
        {
            var selectedRows = GetSelectedRows();
            foreach (var row in selectedRows)
            {
                var bomTitle = row.Tag as EquipmentBoMTitle;

                if ((bomTitle != null) && bomTitle.HasEditedSegments)
                {
                    return true;
                } 
            }
            return false;
        }

        /// <summary>
        /// Same confirmation flow as Regenerate, with "clear" inserted into the message.
        /// </summary>
        private void ClearButton_Click(object sender, EventArgs e)
        {
            bool canClearBBoMTitle = true;
            if (SelectedRowsAreEdited())
            {
                var result = CYMessageBox.Show(string.Format(ESPIRText.BoMTitleAllowRegenerationOrClearing, "clear"), Application.ProductName, CYMessageBox.CYButtons.YesNo, CYMessageBox.CYIcon.Question);
                canClearBBoMTitle = result.ToLowerInvariant().Equals("yes") ? true : false;
            }
            if (canClearBBoMTitle)
                ClearBoMTitles();
            PopulateSegmentTextBoxes();
            ToggleButtons();
        }

        /// <summary>
        /// Rows without a title are skipped, so the changed flag is set only if at least one title
        /// was cleared. The title is shown without the force-truncation toggle used elsewhere.
        /// </summary>
        private void ClearBoMTitles()
        {

            var selectedRows = GetSelectedRows();

            foreach (var row in selectedRows)
            {
                var bomTitle = row.Tag as EquipmentBoMTitle;

                if (bomTitle == null)
                    continue;

                bomTitle.Clear();
                row.Cells[BoMTitleColumn].Value = bomTitle.TruncatedTitle;
                row.Cells[ErrorProviderColumn].ErrorText = string.Empty;
                CheckDuplicates(row);
                SetRowBackgroundColor(row);
                dataHasChanged = true;
            }
        }

        /// <summary>
        /// Changes grid selection only; RowStateChanged copies it into the check boxes.
        /// </summary>
        private void SelectAllButton_Click(object sender, EventArgs e)
        {
            SelectAllRows();
        }

        private void UnselectAllButton_Click(object sender, EventArgs e)
        {
            DeselectAllRows();
        }

        /// <summary>
        /// Does nothing during construction. The boxes are enabled only for a single checked row
        /// with a title; each present segment then sets its own text, enabled state from the
        /// configuration and colour. A null segment leaves its box empty and enabled.
        /// </summary>
        private void PopulateSegmentTextBoxes()
        {
            if (isInitializing == true)
                return;

            ClearSegmentTextBoxes();

            EquipmentBoMTitle bomTitle = null;

            var selectedRows = GetSelectedRows();

            if (selectedRows.Count == 1)
                bomTitle = selectedRows[0].Tag as EquipmentBoMTitle;

            if (bomTitle == null)
            {
                DisableSegmentTextBoxes();
                return;
            }

            EnableSegmentTextBoxes();

            if (bomTitle.Segment1 != null)
            {
                Segment1TextBox.Text = bomTitle.Segment1.EditedValue;
                Segment1TextBox.Enabled = bomTitle.Configuration.Segment1.IsEditable;
                // SelectedBoMTitle is the same object as bomTitle here, since both come from the
                // single checked row.
                Segment1TextBox.BackColor = DetermineSegmentTextBoxBackgroundColor(SelectedBoMTitle.Segment1);
            }

            if (bomTitle.Segment2 != null)
            {
                Segment2TextBox.Text = bomTitle.Segment2.EditedValue;
                Segment2TextBox.Enabled = bomTitle.Configuration.Segment2.IsEditable;
                Segment2TextBox.BackColor = DetermineSegmentTextBoxBackgroundColor(SelectedBoMTitle.Segment2);
            }

            if (bomTitle.Segment3 != null)
            {
                Segment3TextBox.Text = bomTitle.Segment3.EditedValue;
                Segment3TextBox.Enabled = bomTitle.Configuration.Segment3.IsEditable;
                Segment3TextBox.BackColor = DetermineSegmentTextBoxBackgroundColor(SelectedBoMTitle.Segment3);
            }

            if (bomTitle.Segment4 != null)
            {
                Segment4TextBox.Text = bomTitle.Segment4.EditedValue;
                Segment4TextBox.Enabled = bomTitle.Configuration.Segment4.IsEditable;
                Segment4TextBox.BackColor = DetermineSegmentTextBoxBackgroundColor(SelectedBoMTitle.Segment4);
            }

            ToggleButtons();
        }

        private void EnableSegmentTextBoxes()
        {
            Segment1TextBox.Enabled = Segment2TextBox.Enabled =
                                          Segment3TextBox.Enabled = Segment4TextBox.Enabled = true;
        }

        private void DisableSegmentTextBoxes()
        {
            Segment1TextBox.Enabled = Segment2TextBox.Enabled =
                                          Segment3TextBox.Enabled = Segment4TextBox.Enabled = false;
        }

        /// <summary>
        /// A non-editable rule gives silver even if the segment was edited; otherwise edited gives
        /// yellow and unedited gives the default colour.
        /// </summary>
        private System.Drawing.Color DetermineSegmentTextBoxBackgroundColor(BomTitleSegment segment)
        {
            if (!segment.BoMTitleGenerationRule.IsEditable)
                return disabledDataBackColor;

            return segment.HasBeenEdited ? editedDataBackColor : defaultDataBackColor;
        }

        private void ClearSegmentTextBoxes()
        {
            Segment1TextBox.Text = Segment2TextBox.Text =
                                       Segment3TextBox.Text = Segment4TextBox.Text = string.Empty;

            Segment1TextBox.BackColor = this.Segment2TextBox.BackColor =
                                            Segment3TextBox.BackColor = Segment4TextBox.BackColor = defaultDataBackColor;
        }

        /// <summary>
        /// Requires a single checked row; SegmentTextBoxLeave makes sure of this before calling.
        /// The grid then shows EditedTitle after UpdateTruncatedTitle has run.
        /// </summary>
        private void UpdateSelectedBoMTitle()
        {
            var bomTitle = SelectedRow.Tag as EquipmentBoMTitle;

            if (bomTitle == null)
                return;

            bomTitle.UpdateTruncatedTitle();
            SelectedRow.Cells[BoMTitleColumn].Value = bomTitle.EditedTitle;
            SetRowBackgroundColor(SelectedRow);
        }
 
        /// <summary>
        /// Setting Text in code does not raise Leave, so filling the boxes never marks data as
        /// changed; only the user leaving a box does.
        /// </summary>
        private void SegmentTextBoxLeave(object sender, EventArgs e)
        {
            var textBox = sender as TextBox;

            if (textBox == null)
                return;

            if (isInitializing || SelectedBoMTitle == null)
                return;

            BomTitleSegment segment;
            // Every segment box is tagged in InitializeForm; any value not matched below falls to
            // Segment1.
            switch (( Segments)textBox.Tag)
            {
                case Segments.Segment2:
                    segment = SelectedBoMTitle.Segment2;
                    break;

                case Segments.Segment3:
                    segment = SelectedBoMTitle.Segment3;
                    break;

                case Segments.Segment4:
                    segment = SelectedBoMTitle.Segment4;
                    break;

                default:
                    segment = SelectedBoMTitle.Segment1;
                    break;
            }

            // The text is stored even if it contains disallowed characters, because Leave is
            // raised before Validating; only the changed flag depends on the character check.
            segment.EditedValue = textBox.Text;
            textBox.BackColor = segment.HasBeenEdited ? editedDataBackColor : defaultDataBackColor;
            CheckDuplicates(SelectedRow);
            UpdateSelectedBoMTitle();
            // Null event arguments are passed; the handler reads only the sender.
            OnDataChanged (sender, null);
        }

        /// <summary>
        /// Setting Cancel keeps focus in the box until its text uses only allowed characters.
        /// </summary>
        private void SegmentTextBoxValidating(object sender, CancelEventArgs e)
        {
            var textBox = sender as TextBox;

            if (textBox == null)
                throw new System.ArgumentException("SegmentTextBoxValidating should only be used on text boxes.", "sender");


            e.Cancel = !SegmentTextBoxTextIsValid(sender as TextBox);
        }

        /// <summary>
        /// Every cell's own style is set as well as the row default, because a cell style overrides
        /// the row default.
        /// </summary>
        private void SetRowBackgroundColor(DataGridViewRow row)
        {
            var bomTitle = row.Tag as EquipmentBoMTitle;

            var backColor = (bomTitle != null && bomTitle.HasEditedSegments) ? editedDataBackColor : defaultDataBackColor;

            row.DefaultCellStyle.BackColor = backColor;

            foreach (DataGridViewCell cell in row.Cells)
            {
                cell.Style.BackColor = backColor;
            }
        }

        /// <summary>
        /// Returns false for a null box. Clearing the provider removes every error on the form, not
        /// just this box's error.
        /// </summary>
        private bool SegmentTextBoxTextIsValid(TextBox textBox)
        {
            if (textBox == null)
                return false;

            errorProvider.Clear();
            var validationResult = BoMTitleConfiguration.GetInstance().AllowedCharacters.ContainsUnsupportedChars(textBox.Text);

            if (validationResult)
            {
                var errorMessage = string.Format("The following characters are not permitted according to the SAP Big Rules: {0}", BoMTitleConfiguration.GetInstance().AllowedCharacters.GetFoundUnsupportedCharsAsText(", "));
                // Each & is doubled and each double space becomes " [SPACE]"; for example, the
                // text "&,  " becomes "&&, [SPACE]".
                errorMessage = errorMessage.Replace("&", "&&").Replace("  ", " [SPACE]");
                errorProvider.SetError(textBox, errorMessage);
            }

            return !validationResult;
        }

        #region Grid event handlers

        /// <summary>
        /// Ctrl+A selects every row through the same path as the Select All button.
        /// </summary>
        private void BoMTitleGenerationGridKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                SelectAllRows();
            }
        }

        private void SelectAllRows()
        {
            BoMTitleGenerationGrid.SelectAll();
        }

        /// <summary>
        /// Every selection change reaches this handler, which makes the check box follow
        /// row.Selected. The cache is dropped only when a box value actually changes.
        /// </summary>
        private void BoMTitleGenerationGrid_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            if (sender == null || isInitializing)
                return;

            var row = e.Row;

            if (row.Cells[CheckBoxColumn].Value == null || (bool)(row.Cells[CheckBoxColumn].Value) != row.Selected)
            {
                row.Cells[CheckBoxColumn].Value = row.Selected;
                selectedRows = null;
            }

            // Refreshing stops at three or more selected rows. By then, the state set at two rows
            // already holds: boxes disabled, Regenerate and Clear enabled.
            if (BoMTitleGenerationGrid.SelectedRows.Count < 3)
            {
                PopulateSegmentTextBoxes();
                ToggleButtons();
            }
        }
        #endregion
        #endregion
    }
}
