/*
 * Fills a read-only grid with the abbreviated suppliers from BaseTablesBus and shows only the
 * code, full name and abbreviated name columns. On OK it copies two cells of the current row into
 * labels of the parent manufacturer form, then closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ObmeRex;

namespace Rentetix
{
    /// <summary>
    /// Picks the abbreviated supplier of an original manufacturer: OK (or a double click) puts the
    /// supplier code and abbreviated name of the chosen row into the manufacturer dialog, whose OK
    /// saves the code with the manufacturer.
    /// </summary>
    public class fraAbbrevSupplName : Form
    {
        private readonly mdiOrigManufacturer parentForm;
        private DataGridView grdSuppliers;
        private Button cmdOK;
        private Button cmdCancel;

        public fraAbbrevSupplName(mdiOrigManufacturer parentForm)
        {
            this.parentForm = parentForm;
            InitializeComponent();

            DataTable suppliers = new BaseTablesBus().getAbbrevSuppl();
            grdSuppliers.DataSource = suppliers;
            foreach (DataGridViewColumn column in grdSuppliers.Columns)
            {
                // Every other column stays bound but hidden, so cmdOK_Click can still read cells
                // by column name.
                column.Visible = column.Name == "SupplCode" || column.Name == "FullName" || column.Name == "AbbrevSupplName";
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // With no current row, such as an empty table, OK does nothing and the dialog stays
            // open.
            if (grdSuppliers.CurrentRow == null)
            {
                return;
            }

            parentForm.lblSupplCode.Text = grdSuppliers.CurrentRow.Cells["SupplCode"].Value.ToString();
            parentForm.lblOAbbreviatedName.Text = grdSuppliers.CurrentRow.Cells["AbbrevSupplName"].Value.ToString();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            grdSuppliers = new DataGridView();
            cmdOK = new Button();
            cmdCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)grdSuppliers).BeginInit();
            SuspendLayout();

            grdSuppliers.AllowUserToAddRows = false;
            grdSuppliers.AllowUserToDeleteRows = false;
            grdSuppliers.ReadOnly = true;
            grdSuppliers.RowHeadersVisible = false;
            grdSuppliers.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdSuppliers.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grdSuppliers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdSuppliers.Location = new Point(12, 12);
            grdSuppliers.Size = new Size(460, 300);
            grdSuppliers.CellDoubleClick += (sender, e) => cmdOK_Click(sender, e);

            cmdOK.Text = "OK";
            cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdOK.Location = new Point(306, 324);
            cmdOK.Size = new Size(80, 25);
            cmdOK.Click += new EventHandler(cmdOK_Click);

            cmdCancel.Text = "Cancel";
            cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdCancel.Location = new Point(392, 324);
            cmdCancel.Size = new Size(80, 25);
            cmdCancel.DialogResult = DialogResult.Cancel;

            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            ClientSize = new Size(484, 361);
            Controls.Add(grdSuppliers);
            Controls.Add(cmdOK);
            Controls.Add(cmdCancel);
            MinimizeBox = false;
            Name = "fraAbbrevSupplName";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Abbreviated supplier names";
            ((System.ComponentModel.ISupportInitialize)grdSuppliers).EndInit();
            ResumeLayout(false);
        }
    }
}
