using System;
namespace Rentetix
{
	using Espir_Properties;

	partial class SAPMMDescriptionConfigurationForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button DoCancelButton;
		private System.Windows.Forms.Button ApplyButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.TextBox Segment4TruncationTargetTextBox;
		private System.Windows.Forms.CheckBox Segment4EditableCheckBox;
		private System.Windows.Forms.CheckBox Segment4AllCapsCheckBox;
		private System.Windows.Forms.ComboBox Segment4TypeComboBox;
		private System.Windows.Forms.Label Segment4Label;
		private System.Windows.Forms.TextBox Segment3TruncationTargetTextBox;
		private System.Windows.Forms.CheckBox Segment3EditableCheckBox;
		private System.Windows.Forms.CheckBox Segment3AllCapsCheckBox;
		private System.Windows.Forms.ComboBox Segment3TypeComboBox;
		private System.Windows.Forms.Label Segment3Label;
		private System.Windows.Forms.TextBox Segment2TruncationTargetTextBox;
		private System.Windows.Forms.CheckBox Segment2EditableCheckBox;
		private System.Windows.Forms.CheckBox Segment2AllCapsCheckBox;
		private System.Windows.Forms.ComboBox Segment2TypeComboBox;
		private System.Windows.Forms.Label Segment2Label;
		private System.Windows.Forms.TextBox Segment1TruncationTargetTextBox;
		private System.Windows.Forms.CheckBox Segment1EditableCheckBox;
		private System.Windows.Forms.ErrorProvider OverflowErrorProvider;
		private System.Windows.Forms.CheckBox Segment1AllCapsCheckBox;
		private System.Windows.Forms.ComboBox Segment1TypeComboBox;
		private System.Windows.Forms.Label TruncationTargetLabel;
		private System.Windows.Forms.Label EditableLabel;
		private System.Windows.Forms.Label AllCapitalsLabel;
		private System.Windows.Forms.Label Segment1Label;
		private System.Windows.Forms.NumericUpDown MaximumLengthNumericUpDown;
		private System.Windows.Forms.Label MaximumLengthLabel;
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SAPMMDescriptionConfigurationForm));
			this.DoCancelButton = new System.Windows.Forms.Button();
			this.ApplyButton = new System.Windows.Forms.Button();
			this.OKButton = new System.Windows.Forms.Button();
			this.Segment4TruncationTargetTextBox = new System.Windows.Forms.TextBox();
			this.Segment4EditableCheckBox = new System.Windows.Forms.CheckBox();
			this.Segment4AllCapsCheckBox = new System.Windows.Forms.CheckBox();
			this.Segment4TypeComboBox = new System.Windows.Forms.ComboBox();
			this.Segment4Label = new System.Windows.Forms.Label();
			this.Segment3TruncationTargetTextBox = new System.Windows.Forms.TextBox();
			this.Segment3EditableCheckBox = new System.Windows.Forms.CheckBox();
			this.Segment3AllCapsCheckBox = new System.Windows.Forms.CheckBox();
			this.Segment3TypeComboBox = new System.Windows.Forms.ComboBox();
			this.Segment3Label = new System.Windows.Forms.Label();
			this.Segment2TruncationTargetTextBox = new System.Windows.Forms.TextBox();
			this.Segment2EditableCheckBox = new System.Windows.Forms.CheckBox();
			this.Segment2AllCapsCheckBox = new System.Windows.Forms.CheckBox();
			this.Segment2TypeComboBox = new System.Windows.Forms.ComboBox();
			this.Segment2Label = new System.Windows.Forms.Label();
			this.Segment1TruncationTargetTextBox = new System.Windows.Forms.TextBox();
			this.Segment1EditableCheckBox = new System.Windows.Forms.CheckBox();
			this.OverflowErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.Segment1AllCapsCheckBox = new System.Windows.Forms.CheckBox();
			this.Segment1TypeComboBox = new System.Windows.Forms.ComboBox();
			this.TruncationTargetLabel = new System.Windows.Forms.Label();
			this.EditableLabel = new System.Windows.Forms.Label();
			this.AllCapitalsLabel = new System.Windows.Forms.Label();
			this.Segment1Label = new System.Windows.Forms.Label();
			this.MaximumLengthNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.MaximumLengthLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.OverflowErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximumLengthNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// DoCancelButton
			// 
			this.DoCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.DoCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DoCancelButton.Location = new System.Drawing.Point(672, 203);
			this.DoCancelButton.Name = "DoCancelButton";
			this.DoCancelButton.Size = new System.Drawing.Size(75, 23);
			this.DoCancelButton.TabIndex = 55;
			this.DoCancelButton.Text = "&Cancel";
			this.DoCancelButton.UseVisualStyleBackColor = true;
			this.DoCancelButton.Click += new System.EventHandler(this.CancelButtonClick);
			// 
			// ApplyButton
			// 
			this.ApplyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ApplyButton.Location = new System.Drawing.Point(588, 203);
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.Size = new System.Drawing.Size(75, 23);
			this.ApplyButton.TabIndex = 54;
			this.ApplyButton.Text = "&Apply";
			this.ApplyButton.UseVisualStyleBackColor = true;
			this.ApplyButton.Click += new System.EventHandler(this.ApplyButtonClick);
			// 
			// OKButton
			// 
			this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OKButton.Location = new System.Drawing.Point(505, 203);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 53;
			this.OKButton.Text = "&OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OkButtonClick);
			// 
			// Segment4TruncationTargetTextBox
			// 
			this.Segment4TruncationTargetTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Segment4TruncationTargetTextBox.Location = new System.Drawing.Point(672, 167);
			this.Segment4TruncationTargetTextBox.MaxLength = 2;
			this.Segment4TruncationTargetTextBox.Name = "Segment4TruncationTargetTextBox";
			this.Segment4TruncationTargetTextBox.Size = new System.Drawing.Size(56, 20);
			this.Segment4TruncationTargetTextBox.TabIndex = 52;
			this.Segment4TruncationTargetTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.Segment4TruncationTargetTextBoxValidating);
			// 
			// Segment4EditableCheckBox
			// 
			this.Segment4EditableCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Segment4EditableCheckBox.AutoSize = true;
			this.Segment4EditableCheckBox.Location = new System.Drawing.Point(616, 170);
			this.Segment4EditableCheckBox.Name = "Segment4EditableCheckBox";
			this.Segment4EditableCheckBox.Size = new System.Drawing.Size(15, 14);
			this.Segment4EditableCheckBox.TabIndex = 51;
			this.Segment4EditableCheckBox.UseVisualStyleBackColor = true;
			// 
			// Segment4AllCapsCheckBox
			// 
			this.Segment4AllCapsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Segment4AllCapsCheckBox.AutoSize = true;
			this.Segment4AllCapsCheckBox.Location = new System.Drawing.Point(549, 170);
			this.Segment4AllCapsCheckBox.Name = "Segment4AllCapsCheckBox";
			this.Segment4AllCapsCheckBox.Size = new System.Drawing.Size(15, 14);
			this.Segment4AllCapsCheckBox.TabIndex = 50;
			this.Segment4AllCapsCheckBox.UseVisualStyleBackColor = true;
			// 
			// Segment4TypeComboBox
			// 
			this.Segment4TypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.Segment4TypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Segment4TypeComboBox.FormattingEnabled = true;
			this.Segment4TypeComboBox.Location = new System.Drawing.Point(79, 167);
			this.Segment4TypeComboBox.Name = "Segment4TypeComboBox";
			this.Segment4TypeComboBox.Size = new System.Drawing.Size(436, 21);
			this.Segment4TypeComboBox.TabIndex = 49;
			this.Segment4TypeComboBox.SelectedIndexChanged += new System.EventHandler(this.SegmentTypeComboBoxSelectedIndexChanged);
			// 
			// Segment4Label
			// 
			this.Segment4Label.AutoSize = true;
			this.Segment4Label.Location = new System.Drawing.Point(15, 170);
			this.Segment4Label.Name = "Segment4Label";
			this.Segment4Label.Size = new System.Drawing.Size(58, 13);
			this.Segment4Label.TabIndex = 48;
			this.Segment4Label.Text = "Segment 4";
			// 
			// Segment3TruncationTargetTextBox
			// 
			this.Segment3TruncationTargetTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Segment3TruncationTargetTextBox.Location = new System.Drawing.Point(672, 140);
			this.Segment3TruncationTargetTextBox.MaxLength = 2;
			this.Segment3TruncationTargetTextBox.Name = "Segment3TruncationTargetTextBox";
			this.Segment3TruncationTargetTextBox.Size = new System.Drawing.Size(56, 20);
			this.Segment3TruncationTargetTextBox.TabIndex = 47;
			this.Segment3TruncationTargetTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.Segment3TruncationTargetTextBoxValidating);
			// 
			// Segment3EditableCheckBox
			// 
			this.Segment3EditableCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Segment3EditableCheckBox.AutoSize = true;
			this.Segment3EditableCheckBox.Location = new System.Drawing.Point(616, 143);
			this.Segment3EditableCheckBox.Name = "Segment3EditableCheckBox";
			this.Segment3EditableCheckBox.Size = new System.Drawing.Size(15, 14);
			this.Segment3EditableCheckBox.TabIndex = 46;
			this.Segment3EditableCheckBox.UseVisualStyleBackColor = true;
			// 
			// Segment3AllCapsCheckBox
			// 
			this.Segment3AllCapsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Segment3AllCapsCheckBox.AutoSize = true;
			this.Segment3AllCapsCheckBox.Location = new System.Drawing.Point(549, 143);
			this.Segment3AllCapsCheckBox.Name = "Segment3AllCapsCheckBox";
			this.Segment3AllCapsCheckBox.Size = new System.Drawing.Size(15, 14);
			this.Segment3AllCapsCheckBox.TabIndex = 45;
			this.Segment3AllCapsCheckBox.UseVisualStyleBackColor = true;
			// 
			// Segment3TypeComboBox
			// 
			this.Segment3TypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.Segment3TypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Segment3TypeComboBox.FormattingEnabled = true;
			this.Segment3TypeComboBox.Location = new System.Drawing.Point(79, 140);
			this.Segment3TypeComboBox.Name = "Segment3TypeComboBox";
			this.Segment3TypeComboBox.Size = new System.Drawing.Size(436, 21);
			this.Segment3TypeComboBox.TabIndex = 44;
			this.Segment3TypeComboBox.SelectedIndexChanged += new System.EventHandler(this.SegmentTypeComboBoxSelectedIndexChanged);
			// 
			// Segment3Label
			// 
			this.Segment3Label.AutoSize = true;
			this.Segment3Label.Location = new System.Drawing.Point(15, 143);
			this.Segment3Label.Name = "Segment3Label";
			this.Segment3Label.Size = new System.Drawing.Size(58, 13);
			this.Segment3Label.TabIndex = 43;
			this.Segment3Label.Text = "Segment 3";
			// 
			// Segment2TruncationTargetTextBox
			// 
			this.Segment2TruncationTargetTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Segment2TruncationTargetTextBox.Location = new System.Drawing.Point(672, 113);
			this.Segment2TruncationTargetTextBox.MaxLength = 2;
			this.Segment2TruncationTargetTextBox.Name = "Segment2TruncationTargetTextBox";
			this.Segment2TruncationTargetTextBox.Size = new System.Drawing.Size(56, 20);
			this.Segment2TruncationTargetTextBox.TabIndex = 42;
			this.Segment2TruncationTargetTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.Segment2TruncationTargetTextBoxValidating);
			// 
			// Segment2EditableCheckBox
			// 
			this.Segment2EditableCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Segment2EditableCheckBox.AutoSize = true;
			this.Segment2EditableCheckBox.Location = new System.Drawing.Point(616, 116);
			this.Segment2EditableCheckBox.Name = "Segment2EditableCheckBox";
			this.Segment2EditableCheckBox.Size = new System.Drawing.Size(15, 14);
			this.Segment2EditableCheckBox.TabIndex = 41;
			this.Segment2EditableCheckBox.UseVisualStyleBackColor = true;
			// 
			// Segment2AllCapsCheckBox
			// 
			this.Segment2AllCapsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Segment2AllCapsCheckBox.AutoSize = true;
			this.Segment2AllCapsCheckBox.Location = new System.Drawing.Point(549, 116);
			this.Segment2AllCapsCheckBox.Name = "Segment2AllCapsCheckBox";
			this.Segment2AllCapsCheckBox.Size = new System.Drawing.Size(15, 14);
			this.Segment2AllCapsCheckBox.TabIndex = 40;
			this.Segment2AllCapsCheckBox.UseVisualStyleBackColor = true;
			// 
			// Segment2TypeComboBox
			// 
			this.Segment2TypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.Segment2TypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Segment2TypeComboBox.FormattingEnabled = true;
			this.Segment2TypeComboBox.Location = new System.Drawing.Point(79, 113);
			this.Segment2TypeComboBox.Name = "Segment2TypeComboBox";
			this.Segment2TypeComboBox.Size = new System.Drawing.Size(436, 21);
			this.Segment2TypeComboBox.TabIndex = 39;
			this.Segment2TypeComboBox.SelectedIndexChanged += new System.EventHandler(this.SegmentTypeComboBoxSelectedIndexChanged);
			// 
			// Segment2Label
			// 
			this.Segment2Label.AutoSize = true;
			this.Segment2Label.Location = new System.Drawing.Point(15, 116);
			this.Segment2Label.Name = "Segment2Label";
			this.Segment2Label.Size = new System.Drawing.Size(58, 13);
			this.Segment2Label.TabIndex = 38;
			this.Segment2Label.Text = "Segment 2";
			// 
			// Segment1TruncationTargetTextBox
			// 
			this.Segment1TruncationTargetTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Segment1TruncationTargetTextBox.Location = new System.Drawing.Point(672, 86);
			this.Segment1TruncationTargetTextBox.MaxLength = 2;
			this.Segment1TruncationTargetTextBox.Name = "Segment1TruncationTargetTextBox";
			this.Segment1TruncationTargetTextBox.Size = new System.Drawing.Size(56, 20);
			this.Segment1TruncationTargetTextBox.TabIndex = 37;
			this.Segment1TruncationTargetTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.Segment1TruncationTargetTextBoxValidating);
			// 
			// Segment1EditableCheckBox
			// 
			this.Segment1EditableCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Segment1EditableCheckBox.AutoSize = true;
			this.Segment1EditableCheckBox.Location = new System.Drawing.Point(616, 89);
			this.Segment1EditableCheckBox.Name = "Segment1EditableCheckBox";
			this.Segment1EditableCheckBox.Size = new System.Drawing.Size(15, 14);
			this.Segment1EditableCheckBox.TabIndex = 36;
			this.Segment1EditableCheckBox.UseVisualStyleBackColor = true;
			// 
			// OverflowErrorProvider
			// 
			this.OverflowErrorProvider.ContainerControl = this;
			// 
			// Segment1AllCapsCheckBox
			// 
			this.Segment1AllCapsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Segment1AllCapsCheckBox.AutoSize = true;
			this.Segment1AllCapsCheckBox.Location = new System.Drawing.Point(549, 89);
			this.Segment1AllCapsCheckBox.Name = "Segment1AllCapsCheckBox";
			this.Segment1AllCapsCheckBox.Size = new System.Drawing.Size(15, 14);
			this.Segment1AllCapsCheckBox.TabIndex = 35;
			this.Segment1AllCapsCheckBox.UseVisualStyleBackColor = true;
			// 
			// Segment1TypeComboBox
			// 
			this.Segment1TypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.Segment1TypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Segment1TypeComboBox.FormattingEnabled = true;
			this.Segment1TypeComboBox.Location = new System.Drawing.Point(79, 86);
			this.Segment1TypeComboBox.Name = "Segment1TypeComboBox";
			this.Segment1TypeComboBox.Size = new System.Drawing.Size(436, 21);
			this.Segment1TypeComboBox.TabIndex = 34;
			this.Segment1TypeComboBox.SelectedIndexChanged += new System.EventHandler(this.SegmentTypeComboBoxSelectedIndexChanged);
			// 
			// TruncationTargetLabel
			// 
			this.TruncationTargetLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.TruncationTargetLabel.Location = new System.Drawing.Point(652, 46);
			this.TruncationTargetLabel.Name = "TruncationTargetLabel";
			this.TruncationTargetLabel.Size = new System.Drawing.Size(97, 28);
			this.TruncationTargetLabel.TabIndex = 33;
			this.TruncationTargetLabel.Text = "When overflowing truncate down to";
			this.TruncationTargetLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// EditableLabel
			// 
			this.EditableLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.EditableLabel.Location = new System.Drawing.Point(599, 46);
			this.EditableLabel.Name = "EditableLabel";
			this.EditableLabel.Size = new System.Drawing.Size(47, 28);
			this.EditableLabel.TabIndex = 32;
			this.EditableLabel.Text = "Editable";
			this.EditableLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// AllCapitalsLabel
			// 
			this.AllCapitalsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.AllCapitalsLabel.Location = new System.Drawing.Point(527, 46);
			this.AllCapitalsLabel.Name = "AllCapitalsLabel";
			this.AllCapitalsLabel.Size = new System.Drawing.Size(64, 28);
			this.AllCapitalsLabel.TabIndex = 31;
			this.AllCapitalsLabel.Text = "All Capitals";
			this.AllCapitalsLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// Segment1Label
			// 
			this.Segment1Label.AutoSize = true;
			this.Segment1Label.Location = new System.Drawing.Point(15, 89);
			this.Segment1Label.Name = "Segment1Label";
			this.Segment1Label.Size = new System.Drawing.Size(58, 13);
			this.Segment1Label.TabIndex = 30;
			this.Segment1Label.Text = "Segment 1";
			// 
			// MaximumLengthNumericUpDown
			// 
			this.MaximumLengthNumericUpDown.Location = new System.Drawing.Point(114, 12);
			this.MaximumLengthNumericUpDown.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
			this.MaximumLengthNumericUpDown.Name = "MaximumLengthNumericUpDown";
			this.MaximumLengthNumericUpDown.Size = new System.Drawing.Size(70, 20);
			this.MaximumLengthNumericUpDown.TabIndex = 29;
			this.MaximumLengthNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.MaximumLengthNumericUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
			// 
			// MaximumLengthLabel
			// 
			this.MaximumLengthLabel.AutoSize = true;
			this.MaximumLengthLabel.Location = new System.Drawing.Point(12, 14);
			this.MaximumLengthLabel.Name = "MaximumLengthLabel";
			this.MaximumLengthLabel.Size = new System.Drawing.Size(87, 13);
			this.MaximumLengthLabel.TabIndex = 28;
			this.MaximumLengthLabel.Text = "Maximum Length";
			// 
			// SAPMMDescriptionConfigurationForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DoCancelButton;
			this.ClientSize = new System.Drawing.Size(760, 237);
			this.Controls.Add(this.DoCancelButton);
			this.Controls.Add(this.ApplyButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.Segment4TruncationTargetTextBox);
			this.Controls.Add(this.Segment4EditableCheckBox);
			this.Controls.Add(this.Segment4AllCapsCheckBox);
			this.Controls.Add(this.Segment4TypeComboBox);
			this.Controls.Add(this.Segment4Label);
			this.Controls.Add(this.Segment3TruncationTargetTextBox);
			this.Controls.Add(this.Segment3EditableCheckBox);
			this.Controls.Add(this.Segment3AllCapsCheckBox);
			this.Controls.Add(this.Segment3TypeComboBox);
			this.Controls.Add(this.Segment3Label);
			this.Controls.Add(this.Segment2TruncationTargetTextBox);
			this.Controls.Add(this.Segment2EditableCheckBox);
			this.Controls.Add(this.Segment2AllCapsCheckBox);
			this.Controls.Add(this.Segment2TypeComboBox);
			this.Controls.Add(this.Segment2Label);
			this.Controls.Add(this.Segment1TruncationTargetTextBox);
			this.Controls.Add(this.Segment1EditableCheckBox);
			this.Controls.Add(this.Segment1AllCapsCheckBox);
			this.Controls.Add(this.Segment1TypeComboBox);
			this.Controls.Add(this.TruncationTargetLabel);
			this.Controls.Add(this.EditableLabel);
			this.Controls.Add(this.AllCapitalsLabel);
			this.Controls.Add(this.Segment1Label);
			this.Controls.Add(this.MaximumLengthNumericUpDown);
			this.Controls.Add(this.MaximumLengthLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SAPMMDescriptionConfigurationForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Configuration SAP MM Description";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SAPMMDescriptionConfigurationFormClosing);
			this.Load += new System.EventHandler(this.SAPMMDescriptionConfigurationFormLoad);
			((System.ComponentModel.ISupportInitialize)(this.OverflowErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximumLengthNumericUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
