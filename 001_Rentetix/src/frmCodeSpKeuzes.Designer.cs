using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Rentetix
{
	public partial class frmCodeSpKeuzes : System.Windows.Forms.Form
	{
		
		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.CheckBox Check3;
		public System.Windows.Forms.CheckBox Check2;
		public System.Windows.Forms.CheckBox Check1;
		public System.Windows.Forms.CheckBox chkOrgMfrPartNo;
		public System.Windows.Forms.CheckBox chkEqAbbrevName;
		public System.Windows.Forms.CheckBox chkEqptMfrCode;
		public System.Windows.Forms.CheckBox chkNameEqptMfr;
		public System.Windows.Forms.CheckBox chkAdvisorInfo;
		public System.Windows.Forms.CheckBox chkOrgMfrCode;
		public System.Windows.Forms.CheckBox chkPartInd;
		public System.Windows.Forms.CheckBox chkOrgAbbrevName;
		public System.Windows.Forms.CheckBox chkNameOriginalMfr;
		public System.Windows.Forms.CheckBox chkEqMfrPartNo;
		public System.Windows.Forms.Button cmdDeselect;
		public System.Windows.Forms.Button cmdSelect;
		public System.Windows.Forms.Button cmdCancel;
		public System.Windows.Forms.CheckBox chkMaterialGroup;
		public System.Windows.Forms.Button cmdOK;
		public System.Windows.Forms.GroupBox CheckBoxSelectionFrame;
		public System.Windows.Forms.CheckBox chkEPCArtNo;
		public System.Windows.Forms.CheckBox chkSAPMMArtNo;
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCodeSpKeuzes));
			this.Check3 = new System.Windows.Forms.CheckBox();
			this.Check2 = new System.Windows.Forms.CheckBox();
			this.Check1 = new System.Windows.Forms.CheckBox();
			this.chkOrgMfrPartNo = new System.Windows.Forms.CheckBox();
			this.chkEqAbbrevName = new System.Windows.Forms.CheckBox();
			this.chkEqptMfrCode = new System.Windows.Forms.CheckBox();
			this.chkNameEqptMfr = new System.Windows.Forms.CheckBox();
			this.chkAdvisorInfo = new System.Windows.Forms.CheckBox();
			this.chkOrgMfrCode = new System.Windows.Forms.CheckBox();
			this.chkPartInd = new System.Windows.Forms.CheckBox();
			this.chkOrgAbbrevName = new System.Windows.Forms.CheckBox();
			this.chkNameOriginalMfr = new System.Windows.Forms.CheckBox();
			this.chkEqMfrPartNo = new System.Windows.Forms.CheckBox();
			this.cmdDeselect = new System.Windows.Forms.Button();
			this.cmdSelect = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.chkMaterialGroup = new System.Windows.Forms.CheckBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.CheckBoxSelectionFrame = new System.Windows.Forms.GroupBox();
			this.chkEPCArtNo = new System.Windows.Forms.CheckBox();
			this.chkSAPMMArtNo = new System.Windows.Forms.CheckBox();
			this.CheckBoxSelectionFrame.SuspendLayout();
			this.SuspendLayout();
			//
			//Check3
			//
			this.Check3.BackColor = System.Drawing.SystemColors.Control;
			this.Check3.Checked = true;
			this.Check3.CheckState = System.Windows.Forms.CheckState.Indeterminate;
			this.Check3.Cursor = System.Windows.Forms.Cursors.Default;
			this.Check3.Enabled = false;
			this.Check3.ForeColor = System.Drawing.Color.Red;
			this.Check3.Location = new System.Drawing.Point(8, 24);
			this.Check3.Name = "Check3";
			this.Check3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Check3.Size = new System.Drawing.Size(193, 17);
			this.Check3.TabIndex = 0;
			this.Check3.Text = "Item No.";
			this.Check3.UseVisualStyleBackColor = false;
			//
			//Check2
			//
			this.Check2.BackColor = System.Drawing.SystemColors.Control;
			this.Check2.Checked = true;
			this.Check2.CheckState = System.Windows.Forms.CheckState.Indeterminate;
			this.Check2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Check2.Enabled = false;
			this.Check2.ForeColor = System.Drawing.Color.Red;
			this.Check2.Location = new System.Drawing.Point(8, 40);
			this.Check2.Name = "Check2";
			this.Check2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Check2.Size = new System.Drawing.Size(185, 17);
			this.Check2.TabIndex = 1;
			this.Check2.Text = "Spare part description";
			this.Check2.UseVisualStyleBackColor = false;
			//
			//Check1
			//
			this.Check1.BackColor = System.Drawing.SystemColors.Control;
			this.Check1.Checked = true;
			this.Check1.CheckState = System.Windows.Forms.CheckState.Indeterminate;
			this.Check1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Check1.Enabled = false;
			this.Check1.ForeColor = System.Drawing.Color.Red;
			this.Check1.Location = new System.Drawing.Point(8, 56);
			this.Check1.Name = "Check1";
			this.Check1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Check1.Size = new System.Drawing.Size(193, 17);
			this.Check1.TabIndex = 2;
			this.Check1.Text = "Article No.";
			this.Check1.UseVisualStyleBackColor = false;
			//
			//chkOrgMfrPartNo
			//
			this.chkOrgMfrPartNo.BackColor = System.Drawing.SystemColors.Control;
			this.chkOrgMfrPartNo.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkOrgMfrPartNo.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
			this.chkOrgMfrPartNo.Location = new System.Drawing.Point(8, 152);
			this.chkOrgMfrPartNo.Name = "chkOrgMfrPartNo";
			this.chkOrgMfrPartNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkOrgMfrPartNo.Size = new System.Drawing.Size(185, 17);
			this.chkOrgMfrPartNo.TabIndex = 8;
			this.chkOrgMfrPartNo.Text = "Org. Mfr. Part No. (fixed column)";
			this.chkOrgMfrPartNo.UseVisualStyleBackColor = false;
			//
			//chkEqAbbrevName
			//
			this.chkEqAbbrevName.BackColor = System.Drawing.SystemColors.Control;
			this.chkEqAbbrevName.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkEqAbbrevName.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
			this.chkEqAbbrevName.Location = new System.Drawing.Point(8, 136);
			this.chkEqAbbrevName.Name = "chkEqAbbrevName";
			this.chkEqAbbrevName.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkEqAbbrevName.Size = new System.Drawing.Size(193, 17);
			this.chkEqAbbrevName.TabIndex = 7;
			this.chkEqAbbrevName.Text = "Eq. Abbrev. Name";
			this.chkEqAbbrevName.UseVisualStyleBackColor = false;
			//
			//chkEqptMfrCode
			//
			this.chkEqptMfrCode.BackColor = System.Drawing.SystemColors.Control;
			this.chkEqptMfrCode.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkEqptMfrCode.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
			this.chkEqptMfrCode.Location = new System.Drawing.Point(8, 120);
			this.chkEqptMfrCode.Name = "chkEqptMfrCode";
			this.chkEqptMfrCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkEqptMfrCode.Size = new System.Drawing.Size(193, 17);
			this.chkEqptMfrCode.TabIndex = 6;
			this.chkEqptMfrCode.Text = "Eqpt. Mfr. Code";
			this.chkEqptMfrCode.UseVisualStyleBackColor = false;
			//
			//chkNameEqptMfr
			//
			this.chkNameEqptMfr.BackColor = System.Drawing.SystemColors.Control;
			this.chkNameEqptMfr.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkNameEqptMfr.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
			this.chkNameEqptMfr.Location = new System.Drawing.Point(8, 104);
			this.chkNameEqptMfr.Name = "chkNameEqptMfr";
			this.chkNameEqptMfr.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkNameEqptMfr.Size = new System.Drawing.Size(193, 17);
			this.chkNameEqptMfr.TabIndex = 5;
			this.chkNameEqptMfr.Text = "Name Eqpt. Mfr.";
			this.chkNameEqptMfr.UseVisualStyleBackColor = false;
			//
			//chkAdvisorInfo
			//
			this.chkAdvisorInfo.BackColor = System.Drawing.SystemColors.Control;
			this.chkAdvisorInfo.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkAdvisorInfo.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
			this.chkAdvisorInfo.Location = new System.Drawing.Point(8, 216);
			this.chkAdvisorInfo.Name = "chkAdvisorInfo";
			this.chkAdvisorInfo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkAdvisorInfo.Size = new System.Drawing.Size(193, 17);
			this.chkAdvisorInfo.TabIndex = 12;
			this.chkAdvisorInfo.Text = "Advisor Info.";
			this.chkAdvisorInfo.UseVisualStyleBackColor = false;
			//
			//chkOrgMfrCode
			//
			this.chkOrgMfrCode.BackColor = System.Drawing.SystemColors.Control;
			this.chkOrgMfrCode.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkOrgMfrCode.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
			this.chkOrgMfrCode.Location = new System.Drawing.Point(8, 184);
			this.chkOrgMfrCode.Name = "chkOrgMfrCode";
			this.chkOrgMfrCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkOrgMfrCode.Size = new System.Drawing.Size(193, 17);
			this.chkOrgMfrCode.TabIndex = 10;
			this.chkOrgMfrCode.Text = "Org. Mfr. Code";
			this.chkOrgMfrCode.UseVisualStyleBackColor = false;
			//
			//chkPartInd
			//
			this.chkPartInd.BackColor = System.Drawing.SystemColors.Control;
			this.chkPartInd.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkPartInd.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
			this.chkPartInd.Location = new System.Drawing.Point(8, 232);
			this.chkPartInd.Name = "chkPartInd";
			this.chkPartInd.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkPartInd.Size = new System.Drawing.Size(193, 17);
			this.chkPartInd.TabIndex = 13;
			this.chkPartInd.Text = "Part Ind.";
			this.chkPartInd.UseVisualStyleBackColor = false;
			//
			//chkOrgAbbrevName
			//
			this.chkOrgAbbrevName.BackColor = System.Drawing.SystemColors.Control;
			this.chkOrgAbbrevName.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkOrgAbbrevName.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
			this.chkOrgAbbrevName.Location = new System.Drawing.Point(8, 200);
			this.chkOrgAbbrevName.Name = "chkOrgAbbrevName";
			this.chkOrgAbbrevName.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkOrgAbbrevName.Size = new System.Drawing.Size(193, 17);
			this.chkOrgAbbrevName.TabIndex = 11;
			this.chkOrgAbbrevName.Text = "Org. Abbrev. Name";
			this.chkOrgAbbrevName.UseVisualStyleBackColor = false;
			//
			//chkNameOriginalMfr
			//
			this.chkNameOriginalMfr.BackColor = System.Drawing.SystemColors.Control;
			this.chkNameOriginalMfr.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkNameOriginalMfr.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
			this.chkNameOriginalMfr.Location = new System.Drawing.Point(8, 168);
			this.chkNameOriginalMfr.Name = "chkNameOriginalMfr";
			this.chkNameOriginalMfr.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkNameOriginalMfr.Size = new System.Drawing.Size(193, 17);
			this.chkNameOriginalMfr.TabIndex = 9;
			this.chkNameOriginalMfr.Text = "Name Original Mfr.";
			this.chkNameOriginalMfr.UseVisualStyleBackColor = false;
			//
			//chkEqMfrPartNo
			//
			this.chkEqMfrPartNo.BackColor = System.Drawing.SystemColors.Control;
			this.chkEqMfrPartNo.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkEqMfrPartNo.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
			this.chkEqMfrPartNo.Location = new System.Drawing.Point(8, 88);
			this.chkEqMfrPartNo.Name = "chkEqMfrPartNo";
			this.chkEqMfrPartNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkEqMfrPartNo.Size = new System.Drawing.Size(185, 17);
			this.chkEqMfrPartNo.TabIndex = 4;
			this.chkEqMfrPartNo.Text = "Eq. Mfr. Part No. (fixed column)";
			this.chkEqMfrPartNo.UseVisualStyleBackColor = false;
			//
			//cmdDeselect
			//
			this.cmdDeselect.BackColor = System.Drawing.SystemColors.Control;
			this.cmdDeselect.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdDeselect.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdDeselect.Location = new System.Drawing.Point(240, 286);
			this.cmdDeselect.Name = "cmdDeselect";
			this.cmdDeselect.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdDeselect.Size = new System.Drawing.Size(75, 23);
			this.cmdDeselect.TabIndex = 3;
			this.cmdDeselect.Text = "&Deselect all";
			this.cmdDeselect.UseVisualStyleBackColor = true;
			this.cmdDeselect.Click += new System.EventHandler(this.cmdDeselect_Click);
			//
			//cmdSelect
			//
			this.cmdSelect.BackColor = System.Drawing.SystemColors.Control;
			this.cmdSelect.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdSelect.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdSelect.Location = new System.Drawing.Point(240, 256);
			this.cmdSelect.Name = "cmdSelect";
			this.cmdSelect.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdSelect.Size = new System.Drawing.Size(75, 23);
			this.cmdSelect.TabIndex = 2;
			this.cmdSelect.Text = "&Select all";
			this.cmdSelect.UseVisualStyleBackColor = true;
			this.cmdSelect.Click += new System.EventHandler(this.cmdSelect_Click);
			//
			//cmdCancel
			//
			this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
			this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdCancel.Location = new System.Drawing.Point(241, 46);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 1;
			this.cmdCancel.Text = "&Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			//
			//chkMaterialGroup
			//
			this.chkMaterialGroup.BackColor = System.Drawing.SystemColors.Control;
			this.chkMaterialGroup.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkMaterialGroup.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
			this.chkMaterialGroup.Location = new System.Drawing.Point(8, 72);
			this.chkMaterialGroup.Name = "chkMaterialGroup";
			this.chkMaterialGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkMaterialGroup.Size = new System.Drawing.Size(193, 17);
			this.chkMaterialGroup.TabIndex = 3;
			this.chkMaterialGroup.Text = "Material Group";
			this.chkMaterialGroup.UseVisualStyleBackColor = false;
			//
			//cmdOK
			//
			this.cmdOK.BackColor = System.Drawing.SystemColors.Control;
			this.cmdOK.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdOK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdOK.Location = new System.Drawing.Point(241, 17);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdOK.Size = new System.Drawing.Size(75, 23);
			this.cmdOK.TabIndex = 0;
			this.cmdOK.Text = "&OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			//
			//CheckBoxSelectionFrame
			//
			this.CheckBoxSelectionFrame.BackColor = System.Drawing.SystemColors.Control;
			this.CheckBoxSelectionFrame.Controls.Add(this.chkEPCArtNo);
			this.CheckBoxSelectionFrame.Controls.Add(this.Check3);
			this.CheckBoxSelectionFrame.Controls.Add(this.Check2);
			this.CheckBoxSelectionFrame.Controls.Add(this.Check1);
			this.CheckBoxSelectionFrame.Controls.Add(this.chkOrgMfrPartNo);
			this.CheckBoxSelectionFrame.Controls.Add(this.chkEqAbbrevName);
			this.CheckBoxSelectionFrame.Controls.Add(this.chkEqptMfrCode);
			this.CheckBoxSelectionFrame.Controls.Add(this.chkNameEqptMfr);
			this.CheckBoxSelectionFrame.Controls.Add(this.chkPartInd);
			this.CheckBoxSelectionFrame.Controls.Add(this.chkAdvisorInfo);
			this.CheckBoxSelectionFrame.Controls.Add(this.chkOrgAbbrevName);
			this.CheckBoxSelectionFrame.Controls.Add(this.chkOrgMfrCode);
			this.CheckBoxSelectionFrame.Controls.Add(this.chkNameOriginalMfr);
			this.CheckBoxSelectionFrame.Controls.Add(this.chkEqMfrPartNo);
			this.CheckBoxSelectionFrame.Controls.Add(this.chkMaterialGroup);
			this.CheckBoxSelectionFrame.Controls.Add(this.chkSAPMMArtNo);
			this.CheckBoxSelectionFrame.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CheckBoxSelectionFrame.Location = new System.Drawing.Point(17, 12);
			this.CheckBoxSelectionFrame.Name = "CheckBoxSelectionFrame";
			this.CheckBoxSelectionFrame.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.CheckBoxSelectionFrame.Size = new System.Drawing.Size(217, 297);
			this.CheckBoxSelectionFrame.TabIndex = 5;
			this.CheckBoxSelectionFrame.TabStop = false;
			this.CheckBoxSelectionFrame.Text = "Select fields in screen";
			//
			//chkEPCArtNo
			//
			this.chkEPCArtNo.BackColor = System.Drawing.SystemColors.Control;
			this.chkEPCArtNo.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkEPCArtNo.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
			this.chkEPCArtNo.Location = new System.Drawing.Point(8, 248);
			this.chkEPCArtNo.Name = "chkEPCArtNo";
			this.chkEPCArtNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkEPCArtNo.Size = new System.Drawing.Size(193, 17);
			this.chkEPCArtNo.TabIndex = 14;
			this.chkEPCArtNo.Text = "EPC Article No.";
			this.chkEPCArtNo.UseVisualStyleBackColor = false;
			//
			//chkSAPMMArtNo
			//
			this.chkSAPMMArtNo.BackColor = System.Drawing.SystemColors.Control;
			this.chkSAPMMArtNo.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkSAPMMArtNo.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
			this.chkSAPMMArtNo.Location = new System.Drawing.Point(8, 266);
			this.chkSAPMMArtNo.Name = "chkSAPMMArtNo";
			this.chkSAPMMArtNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkSAPMMArtNo.Size = new System.Drawing.Size(193, 17);
			this.chkSAPMMArtNo.TabIndex = 16;
			this.chkSAPMMArtNo.Text = "SAP MM Article No.";
			this.chkSAPMMArtNo.UseVisualStyleBackColor = false;
			//
			//frmCodeSpKeuzes
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(327, 337);
			this.Controls.Add(this.cmdDeselect);
			this.Controls.Add(this.cmdSelect);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.CheckBoxSelectionFrame);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = (System.Drawing.Icon) resources.GetObject("$this.Icon");
			this.Location = new System.Drawing.Point(3, 22);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCodeSpKeuzes";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Set columns for Review Spares screen";
			this.Load += new System.EventHandler(this.frmCodeSpKeuzes_Load);
			this.CheckBoxSelectionFrame.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
