namespace Rentetix
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Data.SqlClient;
    using System.Data.OleDb;

    using System.Security.AccessControl;
    using System.Security.Permissions;
    using System.Windows.Forms;

    using ObmeRex;

    public partial class DbSelect : System.Windows.Forms.Form
    {

        #region Components
        private System.ComponentModel.IContainer components;
        
        #endregion

        #region Variables
        public bool blnMSAccess = Rentetix.Properties.Settings.Default.blnMSAccess;
        private DBAuthentication UsingLogon = DBAuthentication.None;
        
        #endregion

        #region Constructors & Destructors

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox grpSQLServer;
		private System.Windows.Forms.GroupBox grpSelectServer;
		private System.Windows.Forms.ComboBox cmbServers;
		private System.Windows.Forms.Label lblServer;
		private System.Windows.Forms.GroupBox grpSelectDatabase;
		private System.Windows.Forms.ComboBox cmbDatabases;
		private System.Windows.Forms.Label lblDatabase;
        private System.Windows.Forms.GroupBox grpMSAccess;
		private System.Windows.Forms.Button btnChangeButton;
		private System.Windows.Forms.Label lblPath;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.RadioButton radMSAccess;
		private System.Windows.Forms.RadioButton radSQLServer;
		private System.Windows.Forms.Button btnLoadServers;
		private System.Windows.Forms.Button btnLoadDatabases;
		private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cmbDBPath;
		private System.Windows.Forms.Label lblError;
		private System.Windows.Forms.Button btnConfigureDatabase;
        private System.Windows.Forms.Label lblErrorAccess;
        private bool IsApplicationRole;
        private bool IsNewAccessDB;
        private string dbReaderConnectionString;


        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DbSelect));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpSQLServer = new System.Windows.Forms.GroupBox();
            this.grpSelectServer = new System.Windows.Forms.GroupBox();
            this.btnLoadServers = new System.Windows.Forms.Button();
            this.cmbServers = new System.Windows.Forms.ComboBox();
            this.lblServer = new System.Windows.Forms.Label();
            this.grpSelectDatabase = new System.Windows.Forms.GroupBox();
            this.btnConfigureDatabase = new System.Windows.Forms.Button();
            this.lblError = new System.Windows.Forms.Label();
            this.btnLoadDatabases = new System.Windows.Forms.Button();
            this.cmbDatabases = new System.Windows.Forms.ComboBox();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.grpMSAccess = new System.Windows.Forms.GroupBox();
            this.lblErrorAccess = new System.Windows.Forms.Label();
            this.cmbDBPath = new System.Windows.Forms.ComboBox();
            this.btnChangeButton = new System.Windows.Forms.Button();
            this.lblPath = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.radMSAccess = new System.Windows.Forms.RadioButton();
            this.radSQLServer = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.grpSQLServer.SuspendLayout();
            this.grpSelectServer.SuspendLayout();
            this.grpSelectDatabase.SuspendLayout();
            this.grpMSAccess.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(579, 347);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(498, 347);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // grpSQLServer
            // 
            this.grpSQLServer.Controls.Add(this.grpSelectServer);
            this.grpSQLServer.Controls.Add(this.grpSelectDatabase);
            this.grpSQLServer.Location = new System.Drawing.Point(12, 140);
            this.grpSQLServer.Name = "grpSQLServer";
            this.grpSQLServer.Size = new System.Drawing.Size(640, 192);
            this.grpSQLServer.TabIndex = 23;
            this.grpSQLServer.TabStop = false;
            this.grpSQLServer.Text = "MS SQL Server ";
            // 
            // grpSelectServer
            // 
            this.grpSelectServer.Controls.Add(this.btnLoadServers);
            this.grpSelectServer.Controls.Add(this.cmbServers);
            this.grpSelectServer.Controls.Add(this.lblServer);
            this.grpSelectServer.Location = new System.Drawing.Point(12, 29);
            this.grpSelectServer.Name = "grpSelectServer";
            this.grpSelectServer.Size = new System.Drawing.Size(616, 56);
            this.grpSelectServer.TabIndex = 23;
            this.grpSelectServer.TabStop = false;
            this.grpSelectServer.Text = "1. Select server:";
            // 
            // btnLoadServers
            // 
            this.btnLoadServers.Location = new System.Drawing.Point(570, 19);
            this.btnLoadServers.Name = "btnLoadServers";
            this.btnLoadServers.Size = new System.Drawing.Size(29, 23);
            this.btnLoadServers.TabIndex = 1;
            this.btnLoadServers.Text = "...";
            this.btnLoadServers.UseVisualStyleBackColor = true;
            this.btnLoadServers.Click += new System.EventHandler(this.btnLoadServers_Click);
            // 
            // cmbServers
            // 
            this.cmbServers.FormattingEnabled = true;
            this.cmbServers.Location = new System.Drawing.Point(81, 20);
            this.cmbServers.Name = "cmbServers";
            this.cmbServers.Size = new System.Drawing.Size(480, 21);
            this.cmbServers.Sorted = true;
            this.cmbServers.TabIndex = 0;
            this.cmbServers.SelectedIndexChanged += new System.EventHandler(this.cmbServers_SelectedIndexChanged);
            this.cmbServers.TextUpdate += new System.EventHandler(this.cmbServers_TextUpdate);
            this.cmbServers.Leave += new System.EventHandler(this.cmbServers_SelectedIndexChanged);
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(6, 24);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(70, 13);
            this.lblServer.TabIndex = 13;
            this.lblServer.Text = "Server name:";
            // 
            // grpSelectDatabase
            // 
            this.grpSelectDatabase.Controls.Add(this.btnConfigureDatabase);
            this.grpSelectDatabase.Controls.Add(this.lblError);
            this.grpSelectDatabase.Controls.Add(this.btnLoadDatabases);
            this.grpSelectDatabase.Controls.Add(this.cmbDatabases);
            this.grpSelectDatabase.Controls.Add(this.lblDatabase);
            this.grpSelectDatabase.Location = new System.Drawing.Point(12, 91);
            this.grpSelectDatabase.Name = "grpSelectDatabase";
            this.grpSelectDatabase.Size = new System.Drawing.Size(616, 87);
            this.grpSelectDatabase.TabIndex = 25;
            this.grpSelectDatabase.TabStop = false;
            this.grpSelectDatabase.Text = "2. Select database:";
            // 
            // btnConfigureDatabase
            // 
            this.btnConfigureDatabase.Enabled = false;
            this.btnConfigureDatabase.Location = new System.Drawing.Point(490, 53);
            this.btnConfigureDatabase.Name = "btnConfigureDatabase";
            this.btnConfigureDatabase.Size = new System.Drawing.Size(109, 23);
            this.btnConfigureDatabase.TabIndex = 2;
            this.btnConfigureDatabase.Text = "Configure database";
            this.btnConfigureDatabase.UseVisualStyleBackColor = true;
            this.btnConfigureDatabase.Click += new System.EventHandler(this.btnConfigureDatabase_Click);
            // 
            // lblError
            // 
            this.lblError.AutoSize = true;
            this.lblError.BackColor = System.Drawing.Color.LightCoral;
            this.lblError.Location = new System.Drawing.Point(81, 43);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(139, 13);
            this.lblError.TabIndex = 9;
            this.lblError.Text = "No access to this database.";
            this.lblError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblError.Visible = false;
            // 
            // btnLoadDatabases
            // 
            this.btnLoadDatabases.Location = new System.Drawing.Point(570, 17);
            this.btnLoadDatabases.Name = "btnLoadDatabases";
            this.btnLoadDatabases.Size = new System.Drawing.Size(29, 23);
            this.btnLoadDatabases.TabIndex = 1;
            this.btnLoadDatabases.Text = "...";
            this.btnLoadDatabases.UseVisualStyleBackColor = true;
            this.btnLoadDatabases.Click += new System.EventHandler(this.btnLoadDatabases_Click);
            // 
            // cmbDatabases
            // 
            this.cmbDatabases.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDatabases.FormattingEnabled = true;
            this.cmbDatabases.Location = new System.Drawing.Point(81, 19);
            this.cmbDatabases.Name = "cmbDatabases";
            this.cmbDatabases.Size = new System.Drawing.Size(480, 21);
            this.cmbDatabases.TabIndex = 0;
            this.cmbDatabases.SelectionChangeCommitted += new System.EventHandler(this.cmbDatabases_SelectionChangeCommitted);
            this.cmbDatabases.DropDownClosed += new System.EventHandler(this.cmbDatabases_DropDownClosed);
            // 
            // lblDatabase
            // 
            this.lblDatabase.AutoSize = true;
            this.lblDatabase.Location = new System.Drawing.Point(6, 22);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(56, 13);
            this.lblDatabase.TabIndex = 8;
            this.lblDatabase.Text = "Database:";
            // 
            // grpMSAccess
            // 
            this.grpMSAccess.Controls.Add(this.lblErrorAccess);
            this.grpMSAccess.Controls.Add(this.cmbDBPath);
            this.grpMSAccess.Controls.Add(this.btnChangeButton);
            this.grpMSAccess.Controls.Add(this.lblPath);
            this.grpMSAccess.Location = new System.Drawing.Point(12, 63);
            this.grpMSAccess.Name = "grpMSAccess";
            this.grpMSAccess.Size = new System.Drawing.Size(640, 73);
            this.grpMSAccess.TabIndex = 24;
            this.grpMSAccess.TabStop = false;
            this.grpMSAccess.Text = "MS Access";
            // 
            // lblErrorAccess
            // 
            this.lblErrorAccess.AutoSize = true;
            this.lblErrorAccess.BackColor = System.Drawing.Color.LightCoral;
            this.lblErrorAccess.Location = new System.Drawing.Point(68, 53);
            this.lblErrorAccess.Name = "lblErrorAccess";
            this.lblErrorAccess.Size = new System.Drawing.Size(134, 13);
            this.lblErrorAccess.TabIndex = 10;
            this.lblErrorAccess.Text = "Not a valid Espir database.";
            this.lblErrorAccess.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblErrorAccess.Visible = false;
            // 
            // cmbDBPath
            // 
            this.cmbDBPath.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDBPath.Location = new System.Drawing.Point(68, 29);
            this.cmbDBPath.MaxDropDownItems = 5;
            this.cmbDBPath.MaximumSize = new System.Drawing.Size(505, 0);
            this.cmbDBPath.Name = "cmbDBPath";
            this.cmbDBPath.Size = new System.Drawing.Size(505, 21);
            this.cmbDBPath.TabIndex = 0;
            this.cmbDBPath.SelectedValueChanged += new System.EventHandler(this.cmbDBPath_SelectedValueChanged);
            // 
            // btnChangeButton
            // 
            this.btnChangeButton.Location = new System.Drawing.Point(582, 27);
            this.btnChangeButton.Name = "btnChangeButton";
            this.btnChangeButton.Size = new System.Drawing.Size(29, 23);
            this.btnChangeButton.TabIndex = 1;
            this.btnChangeButton.Text = "...";
            this.btnChangeButton.UseVisualStyleBackColor = true;
            this.btnChangeButton.Click += new System.EventHandler(this.btnChangeButton_Click);
            // 
            // lblPath
            // 
            this.lblPath.AutoSize = true;
            this.lblPath.Location = new System.Drawing.Point(7, 32);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(56, 13);
            this.lblPath.TabIndex = 14;
            this.lblPath.Text = "Database:";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // radMSAccess
            // 
            this.radMSAccess.AutoSize = true;
            this.radMSAccess.Location = new System.Drawing.Point(171, 19);
            this.radMSAccess.Name = "radMSAccess";
            this.radMSAccess.Size = new System.Drawing.Size(79, 17);
            this.radMSAccess.TabIndex = 1;
            this.radMSAccess.TabStop = true;
            this.radMSAccess.Text = "MS Access";
            this.radMSAccess.UseVisualStyleBackColor = true;
            this.radMSAccess.CheckedChanged += new System.EventHandler(this.radMSAccess_CheckedChanged);
            // 
            // radSQLServer
            // 
            this.radSQLServer.AutoSize = true;
            this.radSQLServer.Location = new System.Drawing.Point(11, 19);
            this.radSQLServer.Name = "radSQLServer";
            this.radSQLServer.Size = new System.Drawing.Size(99, 17);
            this.radSQLServer.TabIndex = 0;
            this.radSQLServer.TabStop = true;
            this.radSQLServer.Text = "MS SQL Server";
            this.radSQLServer.UseVisualStyleBackColor = true;
            this.radSQLServer.CheckedChanged += new System.EventHandler(this.radSQLServer_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radSQLServer);
            this.groupBox1.Controls.Add(this.radMSAccess);
            this.groupBox1.Location = new System.Drawing.Point(12, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(640, 49);
            this.groupBox1.TabIndex = 27;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select database type";
            // 
            // DbSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(670, 382);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpMSAccess);
            this.Controls.Add(this.grpSQLServer);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DbSelect";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select database";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DbSelect_FormClosing);
            this.Load += new System.EventHandler(this.DbSelect_Load);
            this.grpSQLServer.ResumeLayout(false);
            this.grpSelectServer.ResumeLayout(false);
            this.grpSelectServer.PerformLayout();
            this.grpSelectDatabase.ResumeLayout(false);
            this.grpSelectDatabase.PerformLayout();
            this.grpMSAccess.ResumeLayout(false);
            this.grpMSAccess.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
	}
}
