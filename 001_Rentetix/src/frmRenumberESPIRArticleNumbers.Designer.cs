namespace Rentetix
{
    partial class frmRenumberESPIRArticleNumbers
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRenumberESPIRArticleNumbers));
            this.lblStartSourceRange = new System.Windows.Forms.Label();
            this.lblEndSourceRange = new System.Windows.Forms.Label();
            this.lblStartTargetRange = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnRenumberArticleNumbers = new System.Windows.Forms.Button();
            this.lblPleaseNote = new System.Windows.Forms.Label();
            this.txtStartSource = new System.Windows.Forms.TextBox();
            this.txtEndSource = new System.Windows.Forms.TextBox();
            this.txtStartTarget = new System.Windows.Forms.TextBox();
            this.btnCount = new System.Windows.Forms.Button();
            this.lblAlign = new System.Windows.Forms.Label();
            this.lblCountFoundInSourcePointer = new System.Windows.Forms.Label();
            this.lblCountFoundInTargetPointer = new System.Windows.Forms.Label();
            this.lblFinalNumberInTargetPointer = new System.Windows.Forms.Label();
            this.lblCountNonNumericNumbersPointer = new System.Windows.Forms.Label();
            this.chkAlign = new System.Windows.Forms.CheckBox();
            this.lblCountNonNumericNumbersValue = new System.Windows.Forms.Label();
            this.lblCountFoundInSourceValue = new System.Windows.Forms.Label();
            this.lblFinalNumberInTargetValue = new System.Windows.Forms.Label();
            this.lblCountFoundInTargetValue = new System.Windows.Forms.Label();
            this.btnCopyToEPC = new System.Windows.Forms.Button();
            this.btnCopyToSAP = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblStartSourceRange
            // 
            this.lblStartSourceRange.AutoSize = true;
            this.lblStartSourceRange.Location = new System.Drawing.Point(12, 9);
            this.lblStartSourceRange.Name = "lblStartSourceRange";
            this.lblStartSourceRange.Size = new System.Drawing.Size(104, 13);
            this.lblStartSourceRange.TabIndex = 7;
            this.lblStartSourceRange.Text = "Start Source Range:";
            // 
            // lblEndSourceRange
            // 
            this.lblEndSourceRange.AutoSize = true;
            this.lblEndSourceRange.Location = new System.Drawing.Point(12, 35);
            this.lblEndSourceRange.Name = "lblEndSourceRange";
            this.lblEndSourceRange.Size = new System.Drawing.Size(101, 13);
            this.lblEndSourceRange.TabIndex = 8;
            this.lblEndSourceRange.Text = "End Source Range:";
            // 
            // lblStartTargetRange
            // 
            this.lblStartTargetRange.AutoSize = true;
            this.lblStartTargetRange.Location = new System.Drawing.Point(12, 87);
            this.lblStartTargetRange.Name = "lblStartTargetRange";
            this.lblStartTargetRange.Size = new System.Drawing.Size(101, 13);
            this.lblStartTargetRange.TabIndex = 10;
            this.lblStartTargetRange.Text = "Start Target Range:";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClose.Location = new System.Drawing.Point(12, 311);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnRenumberArticleNumbers
            // 
            this.btnRenumberArticleNumbers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRenumberArticleNumbers.Location = new System.Drawing.Point(406, 311);
            this.btnRenumberArticleNumbers.Name = "btnRenumberArticleNumbers";
            this.btnRenumberArticleNumbers.Size = new System.Drawing.Size(75, 23);
            this.btnRenumberArticleNumbers.TabIndex = 5;
            this.btnRenumberArticleNumbers.Text = "&Renumber";
            this.btnRenumberArticleNumbers.UseVisualStyleBackColor = true;
            this.btnRenumberArticleNumbers.Click += new System.EventHandler(this.btnRenumberArticleNumbers_Click);
            // 
            // lblPleaseNote
            // 
            this.lblPleaseNote.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblPleaseNote.Location = new System.Drawing.Point(15, 229);
            this.lblPleaseNote.Name = "lblPleaseNote";
            this.lblPleaseNote.Size = new System.Drawing.Size(321, 17);
            this.lblPleaseNote.TabIndex = 15;
            this.lblPleaseNote.Text = "Please note: it is not possible to overwrite existing article numbers.";
            // 
            // txtStartSource
            // 
            this.txtStartSource.AcceptsReturn = true;
            this.txtStartSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStartSource.BackColor = System.Drawing.SystemColors.Window;
            this.txtStartSource.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtStartSource.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtStartSource.Location = new System.Drawing.Point(339, 6);
            this.txtStartSource.MaxLength = 20;
            this.txtStartSource.Name = "txtStartSource";
            this.txtStartSource.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtStartSource.Size = new System.Drawing.Size(139, 20);
            this.txtStartSource.TabIndex = 0;
            this.txtStartSource.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtStartSource_KeyPress);
            // 
            // txtEndSource
            // 
            this.txtEndSource.AcceptsReturn = true;
            this.txtEndSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEndSource.BackColor = System.Drawing.SystemColors.Window;
            this.txtEndSource.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtEndSource.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtEndSource.Location = new System.Drawing.Point(339, 32);
            this.txtEndSource.MaxLength = 20;
            this.txtEndSource.Name = "txtEndSource";
            this.txtEndSource.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtEndSource.Size = new System.Drawing.Size(139, 20);
            this.txtEndSource.TabIndex = 1;
            this.txtEndSource.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEndSource_KeyPress);
            // 
            // txtStartTarget
            // 
            this.txtStartTarget.AcceptsReturn = true;
            this.txtStartTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStartTarget.BackColor = System.Drawing.SystemColors.Window;
            this.txtStartTarget.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtStartTarget.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtStartTarget.Location = new System.Drawing.Point(339, 84);
            this.txtStartTarget.MaxLength = 20;
            this.txtStartTarget.Name = "txtStartTarget";
            this.txtStartTarget.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtStartTarget.Size = new System.Drawing.Size(139, 20);
            this.txtStartTarget.TabIndex = 2;
            this.txtStartTarget.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtStartTarget_KeyPress);
            // 
            // btnCount
            // 
            this.btnCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCount.Location = new System.Drawing.Point(325, 311);
            this.btnCount.Name = "btnCount";
            this.btnCount.Size = new System.Drawing.Size(75, 23);
            this.btnCount.TabIndex = 4;
            this.btnCount.Text = "C&ount";
            this.btnCount.UseVisualStyleBackColor = true;
            this.btnCount.Click += new System.EventHandler(this.btnCount_Click);
            // 
            // lblAlign
            // 
            this.lblAlign.AutoSize = true;
            this.lblAlign.Location = new System.Drawing.Point(12, 113);
            this.lblAlign.Name = "lblAlign";
            this.lblAlign.Size = new System.Drawing.Size(301, 13);
            this.lblAlign.TabIndex = 11;
            this.lblAlign.Text = "Re-align article numbers that do not occur in the source range:";
            // 
            // lblCountFoundInSourcePointer
            // 
            this.lblCountFoundInSourcePointer.AutoSize = true;
            this.lblCountFoundInSourcePointer.Location = new System.Drawing.Point(12, 61);
            this.lblCountFoundInSourcePointer.Name = "lblCountFoundInSourcePointer";
            this.lblCountFoundInSourcePointer.Size = new System.Drawing.Size(253, 13);
            this.lblCountFoundInSourcePointer.TabIndex = 9;
            this.lblCountFoundInSourcePointer.Text = "Number of distinct spares found in the source range:";
            // 
            // lblCountFoundInTargetPointer
            // 
            this.lblCountFoundInTargetPointer.AutoSize = true;
            this.lblCountFoundInTargetPointer.Location = new System.Drawing.Point(12, 139);
            this.lblCountFoundInTargetPointer.Name = "lblCountFoundInTargetPointer";
            this.lblCountFoundInTargetPointer.Size = new System.Drawing.Size(305, 13);
            this.lblCountFoundInTargetPointer.TabIndex = 12;
            this.lblCountFoundInTargetPointer.Text = "Number of existing distinct spares already found in target range:";
            // 
            // lblFinalNumberInTargetPointer
            // 
            this.lblFinalNumberInTargetPointer.AutoSize = true;
            this.lblFinalNumberInTargetPointer.Location = new System.Drawing.Point(12, 165);
            this.lblFinalNumberInTargetPointer.Name = "lblFinalNumberInTargetPointer";
            this.lblFinalNumberInTargetPointer.Size = new System.Drawing.Size(172, 13);
            this.lblFinalNumberInTargetPointer.TabIndex = 13;
            this.lblFinalNumberInTargetPointer.Text = "Final article number in target range:";
            // 
            // lblCountNonNumericNumbersPointer
            // 
            this.lblCountNonNumericNumbersPointer.AutoSize = true;
            this.lblCountNonNumericNumbersPointer.Location = new System.Drawing.Point(12, 191);
            this.lblCountNonNumericNumbersPointer.Name = "lblCountNonNumericNumbersPointer";
            this.lblCountNonNumericNumbersPointer.Size = new System.Drawing.Size(321, 13);
            this.lblCountNonNumericNumbersPointer.TabIndex = 14;
            this.lblCountNonNumericNumbersPointer.Text = "Total number of distinct spares with an non-numeric article number:";
            // 
            // chkAlign
            // 
            this.chkAlign.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkAlign.AutoSize = true;
            this.chkAlign.Checked = true;
            this.chkAlign.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAlign.Location = new System.Drawing.Point(339, 113);
            this.chkAlign.Name = "chkAlign";
            this.chkAlign.Size = new System.Drawing.Size(15, 14);
            this.chkAlign.TabIndex = 3;
            this.chkAlign.UseVisualStyleBackColor = true;
            // 
            // lblCountNonNumericNumbersValue
            // 
            this.lblCountNonNumericNumbersValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCountNonNumericNumbersValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCountNonNumericNumbersValue.Location = new System.Drawing.Point(339, 188);
            this.lblCountNonNumericNumbersValue.Name = "lblCountNonNumericNumbersValue";
            this.lblCountNonNumericNumbersValue.Size = new System.Drawing.Size(139, 20);
            this.lblCountNonNumericNumbersValue.TabIndex = 158;
            this.lblCountNonNumericNumbersValue.UseMnemonic = false;
            // 
            // lblCountFoundInSourceValue
            // 
            this.lblCountFoundInSourceValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCountFoundInSourceValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCountFoundInSourceValue.Location = new System.Drawing.Point(339, 58);
            this.lblCountFoundInSourceValue.Name = "lblCountFoundInSourceValue";
            this.lblCountFoundInSourceValue.Size = new System.Drawing.Size(139, 20);
            this.lblCountFoundInSourceValue.TabIndex = 158;
            this.lblCountFoundInSourceValue.UseMnemonic = false;
            // 
            // lblFinalNumberInTargetValue
            // 
            this.lblFinalNumberInTargetValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFinalNumberInTargetValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFinalNumberInTargetValue.Location = new System.Drawing.Point(339, 162);
            this.lblFinalNumberInTargetValue.Name = "lblFinalNumberInTargetValue";
            this.lblFinalNumberInTargetValue.Size = new System.Drawing.Size(139, 20);
            this.lblFinalNumberInTargetValue.TabIndex = 158;
            this.lblFinalNumberInTargetValue.UseMnemonic = false;
            // 
            // lblCountFoundInTargetValue
            // 
            this.lblCountFoundInTargetValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCountFoundInTargetValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCountFoundInTargetValue.Location = new System.Drawing.Point(339, 136);
            this.lblCountFoundInTargetValue.Name = "lblCountFoundInTargetValue";
            this.lblCountFoundInTargetValue.Size = new System.Drawing.Size(139, 20);
            this.lblCountFoundInTargetValue.TabIndex = 158;
            this.lblCountFoundInTargetValue.UseMnemonic = false;
            // 
            // btnCopyToEPC
            // 
            this.btnCopyToEPC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCopyToEPC.Location = new System.Drawing.Point(325, 282);
            this.btnCopyToEPC.Name = "btnCopyToEPC";
            this.btnCopyToEPC.Size = new System.Drawing.Size(156, 23);
            this.btnCopyToEPC.TabIndex = 159;
            this.btnCopyToEPC.Text = "Copy to &EPC nr";
            this.btnCopyToEPC.UseVisualStyleBackColor = true;
            this.btnCopyToEPC.Click += new System.EventHandler(this.btnCopyToEPC_Click);
            // 
            // btnCopyToSAP
            // 
            this.btnCopyToSAP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCopyToSAP.Location = new System.Drawing.Point(325, 253);
            this.btnCopyToSAP.Name = "btnCopyToSAP";
            this.btnCopyToSAP.Size = new System.Drawing.Size(156, 23);
            this.btnCopyToSAP.TabIndex = 159;
            this.btnCopyToSAP.Text = "Copy to &SAP MM nr";
            this.btnCopyToSAP.UseVisualStyleBackColor = true;
            this.btnCopyToSAP.Click += new System.EventHandler(this.btnCopyToSAP_Click);
            // 
            // frmRenumberESPIRArticleNumbers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(490, 342);
            this.Controls.Add(this.btnCopyToSAP);
            this.Controls.Add(this.btnCopyToEPC);
            this.Controls.Add(this.lblCountFoundInSourceValue);
            this.Controls.Add(this.lblCountFoundInTargetValue);
            this.Controls.Add(this.lblFinalNumberInTargetValue);
            this.Controls.Add(this.lblCountNonNumericNumbersValue);
            this.Controls.Add(this.chkAlign);
            this.Controls.Add(this.lblCountNonNumericNumbersPointer);
            this.Controls.Add(this.lblFinalNumberInTargetPointer);
            this.Controls.Add(this.lblCountFoundInTargetPointer);
            this.Controls.Add(this.lblCountFoundInSourcePointer);
            this.Controls.Add(this.lblAlign);
            this.Controls.Add(this.txtStartTarget);
            this.Controls.Add(this.txtEndSource);
            this.Controls.Add(this.txtStartSource);
            this.Controls.Add(this.lblPleaseNote);
            this.Controls.Add(this.btnCount);
            this.Controls.Add(this.btnRenumberArticleNumbers);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblStartTargetRange);
            this.Controls.Add(this.lblEndSourceRange);
            this.Controls.Add(this.lblStartSourceRange);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRenumberESPIRArticleNumbers";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Renumber E-SPIR Article Numbers";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblStartSourceRange;
        private System.Windows.Forms.Label lblEndSourceRange;
        private System.Windows.Forms.Label lblStartTargetRange;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnRenumberArticleNumbers;
        private System.Windows.Forms.Label lblPleaseNote;
        public System.Windows.Forms.TextBox txtStartSource;
        public System.Windows.Forms.TextBox txtEndSource;
        public System.Windows.Forms.TextBox txtStartTarget;
        private System.Windows.Forms.Button btnCount;
        private System.Windows.Forms.Label lblAlign;
        private System.Windows.Forms.Label lblCountFoundInSourcePointer;
        private System.Windows.Forms.Label lblCountFoundInTargetPointer;
        private System.Windows.Forms.Label lblFinalNumberInTargetPointer;
        private System.Windows.Forms.Label lblCountNonNumericNumbersPointer;
        private System.Windows.Forms.CheckBox chkAlign;
        private System.Windows.Forms.Label lblCountNonNumericNumbersValue;
        private System.Windows.Forms.Label lblCountFoundInSourceValue;
        private System.Windows.Forms.Label lblFinalNumberInTargetValue;
        private System.Windows.Forms.Label lblCountFoundInTargetValue;
        private System.Windows.Forms.Button btnCopyToEPC;
        private System.Windows.Forms.Button btnCopyToSAP;
    }
}
