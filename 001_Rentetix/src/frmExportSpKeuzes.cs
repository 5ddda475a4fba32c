/*
 * Lists the stored export sets in a list box and lets the user create, edit, delete or pick one.
 * Every change goes through a modal set editor or through base_bus and is followed by LoadSets, so
 * the list is rebuilt from the database each time. The set chosen with OK or a double click is
 * left in SelectedSetId for the caller to read after the dialog closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Espir_Properties;
using ObmeRex;

namespace Rentetix
{
    /// <summary>
    /// Lists the export sets of the spare part information export. New and Edit open the set
    /// editor of the build (frmExportSpKeuze_Supplier, or frmExportSpKeuze for the user's role),
    /// Delete removes the selected set, and OK returns the selected set in SelectedSetId.
    /// </summary>
    public class frmExportSpKeuzes : Form
    {
        /// <summary>
        /// Loads and saves the sets, for this list and for the set editors it opens.
        /// </summary>
        public BaseTablesBus base_bus = new BaseTablesBus();

        /// <summary>
        /// Handed only to the advisor set editor; the supplier editor does not receive it.
        /// </summary>
        private readonly long userRole;
        private ListBox lstSets;
        private Button cmdNew;
        private Button cmdEdit;
        private Button cmdDelete;
        private Button cmdOK;
        private Button cmdCancel;

        /// <summary>
        /// The role code of the user, which decides the fields the advisor set editor marks as
        /// modifiable.
        /// </summary>
        public frmExportSpKeuzes(long userRole)
        {
            this.userRole = userRole;
            InitializeComponent();
            LoadSets();
        }

        /// <summary>
        /// The SET_ID of the set chosen with OK.
        /// </summary>
        public int SelectedSetId { get; private set; }

        private void LoadSets()
        {
            // The list shows each set's NAME, and SelectedValue yields its SET_ID, which the
            // handlers convert to int.
            lstSets.DataSource = base_bus.GetExportSpSets();
            lstSets.DisplayMember = "NAME";
            lstSets.ValueMember = "SET_ID";
        }

        private void EditSet(int? setId)
        {
            // A null setId tells the editor to create a set, as cmdNew_Click passes.
            Form editor = CurrentBuild.IsSupplierBuild
                ? (Form)new frmExportSpKeuze_Supplier(this, setId)
                : new frmExportSpKeuze(this, setId, userRole);
            editor.ShowDialog(this);
            // The list is reloaded whatever the editor's result.
            LoadSets();
        }

        private void cmdNew_Click(object sender, EventArgs e)
        {
            EditSet(null);
        }

        private void cmdEdit_Click(object sender, EventArgs e)
        {
            if (lstSets.SelectedValue != null)
            {
                EditSet(Convert.ToInt32(lstSets.SelectedValue));
            }
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            // CYMessageBox returns the pressed button's text, and Escape counts as "No", so only
            // an explicit "Yes" deletes.
            if (lstSets.SelectedValue != null
                && CYMessageBox.Show("Do you want to delete the export set '" + lstSets.Text + "'?", Application.ProductName, CYMessageBox.CYButtons.YesNo, CYMessageBox.CYIcon.Question) == "Yes")
            {
                base_bus.DeleteExportSpSets(Convert.ToInt32(lstSets.SelectedValue));
                LoadSets();
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            if (lstSets.SelectedValue == null)
            {
                CYMessageBox.Show("Please select an export set.", Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
                return;
            }

            // A double click on the list comes here too, and with no selection it gets the same
            // message.
            SelectedSetId = Convert.ToInt32(lstSets.SelectedValue);
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lstSets = new ListBox();
            cmdNew = new Button();
            cmdEdit = new Button();
            cmdDelete = new Button();
            cmdOK = new Button();
            cmdCancel = new Button();
            SuspendLayout();

            lstSets.Location = new Point(12, 12);
            lstSets.Size = new Size(260, 212);
            lstSets.DoubleClick += new EventHandler(cmdOK_Click);

            Button[] buttons = { cmdNew, cmdEdit, cmdDelete, cmdOK, cmdCancel };
            string[] texts = { "&New", "&Edit", "&Delete", "OK", "Cancel" };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Text = texts[i];
                buttons[i].Size = new Size(80, 25);
                buttons[i].Location = new Point(284, i < 3 ? 12 + i * 31 : 137 + (i - 3) * 31);
                Controls.Add(buttons[i]);
            }
            cmdNew.Click += new EventHandler(cmdNew_Click);
            cmdEdit.Click += new EventHandler(cmdEdit_Click);
            cmdDelete.Click += new EventHandler(cmdDelete_Click);
            cmdOK.Click += new EventHandler(cmdOK_Click);
            cmdCancel.DialogResult = DialogResult.Cancel;

            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            ClientSize = new Size(376, 236);
            Controls.Add(lstSets);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmExportSpKeuzes";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Export sets";
            ResumeLayout(false);
        }
    }
}
