namespace Rentetix
{
    partial class frmSAPImport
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Rentetix.frmSAPImport));
            this.grpLocation = new System.Windows.Forms.GroupBox();
            this.cmbRegion = new System.Windows.Forms.ComboBox();
            this.lblRegion = new System.Windows.Forms.Label();
            this.cbIncrementalLoadLocations = new System.Windows.Forms.CheckBox();
            this.lblDecimalSeparator = new System.Windows.Forms.Label();
            this.cbDecimalSeparator = new System.Windows.Forms.ComboBox();
            this.chkHeaderLocation = new System.Windows.Forms.CheckBox();
            this.txtLocationPath = new System.Windows.Forms.TextBox();
            this.btnImportLocation = new System.Windows.Forms.Button();
            this.lblErrorLocation = new System.Windows.Forms.Label();
            this.btnBrowseLocation = new System.Windows.Forms.Button();
            this.lblLocationPath = new System.Windows.Forms.Label();
            this.grpMainbulkCsv = new System.Windows.Forms.GroupBox();
            this.cbIncrementalLoadMainBulk = new System.Windows.Forms.CheckBox();
            this.chkHeaderMainbulk = new System.Windows.Forms.CheckBox();
            this.txtMainbulkPath = new System.Windows.Forms.TextBox();
            this.lblErrorMainbulk = new System.Windows.Forms.Label();
            this.btnBrowseMainbulk = new System.Windows.Forms.Button();
            this.lblMainbulkPath = new System.Windows.Forms.Label();
            this.btnImportMainbulk = new System.Windows.Forms.Button();
            this.grpExtension = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.cbSeparatorExtension = new System.Windows.Forms.ComboBox();
            this.chkHeaderExtension = new System.Windows.Forms.CheckBox();
            this.txtExtensionPath = new System.Windows.Forms.TextBox();
            this.lblErrorExtension = new System.Windows.Forms.Label();
            this.btnBrowseExtension = new System.Windows.Forms.Button();
            this.lblExtension = new System.Windows.Forms.Label();
            this.grpImportType = new System.Windows.Forms.GroupBox();
            this.lblBatchSizeFactor = new System.Windows.Forms.Label();
            this.cntBatchSizeFactor = new System.Windows.Forms.NumericUpDown();
            this.radCSV = new System.Windows.Forms.RadioButton();
            this.radXlsxTxt = new System.Windows.Forms.RadioButton();
            this.btnClose = new System.Windows.Forms.Button();
            this.grpLocation.SuspendLayout();
            this.grpMainbulkCsv.SuspendLayout();
            this.grpExtension.SuspendLayout();
            this.grpImportType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cntBatchSizeFactor)).BeginInit();
            this.SuspendLayout();
            // 
            // grpLocation
            // 
            this.grpLocation.Controls.Add(this.cmbRegion);
            this.grpLocation.Controls.Add(this.lblRegion);
            this.grpLocation.Controls.Add(this.cbIncrementalLoadLocations);
            this.grpLocation.Controls.Add(this.lblDecimalSeparator);
            this.grpLocation.Controls.Add(this.cbDecimalSeparator);
            this.grpLocation.Controls.Add(this.chkHeaderLocation);
            this.grpLocation.Controls.Add(this.txtLocationPath);
            this.grpLocation.Controls.Add(this.btnImportLocation);
            this.grpLocation.Controls.Add(this.lblErrorLocation);
            this.grpLocation.Controls.Add(this.btnBrowseLocation);
            this.grpLocation.Controls.Add(this.lblLocationPath);
            this.grpLocation.Location = new System.Drawing.Point(12, 169);
            this.grpLocation.Name = "grpLocation";
            this.grpLocation.Size = new System.Drawing.Size(689, 95);
            this.grpLocation.TabIndex = 2;
            this.grpLocation.TabStop = false;
            this.grpLocation.Text = "Location file";
            // 
            // cmbRegion
            // 
            this.cmbRegion.FormattingEnabled = true;
            this.cmbRegion.Location = new System.Drawing.Point(104, 68);
            this.cmbRegion.Name = "cmbRegion";
            this.cmbRegion.Size = new System.Drawing.Size(133, 21);
            this.cmbRegion.TabIndex = 6;
            this.cmbRegion.SelectedIndexChanged += new System.EventHandler(this.cmbRegion_SelectedIndexChanged);
            // 
            // lblRegion
            // 
            this.lblRegion.AutoSize = true;
            this.lblRegion.Location = new System.Drawing.Point(7, 71);
            this.lblRegion.Name = "lblRegion";
            this.lblRegion.Size = new System.Drawing.Size(91, 13);
            this.lblRegion.TabIndex = 39;
            this.lblRegion.Text = "Load into Region:";
            // 
            // cbIncrementalLoadLocations
            // 
            this.cbIncrementalLoadLocations.AutoSize = true;
            this.cbIncrementalLoadLocations.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbIncrementalLoadLocations.Checked = true;
            this.cbIncrementalLoadLocations.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbIncrementalLoadLocations.Location = new System.Drawing.Point(358, 70);
            this.cbIncrementalLoadLocations.Name = "cbIncrementalLoadLocations";
            this.cbIncrementalLoadLocations.Size = new System.Drawing.Size(227, 17);
            this.cbIncrementalLoadLocations.TabIndex = 38;
            this.cbIncrementalLoadLocations.Text = "Incremental load and update; no deletions:";
            this.cbIncrementalLoadLocations.UseVisualStyleBackColor = true;
            // 
            // lblDecimalSeparator
            // 
            this.lblDecimalSeparator.AutoSize = true;
            this.lblDecimalSeparator.Location = new System.Drawing.Point(257, 46);
            this.lblDecimalSeparator.Name = "lblDecimalSeparator";
            this.lblDecimalSeparator.Size = new System.Drawing.Size(95, 13);
            this.lblDecimalSeparator.TabIndex = 36;
            this.lblDecimalSeparator.Text = "Decimal separator:";
            // 
            // cbDecimalSeparator
            // 
            this.cbDecimalSeparator.DisplayMember = "Key";
            this.cbDecimalSeparator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDecimalSeparator.FormattingEnabled = true;
            this.cbDecimalSeparator.Location = new System.Drawing.Point(358, 43);
            this.cbDecimalSeparator.Name = "cbDecimalSeparator";
            this.cbDecimalSeparator.Size = new System.Drawing.Size(107, 21);
            this.cbDecimalSeparator.TabIndex = 37;
            this.cbDecimalSeparator.ValueMember = "Value";
            // 
            // chkHeaderLocation
            // 
            this.chkHeaderLocation.AutoSize = true;
            this.chkHeaderLocation.Checked = true;
            this.chkHeaderLocation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkHeaderLocation.Location = new System.Drawing.Point(104, 45);
            this.chkHeaderLocation.Name = "chkHeaderLocation";
            this.chkHeaderLocation.Size = new System.Drawing.Size(133, 17);
            this.chkHeaderLocation.TabIndex = 5;
            this.chkHeaderLocation.Text = "1st line of file is header";
            this.chkHeaderLocation.UseVisualStyleBackColor = true;
            // 
            // txtLocationPath
            // 
            this.txtLocationPath.Location = new System.Drawing.Point(104, 19);
            this.txtLocationPath.Name = "txtLocationPath";
            this.txtLocationPath.Size = new System.Drawing.Size(538, 20);
            this.txtLocationPath.TabIndex = 1;
            // 
            // btnImportLocation
            // 
            this.btnImportLocation.Location = new System.Drawing.Point(602, 66);
            this.btnImportLocation.Name = "btnImportLocation";
            this.btnImportLocation.Size = new System.Drawing.Size(75, 23);
            this.btnImportLocation.TabIndex = 4;
            this.btnImportLocation.Text = "Import";
            this.btnImportLocation.UseVisualStyleBackColor = true;
            this.btnImportLocation.Click += new System.EventHandler(this.btnImportLocation_Click);
            // 
            // lblErrorLocation
            // 
            this.lblErrorLocation.AutoSize = true;
            this.lblErrorLocation.BackColor = System.Drawing.Color.LightCoral;
            this.lblErrorLocation.Location = new System.Drawing.Point(493, 42);
            this.lblErrorLocation.Name = "lblErrorLocation";
            this.lblErrorLocation.Size = new System.Drawing.Size(149, 13);
            this.lblErrorLocation.TabIndex = 3;
            this.lblErrorLocation.Text = "This is not a valid Location file";
            this.lblErrorLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblErrorLocation.Visible = false;
            // 
            // btnBrowseLocation
            // 
            this.btnBrowseLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseLocation.Location = new System.Drawing.Point(648, 19);
            this.btnBrowseLocation.Name = "btnBrowseLocation";
            this.btnBrowseLocation.Size = new System.Drawing.Size(29, 23);
            this.btnBrowseLocation.TabIndex = 2;
            this.btnBrowseLocation.Text = "...";
            this.btnBrowseLocation.UseVisualStyleBackColor = true;
            this.btnBrowseLocation.Click += new System.EventHandler(this.btnBrowseLocation_Click);
            // 
            // lblLocationPath
            // 
            this.lblLocationPath.AutoSize = true;
            this.lblLocationPath.Location = new System.Drawing.Point(7, 22);
            this.lblLocationPath.Name = "lblLocationPath";
            this.lblLocationPath.Size = new System.Drawing.Size(91, 13);
            this.lblLocationPath.TabIndex = 0;
            this.lblLocationPath.Text = "Location file path:";
            // 
            // grpMainbulkCsv
            // 
            this.grpMainbulkCsv.Controls.Add(this.cbIncrementalLoadMainBulk);
            this.grpMainbulkCsv.Controls.Add(this.chkHeaderMainbulk);
            this.grpMainbulkCsv.Controls.Add(this.txtMainbulkPath);
            this.grpMainbulkCsv.Controls.Add(this.lblErrorMainbulk);
            this.grpMainbulkCsv.Controls.Add(this.btnBrowseMainbulk);
            this.grpMainbulkCsv.Controls.Add(this.lblMainbulkPath);
            this.grpMainbulkCsv.Controls.Add(this.btnImportMainbulk);
            this.grpMainbulkCsv.Controls.Add(this.grpExtension);
            this.grpMainbulkCsv.Location = new System.Drawing.Point(12, 64);
            this.grpMainbulkCsv.Name = "grpMainbulkCsv";
            this.grpMainbulkCsv.Size = new System.Drawing.Size(689, 99);
            this.grpMainbulkCsv.TabIndex = 1;
            this.grpMainbulkCsv.TabStop = false;
            this.grpMainbulkCsv.Text = "Mainbulk file";
            // 
            // cbIncrementalLoadMainBulk
            // 
            this.cbIncrementalLoadMainBulk.AutoSize = true;
            this.cbIncrementalLoadMainBulk.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbIncrementalLoadMainBulk.Checked = true;
            this.cbIncrementalLoadMainBulk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbIncrementalLoadMainBulk.Location = new System.Drawing.Point(358, 71);
            this.cbIncrementalLoadMainBulk.Name = "cbIncrementalLoadMainBulk";
            this.cbIncrementalLoadMainBulk.Size = new System.Drawing.Size(227, 17);
            this.cbIncrementalLoadMainBulk.TabIndex = 39;
            this.cbIncrementalLoadMainBulk.Text = "Incremental load and update; no deletions:";
            this.cbIncrementalLoadMainBulk.UseVisualStyleBackColor = true;
            // 
            // chkHeaderMainbulk
            // 
            this.chkHeaderMainbulk.AutoSize = true;
            this.chkHeaderMainbulk.Checked = true;
            this.chkHeaderMainbulk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkHeaderMainbulk.Location = new System.Drawing.Point(104, 45);
            this.chkHeaderMainbulk.Name = "chkHeaderMainbulk";
            this.chkHeaderMainbulk.Size = new System.Drawing.Size(133, 17);
            this.chkHeaderMainbulk.TabIndex = 19;
            this.chkHeaderMainbulk.Text = "1st line of file is header";
            this.chkHeaderMainbulk.UseVisualStyleBackColor = true;
            // 
            // txtMainbulkPath
            // 
            this.txtMainbulkPath.Location = new System.Drawing.Point(104, 19);
            this.txtMainbulkPath.Name = "txtMainbulkPath";
            this.txtMainbulkPath.Size = new System.Drawing.Size(538, 20);
            this.txtMainbulkPath.TabIndex = 16;
            // 
            // lblErrorMainbulk
            // 
            this.lblErrorMainbulk.AutoSize = true;
            this.lblErrorMainbulk.BackColor = System.Drawing.Color.LightCoral;
            this.lblErrorMainbulk.Location = new System.Drawing.Point(491, 42);
            this.lblErrorMainbulk.Name = "lblErrorMainbulk";
            this.lblErrorMainbulk.Size = new System.Drawing.Size(151, 13);
            this.lblErrorMainbulk.TabIndex = 18;
            this.lblErrorMainbulk.Text = "This is not a valid Mainbulk file";
            this.lblErrorMainbulk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblErrorMainbulk.Visible = false;
            // 
            // btnBrowseMainbulk
            // 
            this.btnBrowseMainbulk.Location = new System.Drawing.Point(648, 17);
            this.btnBrowseMainbulk.Name = "btnBrowseMainbulk";
            this.btnBrowseMainbulk.Size = new System.Drawing.Size(29, 23);
            this.btnBrowseMainbulk.TabIndex = 17;
            this.btnBrowseMainbulk.Text = "...";
            this.btnBrowseMainbulk.UseVisualStyleBackColor = true;
            this.btnBrowseMainbulk.Click += new System.EventHandler(this.btnBrowseMainbulk_Click);
            // 
            // lblMainbulkPath
            // 
            this.lblMainbulkPath.AutoSize = true;
            this.lblMainbulkPath.Location = new System.Drawing.Point(7, 22);
            this.lblMainbulkPath.Name = "lblMainbulkPath";
            this.lblMainbulkPath.Size = new System.Drawing.Size(93, 13);
            this.lblMainbulkPath.TabIndex = 15;
            this.lblMainbulkPath.Text = "Mainbulk file path:";
            // 
            // btnImportMainbulk
            // 
            this.btnImportMainbulk.Location = new System.Drawing.Point(602, 67);
            this.btnImportMainbulk.Name = "btnImportMainbulk";
            this.btnImportMainbulk.Size = new System.Drawing.Size(75, 23);
            this.btnImportMainbulk.TabIndex = 2;
            this.btnImportMainbulk.Text = "Import";
            this.btnImportMainbulk.UseVisualStyleBackColor = true;
            this.btnImportMainbulk.Click += new System.EventHandler(this.btnImportMainbulk_Click);
            // 
            // grpExtension
            // 
            this.grpExtension.Controls.Add(this.label3);
            this.grpExtension.Controls.Add(this.cbSeparatorExtension);
            this.grpExtension.Controls.Add(this.chkHeaderExtension);
            this.grpExtension.Controls.Add(this.txtExtensionPath);
            this.grpExtension.Controls.Add(this.lblErrorExtension);
            this.grpExtension.Controls.Add(this.btnBrowseExtension);
            this.grpExtension.Controls.Add(this.lblExtension);
            this.grpExtension.Location = new System.Drawing.Point(1006, 68);
            this.grpExtension.Name = "grpExtension";
            this.grpExtension.Size = new System.Drawing.Size(677, 51);
            this.grpExtension.TabIndex = 29;
            this.grpExtension.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(290, 33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 13);
            this.label3.TabIndex = 34;
            this.label3.Text = "Separator:";
            // 
            // cbSeparatorExtension
            // 
            this.cbSeparatorExtension.DisplayMember = "Key";
            this.cbSeparatorExtension.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSeparatorExtension.FormattingEnabled = true;
            this.cbSeparatorExtension.Location = new System.Drawing.Point(352, 30);
            this.cbSeparatorExtension.Name = "cbSeparatorExtension";
            this.cbSeparatorExtension.Size = new System.Drawing.Size(107, 21);
            this.cbSeparatorExtension.TabIndex = 35;
            this.cbSeparatorExtension.ValueMember = "Value";
            // 
            // chkHeaderExtension
            // 
            this.chkHeaderExtension.AutoSize = true;
            this.chkHeaderExtension.Checked = true;
            this.chkHeaderExtension.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkHeaderExtension.Location = new System.Drawing.Point(98, 32);
            this.chkHeaderExtension.Name = "chkHeaderExtension";
            this.chkHeaderExtension.Size = new System.Drawing.Size(133, 17);
            this.chkHeaderExtension.TabIndex = 33;
            this.chkHeaderExtension.Text = "1st line of file is header";
            this.chkHeaderExtension.UseVisualStyleBackColor = true;
            // 
            // txtExtensionPath
            // 
            this.txtExtensionPath.Location = new System.Drawing.Point(98, 6);
            this.txtExtensionPath.Name = "txtExtensionPath";
            this.txtExtensionPath.Size = new System.Drawing.Size(538, 20);
            this.txtExtensionPath.TabIndex = 30;
            // 
            // lblErrorExtension
            // 
            this.lblErrorExtension.AutoSize = true;
            this.lblErrorExtension.BackColor = System.Drawing.Color.LightCoral;
            this.lblErrorExtension.Location = new System.Drawing.Point(482, 29);
            this.lblErrorExtension.Name = "lblErrorExtension";
            this.lblErrorExtension.Size = new System.Drawing.Size(154, 13);
            this.lblErrorExtension.TabIndex = 32;
            this.lblErrorExtension.Text = "This is not a valid Extension file";
            this.lblErrorExtension.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblErrorExtension.Visible = false;
            // 
            // btnBrowseExtension
            // 
            this.btnBrowseExtension.Location = new System.Drawing.Point(642, 4);
            this.btnBrowseExtension.Name = "btnBrowseExtension";
            this.btnBrowseExtension.Size = new System.Drawing.Size(29, 23);
            this.btnBrowseExtension.TabIndex = 31;
            this.btnBrowseExtension.Text = "...";
            this.btnBrowseExtension.UseVisualStyleBackColor = true;
            this.btnBrowseExtension.Click += new System.EventHandler(this.btnBrowseExtension_Click);
            // 
            // lblExtension
            // 
            this.lblExtension.AutoSize = true;
            this.lblExtension.Location = new System.Drawing.Point(0, 9);
            this.lblExtension.Name = "lblExtension";
            this.lblExtension.Size = new System.Drawing.Size(96, 13);
            this.lblExtension.TabIndex = 29;
            this.lblExtension.Text = "Extension file path:";
            // 
            // grpImportType
            // 
            this.grpImportType.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.grpImportType.Controls.Add(this.lblBatchSizeFactor);
            this.grpImportType.Controls.Add(this.cntBatchSizeFactor);
            this.grpImportType.Controls.Add(this.radCSV);
            this.grpImportType.Controls.Add(this.radXlsxTxt);
            this.grpImportType.Location = new System.Drawing.Point(12, 12);
            this.grpImportType.Name = "grpImportType";
            this.grpImportType.Size = new System.Drawing.Size(689, 46);
            this.grpImportType.TabIndex = 0;
            this.grpImportType.TabStop = false;
            this.grpImportType.Text = "Select options of the import files";
            // 
            // lblBatchSizeFactor
            // 
            this.lblBatchSizeFactor.AutoSize = true;
            this.lblBatchSizeFactor.Location = new System.Drawing.Point(533, 19);
            this.lblBatchSizeFactor.Name = "lblBatchSizeFactor";
            this.lblBatchSizeFactor.Size = new System.Drawing.Size(94, 13);
            this.lblBatchSizeFactor.TabIndex = 3;
            this.lblBatchSizeFactor.Text = "Batch Size Factor:";
            // 
            // cntBatchSizeFactor
            // 
            this.cntBatchSizeFactor.Location = new System.Drawing.Point(633, 16);
            this.cntBatchSizeFactor.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.cntBatchSizeFactor.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.cntBatchSizeFactor.Name = "cntBatchSizeFactor";
            this.cntBatchSizeFactor.Size = new System.Drawing.Size(44, 20);
            this.cntBatchSizeFactor.TabIndex = 2;
            this.cntBatchSizeFactor.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // radCSV
            // 
            this.radCSV.AutoSize = true;
            this.radCSV.Location = new System.Drawing.Point(104, 19);
            this.radCSV.Name = "radCSV";
            this.radCSV.Size = new System.Drawing.Size(49, 17);
            this.radCSV.TabIndex = 0;
            this.radCSV.Text = "*.csv";
            this.radCSV.UseVisualStyleBackColor = true;
            // 
            // radXlsxTxt
            // 
            this.radXlsxTxt.AutoSize = true;
            this.radXlsxTxt.Checked = true;
            this.radXlsxTxt.Location = new System.Drawing.Point(10, 19);
            this.radXlsxTxt.Name = "radXlsxTxt";
            this.radXlsxTxt.Size = new System.Drawing.Size(74, 17);
            this.radXlsxTxt.TabIndex = 1;
            this.radXlsxTxt.TabStop = true;
            this.radXlsxTxt.Text = "*.xls, *.xlsx";
            this.radXlsxTxt.UseVisualStyleBackColor = true;
            this.radXlsxTxt.CheckedChanged += new System.EventHandler(this.radXlsxTxt_CheckedChanged);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(12, 270);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmSAPImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(713, 303);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.grpImportType);
            this.Controls.Add(this.grpMainbulkCsv);
            this.Controls.Add(this.grpLocation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSAPImport";
            this.ShowInTaskbar = false;
            this.Text = "Upload SAP MM files";
            this.grpLocation.ResumeLayout(false);
            this.grpLocation.PerformLayout();
            this.grpMainbulkCsv.ResumeLayout(false);
            this.grpMainbulkCsv.PerformLayout();
            this.grpExtension.ResumeLayout(false);
            this.grpExtension.PerformLayout();
            this.grpImportType.ResumeLayout(false);
            this.grpImportType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cntBatchSizeFactor)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpLocation;
        private System.Windows.Forms.Button btnBrowseLocation;
        private System.Windows.Forms.Label lblLocationPath;
        private System.Windows.Forms.GroupBox grpMainbulkCsv;
        private System.Windows.Forms.Button btnImportLocation;
        private System.Windows.Forms.Button btnImportMainbulk;
        private System.Windows.Forms.GroupBox grpImportType;
        private System.Windows.Forms.RadioButton radCSV;
        private System.Windows.Forms.RadioButton radXlsxTxt;
        private System.Windows.Forms.TextBox txtLocationPath;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.CheckBox chkHeaderLocation;
        private System.Windows.Forms.Label lblErrorLocation;
        private System.Windows.Forms.CheckBox chkHeaderMainbulk;
        private System.Windows.Forms.TextBox txtMainbulkPath;
        private System.Windows.Forms.Label lblErrorMainbulk;
        private System.Windows.Forms.Button btnBrowseMainbulk;
        private System.Windows.Forms.Label lblMainbulkPath;
        private System.Windows.Forms.Panel grpExtension;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbSeparatorExtension;
        private System.Windows.Forms.CheckBox chkHeaderExtension;
        private System.Windows.Forms.TextBox txtExtensionPath;
        private System.Windows.Forms.Label lblErrorExtension;
        private System.Windows.Forms.Button btnBrowseExtension;
        private System.Windows.Forms.Label lblExtension;
        private System.Windows.Forms.Label lblDecimalSeparator;
        private System.Windows.Forms.ComboBox cbDecimalSeparator;
        private System.Windows.Forms.CheckBox cbIncrementalLoadLocations;
        private System.Windows.Forms.CheckBox cbIncrementalLoadMainBulk;
        private System.Windows.Forms.Label lblBatchSizeFactor;
        private System.Windows.Forms.NumericUpDown cntBatchSizeFactor;
        private System.Windows.Forms.ComboBox cmbRegion;
        private System.Windows.Forms.Label lblRegion;
    }
}
