/*
 * Lets the user review and edit, in a grid, the equipment of the SPIR selected in the parent
 * overview screen. Each equipment gets one row, and sub-equipment is listed depth-first under its
 * parent, indented by "-->" per level. On load the columns are built, the object-type and
 * classification lookups are read into the combo columns, and then the rows are added, so that row
 * i always belongs to equipmentList[i]. OK writes each row back into its Equipment, saves it
 * through EquipmentBus, and copies the changed fields onto the matching node in the parent's tree
 * view. While editing, KeyPress or SelectedIndexChanged handlers are hooked onto the grid's
 * editing controls, guarded by the shared isHandleAdded flag that CellClick resets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ObmeRex;
using Espir_Properties;
using Espir_Properties.Security;

namespace Rentetix
{
    using Components;

    public class frmCodeEquip : Form
    {
        #region Constants

        /// <summary>
        /// Each text serves both as header text and as the column Name, so cells are addressed by
        /// these strings, as in dgvEquipments[DescriptionColumnText, row].
        /// </summary>
        private const string ModelOrTypeNoColumnText = "Model/Type No";
        private const string DescriptionColumnText = "Description";
        private const string PenaltyCostColumnText = "Penalty cost/day";
        private const string ClassificationColumnText = "Classification";
        private const string PlantUnitCodeColumnText = "Plant Unit Code";
        private const string ObjectTextColumnText = "Object Text";
        private const string ObjectTypeColumnText = "Object Type";
        private const string ObjectButtonColumnText = "ObjButton";

        #endregion

        #region Fields

        private IContainer components;
        public Button cmdCancel;
        public Button cmdOK;
        private VistaGrid dgvEquipments;
        private ErrorProvider errorProvider;

        private readonly EquipmentBus equipmentBus = new EquipmentBus();
        private readonly BaseTablesBus baseTablesBus = new BaseTablesBus();

        /// <summary>
        /// Holds the Equipment objects in the same order as the grid rows: entry i belongs to row
        /// i, and SaveEquipment relies on this through IndexOf.
        /// </summary>
        private readonly List<Equipment> equipmentList = new List<Equipment>();

        /// <summary>
        /// Supplies the selected SPIR, and the tree view whose nodes RefreshEquipment updates after
        /// saving.
        /// </summary>
        private readonly mdiOverview parentScreen;
        /// <summary>
        /// The current user's role, read once at construction. Reader makes the object type and
        /// text columns read-only and stops the "..." button from opening the picker.
        /// </summary>
        private readonly Role role;

        private readonly DataGridViewComboBoxColumn objectTypeColumn = new DataGridViewComboBoxColumn();
        private readonly DataGridViewComboBoxColumn objectTextColumn = new DataGridViewComboBoxColumn();

        private readonly DataGridViewTextBoxColumn modelOrTypeNoColumn = new DataGridViewTextBoxColumn();
        private readonly DataGridViewTextBoxColumn descriptionColumn = new DataGridViewTextBoxColumn();
        private readonly DataGridViewTextBoxColumn penaltyCostColumn = new DataGridViewTextBoxColumn();
        private readonly DataGridViewComboBoxColumn classificationColumn = new DataGridViewComboBoxColumn();
        private readonly DataGridViewTextBoxColumn plantUnitCodeColumn = new DataGridViewTextBoxColumn();
        private readonly DataGridViewButtonColumn objectTypeButtonColumn = new DataGridViewButtonColumn();

        /// <summary>
        /// Used in both directions: code to description when rows are filled, and description back
        /// to code when saving.
        /// </summary>
        private DataTable classificationTable = new DataTable();
        private DataTable objectTypesTable = new DataTable();

        /// <summary>
        /// Shared by the TextBox and ComboBox hook methods. It is set once a handler is attached
        /// and cleared by CellClick on an editable column, so the next editing control can be
        /// hooked again.
        /// </summary>
        private bool isHandleAdded;

        /// <summary>
        /// Row index used by the row-filling AddEquipmentToGrid overload. It grows by one per added
        /// row, so it always equals the number of rows added so far.
        /// </summary>
        private int indexToAddEquipment;

        /// <summary>
        /// The column last clicked. CellClick sets it and TextBoxKeyPress reads it to choose which
        /// key filter applies.
        /// </summary>
        private int currentColumnIndex;

        #endregion

        #region Initialization

        #region Constructor

        public frmCodeEquip(mdiOverview parentScreen)
        {
            InitializeComponent();

            this.parentScreen = parentScreen;

            role = ESPIR_Environment.CurrentUserRole;
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid forbids adding, deleting and resizing rows, selects whole rows, and wires
        /// CellClick and CellLeave here; EditingControlShowing is wired later in InitializeGrid.
        /// cmdCancel is the form's CancelButton, so Escape also closes the form.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(frmCodeEquip));
            cmdCancel = new Button();
            cmdOK = new Button();
            errorProvider = new ErrorProvider(components);
            dgvEquipments = new VistaGrid();
            ((ISupportInitialize)errorProvider).BeginInit();
            ((ISupportInitialize)dgvEquipments).BeginInit();
            SuspendLayout();
            // 
            // cmdCancel
            // 
            cmdCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdCancel.BackColor = SystemColors.Control;
            cmdCancel.Cursor = Cursors.Default;
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.ForeColor = SystemColors.ControlText;
            cmdCancel.Location = new Point(705, 48);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.RightToLeft = RightToLeft.No;
            cmdCancel.Size = new Size(75, 23);
            cmdCancel.TabIndex = 2;
            cmdCancel.Text = "&Cancel";
            cmdCancel.UseVisualStyleBackColor = true;
            cmdCancel.Click += cmdCancel_Click;
            // 
            // cmdOK
            // 
            cmdOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdOK.BackColor = SystemColors.Control;
            cmdOK.Cursor = Cursors.Default;
            cmdOK.ForeColor = SystemColors.ControlText;
            cmdOK.Location = new Point(705, 12);
            cmdOK.Name = "cmdOK";
            cmdOK.RightToLeft = RightToLeft.No;
            cmdOK.Size = new Size(75, 23);
            cmdOK.TabIndex = 1;
            cmdOK.Text = "&OK";
            cmdOK.UseVisualStyleBackColor = true;
            cmdOK.Click += cmdOK_Click;
            // 
            // errorProvider
            // 
            errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            errorProvider.ContainerControl = this;
            // 
            // dgvEquipments
            // 
            dgvEquipments.AllowUserToAddRows = false;
            dgvEquipments.AllowUserToDeleteRows = false;
            dgvEquipments.AllowUserToResizeRows = false;
            dgvEquipments.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvEquipments.BorderStyle = BorderStyle.Fixed3D;
            dgvEquipments.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvEquipments.EditMode = DataGridViewEditMode.EditProgrammatically;
            dgvEquipments.Location = new Point(12, 12);
            dgvEquipments.MultiSelect = false;
            dgvEquipments.Name = "dgvEquipments";
            dgvEquipments.RowHeadersVisible = false;
            dgvEquipments.RowTemplate.Height = 18;
            dgvEquipments.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvEquipments.Size = new Size(687, 570);
            dgvEquipments.TabIndex = 0;
            dgvEquipments.CellClick += dgvEquipments_CellClick;
            dgvEquipments.CellLeave += dgvEquipments_CellLeave;
            // 
            // frmCodeEquip
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            CancelButton = cmdCancel;
            ClientSize = new Size(792, 585);
            Controls.Add(dgvEquipments);
            Controls.Add(cmdCancel);
            Controls.Add(cmdOK);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Location = new Point(4, 23);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(697, 333);
            Name = "frmCodeEquip";
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Show;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Review Equipment per SPIR";
            Load += frmCodeEquip_Load;
            ((ISupportInitialize)errorProvider).EndInit();
            ((ISupportInitialize)dgvEquipments).EndInit();
            ResumeLayout(false);
        }

        #endregion

        #endregion

        #region UI events

        #region Form events

        #region Load

        /// <summary>
        /// The order matters. Columns must exist before their combo item lists are filled, and the
        /// lookups must be loaded before rows are added, because rows map classification codes
        /// through classificationTable and write values the combo columns must list.
        /// </summary>
        private void frmCodeEquip_Load(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            InitializeGrid();

            LoadColumnData();

            AddEquipmentToGrid();

            Cursor = Cursors.Default;
        }

        #endregion

        #region Cancel

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region OK

        /// <summary>
        /// Saves every listed equipment, including rows that were not touched. If SaveEquipment
        /// throws, the exception leaves this loop, so later rows stay unsaved and the form stays
        /// open.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            foreach (var equipment in equipmentList)
            {
                SaveEquipment(equipment);
                RefreshEquipment(equipment);
            }

            Close();
        }

        #endregion

        #endregion

        #region Grid events

        #region Edit mode

        /// <summary>
        /// While a text or combo editor is shown, the grid switches to single-cell selection;
        /// CellClick switches it back to full-row selection.
        /// </summary>
        private void dgvEquipments_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is TextBox)
            {
                dgvEquipments.SelectionMode = DataGridViewSelectionMode.CellSelect;

                HandleTextBoxKeyPressEvent(e.Control as TextBox);
            }
            else if (e.Control is ComboBox)
            {
                dgvEquipments.SelectionMode = DataGridViewSelectionMode.CellSelect;

                HandleComboBoxSelectedIndexChangedEvent(e.Control as ComboBox);

                // Object type and text cells get the Simple style, with the list always open;
                // other combo cells, such as classification, get DropDown.
                SetDropDownStyleComboBox(e.Control as ComboBox);
            }
            else
            {
                dgvEquipments.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            }
        }

        #endregion

        #region Event handlers

        #region KeyPress

        /// <summary>
        /// Attaches the key filter only for penalty cost and plant unit code cells, and only while
        /// isHandleAdded is clear. The else branch runs both for other columns and when the flag is
        /// already set, and it removes the handler from the given text box.
        /// </summary>
        private void HandleTextBoxKeyPressEvent(TextBox textBox)
        {
            if (isHandleAdded == false && (dgvEquipments.CurrentCell.ColumnIndex == penaltyCostColumn.Index ||
                dgvEquipments.CurrentCell.ColumnIndex == plantUnitCodeColumn.Index))
            {
                if (textBox != null)
                {
                    textBox.KeyPress += TextBoxKeyPress;

                    isHandleAdded = true;
                }
            }
            else
            {
                textBox.KeyPress -= TextBoxKeyPress;
            }
        }

        /// <summary>
        /// Filters keys by the column in currentColumnIndex. Plant unit code accepts only
        /// characters that SAPBigRulesCharacters reports as supported. Penalty cost accepts
        /// characters for which Char.IsNumber is true, plus backspace (code 8). Setting Handled
        /// drops the key.
        /// </summary>
        private void TextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            if (currentColumnIndex == plantUnitCodeColumn.Index)
            {
                var sapBigRulesCharacters = new SAPBigRulesCharacters();

                if (!sapBigRulesCharacters.IsSupported(e.KeyChar))
                    e.Handled = true;
            }
            else if (currentColumnIndex == penaltyCostColumn.Index)
            {
                if (!Char.IsNumber(e.KeyChar) && e.KeyChar != 8)
                    e.Handled = true;
            }
        }

        #endregion

        #region SelectedIndexChanged

        /// <summary>
        /// Follows the same pattern as the TextBox hook, but for object type and object text cells,
        /// and shares the same isHandleAdded flag.
        /// </summary>
        private void HandleComboBoxSelectedIndexChangedEvent(ComboBox comboBox)
        {
            if (isHandleAdded == false && (dgvEquipments.CurrentCell.ColumnIndex == objectTypeColumn.Index ||
                dgvEquipments.CurrentCell.ColumnIndex == objectTextColumn.Index))
            {
                if (comboBox != null)
                {
                    comboBox.SelectedIndexChanged += ComboBoxSelectedIndexChanged;

                    isHandleAdded = true;
                }
            }
            else
            {
                comboBox.SelectedIndexChanged -= ComboBoxSelectedIndexChanged;
            }
        }

        /// <summary>
        /// Keeps type and text in step. Both item lists were filled pairwise in
        /// LoadObjectTypesData, so the selected index picks the matching entry in each. For
        /// example, choosing index 2 in the text list writes objectTypeColumn.Items[2] and
        /// objectTextColumn.Items[2] into the current row. A SelectedIndex of -1 changes nothing.
        /// </summary>
        private void ComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                if (comboBox.SelectedIndex >= 0 &&
                    (dgvEquipments.CurrentCell.ColumnIndex == objectTypeColumn.Index ||
                    dgvEquipments.CurrentCell.ColumnIndex == objectTextColumn.Index))
                {
                    dgvEquipments[ObjectTypeColumnText, dgvEquipments.CurrentCell.RowIndex].Value =
                        objectTypeColumn.Items[comboBox.SelectedIndex];
                    dgvEquipments[ObjectTextColumnText, dgvEquipments.CurrentCell.RowIndex].Value =
                        objectTextColumn.Items[comboBox.SelectedIndex];
                }
            }
        }

        #endregion

        #endregion

        #region Combo box

        private void SetDropDownStyleComboBox(ComboBox comboBox)
        {
            if (dgvEquipments.CurrentCell.ColumnIndex == objectTypeColumn.Index ||
                dgvEquipments.CurrentCell.ColumnIndex == objectTextColumn.Index)
            {
                comboBox.DropDownStyle = ComboBoxStyle.Simple;
            }
            else
            {
                comboBox.DropDownStyle = ComboBoxStyle.DropDown;
            }
        }

        #endregion

        #region Cell click

        /// <summary>
        /// Clicks on the header row, whose index is -1, are ignored.
        /// </summary>
        private void dgvEquipments_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
                return;

            dgvEquipments.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            currentColumnIndex = e.ColumnIndex;

            // The "..." button column opens ObjectTypeForm for users who are not Readers. A
            // confirmed choice with a selected object type overwrites both object cells of the
            // clicked row.
            if (currentColumnIndex == objectTypeButtonColumn.Index)
            {
                if (role != Role.Reader)
                {
                    var objectTypeForm = new ObjectTypeForm(false, true) { ShowInTaskbar = false };

                    if (objectTypeForm.ShowDialog() == DialogResult.OK && objectTypeForm.SelectedObjectType != null)
                    {
                        dgvEquipments[ObjectTypeColumnText, e.RowIndex].Value =
                            objectTypeForm.SelectedObjectType.Type;
                        dgvEquipments[ObjectTextColumnText, e.RowIndex].Value =
                            objectTypeForm.SelectedObjectType.Text;
                    }
                }
            }
            else if (currentColumnIndex == objectTypeColumn.Index ||
                currentColumnIndex == objectTextColumn.Index ||
                currentColumnIndex == plantUnitCodeColumn.Index ||
                currentColumnIndex == penaltyCostColumn.Index)
            {
                // Clearing the flag lets EditingControlShowing attach a handler again for the next
                // edit in these columns.
                isHandleAdded = false;
            }
        }

        #endregion

        #region Cell leave

        /// <summary>
        /// Copies the value just left to every row with the same Description and Model/Type No. The
        /// edit is committed first, so FormattedValue holds the typed value. Description includes
        /// the "--&gt;" prefix, so only rows at the same nesting depth match, and the current row
        /// matches itself.
        /// </summary>
        private void dgvEquipments_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            dgvEquipments.CommitEdit(DataGridViewDataErrorContexts.Commit);

            var value = dgvEquipments[DescriptionColumnText, e.RowIndex].FormattedValue;
            var value2 = dgvEquipments[ModelOrTypeNoColumnText, e.RowIndex].FormattedValue;

            if (value != null && value2 != null)
            {
                foreach (DataGridViewRow row in dgvEquipments.Rows)
                {
                    if (row.Cells[DescriptionColumnText].Value.ToString() == value.ToString() &&
                        Convert.ToString(row.Cells[ModelOrTypeNoColumnText].Value) == value2.ToString())
                    {
                        row.Cells[e.ColumnIndex].Value = dgvEquipments[e.ColumnIndex, e.RowIndex].FormattedValue;
                    }
                }
            }
        }

        #endregion

        #endregion

        #endregion

        #region Properties

        public string ObjectType { get; set; }

        public string ObjectText { get; set; }

        #endregion

        #region Private methods

        /// <summary>
        /// Sort comparison that orders equipment by EquipModel; both arguments are cast to
        /// Equipment.
        /// </summary>
        private static int CompareEquipModel(object equipment, object compareWith)
        {
            return ((Equipment)equipment).EquipModel.CompareTo(((Equipment)compareWith).EquipModel);
        }

        private void LoadColumnData()
        {
            LoadObjectTypesData();

            LoadClassificationData();
        }

        /// <summary>
        /// Adds ObjType and ObjText pairwise, so index i in one list matches index i in the other.
        /// A final empty pair gives a blank choice, which the row filler writes when an equipment
        /// has no object text.
        /// </summary>
        private void LoadObjectTypesData()
        {
            objectTypesTable = baseTablesBus.getObjectTypes();

            for (var i = 0; i < objectTypesTable.Rows.Count; i++)
            {
                var type = objectTypesTable.Rows[i]["ObjType"];
                var text = objectTypesTable.Rows[i]["ObjText"];

                objectTypeColumn.Items.Add(type);
                objectTextColumn.Items.Add(text);
            }

            objectTypeColumn.Items.Add(string.Empty);
            objectTextColumn.Items.Add(string.Empty);
        }

        /// <summary>
        /// Only descriptions go into the combo; the codes stay in classificationTable for lookups.
        /// </summary>
        private void LoadClassificationData()
        {
            classificationTable = baseTablesBus.getClassification();

            for (var i = 0; i < classificationTable.Rows.Count; i++)
            {
                classificationColumn.Items.Add(classificationTable.Rows[i]["CLASSIFDESCR"]);
            }
        }

        /// <summary>
        /// Sorts the SPIR's own equipment list by EquipModel, loads an entry in full when IsFull is
        /// false, and adds it with no prefix. An entry that has sub-equipment is followed directly
        /// by its descendants from GetSubEquipments at level 1.
        /// </summary>
        private void AddEquipmentToGrid()
        {
            var selectedSpir = parentScreen.getSelectedSpir();

            selectedSpir.Equipments.Sort(CompareEquipModel);

            foreach (Equipment equipment in selectedSpir.Equipments)
            {
                Equipment currentEquipment = equipment;

                if (currentEquipment.IsFull == false)
                    currentEquipment = equipmentBus.getFullEquipment(currentEquipment.SpirEquipID);

                AddEquipmentToGrid(currentEquipment, string.Empty);

                if (equipmentBus.GetSubEquipmentList(currentEquipment.SpirEquipID).Count > 0)
                    GetSubEquipments(currentEquipment, 1);
            }
        }

        #region Define grid

        /// <summary>
        /// Fill mode spreads the column widths over the grid's width.
        /// </summary>
        private void InitializeGrid()
        {
            dgvEquipments.RowHeadersVisible = false;

            dgvEquipments.EditingControlShowing += dgvEquipments_EditingControlShowing;

            dgvEquipments.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            AddColumns();
            InitializeColumns();
        }

        /// <summary>
        /// The on-screen column order follows this Add order, not the order of the Initialize
        /// calls.
        /// </summary>
        private void AddColumns()
        {
            dgvEquipments.Columns.Add(descriptionColumn);
            dgvEquipments.Columns.Add(modelOrTypeNoColumn);
            dgvEquipments.Columns.Add(objectTypeColumn);
            dgvEquipments.Columns.Add(objectTextColumn);
            dgvEquipments.Columns.Add(objectTypeButtonColumn);
            dgvEquipments.Columns.Add(plantUnitCodeColumn);
            dgvEquipments.Columns.Add(classificationColumn);
            dgvEquipments.Columns.Add(penaltyCostColumn);
        }

        private void InitializeColumns()
        {
            InitializeModelOrTypeNoColumn();
            InitializeDescriptionColumn();
            InitializePenaltyCostColumn();
            InitializeClassificationColumn();
            InitializePlantUnitCodeColumn();
            InitializeObjectTextColumn();
            InitializeObjectTypeColumn();
            InitializeObjectTypeButtonColumn();
        }

        private void InitializeModelOrTypeNoColumn()
        {
            modelOrTypeNoColumn.HeaderText = ModelOrTypeNoColumnText;
            modelOrTypeNoColumn.Name = ModelOrTypeNoColumnText;
            modelOrTypeNoColumn.DefaultCellStyle.BackColor = SystemColors.Control;
            modelOrTypeNoColumn.ReadOnly = true;
        }

        private void InitializeDescriptionColumn()
        {
            descriptionColumn.HeaderText = DescriptionColumnText;
            descriptionColumn.Name = DescriptionColumnText;
            descriptionColumn.DefaultCellStyle.BackColor = SystemColors.Control;
            descriptionColumn.ReadOnly = true;
        }

        private void InitializePenaltyCostColumn()
        {
            penaltyCostColumn.HeaderText = PenaltyCostColumnText;
            penaltyCostColumn.Name = PenaltyCostColumnText;
            // Input is limited to 9 characters, and the column is hidden.
            penaltyCostColumn.MaxInputLength = 9;
            penaltyCostColumn.Visible = false;
        }

        private void InitializeClassificationColumn()
        {
            classificationColumn.HeaderText = ClassificationColumnText;
            classificationColumn.Name = ClassificationColumnText;
            classificationColumn.DisplayStyleForCurrentCellOnly = true;
        }

        private void InitializePlantUnitCodeColumn()
        {
            plantUnitCodeColumn.HeaderText = PlantUnitCodeColumnText;
            plantUnitCodeColumn.Name = PlantUnitCodeColumnText;
            plantUnitCodeColumn.MaxInputLength = 10;
        }

        private void InitializeObjectTextColumn()
        {
            objectTextColumn.HeaderText = ObjectTextColumnText;
            objectTextColumn.Name = ObjectTextColumnText;
            objectTextColumn.DisplayStyleForCurrentCellOnly = true;
            objectTextColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

            // Readers get a read-only grey column; for other roles the light yellow marks it as
            // editable. The object type column below follows the same rule.
            if (role == Role.Reader)
            {
                objectTextColumn.ReadOnly = true;
                objectTextColumn.DefaultCellStyle.BackColor = SystemColors.Control;
            }
            else
            {
                objectTextColumn.DefaultCellStyle.BackColor = Color.LemonChiffon;
            }
        }

        private void InitializeObjectTypeColumn()
        {
            objectTypeColumn.HeaderText = ObjectTypeColumnText;
            objectTypeColumn.Name = ObjectTypeColumnText;
            objectTypeColumn.DisplayStyleForCurrentCellOnly = true;
            objectTypeColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

            if (role == Role.Reader)
            {
                objectTypeColumn.ReadOnly = true;
                objectTypeColumn.DefaultCellStyle.BackColor = SystemColors.Control;
            }
            else
            {
                objectTypeColumn.DefaultCellStyle.BackColor = Color.LemonChiffon;
            }
        }

        private void InitializeObjectTypeButtonColumn()
        {
            objectTypeButtonColumn.HeaderText = string.Empty;
            objectTypeButtonColumn.Name = ObjectButtonColumnText;
            objectTypeButtonColumn.Width = 20;

            // The button stays clickable for readers; the role check is in CellClick.
            if (role == Role.Reader)
                objectTypeButtonColumn.DefaultCellStyle.BackColor = SystemColors.Control;
        }

        #endregion

        /// <summary>
        /// Adds one "--&gt;" per level to the prefix, so level 2 gives "--&gt;--&gt;". It replaces
        /// equipment.SubEquipment with a freshly fetched list sorted by EquipModel, then walks
        /// depth-first, so each child row is followed by its own descendants.
        /// </summary>
        private void GetSubEquipments(Equipment equipment, int level)
        {
            var description = string.Empty;

            for (var i = 0; i < level; i++)
            {
                description += "-->";
            }

            equipment.SubEquipment = equipmentBus.GetSubEquipment(equipment.SpirEquipID);
            equipment.SubEquipment.Sort(CompareEquipModel);

            foreach (Equipment subEquipment in equipment.SubEquipment)
            {
                Equipment currentSubEquipment = subEquipment;

                if (currentSubEquipment.IsFull == false)
                    currentSubEquipment = equipmentBus.getFullEquipment(currentSubEquipment.SpirEquipID);

                AddEquipmentToGrid(currentSubEquipment, description);

                if (equipmentBus.GetSubEquipmentList(currentSubEquipment.SpirEquipID).Count > 0)
                    GetSubEquipments(currentSubEquipment, level + 1);
            }
        }

        /// <summary>
        /// Adds the equipment to equipmentList and adds one grid row together, which keeps list
        /// position and row index equal.
        /// </summary>
        private void AddEquipmentToGrid(Equipment equipment, string descriptionPrefix)
        {
            equipmentList.Add(equipment);

            dgvEquipments.Rows.Add();

            dgvEquipments[DescriptionColumnText, indexToAddEquipment].Value = descriptionPrefix + equipment.EquipModel;
            dgvEquipments[ModelOrTypeNoColumnText, indexToAddEquipment].Value = equipment.EquipType;
            dgvEquipments[ObjectButtonColumnText, indexToAddEquipment].Value = "...";

            // If GetObjectText returns an empty string, the type cell is set empty whatever
            // equipment.ObjectType holds. Both cells then match the trailing empty combo item.
            var objectText = baseTablesBus.GetObjectText(equipment.ObjectType);

            if (objectText != string.Empty)
            {
                dgvEquipments[ObjectTypeColumnText, indexToAddEquipment].Value = equipment.ObjectType ?? string.Empty;
                dgvEquipments[ObjectTextColumnText, indexToAddEquipment].Value = objectText;
            }
            else
            {
                dgvEquipments[ObjectTypeColumnText, indexToAddEquipment].Value = string.Empty;
                dgvEquipments[ObjectTextColumnText, indexToAddEquipment].Value = objectText;
            }
             
            dgvEquipments[PlantUnitCodeColumnText, indexToAddEquipment].Value = equipment.UnitNo;

            // Maps the code to its description with a DataTable filter, doubling single quotes for
            // filter syntax: A'B becomes 'A''B'. If no row matches, the cell is left unset.
            if (equipment.ClassifCode != null)
            {
                var rows = classificationTable.Select(string.Format("CLASSIFCODE = '{0}'",
                    equipment.ClassifCode.Replace("'", "''")));

                if (rows.Length != 0)
                {
                    dgvEquipments[ClassificationColumnText, indexToAddEquipment].Value =
                        rows[0]["CLASSIFDESCR"].ToString();
                }
            }

            dgvEquipments[PenaltyCostColumnText, indexToAddEquipment].Value = equipment.PenaltyCost;

            indexToAddEquipment++;
        }

        #region Save

        /// <summary>
        /// Reads the row at this equipment's position in equipmentList, and clears IsDirty before
        /// saving.
        /// </summary>
        private void SaveEquipment(Equipment equipment)
        {
            var indexOfEquipment = equipmentList.IndexOf(equipment);

            equipment.IsDirty = false;

            var newObjectType = dgvEquipments[ObjectTypeColumnText, indexOfEquipment].FormattedValue;
            var newObjectText = dgvEquipments[ObjectTextColumnText, indexOfEquipment].FormattedValue;

            // A non-empty type sets ObjectType. ObjectTypeAndText becomes "type - text", so "A1"
            // and "Valve" give "A1 - Valve", but only when the text is non-empty; otherwise it
            // keeps its previous value. A blank type sets both to null.
            if (newObjectType != null && !String.IsNullOrEmpty(newObjectType.ToString()))
            {
                equipment.ObjectType = newObjectType.ToString();

                if (newObjectText != null && !String.IsNullOrEmpty(newObjectText.ToString()))
                    equipment.ObjectTypeAndText = string.Format("{0} - {1}", newObjectType, newObjectText);
            }
            else
            {
                equipment.ObjectType = null;
                equipment.ObjectTypeAndText = null;
            }

            var newPlantUnitCode =
                dgvEquipments[PlantUnitCodeColumnText, indexOfEquipment].FormattedValue;

            if (newPlantUnitCode != null)
                equipment.UnitNo = newPlantUnitCode.ToString();

            // Reverse lookup from description to code. A blank or unmatched description leaves
            // ClassifCode as it was.
            var unshortedClassificationDescrition = dgvEquipments[ClassificationColumnText, indexOfEquipment].FormattedValue;

            if (unshortedClassificationDescrition != null &&
                !String.IsNullOrEmpty(unshortedClassificationDescrition.ToString()))
            {
                var rows = classificationTable.Select(string.Format("CLASSIFDESCR = '{0}'",
                    unshortedClassificationDescrition.ToString().Replace("'", "''")));

                if (rows.Length != 0)
                    equipment.ClassifCode = rows[0]["CLASSIFCODE"].ToString();
            }

            var newPenaltyCost = dgvEquipments[PenaltyCostColumnText, indexOfEquipment].FormattedValue;

            if (newPenaltyCost != null)
                equipment.PenaltyCost = newPenaltyCost.ToString();

            // On failure IsFull is cleared, so code that checks it, such as the row loaders here,
            // fetches the equipment again through getFullEquipment. The exception is rethrown to
            // cmdOK_Click.
            try
            {
                equipmentBus.SaveEquipment(equipment, true);
            }
            catch
            {
                equipment.IsFull = false;
                throw;
            }
        }

        /// <summary>
        /// TreeNodeCollection.Find matches on node Name. The SPIR node is looked up by SpirID among
        /// the top-level nodes only, then the equipment node by SpirEquipID anywhere beneath it.
        /// Each step needs exactly one match, otherwise nothing is updated.
        /// </summary>
        private void RefreshEquipment(Equipment equipment)
        {
            var matchingNodes = parentScreen.SpirTreeView.Nodes.Find(equipment.SpirID.ToString(CultureInfo.InvariantCulture), false);

            if (matchingNodes.Length != 1)
                return;

            var matchingEquipment =
                matchingNodes[0].Nodes.Find(equipment.SpirEquipID.ToString(CultureInfo.InvariantCulture), true);

            if (matchingEquipment.Length != 1)
                return;

            // Only a Tag whose runtime type is exactly Equipment is updated; a subclass is
            // skipped.
            if (matchingEquipment[0].Tag.GetType() != typeof(Equipment))
                return;

            Equipment node = matchingEquipment[0].Tag as Equipment;
            if (node == null)
                return;

            // Copies the saved fields onto the tree's Equipment; a null ObjectType becomes an
            // empty string there.
            node.ObjectType = equipment.ObjectType ?? string.Empty;
            node.ObjectTypeAndText = equipment.ObjectTypeAndText;
            node.UnitNo = equipment.UnitNo;
            node.ClassifCode = equipment.ClassifCode;
            node.PenaltyCost = equipment.PenaltyCost;
            node.IsDirty = false;
        }
        #endregion

        #endregion

    }
}
