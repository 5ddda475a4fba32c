using System.ComponentModel;

namespace Rentetix
{
    partial class frmAdvisorSpirImport
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpImportOptions;
        private System.Windows.Forms.GroupBox grpAdvisorSpirsFile;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Button btnImportAdvisorSpir;
        private System.Windows.Forms.Label lblErrorAdvisorFile;
        private System.Windows.Forms.Button btnBrowseFile;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.CheckBox chkAssignUserRole;
        private System.Windows.Forms.Label lblAssignUserRole;
        public System.Windows.Forms.Label lblAutoMerge;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox cbAutoMerge;
        private System.Windows.Forms.Label lblRecodeUnmergedDuplicates;
        private System.Windows.Forms.CheckBox chkRecodeUnmergedDuplicates;
        private System.Windows.Forms.Label lblSkipSPIRWithDuplicatePoNr;
        private System.Windows.Forms.CheckBox chkSkipSPIRWithDuplicatePoNr;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmAdvisorSpirImport));
            this.grpImportOptions = new System.Windows.Forms.GroupBox();
            this.chkSkipSPIRWithDuplicatePoNr = new System.Windows.Forms.CheckBox();
            this.lblSkipSPIRWithDuplicatePoNr = new System.Windows.Forms.Label();
            this.cbAutoMerge = new System.Windows.Forms.ComboBox();
            this.lblAutoMerge = new System.Windows.Forms.Label();
            this.lblRecodeUnmergedDuplicates = new System.Windows.Forms.Label();
            this.chkRecodeUnmergedDuplicates = new System.Windows.Forms.CheckBox();
            this.lblAssignUserRole = new System.Windows.Forms.Label();
            this.chkAssignUserRole = new System.Windows.Forms.CheckBox();
            this.grpAdvisorSpirsFile = new System.Windows.Forms.GroupBox();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.lblErrorAdvisorFile = new System.Windows.Forms.Label();
            this.btnBrowseFile = new System.Windows.Forms.Button();
            this.lblPath = new System.Windows.Forms.Label();
            this.btnImportAdvisorSpir = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpImportOptions.SuspendLayout();
            this.grpAdvisorSpirsFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpImportOptions
            // 
            this.grpImportOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.grpImportOptions.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.grpImportOptions.Controls.Add(this.chkSkipSPIRWithDuplicatePoNr);
            this.grpImportOptions.Controls.Add(this.lblSkipSPIRWithDuplicatePoNr);
            this.grpImportOptions.Controls.Add(this.cbAutoMerge);
            this.grpImportOptions.Controls.Add(this.lblAutoMerge);
            this.grpImportOptions.Controls.Add(this.lblRecodeUnmergedDuplicates);
            this.grpImportOptions.Controls.Add(this.chkRecodeUnmergedDuplicates);
            this.grpImportOptions.Controls.Add(this.lblAssignUserRole);
            this.grpImportOptions.Controls.Add(this.chkAssignUserRole);
            this.grpImportOptions.Location = new System.Drawing.Point(12, 12);
            this.grpImportOptions.Name = "grpImportOptions";
            this.grpImportOptions.Size = new System.Drawing.Size(689, 109);
            this.grpImportOptions.TabIndex = 0;
            this.grpImportOptions.TabStop = false;
            this.grpImportOptions.Text = "Import options";
            // 
            // chkSkipSPIRWithDuplicatePoNr
            // 
            this.chkSkipSPIRWithDuplicatePoNr.AutoSize = true;
            this.chkSkipSPIRWithDuplicatePoNr.Location = new System.Drawing.Point(286, 85);
            this.chkSkipSPIRWithDuplicatePoNr.Name = "chkSkipSPIRWithDuplicatePoNr";
            this.chkSkipSPIRWithDuplicatePoNr.Size = new System.Drawing.Size(15, 14);
            this.chkSkipSPIRWithDuplicatePoNr.TabIndex = 7;
            this.chkSkipSPIRWithDuplicatePoNr.UseVisualStyleBackColor = true;
            // 
            // lblSkipSPIRWithDuplicatePoNr
            // 
            this.lblSkipSPIRWithDuplicatePoNr.AutoSize = true;
            this.lblSkipSPIRWithDuplicatePoNr.Location = new System.Drawing.Point(6, 85);
            this.lblSkipSPIRWithDuplicatePoNr.Name = "lblSkipSPIRWithDuplicatePoNr";
            this.lblSkipSPIRWithDuplicatePoNr.Size = new System.Drawing.Size(159, 13);
            this.lblSkipSPIRWithDuplicatePoNr.TabIndex = 6;
            this.lblSkipSPIRWithDuplicatePoNr.Text = "Skip SPIRs with duplicate PO nr";
            // 
            // cbAutoMerge
            // 
            this.cbAutoMerge.BackColor = System.Drawing.SystemColors.Window;
            this.cbAutoMerge.Cursor = System.Windows.Forms.Cursors.Default;
            this.cbAutoMerge.DisplayMember = "Key";
            this.cbAutoMerge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAutoMerge.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cbAutoMerge.FormattingEnabled = true;
            this.cbAutoMerge.Location = new System.Drawing.Point(286, 15);
            this.cbAutoMerge.Name = "cbAutoMerge";
            this.cbAutoMerge.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbAutoMerge.Size = new System.Drawing.Size(185, 21);
            this.cbAutoMerge.TabIndex = 1;
            this.cbAutoMerge.ValueMember = "Value";
            this.cbAutoMerge.SelectedIndexChanged += new System.EventHandler(this.cbAutoMerge_SelectedIndexChanged);
            // 
            // lblAutoMerge
            // 
            this.lblAutoMerge.AutoSize = true;
            this.lblAutoMerge.BackColor = System.Drawing.SystemColors.Control;
            this.lblAutoMerge.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblAutoMerge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblAutoMerge.Location = new System.Drawing.Point(6, 18);
            this.lblAutoMerge.Name = "lblAutoMerge";
            this.lblAutoMerge.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblAutoMerge.Size = new System.Drawing.Size(274, 13);
            this.lblAutoMerge.TabIndex = 0;
            this.lblAutoMerge.Text = "Scope of automatic merging of duplicate article numbers:";
            // 
            // lblRecodeUnmergedDuplicates
            // 
            this.lblRecodeUnmergedDuplicates.AutoSize = true;
            this.lblRecodeUnmergedDuplicates.Location = new System.Drawing.Point(6, 42);
            this.lblRecodeUnmergedDuplicates.Name = "lblRecodeUnmergedDuplicates";
            this.lblRecodeUnmergedDuplicates.Size = new System.Drawing.Size(155, 13);
            this.lblRecodeUnmergedDuplicates.TabIndex = 2;
            this.lblRecodeUnmergedDuplicates.Text = "Re-code un-merged duplicates:";
            // 
            // chkRecodeUnmergedDuplicates
            // 
            this.chkRecodeUnmergedDuplicates.AutoSize = true;
            this.chkRecodeUnmergedDuplicates.Location = new System.Drawing.Point(286, 42);
            this.chkRecodeUnmergedDuplicates.Name = "chkRecodeUnmergedDuplicates";
            this.chkRecodeUnmergedDuplicates.Size = new System.Drawing.Size(15, 14);
            this.chkRecodeUnmergedDuplicates.TabIndex = 3;
            this.chkRecodeUnmergedDuplicates.UseVisualStyleBackColor = true;
            // 
            // lblAssignUserRole
            // 
            this.lblAssignUserRole.AutoSize = true;
            this.lblAssignUserRole.Location = new System.Drawing.Point(6, 63);
            this.lblAssignUserRole.Name = "lblAssignUserRole";
            this.lblAssignUserRole.Size = new System.Drawing.Size(229, 13);
            this.lblAssignUserRole.TabIndex = 4;
            this.lblAssignUserRole.Text = "Assign imported SPIR(s) to originating user role:";
            // 
            // chkAssignUserRole
            // 
            this.chkAssignUserRole.AutoSize = true;
            this.chkAssignUserRole.Location = new System.Drawing.Point(286, 63);
            this.chkAssignUserRole.Name = "chkAssignUserRole";
            this.chkAssignUserRole.Size = new System.Drawing.Size(15, 14);
            this.chkAssignUserRole.TabIndex = 5;
            this.chkAssignUserRole.UseVisualStyleBackColor = true;
            // 
            // grpAdvisorSpirsFile
            // 
            this.grpAdvisorSpirsFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.grpAdvisorSpirsFile.Controls.Add(this.txtPath);
            this.grpAdvisorSpirsFile.Controls.Add(this.lblErrorAdvisorFile);
            this.grpAdvisorSpirsFile.Controls.Add(this.btnBrowseFile);
            this.grpAdvisorSpirsFile.Controls.Add(this.lblPath);
            this.grpAdvisorSpirsFile.Location = new System.Drawing.Point(12, 128);
            this.grpAdvisorSpirsFile.Name = "grpAdvisorSpirsFile";
            this.grpAdvisorSpirsFile.Size = new System.Drawing.Size(689, 59);
            this.grpAdvisorSpirsFile.TabIndex = 1;
            this.grpAdvisorSpirsFile.TabStop = false;
            this.grpAdvisorSpirsFile.Text = "Advisor SPIR(s) file";
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(104, 19);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(538, 20);
            this.txtPath.TabIndex = 1;
            // 
            // lblErrorAdvisorFile
            // 
            this.lblErrorAdvisorFile.AutoSize = true;
            this.lblErrorAdvisorFile.BackColor = System.Drawing.Color.LightCoral;
            this.lblErrorAdvisorFile.Location = new System.Drawing.Point(460, 42);
            this.lblErrorAdvisorFile.Name = "lblErrorAdvisorFile";
            this.lblErrorAdvisorFile.Size = new System.Drawing.Size(182, 13);
            this.lblErrorAdvisorFile.TabIndex = 3;
            this.lblErrorAdvisorFile.Text = "This is not a valid Advisor SPIR(s) file";
            this.lblErrorAdvisorFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblErrorAdvisorFile.Visible = false;
            // 
            // btnBrowseFile
            // 
            this.btnBrowseFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseFile.Location = new System.Drawing.Point(648, 19);
            this.btnBrowseFile.Name = "btnBrowseFile";
            this.btnBrowseFile.Size = new System.Drawing.Size(29, 23);
            this.btnBrowseFile.TabIndex = 2;
            this.btnBrowseFile.Text = "...";
            this.btnBrowseFile.UseVisualStyleBackColor = true;
            this.btnBrowseFile.Click += new System.EventHandler(this.btnBrowseFile_Click);
            // 
            // lblPath
            // 
            this.lblPath.AutoSize = true;
            this.lblPath.Location = new System.Drawing.Point(6, 22);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(50, 13);
            this.lblPath.TabIndex = 0;
            this.lblPath.Text = "File path:";
            // 
            // btnImportAdvisorSpir
            // 
            this.btnImportAdvisorSpir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnImportAdvisorSpir.Location = new System.Drawing.Point(626, 197);
            this.btnImportAdvisorSpir.Name = "btnImportAdvisorSpir";
            this.btnImportAdvisorSpir.Size = new System.Drawing.Size(75, 23);
            this.btnImportAdvisorSpir.TabIndex = 2;
            this.btnImportAdvisorSpir.Text = "&Import";
            this.btnImportAdvisorSpir.UseVisualStyleBackColor = true;
            this.btnImportAdvisorSpir.Click += new System.EventHandler(this.btnImportAdvisorSpir_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.Location = new System.Drawing.Point(12, 197);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmAdvisorSpirImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(713, 232);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpAdvisorSpirsFile);
            this.Controls.Add(this.btnImportAdvisorSpir);
            this.Controls.Add(this.grpImportOptions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAdvisorSpirImport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import Advisor SPIR(s)";
            this.grpImportOptions.ResumeLayout(false);
            this.grpImportOptions.PerformLayout();
            this.grpAdvisorSpirsFile.ResumeLayout(false);
            this.grpAdvisorSpirsFile.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
