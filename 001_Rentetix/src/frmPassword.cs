/*
 * Checks the two typed passwords. It then hands the first to BaseTablesBus.SaveUserPassword with
 * the project code, the user name, and the local-administrator flag and region code from
 * ESPIR_Environment. A false result is reported and keeps the dialog open; only a successful save
 * closes it with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Espir_Properties;
using ObmeRex;

namespace Rentetix
{
    /// <summary>
    /// Sets a new password for a user of a project: the password is typed twice and saved through
    /// BaseTablesBus.SaveUserPassword, which finds the user by name and project (a local
    /// administrator's password per region).
    /// </summary>
    public class frmPassword : Form
    {
        private readonly string userName;
        private readonly string projectCode;
        private TextBox txtPassword;
        private TextBox txtVerifyPassword;
        private Button cmdOK;
        private Button cmdCancel;

        /// <summary>
        /// roleName is the user name the password belongs to, e.g. "Read Only"; userCode is the
        /// user's code in UserRoles.
        /// </summary>
        public frmPassword(string roleName, string projCode, long userCode)
        {
            // The role name serves as the user name the password is saved under, and it also
            // appears in the title.
            userName = roleName;
            projectCode = projCode;
            InitializeComponent();
            Text = "Change password of " + roleName;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // Only this emptiness test trims. A password of spaces alone is refused, but one with
            // leading or trailing spaces is saved with them.
            if (txtPassword.Text.Trim() == string.Empty)
            {
                CYMessageBox.Show("Please enter a password.", Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
                return;
            }

            // The two boxes are compared exactly, so case and spaces must match.
            if (txtVerifyPassword.Text != txtPassword.Text)
            {
                CYMessageBox.Show("The passwords do not match.", Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
                return;
            }

            if (!new BaseTablesBus().SaveUserPassword(projectCode, userName, txtPassword.Text, ESPIR_Environment.IsLocalAdminSelected, ESPIR_Environment.RegionCode))
            {
                CYMessageBox.Show("The password could not be saved.", Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
                return;
            }

            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            Label lblPassword = new Label();
            Label lblVerifyPassword = new Label();
            txtPassword = new TextBox();
            txtVerifyPassword = new TextBox();
            cmdOK = new Button();
            cmdCancel = new Button();
            SuspendLayout();

            lblPassword.Text = "New password:";
            lblPassword.Location = new Point(12, 15);
            lblPassword.AutoSize = true;
            txtPassword.Location = new Point(120, 12);
            txtPassword.Size = new Size(180, 20);
            txtPassword.UseSystemPasswordChar = true;

            lblVerifyPassword.Text = "Verify password:";
            lblVerifyPassword.Location = new Point(12, 41);
            lblVerifyPassword.AutoSize = true;
            txtVerifyPassword.Location = new Point(120, 38);
            txtVerifyPassword.Size = new Size(180, 20);
            txtVerifyPassword.UseSystemPasswordChar = true;

            cmdOK.Text = "OK";
            cmdOK.Location = new Point(134, 72);
            cmdOK.Size = new Size(80, 25);
            cmdOK.Click += new EventHandler(cmdOK_Click);

            cmdCancel.Text = "Cancel";
            cmdCancel.Location = new Point(220, 72);
            cmdCancel.Size = new Size(80, 25);
            cmdCancel.DialogResult = DialogResult.Cancel;

            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            ClientSize = new Size(312, 109);
            Controls.AddRange(new Control[] { lblPassword, txtPassword, lblVerifyPassword, txtVerifyPassword, cmdOK, cmdCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmPassword";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
