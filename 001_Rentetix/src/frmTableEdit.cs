using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Espir_Properties;

namespace Rentetix
{
    /// <summary>
    /// Edits one base table in a grid: the table comes from its bus and goes back through the bus's
    /// save method. Without a save method the grid is read-only.
    /// </summary>
    public class frmTableEdit : Form
    {
        private readonly Func<DataTable> load;
        private readonly Action<DataSet> save;
        private readonly bool uniqueCode;
        private readonly string[] columnHeaders;
        private DataSet dataSet;
        private DataGridView grdTable;
        private Button cmdAdd;
        private Button cmdSave;
        private Button cmdClose;

        /// <summary>
        /// columnHeaders pairs each shown column with its header, e.g. "MEASURECODE", ESPIRText.Code;
        /// the other columns stay hidden. With uniqueCode the first shown column must not repeat.
        /// </summary>
        public frmTableEdit(string title, Func<DataTable> load, Action<DataSet> save, bool uniqueCode, params string[] columnHeaders)
        {
            this.load = load;
            this.save = save;
            this.uniqueCode = uniqueCode;
            this.columnHeaders = columnHeaders;
            InitializeComponent();
            Text = title;
            LoadTable();
        }

        /// <summary>
        /// The table shown in the grid.
        /// </summary>
        public DataTable Table
        {
            get { return dataSet.Tables[0]; }
        }

        /// <summary>
        /// Whether Add offers a new row; a table of one row, whose save reads only that row, offers
        /// none.
        /// </summary>
        public bool CanAdd { get; set; } = true;

        /// <summary>
        /// Lets the user pick the column's value by its text in the values table, e.g. a company
        /// number by the company's name.
        /// </summary>
        public void Lookup(string column, DataTable values, string displayMember, string valueMember)
        {
            int index = grdTable.Columns[column].Index;
            grdTable.Columns.RemoveAt(index);
            grdTable.Columns.Insert(index, new DataGridViewComboBoxColumn { CellTemplate = new LookupCell(), DataPropertyName = column, DataSource = values, DisplayMember = displayMember, ValueMember = valueMember });
            grdTable_DataBindingComplete(grdTable, null);
        }

        protected override void OnLoad(EventArgs e)
        {
            cmdAdd.Visible = save != null && CanAdd;
            base.OnLoad(e);
        }

        private void LoadTable()
        {
            DataTable table = load();
            dataSet = table.DataSet ?? new DataSet();
            if (table.DataSet == null)
            {
                dataSet.Tables.Add(table);
            }
            grdTable.DataSource = table;
        }

        private void grdTable_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewColumn column in grdTable.Columns)
            {
                int index = Array.FindIndex(columnHeaders, name => string.Equals(name, column.DataPropertyName, StringComparison.OrdinalIgnoreCase));
                column.Visible = index >= 0 && index % 2 == 0;
                if (column.Visible)
                {
                    column.HeaderText = columnHeaders[index + 1];
                    column.DisplayIndex = index / 2;
                }
            }
            // Mono shares out the width among the shown columns only when it lays out the grid.
            grdTable.PerformLayout();
        }

        /// <summary>
        /// Saves the changes and reloads the table, so that new rows carry the keys the database
        /// gave them. A repeated code stops the save.
        /// </summary>
        public bool SaveChanges()
        {
            grdTable.EndEdit();
            BindingContext[Table].EndCurrentEdit();
            if (uniqueCode)
            {
                HashSet<string> codes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (DataRow row in Table.Rows)
                {
                    if (row.RowState != DataRowState.Deleted && !codes.Add(row[columnHeaders[0]].ToString().Trim()))
                    {
                        CYMessageBox.Show(ESPIRText.CodeAlreadyExists, Text, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
                        return false;
                    }
                }
            }

            try
            {
                save(dataSet);
            }
            catch (Exception ex)
            {
                CYMessageBox.Show(ESPIRText.UnableToSaveData + Environment.NewLine + ex.Message, Text, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
                return false;
            }
            LoadTable();
            return true;
        }

        /// <summary>
        /// Adds an empty row to the table and starts editing its first shown cell. Mono's grid
        /// cannot add rows through its own new row.
        /// </summary>
        private void cmdAdd_Click(object sender, EventArgs e)
        {
            DataRow row = Table.NewRow();
            Table.Rows.Add(row);
            grdTable.CurrentCell = grdTable.Rows.Cast<DataGridViewRow>().First(r => ((DataRowView)r.DataBoundItem).Row == row).Cells[columnHeaders[0]];
            grdTable.Focus();
            grdTable.BeginEdit(true);
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            SaveChanges();
        }

        private void frmTableEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            grdTable.EndEdit();
            if (save != null && Table.GetChanges() != null
                && CYMessageBox.Show(ESPIRText.DialogCancelMessageUnsavedChanges, Text, CYMessageBox.CYButtons.YesNo, CYMessageBox.CYIcon.Question) != "Yes")
            {
                e.Cancel = true;
            }
        }

        private void InitializeComponent()
        {
            grdTable = new DataGridView();
            cmdAdd = new Button();
            cmdSave = new Button();
            cmdClose = new Button();
            FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
            SuspendLayout();

            grdTable.Dock = DockStyle.Fill;
            grdTable.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grdTable.ReadOnly = save == null;
            grdTable.AllowUserToAddRows = false;
            grdTable.AllowUserToDeleteRows = save != null;
            grdTable.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(grdTable_DataBindingComplete);

            cmdAdd.Text = "&Add";
            cmdAdd.Click += new EventHandler(cmdAdd_Click);
            cmdSave.Text = "&Save";
            cmdSave.Visible = save != null;
            cmdSave.Click += new EventHandler(cmdSave_Click);
            cmdClose.Text = "&Close";
            cmdClose.DialogResult = DialogResult.Cancel;

            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            buttonPanel.Height = 35;
            buttonPanel.Controls.Add(cmdClose);
            buttonPanel.Controls.Add(cmdSave);
            buttonPanel.Controls.Add(cmdAdd);

            CancelButton = cmdClose;
            ClientSize = new Size(600, 420);
            Controls.Add(grdTable);
            Controls.Add(buttonPanel);
            Name = "frmTableEdit";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            FormClosing += new FormClosingEventHandler(frmTableEdit_FormClosing);
            ResumeLayout(false);
        }

        /// <summary>
        /// A combo box cell that shows the text of its value, opens on that text and takes the value
        /// of the picked text, which Mono's own cell leaves as the raw value, the first text and
        /// the text.
        /// </summary>
        private class LookupCell : DataGridViewComboBoxCell
        {
            public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
            {
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
                ComboBox box = (ComboBox)DataGridView.EditingControl;
                box.SelectedIndex = box.FindStringExact((string)initialFormattedValue);
            }

            protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
            {
                DataRow row = Find(ValueMember, value);
                return row == null ? string.Empty : row[DisplayMember].ToString();
            }

            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                DataRow row = Find(DisplayMember, formattedValue);
                return row == null ? DBNull.Value : row[ValueMember];
            }

            private DataRow Find(string member, object value)
            {
                return ((DataTable)DataSource).Rows.Cast<DataRow>().FirstOrDefault(r => Equals(r[member], value));
            }
        }
    }
}
