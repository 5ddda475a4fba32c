using System.Drawing;
using System.Windows.Forms;
using Rentetix.Components;
namespace Rentetix
{
    partial class SelectUser
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Rentetix.SelectUser));
            this.btnFind = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtSurname = new System.Windows.Forms.TextBox();
            this.txtUserID = new System.Windows.Forms.TextBox();
            this.grpSearchCriteria = new System.Windows.Forms.GroupBox();
            this.rdbUserID = new System.Windows.Forms.RadioButton();
            this.rdbSurname = new System.Windows.Forms.RadioButton();
            this.rdbFirstName = new System.Windows.Forms.RadioButton();
            this.txtSizeLimit = new System.Windows.Forms.TextBox();
            this.lblMaxNumberOfSearchResult = new System.Windows.Forms.Label();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.btnFindDomains = new System.Windows.Forms.Button();
            this.lblSelectDomain = new System.Windows.Forms.Label();
            this.cmbDomains = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.grdUsers = new Rentetix.Components.VistaGrid();
            this.grpSearchCriteria.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUsers)).BeginInit();
            this.SuspendLayout();
            // 
            // btnFind
            // 
            this.btnFind.Location = new System.Drawing.Point(368, 133);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(75, 23);
            this.btnFind.TabIndex = 1;
            this.btnFind.Text = "Find";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(485, 51);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // txtSurname
            // 
            this.txtSurname.Enabled = false;
            this.txtSurname.Location = new System.Drawing.Point(96, 75);
            this.txtSurname.Name = "txtSurname";
            this.txtSurname.Size = new System.Drawing.Size(347, 20);
            this.txtSurname.TabIndex = 4;
            // 
            // txtUserID
            // 
            this.txtUserID.Enabled = false;
            this.txtUserID.Location = new System.Drawing.Point(96, 99);
            this.txtUserID.Name = "txtUserID";
            this.txtUserID.Size = new System.Drawing.Size(347, 20);
            this.txtUserID.TabIndex = 5;
            // 
            // grpSearchCriteria
            // 
            this.grpSearchCriteria.Controls.Add(this.rdbUserID);
            this.grpSearchCriteria.Controls.Add(this.rdbSurname);
            this.grpSearchCriteria.Controls.Add(this.rdbFirstName);
            this.grpSearchCriteria.Controls.Add(this.txtSizeLimit);
            this.grpSearchCriteria.Controls.Add(this.lblMaxNumberOfSearchResult);
            this.grpSearchCriteria.Controls.Add(this.btnFind);
            this.grpSearchCriteria.Controls.Add(this.txtFirstName);
            this.grpSearchCriteria.Controls.Add(this.btnFindDomains);
            this.grpSearchCriteria.Controls.Add(this.lblSelectDomain);
            this.grpSearchCriteria.Controls.Add(this.cmbDomains);
            this.grpSearchCriteria.Controls.Add(this.txtSurname);
            this.grpSearchCriteria.Controls.Add(this.txtUserID);
            this.grpSearchCriteria.Location = new System.Drawing.Point(12, 12);
            this.grpSearchCriteria.Name = "grpSearchCriteria";
            this.grpSearchCriteria.Size = new System.Drawing.Size(453, 164);
            this.grpSearchCriteria.TabIndex = 8;
            this.grpSearchCriteria.TabStop = false;
            this.grpSearchCriteria.Text = "Search criteria";
            // 
            // rdbUserID
            // 
            this.rdbUserID.AutoSize = true;
            this.rdbUserID.Location = new System.Drawing.Point(7, 101);
            this.rdbUserID.Name = "rdbUserID";
            this.rdbUserID.Size = new System.Drawing.Size(64, 17);
            this.rdbUserID.TabIndex = 18;
            this.rdbUserID.Text = "User ID:";
            this.rdbUserID.UseVisualStyleBackColor = true;
            this.rdbUserID.CheckedChanged += new System.EventHandler(this.rdbUserID_CheckedChanged);
            // 
            // rdbSurname
            // 
            this.rdbSurname.AutoSize = true;
            this.rdbSurname.Location = new System.Drawing.Point(7, 77);
            this.rdbSurname.Name = "rdbSurname";
            this.rdbSurname.Size = new System.Drawing.Size(70, 17);
            this.rdbSurname.TabIndex = 17;
            this.rdbSurname.Text = "Surname:";
            this.rdbSurname.UseVisualStyleBackColor = true;
            this.rdbSurname.CheckedChanged += new System.EventHandler(this.rdbSurname_CheckedChanged);
            // 
            // rdbFirstName
            // 
            this.rdbFirstName.AutoSize = true;
            this.rdbFirstName.Checked = true;
            this.rdbFirstName.Location = new System.Drawing.Point(7, 53);
            this.rdbFirstName.Name = "rdbFirstName";
            this.rdbFirstName.Size = new System.Drawing.Size(76, 17);
            this.rdbFirstName.TabIndex = 10;
            this.rdbFirstName.TabStop = true;
            this.rdbFirstName.Text = "First name:";
            this.rdbFirstName.UseVisualStyleBackColor = true;
            this.rdbFirstName.CheckedChanged += new System.EventHandler(this.rdbFirstName_CheckedChanged);
            // 
            // txtSizeLimit
            // 
            this.txtSizeLimit.Location = new System.Drawing.Point(184, 133);
            this.txtSizeLimit.Name = "txtSizeLimit";
            this.txtSizeLimit.Size = new System.Drawing.Size(58, 20);
            this.txtSizeLimit.TabIndex = 16;
            this.txtSizeLimit.Text = "100";
            this.txtSizeLimit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSizeLimit_KeyPress);
            this.txtSizeLimit.Validated += new System.EventHandler(this.txtSizeLimit_Validated);
            // 
            // lblMaxNumberOfSearchResult
            // 
            this.lblMaxNumberOfSearchResult.AutoSize = true;
            this.lblMaxNumberOfSearchResult.Location = new System.Drawing.Point(6, 136);
            this.lblMaxNumberOfSearchResult.Name = "lblMaxNumberOfSearchResult";
            this.lblMaxNumberOfSearchResult.Size = new System.Drawing.Size(172, 13);
            this.lblMaxNumberOfSearchResult.TabIndex = 15;
            this.lblMaxNumberOfSearchResult.Text = "Maximum number of search results:";
            // 
            // txtFirstName
            // 
            this.txtFirstName.Location = new System.Drawing.Point(96, 51);
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(347, 20);
            this.txtFirstName.TabIndex = 13;
            // 
            // btnFindDomains
            // 
            this.btnFindDomains.Location = new System.Drawing.Point(416, 19);
            this.btnFindDomains.Name = "btnFindDomains";
            this.btnFindDomains.Size = new System.Drawing.Size(27, 23);
            this.btnFindDomains.TabIndex = 12;
            this.btnFindDomains.Text = "...";
            this.btnFindDomains.UseVisualStyleBackColor = true;
            this.btnFindDomains.Click += new System.EventHandler(this.btnFindDomains_Click);
            // 
            // lblSelectDomain
            // 
            this.lblSelectDomain.AutoSize = true;
            this.lblSelectDomain.Location = new System.Drawing.Point(6, 24);
            this.lblSelectDomain.Name = "lblSelectDomain";
            this.lblSelectDomain.Size = new System.Drawing.Size(77, 13);
            this.lblSelectDomain.TabIndex = 11;
            this.lblSelectDomain.Text = "Select domain:";
            // 
            // cmbDomains
            // 
            this.cmbDomains.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDomains.FormattingEnabled = true;
            this.cmbDomains.Location = new System.Drawing.Point(96, 20);
            this.cmbDomains.Name = "cmbDomains";
            this.cmbDomains.Size = new System.Drawing.Size(314, 21);
            this.cmbDomains.TabIndex = 10;
            this.cmbDomains.SelectedIndexChanged += new System.EventHandler(this.cmbDomains_SelectedIndexChanged);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(485, 16);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            // 
            // grdUsers
            // 
            this.grdUsers.AllowUserToAddRows = false;
            this.grdUsers.AllowUserToDeleteRows = false;
            this.grdUsers.AllowUserToResizeRows = false;
            this.grdUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdUsers.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grdUsers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdUsers.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.grdUsers.Location = new System.Drawing.Point(9, 182);
            this.grdUsers.MultiSelect = false;
            this.grdUsers.Name = "grdUsers";
            this.grdUsers.RowHeadersVisible = false;
            this.grdUsers.RowTemplate.Height = 18;
            this.grdUsers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdUsers.Size = new System.Drawing.Size(551, 391);
            this.grdUsers.TabIndex = 10;
            this.grdUsers.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdUsers_CellDoubleClick);
            this.grdUsers.SelectionChanged += new System.EventHandler(this.grdUsers_SelectionChanged);
            // 
            // SelectUser
            // 
            this.AcceptButton = this.btnFind;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(572, 585);
            this.Controls.Add(this.grdUsers);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpSearchCriteria);
            this.Controls.Add(this.btnCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(580, 612);
            this.Name = "SelectUser";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select user";
            this.Load += new System.EventHandler(this.SelectUser_Load);
            this.grpSearchCriteria.ResumeLayout(false);
            this.grpSearchCriteria.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUsers)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Button btnFind;
        private Button btnCancel;
        private TextBox txtSurname;
        private TextBox txtUserID;
        private GroupBox grpSearchCriteria;
        private Button btnOK;
        private mdiConfigUserRoles u_parent=null;
        private mdiConfigRegion r_parent=null;
        private Button btnFindDomains;
        private Label lblSelectDomain;
        private ComboBox cmbDomains;
        private TextBox txtFirstName;
        private TextBox txtSizeLimit;
        private Label lblMaxNumberOfSearchResult;
        private ErrorProvider errorProvider1;
        private RadioButton rdbFirstName;
        private RadioButton rdbUserID;
        private RadioButton rdbSurname;
        private VistaGrid grdUsers;
        private bool networkActivity = false; //indicates whether there is an active connection to a network
        private bool error = false; //indicates whether an error occurred.
    }
}
