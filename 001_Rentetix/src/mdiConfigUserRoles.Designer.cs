namespace Rentetix
{
    partial class mdiConfigUserRoles
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mdiConfigUserRoles));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.UserInformationPerProjectFrame = new System.Windows.Forms.GroupBox();
            this.ImportButton = new System.Windows.Forms.Button();
            this.ExportButton = new System.Windows.Forms.Button();
            this.RefreshButton = new System.Windows.Forms.Button();
            this.RolesGrid = new Rentetix.Components.VistaGrid();
            this.AddButton = new System.Windows.Forms.Button();
            this.EditButton = new System.Windows.Forms.Button();
            this.DeleteButton = new System.Windows.Forms.Button();
            this.ProjectsComboBox = new System.Windows.Forms.ComboBox();
            this.ProjectCodeTextBox = new System.Windows.Forms.TextBox();
            this.DoCancelButton = new System.Windows.Forms.Button();
            this.OkOrCloseButton = new System.Windows.Forms.Button();
            this.ProjectLabel = new System.Windows.Forms.Label();
            this.VerifyPasswordTextBox = new System.Windows.Forms.TextBox();
            this.PasswordTextBox = new System.Windows.Forms.TextBox();
            this.VerifyPasswordLabel = new System.Windows.Forms.Label();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.UserNameLabel = new System.Windows.Forms.Label();
            this.UserRoleLabel = new System.Windows.Forms.Label();
            this.UserRoleComboBox = new System.Windows.Forms.ComboBox();
            this.SequenceNoLabel = new System.Windows.Forms.Label();
            this.SequenceNoTextBox = new System.Windows.Forms.TextBox();
            this.ProjectTextBox = new System.Windows.Forms.TextBox();
            this.EmailTextBox = new System.Windows.Forms.TextBox();
            this.EmailLabel = new System.Windows.Forms.Label();
            this.TelephoneNumberLabel = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.TelephoneNumberTextBox = new System.Windows.Forms.TextBox();
            this.UserNameComboBox = new System.Windows.Forms.ComboBox();
            this.SearchUserButton = new System.Windows.Forms.Button();
            this.WindowsAuthenticationCheckBox = new System.Windows.Forms.CheckBox();
            this.UserInformationPerProjectFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RolesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // UserInformationPerProjectFrame
            // 
            this.UserInformationPerProjectFrame.BackColor = System.Drawing.SystemColors.Control;
            this.UserInformationPerProjectFrame.Controls.Add(this.ImportButton);
            this.UserInformationPerProjectFrame.Controls.Add(this.ExportButton);
            this.UserInformationPerProjectFrame.Controls.Add(this.RefreshButton);
            this.UserInformationPerProjectFrame.Controls.Add(this.RolesGrid);
            this.UserInformationPerProjectFrame.Controls.Add(this.AddButton);
            this.UserInformationPerProjectFrame.Controls.Add(this.EditButton);
            this.UserInformationPerProjectFrame.Controls.Add(this.DeleteButton);
            this.UserInformationPerProjectFrame.Controls.Add(this.ProjectsComboBox);
            this.UserInformationPerProjectFrame.Controls.Add(this.ProjectCodeTextBox);
            this.UserInformationPerProjectFrame.ForeColor = System.Drawing.SystemColors.ControlText;
            this.UserInformationPerProjectFrame.Location = new System.Drawing.Point(12, 164);
            this.UserInformationPerProjectFrame.Name = "UserInformationPerProjectFrame";
            this.UserInformationPerProjectFrame.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.UserInformationPerProjectFrame.Size = new System.Drawing.Size(708, 411);
            this.UserInformationPerProjectFrame.TabIndex = 40;
            this.UserInformationPerProjectFrame.TabStop = false;
            this.UserInformationPerProjectFrame.Text = "User information per project";
            // 
            // ImportButton
            // 
            this.ImportButton.Location = new System.Drawing.Point(619, 108);
            this.ImportButton.Name = "ImportButton";
            this.ImportButton.Size = new System.Drawing.Size(75, 23);
            this.ImportButton.TabIndex = 6;
            this.ImportButton.Text = "&Import";
            this.ImportButton.UseVisualStyleBackColor = true;
            this.ImportButton.Click += new System.EventHandler(this.cmdImport_Click);
            // 
            // ExportButton
            // 
            this.ExportButton.Location = new System.Drawing.Point(619, 137);
            this.ExportButton.Name = "ExportButton";
            this.ExportButton.Size = new System.Drawing.Size(75, 23);
            this.ExportButton.TabIndex = 6;
            this.ExportButton.Text = "E&xport";
            this.ExportButton.UseVisualStyleBackColor = true;
            this.ExportButton.Click += new System.EventHandler(this.cmdExport_Click);
            // 
            // RefreshButton
            // 
            this.RefreshButton.BackColor = System.Drawing.SystemColors.Control;
            this.RefreshButton.Cursor = System.Windows.Forms.Cursors.Default;
            this.RefreshButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.RefreshButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.RefreshButton.Image = ((System.Drawing.Image)(resources.GetObject("RefreshButton.Image")));
            this.RefreshButton.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.RefreshButton.Location = new System.Drawing.Point(270, 19);
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.RefreshButton.Size = new System.Drawing.Size(28, 28);
            this.RefreshButton.TabIndex = 1;
            this.RefreshButton.UseVisualStyleBackColor = true;
            this.RefreshButton.Click += new System.EventHandler(this.cmbRefresh_Click);
            // 
            // RolesGrid
            // 
            this.RolesGrid.AllowEdit = true;
            this.RolesGrid.AllowSelectionChange = true;
            this.RolesGrid.AllowUserToAddRows = false;
            this.RolesGrid.AllowUserToDeleteRows = false;
            this.RolesGrid.AllowUserToResizeRows = false;
            this.RolesGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.RolesGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.RolesGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.RolesGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.RolesGrid.ColumnPropertiesRecovery = null;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.RolesGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.RolesGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.RolesGrid.Location = new System.Drawing.Point(6, 53);
            this.RolesGrid.MultiSelect = false;
            this.RolesGrid.Name = "RolesGrid";
            this.RolesGrid.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.RolesGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.RolesGrid.RowHeadersVisible = false;
            this.RolesGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.RolesGrid.RowTemplate.Height = 18;
            this.RolesGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.RolesGrid.Size = new System.Drawing.Size(607, 352);
            this.RolesGrid.TabIndex = 2;
            // 
            // AddButton
            // 
            this.AddButton.BackColor = System.Drawing.SystemColors.Control;
            this.AddButton.Cursor = System.Windows.Forms.Cursors.Default;
            this.AddButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.AddButton.Location = new System.Drawing.Point(619, 79);
            this.AddButton.Name = "AddButton";
            this.AddButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.AddButton.Size = new System.Drawing.Size(75, 23);
            this.AddButton.TabIndex = 4;
            this.AddButton.Text = "&Add";
            this.AddButton.UseVisualStyleBackColor = true;
            this.AddButton.Click += new System.EventHandler(this.cmdAdd_Click);
            // 
            // EditButton
            // 
            this.EditButton.BackColor = System.Drawing.SystemColors.Control;
            this.EditButton.Cursor = System.Windows.Forms.Cursors.Default;
            this.EditButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.EditButton.Location = new System.Drawing.Point(619, 50);
            this.EditButton.Name = "EditButton";
            this.EditButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.EditButton.Size = new System.Drawing.Size(75, 23);
            this.EditButton.TabIndex = 3;
            this.EditButton.Text = "&Edit";
            this.EditButton.UseVisualStyleBackColor = true;
            this.EditButton.Click += new System.EventHandler(this.cmdEdit_Click);
            // 
            // DeleteButton
            // 
            this.DeleteButton.BackColor = System.Drawing.SystemColors.Control;
            this.DeleteButton.Cursor = System.Windows.Forms.Cursors.Default;
            this.DeleteButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DeleteButton.Location = new System.Drawing.Point(619, 196);
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.DeleteButton.Size = new System.Drawing.Size(75, 23);
            this.DeleteButton.TabIndex = 5;
            this.DeleteButton.Text = "&Delete";
            this.DeleteButton.UseVisualStyleBackColor = true;
            this.DeleteButton.Click += new System.EventHandler(this.cmdDelete_Click);
            // 
            // ProjectsComboBox
            // 
            this.ProjectsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ProjectsComboBox.FormattingEnabled = true;
            this.ProjectsComboBox.Location = new System.Drawing.Point(6, 23);
            this.ProjectsComboBox.Name = "ProjectsComboBox";
            this.ProjectsComboBox.Size = new System.Drawing.Size(258, 21);
            this.ProjectsComboBox.TabIndex = 0;
            this.ProjectsComboBox.SelectedIndexChanged += new System.EventHandler(this.cmbProjects_SelectedIndexChanged);
            // 
            // ProjectCodeTextBox
            // 
            this.ProjectCodeTextBox.AcceptsReturn = true;
            this.ProjectCodeTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.ProjectCodeTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.ProjectCodeTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ProjectCodeTextBox.Location = new System.Drawing.Point(629, 50);
            this.ProjectCodeTextBox.MaxLength = 4;
            this.ProjectCodeTextBox.Name = "ProjectCodeTextBox";
            this.ProjectCodeTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ProjectCodeTextBox.Size = new System.Drawing.Size(37, 20);
            this.ProjectCodeTextBox.TabIndex = 3;
            // 
            // DoCancelButton
            // 
            this.DoCancelButton.BackColor = System.Drawing.SystemColors.Control;
            this.DoCancelButton.Cursor = System.Windows.Forms.Cursors.Default;
            this.DoCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DoCancelButton.Enabled = false;
            this.DoCancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DoCancelButton.Location = new System.Drawing.Point(631, 43);
            this.DoCancelButton.Name = "CancelButton";
            this.DoCancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.DoCancelButton.Size = new System.Drawing.Size(75, 23);
            this.DoCancelButton.TabIndex = 9;
            this.DoCancelButton.Text = "&Cancel";
            this.DoCancelButton.UseVisualStyleBackColor = true;
            this.DoCancelButton.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // OkOrCloseButton
            // 
            this.OkOrCloseButton.BackColor = System.Drawing.SystemColors.Control;
            this.OkOrCloseButton.Cursor = System.Windows.Forms.Cursors.Default;
            this.OkOrCloseButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.OkOrCloseButton.Location = new System.Drawing.Point(631, 10);
            this.OkOrCloseButton.Name = "OkOrCloseButton";
            this.OkOrCloseButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.OkOrCloseButton.Size = new System.Drawing.Size(75, 23);
            this.OkOrCloseButton.TabIndex = 8;
            this.OkOrCloseButton.Text = "C&lose";
            this.OkOrCloseButton.UseVisualStyleBackColor = true;
            this.OkOrCloseButton.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // ProjectLabel
            // 
            this.ProjectLabel.AutoSize = true;
            this.ProjectLabel.BackColor = System.Drawing.SystemColors.Control;
            this.ProjectLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.ProjectLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ProjectLabel.Location = new System.Drawing.Point(12, 15);
            this.ProjectLabel.Name = "ProjectLabel";
            this.ProjectLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ProjectLabel.Size = new System.Drawing.Size(43, 13);
            this.ProjectLabel.TabIndex = 30;
            this.ProjectLabel.Text = "Project:";
            // 
            // VerifyPasswordTextBox
            // 
            this.VerifyPasswordTextBox.AcceptsReturn = true;
            this.VerifyPasswordTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.VerifyPasswordTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.VerifyPasswordTextBox.Enabled = false;
            this.VerifyPasswordTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.VerifyPasswordTextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.VerifyPasswordTextBox.Location = new System.Drawing.Point(415, 66);
            this.VerifyPasswordTextBox.MaxLength = 25;
            this.VerifyPasswordTextBox.Name = "VerifyPasswordTextBox";
            this.VerifyPasswordTextBox.PasswordChar = '*';
            this.VerifyPasswordTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.VerifyPasswordTextBox.Size = new System.Drawing.Size(193, 20);
            this.VerifyPasswordTextBox.TabIndex = 6;
            this.VerifyPasswordTextBox.Validated += new System.EventHandler(this.txtPasswordVerify_Validated);
            // 
            // PasswordTextBox
            // 
            this.PasswordTextBox.AcceptsReturn = true;
            this.PasswordTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.PasswordTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.PasswordTextBox.Enabled = false;
            this.PasswordTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.PasswordTextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.PasswordTextBox.Location = new System.Drawing.Point(415, 39);
            this.PasswordTextBox.MaxLength = 25;
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.PasswordTextBox.PasswordChar = '*';
            this.PasswordTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PasswordTextBox.Size = new System.Drawing.Size(193, 20);
            this.PasswordTextBox.TabIndex = 5;
            this.PasswordTextBox.EnabledChanged += new System.EventHandler(this.txtPassword_EnabledChanged);
            this.PasswordTextBox.Validated += new System.EventHandler(this.txtPassword_Validated);
            // 
            // VerifyPasswordLabel
            // 
            this.VerifyPasswordLabel.AutoSize = true;
            this.VerifyPasswordLabel.BackColor = System.Drawing.SystemColors.Control;
            this.VerifyPasswordLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.VerifyPasswordLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.VerifyPasswordLabel.Location = new System.Drawing.Point(325, 70);
            this.VerifyPasswordLabel.Name = "VerifyPasswordLabel";
            this.VerifyPasswordLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.VerifyPasswordLabel.Size = new System.Drawing.Size(84, 13);
            this.VerifyPasswordLabel.TabIndex = 48;
            this.VerifyPasswordLabel.Text = "Verify password:";
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.AutoSize = true;
            this.PasswordLabel.BackColor = System.Drawing.SystemColors.Control;
            this.PasswordLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.PasswordLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PasswordLabel.Location = new System.Drawing.Point(325, 43);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PasswordLabel.Size = new System.Drawing.Size(56, 13);
            this.PasswordLabel.TabIndex = 46;
            this.PasswordLabel.Text = "Password:";
            // 
            // UserNameLabel
            // 
            this.UserNameLabel.AutoSize = true;
            this.UserNameLabel.BackColor = System.Drawing.SystemColors.Control;
            this.UserNameLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.UserNameLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.UserNameLabel.Location = new System.Drawing.Point(12, 42);
            this.UserNameLabel.Name = "UserNameLabel";
            this.UserNameLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.UserNameLabel.Size = new System.Drawing.Size(58, 13);
            this.UserNameLabel.TabIndex = 44;
            this.UserNameLabel.Text = "Username:";
            // 
            // UserRoleLabel
            // 
            this.UserRoleLabel.AutoSize = true;
            this.UserRoleLabel.BackColor = System.Drawing.SystemColors.Control;
            this.UserRoleLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.UserRoleLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.UserRoleLabel.Location = new System.Drawing.Point(325, 16);
            this.UserRoleLabel.Name = "UserRoleLabel";
            this.UserRoleLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.UserRoleLabel.Size = new System.Drawing.Size(52, 13);
            this.UserRoleLabel.TabIndex = 42;
            this.UserRoleLabel.Text = "User role:";
            // 
            // UserRoleComboBox
            // 
            this.UserRoleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.UserRoleComboBox.FormattingEnabled = true;
            this.UserRoleComboBox.Location = new System.Drawing.Point(415, 12);
            this.UserRoleComboBox.Name = "UserRoleComboBox";
            this.UserRoleComboBox.Size = new System.Drawing.Size(193, 21);
            this.UserRoleComboBox.TabIndex = 4;
            this.UserRoleComboBox.SelectedValueChanged += new System.EventHandler(this.cmbUserRole_SelectedValueChanged);
            this.UserRoleComboBox.Enter += new System.EventHandler(this.cmbUserRole_Enter);
            this.UserRoleComboBox.Validated += new System.EventHandler(this.cmbUserRole_Validated);
            // 
            // SequenceNoLabel
            // 
            this.SequenceNoLabel.AutoSize = true;
            this.SequenceNoLabel.BackColor = System.Drawing.SystemColors.Control;
            this.SequenceNoLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.SequenceNoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SequenceNoLabel.Location = new System.Drawing.Point(325, 97);
            this.SequenceNoLabel.Name = "SequenceNoLabel";
            this.SequenceNoLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SequenceNoLabel.Size = new System.Drawing.Size(77, 13);
            this.SequenceNoLabel.TabIndex = 51;
            this.SequenceNoLabel.Text = "Sequence no.:";
            // 
            // SequenceNoTextBox
            // 
            this.SequenceNoTextBox.AcceptsReturn = true;
            this.SequenceNoTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.SequenceNoTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.SequenceNoTextBox.Enabled = false;
            this.SequenceNoTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.SequenceNoTextBox.Location = new System.Drawing.Point(415, 93);
            this.SequenceNoTextBox.MaxLength = 4;
            this.SequenceNoTextBox.Name = "SequenceNoTextBox";
            this.SequenceNoTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SequenceNoTextBox.Size = new System.Drawing.Size(193, 20);
            this.SequenceNoTextBox.TabIndex = 7;
            this.SequenceNoTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSequence_KeyPress);
            this.SequenceNoTextBox.Leave += new System.EventHandler(this.txtSequence_Leave);
            this.SequenceNoTextBox.Validated += new System.EventHandler(this.txtSequence_Validated);
            // 
            // ProjectTextBox
            // 
            this.ProjectTextBox.AcceptsReturn = true;
            this.ProjectTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.ProjectTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.ProjectTextBox.Enabled = false;
            this.ProjectTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ProjectTextBox.Location = new System.Drawing.Point(117, 11);
            this.ProjectTextBox.MaxLength = 24;
            this.ProjectTextBox.Name = "ProjectTextBox";
            this.ProjectTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ProjectTextBox.Size = new System.Drawing.Size(193, 20);
            this.ProjectTextBox.TabIndex = 0;
            this.ProjectTextBox.Validated += new System.EventHandler(this.txtProject_Validated);
            // 
            // EmailTextBox
            // 
            this.EmailTextBox.AcceptsReturn = true;
            this.EmailTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.EmailTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.EmailTextBox.Enabled = false;
            this.EmailTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.EmailTextBox.Location = new System.Drawing.Point(117, 65);
            this.EmailTextBox.MaxLength = 250;
            this.EmailTextBox.Name = "EmailTextBox";
            this.EmailTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.EmailTextBox.Size = new System.Drawing.Size(193, 20);
            this.EmailTextBox.TabIndex = 2;
            this.EmailTextBox.Validated += new System.EventHandler(this.txtEmail_Validated);
            // 
            // EmailLabel
            // 
            this.EmailLabel.AutoSize = true;
            this.EmailLabel.BackColor = System.Drawing.SystemColors.Control;
            this.EmailLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.EmailLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.EmailLabel.Location = new System.Drawing.Point(12, 69);
            this.EmailLabel.Name = "EmailLabel";
            this.EmailLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.EmailLabel.Size = new System.Drawing.Size(62, 13);
            this.EmailLabel.TabIndex = 53;
            this.EmailLabel.Text = "User e-mail:";
            // 
            // TelephoneNumberLabel
            // 
            this.TelephoneNumberLabel.AutoSize = true;
            this.TelephoneNumberLabel.Location = new System.Drawing.Point(12, 96);
            this.TelephoneNumberLabel.Name = "TelephoneNumberLabel";
            this.TelephoneNumberLabel.Size = new System.Drawing.Size(99, 13);
            this.TelephoneNumberLabel.TabIndex = 54;
            this.TelephoneNumberLabel.Text = "Telephone number:";
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // TelephoneNumberTextBox
            // 
            this.TelephoneNumberTextBox.AcceptsReturn = true;
            this.TelephoneNumberTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.TelephoneNumberTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.TelephoneNumberTextBox.Enabled = false;
            this.TelephoneNumberTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TelephoneNumberTextBox.Location = new System.Drawing.Point(117, 90);
            this.TelephoneNumberTextBox.MaxLength = 30;
            this.TelephoneNumberTextBox.Name = "TelephoneNumberTextBox";
            this.TelephoneNumberTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.TelephoneNumberTextBox.Size = new System.Drawing.Size(193, 20);
            this.TelephoneNumberTextBox.TabIndex = 3;
            this.TelephoneNumberTextBox.Validated += new System.EventHandler(this.txtTelephoneNumber_Validated);
            // 
            // UserNameComboBox
            // 
            this.UserNameComboBox.FormattingEnabled = true;
            this.UserNameComboBox.Location = new System.Drawing.Point(117, 37);
            this.UserNameComboBox.MaxLength = 24;
            this.UserNameComboBox.Name = "UserNameComboBox";
            this.UserNameComboBox.Size = new System.Drawing.Size(193, 21);
            this.UserNameComboBox.TabIndex = 1;
            this.UserNameComboBox.SelectedValueChanged += new System.EventHandler(this.cmbUserName_SelectedValueChanged);
            this.UserNameComboBox.TextChanged += new System.EventHandler(this.cmbUserName_TextChanged);
            this.UserNameComboBox.Leave += new System.EventHandler(this.cmbUserName_Leave);
            this.UserNameComboBox.Validated += new System.EventHandler(this.cmbUserName_Validated);
            // 
            // SearchUserButton
            // 
            this.SearchUserButton.Enabled = false;
            this.SearchUserButton.Location = new System.Drawing.Point(196, 135);
            this.SearchUserButton.Name = "SearchUserButton";
            this.SearchUserButton.Size = new System.Drawing.Size(75, 23);
            this.SearchUserButton.TabIndex = 56;
            this.SearchUserButton.Text = "Search user";
            this.SearchUserButton.UseVisualStyleBackColor = true;
            this.SearchUserButton.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // WindowsAuthenticationCheckBox
            // 
            this.WindowsAuthenticationCheckBox.AutoSize = true;
            this.WindowsAuthenticationCheckBox.Enabled = false;
            this.WindowsAuthenticationCheckBox.Location = new System.Drawing.Point(18, 138);
            this.WindowsAuthenticationCheckBox.Name = "WindowsAuthenticationCheckBox";
            this.WindowsAuthenticationCheckBox.Size = new System.Drawing.Size(173, 17);
            this.WindowsAuthenticationCheckBox.TabIndex = 57;
            this.WindowsAuthenticationCheckBox.Text = "Enable windows authentication";
            this.WindowsAuthenticationCheckBox.UseVisualStyleBackColor = true;
            this.WindowsAuthenticationCheckBox.CheckedChanged += new System.EventHandler(this.chkWindowsAuthentication_CheckedChanged);
            // 
            // mdiConfigUserRoles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(734, 587);
            this.Controls.Add(this.WindowsAuthenticationCheckBox);
            this.Controls.Add(this.SearchUserButton);
            this.Controls.Add(this.UserNameComboBox);
            this.Controls.Add(this.TelephoneNumberTextBox);
            this.Controls.Add(this.TelephoneNumberLabel);
            this.Controls.Add(this.EmailLabel);
            this.Controls.Add(this.EmailTextBox);
            this.Controls.Add(this.UserInformationPerProjectFrame);
            this.Controls.Add(this.ProjectTextBox);
            this.Controls.Add(this.SequenceNoTextBox);
            this.Controls.Add(this.SequenceNoLabel);
            this.Controls.Add(this.UserRoleComboBox);
            this.Controls.Add(this.VerifyPasswordTextBox);
            this.Controls.Add(this.PasswordTextBox);
            this.Controls.Add(this.VerifyPasswordLabel);
            this.Controls.Add(this.PasswordLabel);
            this.Controls.Add(this.UserNameLabel);
            this.Controls.Add(this.UserRoleLabel);
            this.Controls.Add(this.DoCancelButton);
            this.Controls.Add(this.OkOrCloseButton);
            this.Controls.Add(this.ProjectLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(4, 23);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "mdiConfigUserRoles";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Region";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.mdiConfigUserRoles_FormClosing);
            this.Load += new System.EventHandler(this.mdiConfigUserRoles_Load);
            this.UserInformationPerProjectFrame.ResumeLayout(false);
            this.UserInformationPerProjectFrame.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RolesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.GroupBox UserInformationPerProjectFrame;
        private Rentetix.Components.VistaGrid RolesGrid;
        public System.Windows.Forms.Button AddButton;
        public System.Windows.Forms.Button EditButton;
        public System.Windows.Forms.Button DeleteButton;
        public System.Windows.Forms.Button DoCancelButton;
        public System.Windows.Forms.Button OkOrCloseButton;
        public System.Windows.Forms.Label ProjectLabel;
        private System.Windows.Forms.ComboBox ProjectsComboBox;
        public System.Windows.Forms.TextBox VerifyPasswordTextBox;
        public System.Windows.Forms.TextBox PasswordTextBox;
        public System.Windows.Forms.Label VerifyPasswordLabel;
        public System.Windows.Forms.Label PasswordLabel;
        public System.Windows.Forms.Label UserNameLabel;
        public System.Windows.Forms.Label UserRoleLabel;
        private System.Windows.Forms.ComboBox UserRoleComboBox;
        public System.Windows.Forms.Label SequenceNoLabel;
        public System.Windows.Forms.TextBox SequenceNoTextBox;
        public System.Windows.Forms.TextBox ProjectTextBox;
        public System.Windows.Forms.TextBox ProjectCodeTextBox;
        public System.Windows.Forms.Button RefreshButton;
        public System.Windows.Forms.TextBox EmailTextBox;
        public System.Windows.Forms.Label EmailLabel;
        private System.Windows.Forms.Label TelephoneNumberLabel;
        private System.Windows.Forms.ErrorProvider errorProvider;
        public System.Windows.Forms.TextBox TelephoneNumberTextBox;
        private System.Windows.Forms.ComboBox UserNameComboBox;
        private System.Windows.Forms.Button SearchUserButton;
        private System.Windows.Forms.CheckBox WindowsAuthenticationCheckBox;
        private System.Windows.Forms.Button ImportButton;
        private System.Windows.Forms.Button ExportButton;
    }
}
