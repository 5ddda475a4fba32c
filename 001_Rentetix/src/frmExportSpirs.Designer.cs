using Rentetix;
namespace Rentetix
{
    partial class frmExportSpirs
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExportSpirs));
            this.cmbSelectAll = new System.Windows.Forms.Button();
            this.cmdExport = new System.Windows.Forms.Button();
            this.lblImportSpInfoMultiSPIR = new System.Windows.Forms.Label();
            this.rdSortOnDescription = new System.Windows.Forms.RadioButton();
            this.rdSortOnPONumber = new System.Windows.Forms.RadioButton();
            this.txtFilterSpirs = new System.Windows.Forms.TextBox();
            this.lblFilterSpirs = new System.Windows.Forms.Label();
            this.lblFilterRole = new System.Windows.Forms.Label();
            this.txtFilterRole = new System.Windows.Forms.TextBox();
            this.rdSortOnRole = new System.Windows.Forms.RadioButton();
            this.cmbDeselectAll = new System.Windows.Forms.Button();
            this.chkNegateRoleFilter = new System.Windows.Forms.CheckBox();
            this.chkNegateSpirFilter = new System.Windows.Forms.CheckBox();
            this.grdSpirs = new Rentetix.Components.VistaGrid();
            ((System.ComponentModel.ISupportInitialize)(this.grdSpirs)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbSelectAll
            // 
            this.cmbSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmbSelectAll.BackColor = System.Drawing.SystemColors.Control;
            this.cmbSelectAll.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbSelectAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbSelectAll.Location = new System.Drawing.Point(5, 478);
            this.cmbSelectAll.Name = "cmbSelectAll";
            this.cmbSelectAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbSelectAll.Size = new System.Drawing.Size(75, 23);
            this.cmbSelectAll.TabIndex = 6;
            this.cmbSelectAll.Text = "&Select all";
            this.cmbSelectAll.UseVisualStyleBackColor = true;
            this.cmbSelectAll.Click += new System.EventHandler(this.cmbSelectAll_Click);
            // 
            // cmdExport
            // 
            this.cmdExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdExport.BackColor = System.Drawing.SystemColors.Control;
            this.cmdExport.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdExport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdExport.Location = new System.Drawing.Point(443, 478);
            this.cmdExport.Name = "cmdExport";
            this.cmdExport.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdExport.Size = new System.Drawing.Size(75, 23);
            this.cmdExport.TabIndex = 8;
            this.cmdExport.Text = "&Export";
            this.cmdExport.UseVisualStyleBackColor = true;
            this.cmdExport.Click += new System.EventHandler(this.cmdExport_Click);
            // 
            // lblImportSpInfoMultiSPIR
            // 
            this.lblImportSpInfoMultiSPIR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblImportSpInfoMultiSPIR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImportSpInfoMultiSPIR.Location = new System.Drawing.Point(167, 473);
            this.lblImportSpInfoMultiSPIR.Name = "lblImportSpInfoMultiSPIR";
            this.lblImportSpInfoMultiSPIR.Size = new System.Drawing.Size(259, 28);
            this.lblImportSpInfoMultiSPIR.TabIndex = 3;
            this.lblImportSpInfoMultiSPIR.Text = "Please note: importing spare part information of multiple SPIRs is not possible.";
            this.lblImportSpInfoMultiSPIR.Visible = false;
            // 
            // rdSortOnDescription
            // 
            this.rdSortOnDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rdSortOnDescription.AutoSize = true;
            this.rdSortOnDescription.Location = new System.Drawing.Point(5, 425);
            this.rdSortOnDescription.Name = "rdSortOnDescription";
            this.rdSortOnDescription.Size = new System.Drawing.Size(113, 17);
            this.rdSortOnDescription.TabIndex = 2;
            this.rdSortOnDescription.Text = "Sort on description";
            this.rdSortOnDescription.UseVisualStyleBackColor = true;
            this.rdSortOnDescription.CheckedChanged += new System.EventHandler(this.rdSortOnDescription_CheckedChanged);
            // 
            // rdSortOnPONumber
            // 
            this.rdSortOnPONumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rdSortOnPONumber.AutoSize = true;
            this.rdSortOnPONumber.Location = new System.Drawing.Point(5, 403);
            this.rdSortOnPONumber.Name = "rdSortOnPONumber";
            this.rdSortOnPONumber.Size = new System.Drawing.Size(171, 17);
            this.rdSortOnPONumber.TabIndex = 1;
            this.rdSortOnPONumber.Text = "Sort on purchase order number";
            this.rdSortOnPONumber.UseVisualStyleBackColor = true;
            this.rdSortOnPONumber.CheckedChanged += new System.EventHandler(this.rdSortOnPONumber_CheckedChanged);
            // 
            // txtFilterSpirs
            // 
            this.txtFilterSpirs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilterSpirs.Location = new System.Drawing.Point(383, 401);
            this.txtFilterSpirs.Name = "txtFilterSpirs";
            this.txtFilterSpirs.Size = new System.Drawing.Size(135, 20);
            this.txtFilterSpirs.TabIndex = 7;
            this.txtFilterSpirs.TextChanged += new System.EventHandler(this.txtFilterSpirs_TextChanged);
            // 
            // lblFilterSpirs
            // 
            this.lblFilterSpirs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFilterSpirs.AutoSize = true;
            this.lblFilterSpirs.Location = new System.Drawing.Point(285, 405);
            this.lblFilterSpirs.Name = "lblFilterSpirs";
            this.lblFilterSpirs.Size = new System.Drawing.Size(65, 13);
            this.lblFilterSpirs.TabIndex = 164;
            this.lblFilterSpirs.Text = "Filter SPIRs:";
            // 
            // lblFilterRole
            // 
            this.lblFilterRole.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFilterRole.AutoSize = true;
            this.lblFilterRole.Location = new System.Drawing.Point(285, 429);
            this.lblFilterRole.Name = "lblFilterRole";
            this.lblFilterRole.Size = new System.Drawing.Size(52, 13);
            this.lblFilterRole.TabIndex = 165;
            this.lblFilterRole.Text = "Filter role:";
            this.lblFilterRole.Visible = false;
            // 
            // txtFilterRole
            // 
            this.txtFilterRole.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilterRole.Location = new System.Drawing.Point(383, 426);
            this.txtFilterRole.Name = "txtFilterRole";
            this.txtFilterRole.Size = new System.Drawing.Size(135, 20);
            this.txtFilterRole.TabIndex = 5;
            this.txtFilterRole.Visible = false;
            this.txtFilterRole.TextChanged += new System.EventHandler(this.txtFilterRole_TextChanged);
            // 
            // rdSortOnRole
            // 
            this.rdSortOnRole.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rdSortOnRole.AutoSize = true;
            this.rdSortOnRole.Location = new System.Drawing.Point(5, 447);
            this.rdSortOnRole.Name = "rdSortOnRole";
            this.rdSortOnRole.Size = new System.Drawing.Size(79, 17);
            this.rdSortOnRole.TabIndex = 3;
            this.rdSortOnRole.Text = "Sort on role";
            this.rdSortOnRole.UseVisualStyleBackColor = true;
            this.rdSortOnRole.Visible = false;
            this.rdSortOnRole.CheckedChanged += new System.EventHandler(this.rdSortOnRole_CheckedChanged);
            // 
            // cmbDeselectAll
            // 
            this.cmbDeselectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmbDeselectAll.BackColor = System.Drawing.SystemColors.Control;
            this.cmbDeselectAll.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbDeselectAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbDeselectAll.Location = new System.Drawing.Point(86, 478);
            this.cmbDeselectAll.Name = "cmbDeselectAll";
            this.cmbDeselectAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbDeselectAll.Size = new System.Drawing.Size(75, 23);
            this.cmbDeselectAll.TabIndex = 7;
            this.cmbDeselectAll.Text = "&Deselect all";
            this.cmbDeselectAll.UseVisualStyleBackColor = true;
            this.cmbDeselectAll.Click += new System.EventHandler(this.cmbDeselectAll_Click);
            // 
            // chkNegateRoleFilter
            // 
            this.chkNegateRoleFilter.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkNegateRoleFilter.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkNegateRoleFilter.FlatAppearance.CheckedBackColor = System.Drawing.Color.Black;
            this.chkNegateRoleFilter.Location = new System.Drawing.Point(354, 426);
            this.chkNegateRoleFilter.Margin = new System.Windows.Forms.Padding(0);
            this.chkNegateRoleFilter.MinimumSize = new System.Drawing.Size(24, 16);
            this.chkNegateRoleFilter.Name = "chkNegateRoleFilter";
            this.chkNegateRoleFilter.Size = new System.Drawing.Size(28, 20);
            this.chkNegateRoleFilter.TabIndex = 4;
            this.chkNegateRoleFilter.Text = "~";
            this.chkNegateRoleFilter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkNegateRoleFilter.UseVisualStyleBackColor = true;
            this.chkNegateRoleFilter.Visible = false;
            this.chkNegateRoleFilter.CheckedChanged += new System.EventHandler(this.txtFilterRole_TextChanged);
            // 
            // chkNegateSpirFilter
            // 
            this.chkNegateSpirFilter.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkNegateSpirFilter.FlatAppearance.CheckedBackColor = System.Drawing.Color.Black;
            this.chkNegateSpirFilter.Location = new System.Drawing.Point(354, 401);
            this.chkNegateSpirFilter.Margin = new System.Windows.Forms.Padding(0);
            this.chkNegateSpirFilter.MinimumSize = new System.Drawing.Size(28, 20);
            this.chkNegateSpirFilter.Name = "chkNegateSpirFilter";
            this.chkNegateSpirFilter.Size = new System.Drawing.Size(28, 20);
            this.chkNegateSpirFilter.TabIndex = 6;
            this.chkNegateSpirFilter.Text = "~";
            this.chkNegateSpirFilter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkNegateSpirFilter.UseVisualStyleBackColor = true;
            this.chkNegateSpirFilter.CheckedChanged += new System.EventHandler(this.txtFilterSpirs_TextChanged);
            // 
            // grdSpirs
            // 
            this.grdSpirs.AllowEdit = true;
            this.grdSpirs.AllowSelectionChange = true;
            this.grdSpirs.AllowUserToAddRows = false;
            this.grdSpirs.AllowUserToDeleteRows = false;
            this.grdSpirs.AllowUserToResizeRows = false;
            this.grdSpirs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdSpirs.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grdSpirs.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.grdSpirs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdSpirs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grdSpirs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdSpirs.ColumnPropertiesRecovery = null;
            this.grdSpirs.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.grdSpirs.Location = new System.Drawing.Point(5, 12);
            this.grdSpirs.MultiSelect = false;
            this.grdSpirs.Name = "grdSpirs";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdSpirs.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.grdSpirs.RowHeadersVisible = false;
            this.grdSpirs.RowHeadersWidth = 15;
            this.grdSpirs.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.grdSpirs.RowTemplate.Height = 15;
            this.grdSpirs.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.grdSpirs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdSpirs.Size = new System.Drawing.Size(513, 382);
            this.grdSpirs.TabIndex = 0;
            this.grdSpirs.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdSpirs_CellContentClick);
            // 
            // frmExportSpirs
            // 
            this.AcceptButton = this.cmdExport;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(522, 513);
            this.Controls.Add(this.chkNegateSpirFilter);
            this.Controls.Add(this.chkNegateRoleFilter);
            this.Controls.Add(this.cmbDeselectAll);
            this.Controls.Add(this.rdSortOnRole);
            this.Controls.Add(this.txtFilterRole);
            this.Controls.Add(this.lblFilterRole);
            this.Controls.Add(this.lblFilterSpirs);
            this.Controls.Add(this.txtFilterSpirs);
            this.Controls.Add(this.rdSortOnPONumber);
            this.Controls.Add(this.rdSortOnDescription);
            this.Controls.Add(this.grdSpirs);
            this.Controls.Add(this.lblImportSpInfoMultiSPIR);
            this.Controls.Add(this.cmdExport);
            this.Controls.Add(this.cmbSelectAll);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(476, 350);
            this.Name = "frmExportSpirs";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Export multiple SPIRs";
            this.Load += new System.EventHandler(this.frmExportSpirs_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdSpirs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Button cmbSelectAll;
        public System.Windows.Forms.Button cmdExport;
        private System.Windows.Forms.Label lblImportSpInfoMultiSPIR;
        private Components.VistaGrid grdSpirs;
        private System.Windows.Forms.RadioButton rdSortOnDescription;
        private System.Windows.Forms.RadioButton rdSortOnPONumber;
        private System.Windows.Forms.TextBox txtFilterSpirs;
        private System.Windows.Forms.Label lblFilterSpirs;
        private System.Windows.Forms.Label lblFilterRole;
        private System.Windows.Forms.TextBox txtFilterRole;
        private System.Windows.Forms.RadioButton rdSortOnRole;
        public System.Windows.Forms.Button cmbDeselectAll;
        private System.Windows.Forms.CheckBox chkNegateRoleFilter;
        private System.Windows.Forms.CheckBox chkNegateSpirFilter;
    }
}
