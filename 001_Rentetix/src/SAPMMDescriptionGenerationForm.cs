/*
 * Shows a dialog listing the SAP MM description of each spare part gathered for one Spir. The user
 * can regenerate, resynchronize, clear or hand-edit the four segments of the chosen descriptions,
 * and then save every row. The constructor builds the controls, columns and rows while
 * isInitializing is set, so the selection and text-box handlers do nothing during that phase.
 * After that, grid selection drives the form: RowStateChanged copies each row's selection into the
 * checkbox column and drops the cached list that GetSelectedRows hands to the buttons and segment
 * boxes. Edits raise OnDataChanged, which sets dataHasChanged, and the closing handler asks before
 * unsaved changes are discarded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rentetix.Components;
using ObmeRex;
using Espir_Properties;
using Espir_Properties.SAPMMDescriptions;

namespace Rentetix
{
    /// <summary>
    /// Also acts as the subscriber passed to each SAPMMDescriptionSynchronizer, which calls back
    /// into Update below.
    /// </summary>
    public class SAPMMDescriptionGenerationForm : Form, ISynchronizationSubscriber
    {
        /// <summary>
        /// The order matters. Controls must exist before InitializeForm tags and clears them, spir
        /// must be set before InitializeForm puts it in the caption, and columns must exist before
        /// PopulateGrid writes cells by column name. DeselectAllRows runs while isInitializing is
        /// still true, so RowStateChanged ignores it and the checkbox cells stay null, which
        /// GetSelectedRows treats as unchecked.
        /// </summary>
        public SAPMMDescriptionGenerationForm(Spir spir)
        {
            isInitializing = true;
            InitializeComponent();
            this.spir = spir;
            InitializeForm();
            InitializeGrid();
            PopulateGrid();
            DeselectAllRows();

            // Subscribed only after the rows are built, so filling the grid never marks the data
            // as changed.
            OnDataChanged += SAPMMDescriptionOnDataChanged;

            MainBulkDescriptionTextBox.Enabled = false;

            isInitializing = false;
        }

        #region [ CONSTANTS ]

        private const string ErrorProviderColumn = "ErrorProviderColumn";
        private const string SparePartNumberColumn = "SparePartNumberColumn";
        private const string SAPMMDescriptionColumn = "SAPMMDescriptionColumn";
        private const string CheckBoxColumn = "CheckBoxColumn";

        #endregion

        #region [ FIELDS ]

        private readonly Spir spir;
        private readonly Font fontForGrid = new Font("Courier New", 9.75F, FontStyle.Regular);
        private readonly Color editedDataBackColor = Color.Yellow;
        private readonly Color defaultDataBackColor = SystemColors.Window;
        private readonly Color disabledDataBackColor = Color.Silver;
        /// <summary>
        /// Set to false by RefreshRowData when a description is too long to store. Reset to true at
        /// the start of regenerate, resync and segment edits, and checked by SaveButtonClick.
        /// </summary>
        private bool allowSave;
        /// <summary>
        /// Cache of the rows whose checkbox is ticked. It is rebuilt lazily and set to null by
        /// RowStateChanged whenever a checkbox value changes.
        /// </summary>
        private List<DataGridViewRow> selectedRows;
        /// <summary>
        /// True once anything differs from what was loaded or last saved. It drives the Save button
        /// and the unsaved-changes prompt on closing.
        /// </summary>
        private bool dataHasChanged;
        /// <summary>
        /// Header text for the description column, with a number at every tenth character up to
        /// 100, matching that column's MaxInputLength. The labels line up with characters only
        /// because the grid uses the fixed-width Courier New font.
        /// </summary>
        private const string CharachterCountNumbers = "         10        20        30        40        50        60        70        80        90       100";
        /// <summary>
        /// Readonly, yet cleared at the end of the constructor, which C# allows. Handlers that fire
        /// during construction check it and return early.
        /// </summary>
        private readonly bool isInitializing = true;

        private IContainer components;
        private Label Segment4Label;
        private Label Segment3Label;
        private Label Segment2Label;
        private Label Segment1Label;
        private TextBox Segment3TextBox;
        private TextBox Segment1TextBox;
        private TextBox Segment4TextBox;
        private TextBox Segment2TextBox;
        private Button ClearButton;
        private Button GenerateButton;
        private Button UnselectAllButton;
        private Button SelectAllButton;
        private Button DoCancelButton;
        private Button SaveButton;
        private VistaGrid SAPMMDescriptionGenerationGrid;
        private ErrorProvider errorProvider;
        private TextBox MainBulkDescriptionTextBox;
        private Label MainBulkDescriptionLabel;
        private Button ResyncButton;

        #endregion

        #region [ PROPERTIES ]

        /// <summary>
        /// Returns a row only when exactly one checkbox is ticked, so two or more selected rows
        /// give null just like none.
        /// </summary>
        private DataGridViewRow SelectedRow
        {
            get
            {
                var rows = GetSelectedRows();

                return (rows.Count == 1) ? rows[0] : null;
            }
        }

        /// <summary>
        /// Null when there is not exactly one selected row, or when that row's Tag holds no
        /// SAPMMDescription.
        /// </summary>
        private SAPMMDescription SelectedSAPMMDescription
        {
            get
            {
                return (SelectedRow != null) ? SelectedRow.Tag as SAPMMDescription : null;
            }
        }

        #endregion

        #region [ EVENTS ]

        public event DataChangedHandler OnDataChanged;

        #endregion

        #region [ METHODS ]

        /// <summary>
        /// Callback from the synchronizer. It always tells the publisher to continue, so nothing
        /// here blocks a synchronization.
        /// </summary>
        public void Update(ISynchronizationPublisher publisher)
        {
            publisher.Continue();
        }

        /// <summary>
        /// Handler for this form's own OnDataChanged, raised when a segment box or the main bulk
        /// box loses focus.
        /// </summary>
        private void SAPMMDescriptionOnDataChanged(object sender, EventArgs e)
        {
            if (sender is TextBox)
            {
                var textBox = sender as TextBox;
                if (textBox.Tag is Segments)
                {
                    // For segment boxes, dataHasChanged is set only when the text is valid, so
                    // invalid characters do not set it.
                    dataHasChanged |= TextBoxTextIsValid(textBox);
                }
                else
                {
                    dataHasChanged = true;
                }
            }
            else
            {
                dataHasChanged = true;
            }

            // ToggleButtons sets SaveButton.Enabled again from dataHasChanged, so this line only
            // has effect until that call.
            SaveButton.Enabled = true;
            ToggleButtons();
        }

        private void InitializeForm()
        {
            Cursor = Cursors.WaitCursor;            
            // Uses spir, which is why the constructor assigns the field before calling this
            // method.
            Text = string.Format("SAP MM Description - [{0} - {1}]", spir.PurchaseOrder, spir.SpirDescrip);
            SaveButton.Enabled = false;

            // The Segments tag identifies which segment a box edits in SegmentTextBoxLeave, and
            // tells segment boxes apart from the main bulk box in SAPMMDescriptionOnDataChanged.
            Segment1TextBox.Tag = Segments.Segment1;
            Segment2TextBox.Tag = Segments.Segment2;
            Segment3TextBox.Tag = Segments.Segment3;
            Segment4TextBox.Tag = Segments.Segment4;

            ClearSegmentTextBoxes();
            DisableSegmentTextBoxes();

            allowSave = true;
            ToggleButtons();

            Cursor = Cursors.Default;
        }

        private void InitializeGrid()
        {
            Cursor = Cursors.WaitCursor;

            // Overrides the row height of 18 set in InitializeComponent, because this runs later.
            SAPMMDescriptionGenerationGrid.RowTemplate.Height = 22;

            SAPMMDescriptionGenerationGrid.ShowRowErrors = true;
            SAPMMDescriptionGenerationGrid.ShowCellErrors = true;

            SAPMMDescriptionGenerationGrid.AllowSelectionChange = true;

            SAPMMDescriptionGenerationGrid.Font = fontForGrid;

            AddColumnsToGrid();

            SAPMMDescriptionGenerationGrid.ColumnHeadersDefaultCellStyle = GetDefaultStyle();

            SetUpSAPMMDescriptionTruncationLine();

            // Overrides the None border style set in InitializeComponent.
            SAPMMDescriptionGenerationGrid.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            SAPMMDescriptionGenerationGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

            SAPMMDescriptionGenerationGrid.CellContentClick += SAPMMDescriptionGridCellContentClick;

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Commits the pending cell edit as soon as cell content is clicked, so a toggled checkbox
        /// holds its new value at once instead of after the cell loses focus.
        /// </summary>
        void SAPMMDescriptionGridCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            SAPMMDescriptionGenerationGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Column order is error icon, item number, description, checkbox. Cells elsewhere are
        /// reached by column name, so order affects only the layout.
        /// </summary>
        private void AddColumnsToGrid()
        {
            ConfigureErrorProviderColumn();
            ConfigureSparePartNumberColumn();
            ConfigureSAPMMDescriptionColumn();
            ConfigureCheckBoxColumn();
        }

        /// <summary>
        /// Sets the grid font on the grid's current header style object and returns that same
        /// object, rather than building a new style.
        /// </summary>
        private DataGridViewCellStyle GetDefaultStyle()
        {
            var defaultStyle = SAPMMDescriptionGenerationGrid.ColumnHeadersDefaultCellStyle;
            defaultStyle.Font = fontForGrid;
            return defaultStyle;
        }

        /// <summary>
        /// Narrow, header-less column whose cells carry ErrorText. The icon is shown because
        /// ShowCellErrors is turned on in InitializeGrid.
        /// </summary>
        private void ConfigureErrorProviderColumn()
        {
            var errorProviderColumn = new DataGridViewTextBoxColumn
                                          {
                                              Name = ErrorProviderColumn,
                                              HeaderText = string.Empty,
                                              Width = 22,
                                              ReadOnly = true,
                                              DefaultCellStyle = GetDefaultStyle()
                                          };

            SAPMMDescriptionGenerationGrid.Columns.Add(errorProviderColumn);
        }

        private void ConfigureSparePartNumberColumn()
        {
            var sparePartNumberColumn = new DataGridViewTextBoxColumn
                                            {
                                                Name = SparePartNumberColumn,
                                                HeaderText = string.Empty,
                                                Width = 50,
                                                ReadOnly = true,
                                                DefaultCellStyle = GetDefaultStyle()
                                            };

            SAPMMDescriptionGenerationGrid.Columns.Add(sparePartNumberColumn);
        }

        /// <summary>
        /// Read-only at cell level, so descriptions change only through the buttons and segment
        /// boxes, never by typing in the grid.
        /// </summary>
        private void ConfigureSAPMMDescriptionColumn()
        {
            var dataColumn = new DataGridViewTextBoxColumn
                                 {
                                     MaxInputLength = 100,
                                     HeaderText = CharachterCountNumbers,
                                     Name = SAPMMDescriptionColumn,
                                     Width = 600,
                                     ReadOnly = true,
                                     DefaultCellStyle = GetDefaultStyle(),
                                     Resizable = DataGridViewTriState.True
                                 };

            SAPMMDescriptionGenerationGrid.Columns.Add(dataColumn);
        }

        /// <summary>
        /// The only column the user can toggle. It mirrors the row selection, and GetSelectedRows
        /// reads it.
        /// </summary>
        private void ConfigureCheckBoxColumn()
        {
            var checkBoxColumn = new DataGridViewCheckBoxColumn
                                     {
                                         Name = CheckBoxColumn,
                                         HeaderText = string.Empty,
                                         Width = 20,
                                         DefaultCellStyle = GetDefaultStyle()
                                     };

            SAPMMDescriptionGenerationGrid.Columns.Add(checkBoxColumn);
        }

        /// <summary>
        /// Passes the configured truncation threshold and the description column's index to the
        /// grid. It returns early if that column has not been added yet.
        /// </summary>
        private void SetUpSAPMMDescriptionTruncationLine()
        {
            if ((SAPMMDescriptionGenerationGrid == null) || (SAPMMDescriptionGenerationGrid.Columns[SAPMMDescriptionColumn] == null))
                return;

            var sapMMColumnIndex = SAPMMDescriptionGenerationGrid.Columns[SAPMMDescriptionColumn].Index;

            SAPMMDescriptionGenerationGrid.InitializeTruncationLine(SAPMMDescriptionConfiguration.GetInstance().TruncationThreshold, sapMMColumnIndex);
        }

        /// <summary>
        /// Segments are loaded from the database for each spare part before its row is added. The
        /// row shows EditedDescription, which presumably depends on them.
        /// </summary>
        private void PopulateGrid()
        {
            Cursor = Cursors.WaitCursor;
            
            var helper = new SparePartsHelper();
            var spareParts = helper.GetSparePartsOfSpir(spir);

            foreach (var sparePart in spareParts)
            {
                sparePart.SpareAdvices.SAPMMDescription.LazyLoadSegments(DatabaseBus.GetDatabase());
                AddRowToGrid(sparePart);
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Rows.Add() returns the index of the new row, which the populate methods use to address
        /// its cells by column name and index.
        /// </summary>
        private void AddRowToGrid(SP sparePart)
        {
            var rowIndex = SAPMMDescriptionGenerationGrid.Rows.Add();

            PopulateSparePartNumberColumn(sparePart, rowIndex);
            PopulateSparePartColumn(sparePart, rowIndex);

            SetRowBackgroundColor(SAPMMDescriptionGenerationGrid.Rows[rowIndex]);
        }

        private void PopulateSparePartNumberColumn(SP sparePart, int rowIndex)
        {
            var spareItemNr = sparePart.SpareAdvices.SPIRItemNo;
            // The item number is used as the format string, so a "{0}" inside it becomes the
            // one-based row number. For example, "{0}" on the third row gives "3", while "A-12"
            // stays "A-12". A stray brace in the number would make string.Format throw.
            SAPMMDescriptionGenerationGrid[SparePartNumberColumn, rowIndex].Value = string.Format(spareItemNr, rowIndex + 1);
        }

        private void PopulateSparePartColumn(SP sparePart, int rowIndex)
        {
            var sapMMDescription = sparePart.SpareAdvices.SAPMMDescription;

            // The row Tag is the link between a row and its description that every later handler
            // relies on.
            SAPMMDescriptionGenerationGrid.Rows[rowIndex].Tag = sapMMDescription;
            // Imported descriptions get a warning icon. Others get empty text, which hides the
            // icon.
            SAPMMDescriptionGenerationGrid[ErrorProviderColumn, rowIndex].ErrorText = sapMMDescription.IsAscSegmentImport
                                                                                 ? ESPIRText.SAPMMDescriptionImportedTitleWarning
                                                                                 : string.Empty;
            SAPMMDescriptionGenerationGrid[SAPMMDescriptionColumn, rowIndex].Value = sapMMDescription.EditedDescription;
        }

        /// <summary>
        /// Returns the cached list when there is one. Otherwise it rebuilds it from the checkboxes,
        /// counting null values as unchecked. Callers see the same list instance until
        /// RowStateChanged clears the cache.
        /// </summary>
        private List<DataGridViewRow> GetSelectedRows()
        {
            if (selectedRows != null) return selectedRows;

            selectedRows = new List<DataGridViewRow>();

            foreach (DataGridViewRow row in SAPMMDescriptionGenerationGrid.Rows)
            {
                if ((row.Cells[CheckBoxColumn].Value != null) && ((bool) row.Cells[CheckBoxColumn].Value))
                    selectedRows.Add(row);
            }

            return selectedRows;
        }

        private void DeselectAllRows()
        {
            SAPMMDescriptionGenerationGrid.ClearSelection();
        }

        /// <summary>
        /// Saves every row's description, changed or not and selected or not, then clears
        /// dataHasChanged.
        /// </summary>
        private void SaveSAPMMDescriptions()
        {
            SAPMMDescription sapMMDescription;
            foreach (DataGridViewRow row in SAPMMDescriptionGenerationGrid.Rows)
            {
                sapMMDescription = row.Tag as SAPMMDescription;
                if (sapMMDescription != null)
                    sapMMDescription.Save(DatabaseBus.GetDatabase());
            }

            dataHasChanged = false;
        }

        /// <summary>
        /// Each selected row gets its own synchronizer with this form subscribed. Because Update
        /// always continues, WasContinued decides whether Regenerate runs. A row without a
        /// description stops the loop with an exception, and rows before it stay processed.
        /// </summary>
        private void RegenerateSAPMMDescriptions()
        {
            Cursor = Cursors.WaitCursor;

            var selectedRows = GetSelectedRows();
            foreach (var row in selectedRows)
            {
                var sapMMDescription = row.Tag as SAPMMDescription;
                if (sapMMDescription == null)
                    throw new UnassignedSAPMMDescriptionRowException(row.Index);

                var synchronizer = new SAPMMDescriptionSynchronizer(sapMMDescription, DatabaseBus.GetDatabase());
                synchronizer.Subscribe(this);
                synchronizer.Synchronize();

                if(synchronizer.WasContinued)
                    sapMMDescription.Regenerate(DatabaseBus.GetDatabase());

                RefreshRowData(sapMMDescription, row);
            }

            // Set even when no rows were selected.
            dataHasChanged = true;

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Recomputes the truncated text, then shows EditedDescription. A too-long result gets an
        /// error icon and blocks saving, and its row color is left as it was. Otherwise the import
        /// warning or no error is shown and the row is recolored.
        /// </summary>
        private void RefreshRowData(SAPMMDescription sapMMDescription, DataGridViewRow row)
        {
            sapMMDescription.UpdateTruncatedDescription();

            row.Cells[SAPMMDescriptionColumn].Value = sapMMDescription.EditedDescription;
            if (sapMMDescription.EditedTextIsTooLong)
            {
                row.Cells[ErrorProviderColumn].ErrorText = ESPIRText.SAPMMDescriptionTooLongToStore;
                allowSave = false;
            }
            else
            {
                row.Cells[ErrorProviderColumn].ErrorText = sapMMDescription.IsAscSegmentImport
                                                               ? ESPIRText.SAPMMDescriptionImportedTitleWarning
                                                               : string.Empty;
                SetRowBackgroundColor(row);
            }
        }

        /// <summary>
        /// Only called after SelectedSAPMMDescription was checked for null, which guarantees
        /// SelectedRow is not null here.
        /// </summary>
        private void UpdateSelectedSAPMMDescription()
        {
            var sapMMDescription = SelectedRow.Tag as SAPMMDescription;
            if (sapMMDescription == null) return;

            RefreshRowData(sapMMDescription, SelectedRow);
        }

        /// <summary>
        /// Labels show each configured segment's type description, cut to 45 characters, plus a
        /// colon.
        /// </summary>
        private void SAPMMDescriptionGenerationFormLoad(object sender, EventArgs e)
        {
            SAPMMDescriptionGenerationGrid.ClearSelection();
            Segment1TextBox.Text = string.Empty;
            Segment2TextBox.Text = string.Empty;
            Segment3TextBox.Text = string.Empty;
            Segment4TextBox.Text = string.Empty;

            var configuration = SAPMMDescriptionConfiguration.GetInstance();

            Segment1Label.Text = BOFunctions.Truncate(configuration.Segment1.TypeDescription(), 45) + ":";
            Segment2Label.Text = BOFunctions.Truncate(configuration.Segment2.TypeDescription(), 45) + ":";
            Segment3Label.Text = BOFunctions.Truncate(configuration.Segment3.TypeDescription(), 45) + ":";
            Segment4Label.Text = BOFunctions.Truncate(configuration.Segment4.TypeDescription(), 45) + ":";
        }

        /// <summary>
        /// Refuses to save while a too-long description is pending. dataHasChanged is cleared
        /// before Close so the closing handler does not ask again.
        /// </summary>
        private void SaveButtonClick(object sender, EventArgs e)
        {
            if (!allowSave)
            {
                ShowNotAllowedToSaveWarning();
                return;
            }


            Cursor = Cursors.WaitCursor;

            SaveSAPMMDescriptions();
            DeselectAllRows();

            dataHasChanged = false;
            ToggleButtons();

            Cursor = Cursors.Default;

            Close();
        }

        private void ShowNotAllowedToSaveWarning()
        {
            CYMessageBox.Show(ESPIRText.SAPMMDescriptionTooLongToStoreWarning, Application.ProductName,
                              CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
        }

        private void CancelButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Starts with OK. With unsaved changes it asks the user, comparing the message box's
        /// string result case-insensitively: "yes" closes with OK, and anything else cancels the
        /// close and sets DialogResult to Cancel.
        /// </summary>
        private void SAPMMDescriptionGenerationFormFormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult = DialogResult.OK;
            if (!dataHasChanged) return;


            var messageBoxResult = CYMessageBox.Show(ESPIRText.DialogCancelMessageUnsavedChanges,
                                                     Application.ProductName,
                                                     CYMessageBox.CYButtons.YesNo,
                                                     CYMessageBox.CYIcon.Question);

            DialogResult = (messageBoxResult.ToLowerInvariant().Equals("yes")) ? DialogResult.OK : DialogResult.Cancel;
            e.Cancel = !messageBoxResult.ToLowerInvariant().Equals("yes");
        }

        /// <summary>
        /// Clear, Regenerate and Re-sync need at least one ticked row. Save follows dataHasChanged.
        /// </summary>
        private void ToggleButtons()
        {
            var selectedRows = GetSelectedRows();

            ClearButton.Enabled = GenerateButton.Enabled = ResyncButton.Enabled = (selectedRows.Count >= 1);
            SaveButton.Enabled = dataHasChanged;
        }

        /// <summary>
        /// Asks for confirmation only when a selected row has hand-edited segments. Declining still
        /// refreshes the segment boxes and buttons. allowSave is reset first so that only this
        /// run's results can block saving.
        /// </summary>
        private void GenerateButtonClick(object sender, EventArgs e)
        {
            var proceedToRegenerate = true;
            allowSave = true;

            if (SelectedRowsAreEdited())
            {
                var messageBoxResult = CYMessageBox.Show(string.Format(ESPIRText.SAPMMDescriptionAllowRegenerationOrClearing, "regenerate"),
                              Application.ProductName,
                              CYMessageBox.CYButtons.YesNo,
                              CYMessageBox.CYIcon.Question);

                proceedToRegenerate = messageBoxResult.ToLowerInvariant().Equals("yes");
            }

            if (proceedToRegenerate)
                RegenerateSAPMMDescriptions();

            PopulateSegmentTextBoxes();
            ToggleButtons();
        }

        /// <summary>
        /// True as soon as any selected row's description has edited segments. Rows without a
        /// description are skipped.
        /// </summary>
        private bool SelectedRowsAreEdited()
        {
            var selectedRows = GetSelectedRows();
            foreach (var row in selectedRows)
            {
                var descriptionInRow = row.Tag as SAPMMDescription;
                if ((descriptionInRow != null) && descriptionInRow.HasEditedSegments)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Same confirmation rule as Regenerate, with "clear" put into the shared message.
        /// </summary>
        private void ClearButtonClick(object sender, EventArgs e)
        {
            var proceedToClear = true;

            if (SelectedRowsAreEdited())
            {
                var messageBoxResult = CYMessageBox.Show(string.Format(ESPIRText.SAPMMDescriptionAllowRegenerationOrClearing, "clear"),
                              Application.ProductName,
                              CYMessageBox.CYButtons.YesNo,
                              CYMessageBox.CYIcon.Question);

                proceedToClear = messageBoxResult.ToLowerInvariant().Equals("yes");
            }

            if (proceedToClear)
                ClearSAPMMDescriptions();

            PopulateSegmentTextBoxes();
            ToggleButtons();
        }

        /// <summary>
        /// Shows TruncatedDescription after clearing, removes any error icon and recolors the row.
        /// Rows without a description are skipped and do not mark the data as changed.
        /// </summary>
        private void ClearSAPMMDescriptions()
        {
            var selectedRows = GetSelectedRows();
            foreach (var row in selectedRows)
            {
                var sapMMDescription = row.Tag as SAPMMDescription;
                if (sapMMDescription != null)
                {
                    sapMMDescription.Clear();
                    row.Cells[SAPMMDescriptionColumn].Value = sapMMDescription.TruncatedDescription;
                    row.Cells[ErrorProviderColumn].ErrorText = string.Empty;
                    SetRowBackgroundColor(row);
                    dataHasChanged = true;
                }
            }
        }

        private void SelectAllButton_Click(object sender, EventArgs e)
        {
            SelectAllRows();
        }

        private void UnselectAllButton_Click(object sender, EventArgs e)
        {
            DeselectAllRows();
        }

        /// <summary>
        /// Shows the main bulk description only when exactly one row is ticked. In any other case
        /// the box is just emptied.
        /// </summary>
        private void PopulateMainBulkDescription()
        {
            if (isInitializing) return;

            MainBulkDescriptionTextBox.Text = string.Empty;

            var selectedRows = GetSelectedRows();
            if (selectedRows.Count != 1) return;

            var sapMMDescription = selectedRows[0].Tag as SAPMMDescription;
            if (sapMMDescription == null) return;

            MainBulkDescriptionTextBox.Text = sapMMDescription.MainBulkDescription;

            ToggleButtons();
        }

        /// <summary>
        /// Segment boxes show values only for exactly one selected row. Otherwise they are cleared
        /// and disabled. When the description has a main bulk description, that text is shown and
        /// the segment boxes stay disabled. Otherwise each segment that exists fills its box,
        /// enables it per configuration and colors it by state.
        /// </summary>
        private void PopulateSegmentTextBoxes()
        {
            if (isInitializing) return;

            ClearSegmentTextBoxes();

            SAPMMDescription sapMMDescription = null;
            var selectedRows = GetSelectedRows();
            if (selectedRows.Count == 1)
                sapMMDescription = selectedRows[0].Tag as SAPMMDescription;

            if (!EnableSegmentTextBoxes(sapMMDescription))
            {
                DisableSegmentTextBoxes();
                return;
            }

            if (sapMMDescription.HasMainBulkDescription)
            {
                MainBulkDescriptionTextBox.Text = sapMMDescription.MainBulkDescription;
            }
            else
            {
                if (sapMMDescription.Segment1 != null)
                {
                    Segment1TextBox.Text = sapMMDescription.Segment1.EditedValue;
                    Segment1TextBox.Enabled = sapMMDescription.Configuration.Segment1.IsEditable;
                    Segment1TextBox.BackColor = DetermineSegmentTextBoxBackgroundColor(SelectedSAPMMDescription.Segment1);
                }

                if (sapMMDescription.Segment2 != null)
                {
                    Segment2TextBox.Text = sapMMDescription.Segment2.EditedValue;
                    Segment2TextBox.Enabled = sapMMDescription.Configuration.Segment2.IsEditable;
                    Segment2TextBox.BackColor = DetermineSegmentTextBoxBackgroundColor(SelectedSAPMMDescription.Segment2);
                }

                if (sapMMDescription.Segment3 != null)
                {
                    Segment3TextBox.Text = sapMMDescription.Segment3.EditedValue;
                    Segment3TextBox.Enabled = sapMMDescription.Configuration.Segment3.IsEditable;
                    Segment3TextBox.BackColor = DetermineSegmentTextBoxBackgroundColor(SelectedSAPMMDescription.Segment3);
                }

                if (sapMMDescription.Segment4 != null)
                {
                    Segment4TextBox.Text = sapMMDescription.Segment4.EditedValue;
                    Segment4TextBox.Enabled = sapMMDescription.Configuration.Segment4.IsEditable;
                    Segment4TextBox.BackColor = DetermineSegmentTextBoxBackgroundColor(SelectedSAPMMDescription.Segment4);
                }
            }

            ToggleButtons();
        }

        /// <summary>
        /// Returns false for null so the caller disables the boxes. For a description it enables
        /// the segment boxes only when there is no main bulk description.
        /// </summary>
        private bool EnableSegmentTextBoxes(SAPMMDescription description)
        {
            if (description == null)
                return false;

            MainBulkDescriptionTextBox.Enabled = false;
            Segment1TextBox.Enabled = Segment2TextBox.Enabled = Segment3TextBox.Enabled = Segment4TextBox.Enabled = !description.HasMainBulkDescription;
            return true;
        }

        private void DisableSegmentTextBoxes()
        {
            Segment1TextBox.Enabled = Segment2TextBox.Enabled = Segment3TextBox.Enabled = Segment4TextBox.Enabled = false;
        }

        /// <summary>
        /// Silver when the segment's generation rule is not editable, yellow when it has been
        /// edited, and the window color otherwise.
        /// </summary>
        private Color DetermineSegmentTextBoxBackgroundColor(SAPMMDescriptionSegment segment)
        {
            if (!segment.SAPMMDescriptionGenerationRule.IsEditable) return disabledDataBackColor;

            return (segment.HasBeenEdited) ? editedDataBackColor : defaultDataBackColor;
        }

        private void ClearSegmentTextBoxes()
        {
            Segment1TextBox.Text = Segment2TextBox.Text = Segment3TextBox.Text = Segment4TextBox.Text = string.Empty;
            Segment1TextBox.BackColor = Segment2TextBox.BackColor = Segment3TextBox.BackColor = Segment4TextBox.BackColor = defaultDataBackColor;
        }

        /// <summary>
        /// Writes the box text into the matching segment of the single selected description, and
        /// refreshes that row and the box color. It then raises OnDataChanged, which marks a change
        /// only if the text is valid. An unknown tag falls back to Segment1.
        /// </summary>
        private void SegmentTextBoxLeave(object sender, EventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null) return;

            if (isInitializing || (SelectedSAPMMDescription == null))
                return;

            SAPMMDescriptionSegment segment;
            switch ((Segments)textBox.Tag)
            {
                case Segments.Segment2:
                    segment = SelectedSAPMMDescription.Segment2;
                    break;
                case Segments.Segment3:
                    segment = SelectedSAPMMDescription.Segment3;
                    break;
                case Segments.Segment4:
                    segment = SelectedSAPMMDescription.Segment4;
                    break;
                default:
                    segment = SelectedSAPMMDescription.Segment1;
                    break;
            }

            segment.EditedValue = textBox.Text;
            textBox.BackColor = segment.HasBeenEdited ? editedDataBackColor : defaultDataBackColor;

            allowSave = true;
            UpdateSelectedSAPMMDescription();

            OnDataChanged(sender, null);
        }

        /// <summary>
        /// Canceling keeps focus in the box until its text uses only allowed characters.
        /// </summary>
        private void SegmentTextBoxValidating(object sender, CancelEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                throw new ArgumentException("SegmentTextBoxValidating should only be used on text boxes.", "sender");
            }

            e.Cancel = !TextBoxTextIsValid(sender as TextBox);
        }

        /// <summary>
        /// Yellow when any segment has been edited. Both the row default style and each cell style
        /// are set, so a color left in a cell style cannot hide the row color.
        /// </summary>
        private void SetRowBackgroundColor(DataGridViewRow row)
        {
            var sapMMDescription = row.Tag as SAPMMDescription;
            var rowBackColor = (sapMMDescription != null) && sapMMDescription.HasEditedSegments
                                   ? editedDataBackColor
                                   : defaultDataBackColor;

            row.DefaultCellStyle.BackColor = rowBackColor;

            foreach (DataGridViewCell cell in row.Cells)
                cell.Style.BackColor = rowBackColor;
        }

        /// <summary>
        /// Clears every error on the shared provider, not just this box's, before checking. The
        /// message doubles each ampersand and turns each double space into " [SPACE]", so a space
        /// next to the ", " separator shows as a word.
        /// </summary>
        private bool TextBoxTextIsValid(TextBox textBox)
        {
            if (textBox == null)
                return false;

            errorProvider.Clear();

            var allowedChars = SAPMMDescriptionConfiguration.GetInstance().AllowedCharacters;
            var textContainsUnsupportedChars = allowedChars.ContainsUnsupportedChars(textBox.Text);
            if (textContainsUnsupportedChars)
            {
                var errorText = string.Format(@"The following characters are not permitted according to the SAP Big Rules: {0}",
                                              SAPMMDescriptionConfiguration.GetInstance().AllowedCharacters.GetFoundUnsupportedCharsAsText(", "));
                errorText = errorText.Replace("&", "&&").Replace("  ", " [SPACE]");
                errorProvider.SetError(textBox, errorText);
            }

            return !textContainsUnsupportedChars;
        }

        /// <summary>
        /// Ctrl+A selects all rows, which through RowStateChanged ticks every checkbox.
        /// </summary>
        private void SAPMMDescriptionGenerationGridKeyUp(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == (Keys.A) && (e.Control)))
            {
                SelectAllRows();
            }
        }

        private void SelectAllRows()
        {
            SAPMMDescriptionGenerationGrid.SelectAll();
        }

        /// <summary>
        /// Same confirmation flow as Regenerate, but only synchronizes the rows without
        /// regenerating them.
        /// </summary>
        private void ResyncButtonClick(object sender, EventArgs e)
        {
            var performResync = true;
            allowSave = true;

            if (SelectedRowsAreEdited())
            {
                var messageBoxResult = CYMessageBox.Show(string.Format(ESPIRText.SAPMMDescriptionAllowRegenerationOrClearing, "resynchronize"),
                              Application.ProductName,
                              CYMessageBox.CYButtons.YesNo,
                              CYMessageBox.CYIcon.Question);

                performResync = messageBoxResult.ToLowerInvariant().Equals("yes");
            }

            if (performResync)
            {
                Cursor = Cursors.WaitCursor;
                Resync();
                Cursor = Cursors.Default;
            }

            PopulateSegmentTextBoxes();
            ToggleButtons();
        }

        /// <summary>
        /// Like RegenerateSAPMMDescriptions without the Regenerate step.
        /// PopulateMainBulkDescription runs for each row but fills the box only when one row is
        /// selected.
        /// </summary>
        private void Resync()
        {
            var selectedRows = GetSelectedRows();
            foreach (var row in selectedRows)
            {
                var sapMMDescription = row.Tag as SAPMMDescription;
                if (sapMMDescription == null)
                    throw new UnassignedSAPMMDescriptionRowException(row.Index);

                var synchronizer = new SAPMMDescriptionSynchronizer(sapMMDescription, DatabaseBus.GetDatabase());
                synchronizer.Subscribe(this);
                synchronizer.Synchronize();

                RefreshRowData(sapMMDescription, row);

                PopulateMainBulkDescription();
            }

            dataHasChanged = true;
        }

        private void MainBulkDescriptionTextBoxLeave(object sender, EventArgs e)
        {
            OnDataChanged(sender, null);
        }

        private void MainBulkDescriptionTextBoxValidating(object sender, CancelEventArgs e)
        {
            e.Cancel = !TextBoxTextIsValid(sender as TextBox);
        }

        /// <summary>
        /// Runs once for each row whose state changes. It keeps the checkbox equal to the selection
        /// and drops the cached list when they differ. Segment boxes and buttons are refreshed only
        /// while fewer than three rows are selected, which covers moving into and out of a single
        /// selection without doing that work for every row of a large selection.
        /// </summary>
        private void SAPMMDescriptionGenerationGrid_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            if (sender == null || isInitializing)
                return;

            var row = e.Row;
            
            if (row.Cells[CheckBoxColumn].Value == null || (((bool) row.Cells[CheckBoxColumn].Value) != row.Selected))
            {
                row.Cells[CheckBoxColumn].Value = row.Selected;
                selectedRows = null;
            }

            if (SAPMMDescriptionGenerationGrid.SelectedRows.Count < 3)
            {
                PopulateSegmentTextBoxes();
                ToggleButtons();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places all controls and wires their events. Several grid settings made here
        /// are later overridden by InitializeGrid.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var alternatingRowsCellStyle = new DataGridViewCellStyle();
            var columnHeadersCellStyle = new DataGridViewCellStyle();
            var rowHeadersCellStyle = new DataGridViewCellStyle();
            var resources = new ComponentResourceManager(typeof(SAPMMDescriptionGenerationForm));
            Segment4Label = new Label();
            Segment3Label = new Label();
            Segment2Label = new Label();
            Segment1Label = new Label();
            Segment3TextBox = new TextBox();
            Segment1TextBox = new TextBox();
            Segment4TextBox = new TextBox();
            Segment2TextBox = new TextBox();
            ClearButton = new Button();
            GenerateButton = new Button();
            UnselectAllButton = new Button();
            SelectAllButton = new Button();
            DoCancelButton = new Button();
            SaveButton = new Button();
            errorProvider = new ErrorProvider(components);
            MainBulkDescriptionLabel = new Label();
            MainBulkDescriptionTextBox = new TextBox();
            ResyncButton = new Button();
            SAPMMDescriptionGenerationGrid = new VistaGrid();
            ((ISupportInitialize)(errorProvider)).BeginInit();
            ((ISupportInitialize)(SAPMMDescriptionGenerationGrid)).BeginInit();
            SuspendLayout();

            Segment4Label.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Segment4Label.AutoSize = true;
            Segment4Label.Location = new Point(12, 454);
            Segment4Label.Name = "Segment4Label";
            Segment4Label.Size = new Size(96, 13);
            Segment4Label.TabIndex = 30;
            Segment4Label.Text = "Segement 4 Label:";

            Segment3Label.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Segment3Label.AutoSize = true;
            Segment3Label.Location = new Point(12, 428);
            Segment3Label.Name = "Segment3Label";
            Segment3Label.Size = new Size(96, 13);
            Segment3Label.TabIndex = 29;
            Segment3Label.Text = "Segement 3 Label:";

            Segment2Label.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Segment2Label.AutoSize = true;
            Segment2Label.Location = new Point(12, 402);
            Segment2Label.Name = "Segment2Label";
            Segment2Label.Size = new Size(96, 13);
            Segment2Label.TabIndex = 28;
            Segment2Label.Text = "Segement 2 Label:";

            Segment1Label.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Segment1Label.AutoSize = true;
            Segment1Label.Location = new Point(12, 376);
            Segment1Label.Name = "Segment1Label";
            Segment1Label.Size = new Size(96, 13);
            Segment1Label.TabIndex = 27;
            Segment1Label.Text = "Segement 1 Label:";

            Segment3TextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Segment3TextBox.Location = new Point(243, 425);
            Segment3TextBox.Name = "Segment3TextBox";
            Segment3TextBox.Size = new Size(310, 20);
            Segment3TextBox.TabIndex = 23;
            Segment3TextBox.Leave += SegmentTextBoxLeave;
            Segment3TextBox.Validating += SegmentTextBoxValidating;

            Segment1TextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Segment1TextBox.Location = new Point(243, 373);
            Segment1TextBox.Name = "Segment1TextBox";
            Segment1TextBox.Size = new Size(310, 20);
            Segment1TextBox.TabIndex = 21;
            Segment1TextBox.Leave += SegmentTextBoxLeave;
            Segment1TextBox.Validating += SegmentTextBoxValidating;

            Segment4TextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Segment4TextBox.Location = new Point(243, 451);
            Segment4TextBox.Name = "Segment4TextBox";
            Segment4TextBox.Size = new Size(310, 20);
            Segment4TextBox.TabIndex = 24;
            Segment4TextBox.Leave += SegmentTextBoxLeave;
            Segment4TextBox.Validating += SegmentTextBoxValidating;

            Segment2TextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Segment2TextBox.Location = new Point(243, 399);
            Segment2TextBox.Name = "Segment2TextBox";
            Segment2TextBox.Size = new Size(310, 20);
            Segment2TextBox.TabIndex = 22;
            Segment2TextBox.Leave += SegmentTextBoxLeave;
            Segment2TextBox.Validating += SegmentTextBoxValidating;

            ClearButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ClearButton.Location = new Point(741, 154);
            ClearButton.Name = "ClearButton";
            ClearButton.Size = new Size(103, 22);
            ClearButton.TabIndex = 20;
            ClearButton.Text = "Clear";
            ClearButton.UseVisualStyleBackColor = true;
            ClearButton.Click += ClearButtonClick;

            GenerateButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            GenerateButton.Location = new Point(741, 98);
            GenerateButton.Name = "GenerateButton";
            GenerateButton.Size = new Size(103, 22);
            GenerateButton.TabIndex = 19;
            GenerateButton.Text = "Regenerate";
            GenerateButton.UseVisualStyleBackColor = true;
            GenerateButton.Click += GenerateButtonClick;

            UnselectAllButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            UnselectAllButton.Location = new Point(741, 40);
            UnselectAllButton.Name = "UnselectAllButton";
            UnselectAllButton.Size = new Size(103, 22);
            UnselectAllButton.TabIndex = 18;
            UnselectAllButton.Text = "Unselect All";
            UnselectAllButton.UseVisualStyleBackColor = true;
            UnselectAllButton.Click += UnselectAllButton_Click;

            SelectAllButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            SelectAllButton.Location = new Point(741, 12);
            SelectAllButton.Name = "SelectAllButton";
            SelectAllButton.Size = new Size(103, 22);
            SelectAllButton.TabIndex = 17;
            SelectAllButton.Text = "Select All";
            SelectAllButton.UseVisualStyleBackColor = true;
            SelectAllButton.Click += SelectAllButton_Click;

            DoCancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            DoCancelButton.DialogResult = DialogResult.Cancel;
            DoCancelButton.Location = new Point(759, 449);
            DoCancelButton.Name = "DoCancelButton";
            DoCancelButton.Size = new Size(85, 22);
            DoCancelButton.TabIndex = 26;
            DoCancelButton.Text = "Cancel";
            DoCancelButton.UseVisualStyleBackColor = true;
            DoCancelButton.Click += CancelButtonClick;

            SaveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            SaveButton.Location = new Point(656, 449);
            SaveButton.Name = "SaveButton";
            SaveButton.Size = new Size(97, 22);
            SaveButton.TabIndex = 25;
            SaveButton.Text = "Save && Close";
            SaveButton.UseVisualStyleBackColor = true;
            SaveButton.Click += SaveButtonClick;

            errorProvider.ContainerControl = this;

            MainBulkDescriptionLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            MainBulkDescriptionLabel.AutoSize = true;
            MainBulkDescriptionLabel.Location = new Point(12, 350);
            MainBulkDescriptionLabel.Name = "MainBulkDescriptionLabel";
            MainBulkDescriptionLabel.Size = new Size(113, 13);
            MainBulkDescriptionLabel.TabIndex = 31;
            MainBulkDescriptionLabel.Text = "Main Bulk Description:";

            MainBulkDescriptionTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            MainBulkDescriptionTextBox.Enabled = false;
            MainBulkDescriptionTextBox.Location = new Point(243, 347);
            MainBulkDescriptionTextBox.Name = "MainBulkDescriptionTextBox";
            MainBulkDescriptionTextBox.Size = new Size(310, 20);
            MainBulkDescriptionTextBox.TabIndex = 32;
            MainBulkDescriptionTextBox.Leave += MainBulkDescriptionTextBoxLeave;
            MainBulkDescriptionTextBox.Validating += MainBulkDescriptionTextBoxValidating;

            ResyncButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ResyncButton.Location = new Point(741, 126);
            ResyncButton.Name = "ResyncButton";
            ResyncButton.Size = new Size(103, 22);
            ResyncButton.TabIndex = 33;
            ResyncButton.Text = "Re-sync";
            ResyncButton.UseVisualStyleBackColor = true;
            ResyncButton.Click += ResyncButtonClick;

            SAPMMDescriptionGenerationGrid.AllowEdit = false;
            SAPMMDescriptionGenerationGrid.AllowSelectionChange = true;
            SAPMMDescriptionGenerationGrid.AllowUserToAddRows = false;
            SAPMMDescriptionGenerationGrid.AllowUserToDeleteRows = false;
            SAPMMDescriptionGenerationGrid.AllowUserToResizeColumns = false;
            SAPMMDescriptionGenerationGrid.AllowUserToResizeRows = false;
            alternatingRowsCellStyle.Font = new Font("Courier New", 9.75F);
            SAPMMDescriptionGenerationGrid.AlternatingRowsDefaultCellStyle = alternatingRowsCellStyle;
            SAPMMDescriptionGenerationGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            SAPMMDescriptionGenerationGrid.BorderStyle = BorderStyle.Fixed3D;
            SAPMMDescriptionGenerationGrid.CellBorderStyle = DataGridViewCellBorderStyle.None;
            columnHeadersCellStyle.BackColor = SystemColors.Control;
            columnHeadersCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            columnHeadersCellStyle.ForeColor = SystemColors.WindowText;
            columnHeadersCellStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersCellStyle.SelectionForeColor = SystemColors.HighlightText;
            SAPMMDescriptionGenerationGrid.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
            SAPMMDescriptionGenerationGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            SAPMMDescriptionGenerationGrid.ColumnPropertiesRecovery = null;
            SAPMMDescriptionGenerationGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
            SAPMMDescriptionGenerationGrid.Location = new Point(12, 12);
            SAPMMDescriptionGenerationGrid.Name = "SAPMMDescriptionGenerationGrid";
            SAPMMDescriptionGenerationGrid.ReadOnly = true;
            rowHeadersCellStyle.BackColor = SystemColors.Control;
            rowHeadersCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            rowHeadersCellStyle.ForeColor = SystemColors.WindowText;
            rowHeadersCellStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeadersCellStyle.SelectionForeColor = SystemColors.HighlightText;
            SAPMMDescriptionGenerationGrid.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
            SAPMMDescriptionGenerationGrid.RowHeadersVisible = false;
            SAPMMDescriptionGenerationGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            SAPMMDescriptionGenerationGrid.RowTemplate.Height = 18;
            SAPMMDescriptionGenerationGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            SAPMMDescriptionGenerationGrid.Size = new Size(722, 320);
            SAPMMDescriptionGenerationGrid.TabIndex = 16;
            SAPMMDescriptionGenerationGrid.RowStateChanged += SAPMMDescriptionGenerationGrid_RowStateChanged;
            SAPMMDescriptionGenerationGrid.KeyUp += SAPMMDescriptionGenerationGridKeyUp;

            AcceptButton = SaveButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = DoCancelButton;
            ClientSize = new Size(856, 481);
            Controls.Add(ResyncButton);
            Controls.Add(MainBulkDescriptionTextBox);
            Controls.Add(MainBulkDescriptionLabel);
            Controls.Add(Segment4Label);
            Controls.Add(Segment3Label);
            Controls.Add(Segment2Label);
            Controls.Add(Segment1Label);
            Controls.Add(Segment3TextBox);
            Controls.Add(Segment1TextBox);
            Controls.Add(Segment4TextBox);
            Controls.Add(Segment2TextBox);
            Controls.Add(ClearButton);
            Controls.Add(GenerateButton);
            Controls.Add(UnselectAllButton);
            Controls.Add(SelectAllButton);
            Controls.Add(DoCancelButton);
            Controls.Add(SaveButton);
            Controls.Add(SAPMMDescriptionGenerationGrid);
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MinimumSize = new Size(560, 296);
            Name = "SAPMMDescriptionGenerationForm";
            ShowInTaskbar = false;
            FormClosing += SAPMMDescriptionGenerationFormFormClosing;
            Load += SAPMMDescriptionGenerationFormLoad;
            ((ISupportInitialize)(errorProvider)).EndInit();
            ((ISupportInitialize)(SAPMMDescriptionGenerationGrid)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        
        /// <summary>
        /// Signature of OnDataChanged. Its raisers in this form pass null as the event arguments.
        /// </summary>
        public delegate void DataChangedHandler(object sender, EventArgs e);

        /// <summary>
        /// Thrown when a selected row's Tag holds no SAPMMDescription. The message carries the
        /// zero-based row index.
        /// </summary>
        private class UnassignedSAPMMDescriptionRowException : Exception
        {
            public UnassignedSAPMMDescriptionRowException(int rowIndex)
                : base(string.Format("The SAP MM Description was not assigned to the row with index {0} of the data-grid.", rowIndex))
            { }
        }

        /// <summary>
        /// Stored in each segment box's Tag to say which of the four segments the box edits.
        /// </summary>
        private enum Segments
        {
            Segment1,
            Segment2,
            Segment3,
            Segment4
        }   

        /// <summary>
        /// Collects the spare parts of all of a Spir's equipment and sub-equipment. Parts with the
        /// same SPIRItemNo are kept once, the first one found wins, and the list is ordered by that
        /// item number with the default string comparer, so "10" comes before "9".
        /// </summary>
        private class SparePartsHelper
        {
            readonly EquipmentBus equipmentBus = new EquipmentBus();
            readonly SPBus spBus = new SPBus();
            readonly SortedDictionary<string, SP> foundSpareParts = new SortedDictionary<string, SP>();

            public List<SP> GetSparePartsOfSpir(Spir spir)
            {
                var result = new List<SP>();

                GetSpareParts(spir.Equipments, spir);
                foreach (var item in foundSpareParts)
                    result.Add(item.Value);


                return result;
            }

            /// <summary>
            /// Recursive. Equipment that is not fully loaded first gets its sub-equipment walked,
            /// so those parts are found before its own, and then has its spare parts loaded. Fully
            /// loaded equipment keeps the spare parts it already has. Each part that is not fully
            /// loaded is fetched in full before its item number is checked.
            /// </summary>
            private void GetSpareParts(EquipmentList equipmentList, Spir selectedSpir)
            {
                SP sparePart;

                foreach (Equipment equipment in equipmentList)
                {
                    if (!equipment.IsFull)
                    {
                        if (equipmentBus.GetSubEquipmentList(equipment.SpirEquipID).Count != 0)
                        {
                            equipment.SubEquipment = equipmentBus.GetSubEquipment(equipment.SpirEquipID);
                            GetSpareParts(equipment.SubEquipment, selectedSpir);
                        }
                        equipment.Spareparts = spBus.GetTreeviewSP(selectedSpir.SpirID, equipment.SpirEquipID, string.Empty);
                    }

                    if (equipment.Spareparts != null)
                        foreach (SP sp in equipment.Spareparts)
                        {
                            sparePart = sp;

                            if (!sp.IsFull)
                            {
                                sparePart = spBus.GetFullSP(selectedSpir.SpirID, equipment.SpirEquipID,
                                                            sp.SpareParts.SparepartID);
                            }


                            if (!foundSpareParts.ContainsKey(sparePart.SpareAdvices.SPIRItemNo))
                                foundSpareParts.Add(sparePart.SpareAdvices.SPIRItemNo, sparePart);
                        }
                }
            }
        }
    }
}
