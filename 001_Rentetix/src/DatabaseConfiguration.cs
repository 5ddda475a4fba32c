/*
 * Reads the database's stored logon when the dialog opens and shows its name. On OK, the typed
 * name and password must both be non-empty. LogonCredentialsAvailable then decides whether the
 * existing row is updated or a new one is saved. The dialog closes with OK only when that call
 * raises no exception; any failure is shown and the form stays open for another try.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Espir_Data;
using ObmeRex;

namespace Rentetix
{
    /// <summary>
    /// Sets the logon that a SQL Server database keeps for E-SPIR (its ESPIR_DB_LOGIN row): the
    /// application role or SQL login name and the password the program logs on with.
    /// </summary>
    public class DatabaseConfiguration : Form
    {
        /// <summary>
        /// The same connection is used to read the current logon and to write the new one.
        /// </summary>
        private readonly string connectionString;
        private TextBox txtLoginName;
        private TextBox txtPassword;
        private Button cmdOK;
        private Button cmdCancel;

        /// <summary>
        /// readerConnectionString reaches the selected database with the rights of the user.
        /// </summary>
        public DatabaseConfiguration(string readerConnectionString)
        {
            connectionString = readerConnectionString;
            InitializeComponent();

            string name;
            string password;
            // Only the name is shown. The password box stays empty, so OK needs the password typed
            // again each time.
            SecureLogonBus.GetLogonCredentials(connectionString, out name, out password);
            txtLoginName.Text = name;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // The name is trimmed but the password is taken as typed, so spaces count as part of
            // it.
            string name = txtLoginName.Text.Trim();
            if (name == string.Empty || txtPassword.Text == string.Empty)
            {
                CYMessageBox.Show("Please enter the login name and password.", Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
                return;
            }

            try
            {
                if (SecureLogonData.LogonCredentialsAvailable(name, txtPassword.Text, connectionString))
                {
                    SecureLogonData.UpdateUserCredentials(name, txtPassword.Text, BOFunctions.EncryptString(txtPassword.Text, name), connectionString);
                }
                else
                {
                    SecureLogonData.SaveUserCredentials(name, txtPassword.Text, BOFunctions.EncryptString(txtPassword.Text, name), connectionString);
                }
                // Setting DialogResult closes the modal form; this line runs only when neither
                // save call threw.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                CYMessageBox.Show("The database logon could not be saved.\n" + BOFunctions.CascadedExceptionMessage(ex), Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
            }
        }

        private void InitializeComponent()
        {
            Label lblLoginName = new Label();
            Label lblPassword = new Label();
            txtLoginName = new TextBox();
            txtPassword = new TextBox();
            cmdOK = new Button();
            cmdCancel = new Button();
            SuspendLayout();

            lblLoginName.Text = "Login name:";
            lblLoginName.Location = new Point(12, 15);
            lblLoginName.AutoSize = true;
            txtLoginName.Location = new Point(100, 12);
            txtLoginName.Size = new Size(200, 20);

            lblPassword.Text = "Password:";
            lblPassword.Location = new Point(12, 41);
            lblPassword.AutoSize = true;
            txtPassword.Location = new Point(100, 38);
            txtPassword.Size = new Size(200, 20);
            txtPassword.UseSystemPasswordChar = true;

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
            Controls.AddRange(new Control[] { lblLoginName, txtLoginName, lblPassword, txtPassword, cmdOK, cmdCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DatabaseConfiguration";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Configure database";
            ResumeLayout(false);
        }
    }
}
