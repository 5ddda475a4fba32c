using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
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
            cmdSave = new Button();
            cmdClose = new Button();
            FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
            SuspendLayout();

            grdTable.Dock = DockStyle.Fill;
            grdTable.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grdTable.ReadOnly = save == null;
            grdTable.AllowUserToAddRows = save != null;
            grdTable.AllowUserToDeleteRows = save != null;
            grdTable.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(grdTable_DataBindingComplete);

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
    }
}
