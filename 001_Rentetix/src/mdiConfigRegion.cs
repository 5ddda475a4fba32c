/*
 * A Windows Forms dialog that lists regions and their local administrators in a grid, lets the
 * user add, edit or delete them, and can e-mail all users of a region. BaseTablesBus.getRegions
 * fills dsRegions, and ResetDatasource binds it to the grid through a new BindingSource. While a
 * row is being edited, the region, administrator and password boxes are bound to that row's cells.
 * Add and Edit switch the form into edit mode, where the Close button reads OK and CmdOk_Click
 * saves through SaveRegions or EditRegion; Cancel removes a pending new row and reloads. Field
 * checks are Validated handlers that set a shared error flag, which CmdOk_Click clears before
 * calling ValidateChildren, and users without the central administrator setting may only edit or
 * delete rows of their configured region.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using Rentetix.Components;

using ObmeRex;

namespace Rentetix
{
	public class mdiConfigRegion : System.Windows.Forms.Form 
	{
		/// <summary>
		/// Column names of the region name and code in the table from getRegions; the grid and the
		/// selection handlers look cells up by these.
		/// </summary>
		private const string RegionNameColumnName = "Regionname";
		private const string RegionCodeColumnName = "RegionCode";

		#region "Controls"

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.TextBox txtPasswordVerify;
		public System.Windows.Forms.TextBox txtPassword;
		public System.Windows.Forms.GroupBox Frame1;
		public System.Windows.Forms.Button cmdAdd;
		public System.Windows.Forms.Button cmdEdit;
		public System.Windows.Forms.Button cmdDelete;
		public System.Windows.Forms.TextBox txtAdministrator;
		public System.Windows.Forms.Button cmdCancel;
		public System.Windows.Forms.TextBox txtRegion;
		public System.Windows.Forms.Button cmdOk;
		public System.Windows.Forms.Label Label3;
		public System.Windows.Forms.Label Label2;
		public System.Windows.Forms.Label lblAdministrator;
		public System.Windows.Forms.Label lblRegion;
		private Rentetix.Components.VistaGrid dgvRegionsGrid;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.CheckBox chkWindowsAuthentication;
		private System.Windows.Forms.Button EmailUsersInRegionButton;
		/// <summary>
		/// The designer code does not create this; ResetDatasource assigns a new one on every
		/// reload, so it is null until the form has loaded.
		/// </summary>
		private System.Windows.Forms.BindingSource bSource;

		#endregion

		#region "Private members"
		
		/// <summary>
		/// Loads, saves, edits and counts region data; the Load handler routes its decision events
		/// to the main form.
		/// </summary>
		private ObmeRex.BaseTablesBus BaseTablesBus = new ObmeRex.BaseTablesBus();

        /// <summary>
        /// Replaced by a fresh DataSet on each ResetDatasource call, so a reference to an older
        /// table is no longer the one the grid shows.
        /// </summary>
        private DataSet dsRegions = new DataSet("Regions");
		
        /// <summary>
        /// Set by any failing field check and reset only by CmdOk_Click just before
        /// ValidateChildren, so its value after that call tells whether every check passed.
        /// </summary>
        private bool error = false;
        /// <summary>
        /// True from cmdAdd_Click until the new row is saved or cancelled; it selects SaveRegions
        /// over EditRegion and tells Cancel to remove the pending row.
        /// </summary>
        private bool blnAdd;
        /// <summary>
        /// Raised around changes of the Windows authentication check box made by code, so its
        /// CheckedChanged handler neither swaps fields nor writes to the grid.
        /// </summary>
        private bool blnIgnoreCheck;

        /*
         * This string contains the last domain that was selected.
         * Use this domain when you see the select user dialog again.
         */
        private string lastSelectedDomain = string.Empty;

        #endregion
		
		public ArrayList ArrDomains = new ArrayList();
        /// <summary>
        /// Must be assigned before the form loads, because the Load handler subscribes its
        /// ShowUserDecisions method to BaseTablesBus.
        /// </summary>
        public mdiMainForm MainForm;
		public mdiConfigRegion() : base()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region "Windows Form Designer generated code"

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mdiConfigRegion));
			this.txtPasswordVerify = new System.Windows.Forms.TextBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.Frame1 = new System.Windows.Forms.GroupBox();
			this.EmailUsersInRegionButton = new System.Windows.Forms.Button();
			this.dgvRegionsGrid = new Rentetix.Components.VistaGrid();
			this.cmdAdd = new System.Windows.Forms.Button();
			this.cmdEdit = new System.Windows.Forms.Button();
			this.cmdDelete = new System.Windows.Forms.Button();
			this.txtAdministrator = new System.Windows.Forms.TextBox();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.txtRegion = new System.Windows.Forms.TextBox();
			this.cmdOk = new System.Windows.Forms.Button();
			this.Label3 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.lblAdministrator = new System.Windows.Forms.Label();
			this.lblRegion = new System.Windows.Forms.Label();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.chkWindowsAuthentication = new System.Windows.Forms.CheckBox();
			this.btnSearch = new System.Windows.Forms.Button();
			this.Frame1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvRegionsGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// txtPasswordVerify
			// 
			this.txtPasswordVerify.AcceptsReturn = true;
			this.txtPasswordVerify.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtPasswordVerify.BackColor = System.Drawing.SystemColors.Window;
			this.txtPasswordVerify.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtPasswordVerify.Enabled = false;
			this.txtPasswordVerify.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtPasswordVerify.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txtPasswordVerify.Location = new System.Drawing.Point(97, 89);
			this.txtPasswordVerify.MaxLength = 10;
			this.txtPasswordVerify.Name = "txtPasswordVerify";
			this.txtPasswordVerify.PasswordChar = '*';
			this.txtPasswordVerify.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtPasswordVerify.Size = new System.Drawing.Size(299, 20);
			this.txtPasswordVerify.TabIndex = 3;
			this.txtPasswordVerify.Validating += new System.ComponentModel.CancelEventHandler(this.txtPasswordVerify_Validating);
			// 
			// txtPassword
			// 
			this.txtPassword.AcceptsReturn = true;
			this.txtPassword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtPassword.BackColor = System.Drawing.SystemColors.Window;
			this.txtPassword.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtPassword.Enabled = false;
			this.txtPassword.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtPassword.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txtPassword.Location = new System.Drawing.Point(97, 66);
			this.txtPassword.MaxLength = 10;
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtPassword.Size = new System.Drawing.Size(299, 20);
			this.txtPassword.TabIndex = 2;
			this.txtPassword.Validated += new System.EventHandler(this.txtPassword_Validated);
			// 
			// Frame1
			// 
			this.Frame1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.Frame1.BackColor = System.Drawing.SystemColors.Control;
			this.Frame1.Controls.Add(this.EmailUsersInRegionButton);
			this.Frame1.Controls.Add(this.dgvRegionsGrid);
			this.Frame1.Controls.Add(this.cmdAdd);
			this.Frame1.Controls.Add(this.cmdEdit);
			this.Frame1.Controls.Add(this.cmdDelete);
			this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame1.Location = new System.Drawing.Point(12, 163);
			this.Frame1.Name = "Frame1";
			this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame1.Size = new System.Drawing.Size(486, 315);
			this.Frame1.TabIndex = 29;
			this.Frame1.TabStop = false;
			this.Frame1.Text = "Regions";
			// 
			// EmailUsersInRegionButton
			// 
			this.EmailUsersInRegionButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.EmailUsersInRegionButton.Location = new System.Drawing.Point(403, 78);
			this.EmailUsersInRegionButton.Name = "EmailUsersInRegionButton";
			this.EmailUsersInRegionButton.Size = new System.Drawing.Size(75, 51);
			this.EmailUsersInRegionButton.TabIndex = 4;
			this.EmailUsersInRegionButton.Text = "E-mail all users in region";
			this.EmailUsersInRegionButton.UseVisualStyleBackColor = true;
			this.EmailUsersInRegionButton.Click += new System.EventHandler(this.EmailUsersInRegionButtonClicked);
			// 
			// dgvRegionsGrid
			// 
			this.dgvRegionsGrid.AllowEdit = true;
			this.dgvRegionsGrid.AllowSelectionChange = true;
			this.dgvRegionsGrid.AllowUserToAddRows = false;
			this.dgvRegionsGrid.AllowUserToDeleteRows = false;
			this.dgvRegionsGrid.AllowUserToResizeRows = false;
			this.dgvRegionsGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.dgvRegionsGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dgvRegionsGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvRegionsGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dgvRegionsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvRegionsGrid.ColumnPropertiesRecovery = null;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgvRegionsGrid.DefaultCellStyle = dataGridViewCellStyle2;
			this.dgvRegionsGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.dgvRegionsGrid.Location = new System.Drawing.Point(6, 19);
			this.dgvRegionsGrid.MultiSelect = false;
			this.dgvRegionsGrid.Name = "dgvRegionsGrid";
			this.dgvRegionsGrid.ReadOnly = true;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvRegionsGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.dgvRegionsGrid.RowHeadersVisible = false;
			this.dgvRegionsGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dgvRegionsGrid.RowTemplate.Height = 18;
			this.dgvRegionsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvRegionsGrid.Size = new System.Drawing.Size(378, 290);
			this.dgvRegionsGrid.TabIndex = 0;
			this.dgvRegionsGrid.SelectionChanged += new System.EventHandler(this.RegionsGridSelectionChanged);
			// 
			// cmdAdd
			// 
			this.cmdAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdAdd.BackColor = System.Drawing.SystemColors.Control;
			this.cmdAdd.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdAdd.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdAdd.Location = new System.Drawing.Point(403, 50);
			this.cmdAdd.Name = "cmdAdd";
			this.cmdAdd.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdAdd.Size = new System.Drawing.Size(75, 23);
			this.cmdAdd.TabIndex = 2;
			this.cmdAdd.Text = "&Add";
			this.cmdAdd.UseVisualStyleBackColor = true;
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			// 
			// cmdEdit
			// 
			this.cmdEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdEdit.BackColor = System.Drawing.SystemColors.Control;
			this.cmdEdit.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdEdit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdEdit.Location = new System.Drawing.Point(403, 19);
			this.cmdEdit.Name = "cmdEdit";
			this.cmdEdit.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdEdit.Size = new System.Drawing.Size(75, 23);
			this.cmdEdit.TabIndex = 1;
			this.cmdEdit.Text = "&Edit";
			this.cmdEdit.UseVisualStyleBackColor = true;
			this.cmdEdit.Click += new System.EventHandler(this.cmdEdit_Click);
			// 
			// cmdDelete
			// 
			this.cmdDelete.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cmdDelete.BackColor = System.Drawing.SystemColors.Control;
			this.cmdDelete.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdDelete.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdDelete.Location = new System.Drawing.Point(403, 284);
			this.cmdDelete.Name = "cmdDelete";
			this.cmdDelete.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdDelete.Size = new System.Drawing.Size(75, 23);
			this.cmdDelete.TabIndex = 3;
			this.cmdDelete.Text = "&Delete";
			this.cmdDelete.UseVisualStyleBackColor = true;
			this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
			// 
			// txtAdministrator
			// 
			this.txtAdministrator.AcceptsReturn = true;
			this.txtAdministrator.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtAdministrator.BackColor = System.Drawing.SystemColors.Window;
			this.txtAdministrator.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtAdministrator.Enabled = false;
			this.txtAdministrator.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtAdministrator.Location = new System.Drawing.Point(97, 43);
			this.txtAdministrator.MaxLength = 20;
			this.txtAdministrator.Name = "txtAdministrator";
			this.txtAdministrator.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtAdministrator.Size = new System.Drawing.Size(299, 20);
			this.txtAdministrator.TabIndex = 1;
			this.txtAdministrator.Validated += new System.EventHandler(this.txtAdministrator_Validated);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
			this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Enabled = false;
			this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdCancel.Location = new System.Drawing.Point(418, 51);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 5;
			this.cmdCancel.Text = "&Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Visible = false;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// txtRegion
			// 
			this.txtRegion.AcceptsReturn = true;
			this.txtRegion.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtRegion.BackColor = System.Drawing.SystemColors.Window;
			this.txtRegion.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtRegion.Enabled = false;
			this.txtRegion.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtRegion.Location = new System.Drawing.Point(97, 19);
			this.txtRegion.MaxLength = 24;
			this.txtRegion.Name = "txtRegion";
			this.txtRegion.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtRegion.Size = new System.Drawing.Size(299, 20);
			this.txtRegion.TabIndex = 0;
			this.txtRegion.Validated += new System.EventHandler(this.txtRegion_Validated);
			// 
			// cmdOk
			// 
			this.cmdOk.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdOk.BackColor = System.Drawing.SystemColors.Control;
			this.cmdOk.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdOk.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdOk.Location = new System.Drawing.Point(418, 19);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdOk.Size = new System.Drawing.Size(75, 23);
			this.cmdOk.TabIndex = 4;
			this.cmdOk.Text = "C&lose";
			this.cmdOk.UseVisualStyleBackColor = true;
			this.cmdOk.Click += new System.EventHandler(this.CmdOk_Click);
			// 
			// Label3
			// 
			this.Label3.AutoSize = true;
			this.Label3.BackColor = System.Drawing.SystemColors.Control;
			this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label3.Location = new System.Drawing.Point(12, 92);
			this.Label3.Name = "Label3";
			this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label3.Size = new System.Drawing.Size(84, 13);
			this.Label3.TabIndex = 25;
			this.Label3.Text = "Verify password:";
			// 
			// Label2
			// 
			this.Label2.AutoSize = true;
			this.Label2.BackColor = System.Drawing.SystemColors.Control;
			this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label2.Location = new System.Drawing.Point(12, 68);
			this.Label2.Name = "Label2";
			this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label2.Size = new System.Drawing.Size(56, 13);
			this.Label2.TabIndex = 23;
			this.Label2.Text = "Password:";
			// 
			// lblAdministrator
			// 
			this.lblAdministrator.AutoSize = true;
			this.lblAdministrator.BackColor = System.Drawing.SystemColors.Control;
			this.lblAdministrator.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblAdministrator.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblAdministrator.Location = new System.Drawing.Point(12, 45);
			this.lblAdministrator.Name = "lblAdministrator";
			this.lblAdministrator.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblAdministrator.Size = new System.Drawing.Size(70, 13);
			this.lblAdministrator.TabIndex = 20;
			this.lblAdministrator.Text = "Administrator:";
			// 
			// lblRegion
			// 
			this.lblRegion.AutoSize = true;
			this.lblRegion.BackColor = System.Drawing.SystemColors.Control;
			this.lblRegion.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblRegion.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblRegion.Location = new System.Drawing.Point(12, 21);
			this.lblRegion.Name = "lblRegion";
			this.lblRegion.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblRegion.Size = new System.Drawing.Size(44, 13);
			this.lblRegion.TabIndex = 18;
			this.lblRegion.Text = "Region:";
			// 
			// errorProvider
			// 
			this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProvider.ContainerControl = this;
			// 
			// chkWindowsAuthentication
			// 
			this.chkWindowsAuthentication.AutoSize = true;
			this.chkWindowsAuthentication.Enabled = false;
			this.chkWindowsAuthentication.Location = new System.Drawing.Point(16, 127);
			this.chkWindowsAuthentication.Name = "chkWindowsAuthentication";
			this.chkWindowsAuthentication.Size = new System.Drawing.Size(173, 17);
			this.chkWindowsAuthentication.TabIndex = 30;
			this.chkWindowsAuthentication.Text = "Enable windows authentication";
			this.chkWindowsAuthentication.UseVisualStyleBackColor = true;
			this.chkWindowsAuthentication.CheckedChanged += new System.EventHandler(this.chkWindowsAuthentication_CheckedChanged);
			// 
			// btnSearch
			// 
			this.btnSearch.Enabled = false;
			this.btnSearch.Location = new System.Drawing.Point(194, 124);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(75, 23);
			this.btnSearch.TabIndex = 31;
			this.btnSearch.Text = "Search user";
			this.btnSearch.UseVisualStyleBackColor = true;
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// mdiConfigRegion
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(510, 490);
			this.Controls.Add(this.btnSearch);
			this.Controls.Add(this.chkWindowsAuthentication);
			this.Controls.Add(this.txtPasswordVerify);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.Frame1);
			this.Controls.Add(this.txtAdministrator);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.txtRegion);
			this.Controls.Add(this.cmdOk);
			this.Controls.Add(this.Label3);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.lblAdministrator);
			this.Controls.Add(this.lblRegion);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(4, 23);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(512, 377);
			this.Name = "mdiConfigRegion";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Regions";
			this.Load += new System.EventHandler(this.mdiConfigRegion_Load);
			this.Frame1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvRegionsGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		/// <summary>
		/// With On, the input fields and the check box are enabled, the grid and the Add, Edit and
		/// Delete buttons are locked, and Close is relabelled OK; without it, all of this is
		/// reversed and the four text boxes are emptied.
		/// </summary>
		private void EditMode(bool On)
		{
			if (On)
			{
				txtAdministrator.Enabled = true;
				txtPassword.Enabled = true;
				txtPasswordVerify.Enabled = true;
				txtRegion.Enabled = true;
				txtRegion.Focus();
				
				cmdAdd.Enabled = false;
				cmdEdit.Enabled = false;
				cmdDelete.Enabled = false;
				cmdCancel.Enabled = true;
				// CmdOk_Click compares the button text to tell a save from a close, so these
				// labels must match the string tested there.
				cmdOk.Text = "&OK";
				cmdCancel.Visible = true;
                // Locking the grid keeps the selected row fixed during editing; the text boxes are
                // bound to that row and GetRegionLocalAdminFromView reads it.
                dgvRegionsGrid.Enabled = false;
                chkWindowsAuthentication.Enabled = true;
                if (txtPassword.Enabled)
                {
                    txtPassword.BackColor = System.Drawing.SystemColors.Window;
                    txtPasswordVerify.BackColor = System.Drawing.SystemColors.Window;
                } else
                {
                    txtPassword.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
                    txtPasswordVerify.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
                }
			}
			else
			{
				txtAdministrator.Enabled = false;
				txtPassword.Enabled = false;
				txtPasswordVerify.Enabled = false;
				txtRegion.Enabled = false;
				
				txtAdministrator.Clear();
				txtAdministrator.ClearUndo();
				txtPassword.Clear();
				txtPasswordVerify.Clear();
				txtRegion.Clear();
				
				cmdAdd.Enabled = true;
				cmdEdit.Enabled = true;
				cmdDelete.Enabled = true;
				cmdCancel.Enabled = false;
				cmdOk.Text = "C&lose";
				cmdCancel.Visible = false;
                dgvRegionsGrid.Enabled = true;
                chkWindowsAuthentication.Enabled = false;
			}
		}
        
		/// <summary>
		/// Routes BaseTablesBus decisions to the main form, turns validation off for browsing,
		/// loads the regions and then shapes the grid columns.
		/// </summary>
		private void mdiConfigRegion_Load(System.Object eventSender, System.EventArgs eventArgs)
		{            
            BaseTablesBus.OnDecisionRequired += new DecisionRequired(MainForm.ShowUserDecisions);

			//Disable the validation
			DisableValidation(this.Controls);

			// The grid builds its columns from the bound table, so the column lookups below must
			// come after this call.
			ResetDatasource();
			
			dgvRegionsGrid.Columns[RegionCodeColumnName].Visible = false;
			dgvRegionsGrid.Columns["AdminPassword"].Visible = false;

            dgvRegionsGrid.Columns[RegionNameColumnName].HeaderText = "Region";
            dgvRegionsGrid.Columns["AdminName"].HeaderText = "Local administrator";
            dgvRegionsGrid.Columns["WindowsAuthentication"].HeaderText = "Windows authentication";

            // Places the UserID column at display position 3 in the grid.
            dgvRegionsGrid.Columns["UserID"].DisplayIndex = 3;

            dgvRegionsGrid.Columns["ID"].Visible = false;

            // A regional user sees the configured region name added to the caption.
            if (!Rentetix.Properties.Settings.Default.blnCentralAdministrator)
            {
                this.Text += string.Format(" ({0})", Properties.Settings.Default.RegionName);
            }
        }

		/// <summary>
		/// Leaves edit mode without saving. Errors are cleared, a pending new row is removed, the
		/// WindowsAuthentication cell is restored from the value cmdEdit_Click kept in the check
		/// box Tag, the Tags are emptied and the regions are reloaded.
		/// </summary>
		private void cmdCancel_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Validation is switched off first so that focus leaving the edited boxes raises no
            // new errors while the form returns to browsing.
            DisableValidation(this.Controls);

			this.errorProvider.Clear();
			
			//Switch the edit mode off
			EditMode(false);
			
			if (blnAdd)
            {
                // AddNew in cmdAdd_Click left the new row as the current item, so removing the
                // current item drops the unsaved row.
                bSource.RemoveCurrent();
				
				if (dgvRegionsGrid.Rows.Count > 0)
                {
					dgvRegionsGrid.Rows[0].Selected = true;
				}
				
				this.blnAdd = false;
			}

            // Unchecking under blnIgnoreCheck stops the CheckedChanged handler from swapping text
            // and writing the cell again.
            blnIgnoreCheck = true;
            // Only cmdEdit_Click sets this Tag, so after an add it is null and the cell is left as
            // it is.
            if (chkWindowsAuthentication.Tag != null)
                dgvRegionsGrid["WindowsAuthentication", dgvRegionsGrid.SelectedRows[0].Index].Value = (bool)chkWindowsAuthentication.Tag;
            txtPassword.Tag = null;
            txtAdministrator.Tag = null;
            chkWindowsAuthentication.Checked = false;
            blnIgnoreCheck = false;

            txtPassword.BackColor = System.Drawing.SystemColors.Window;
            txtPasswordVerify.BackColor = System.Drawing.SystemColors.Window;

            // The reload replaces dsRegions with data from the database, discarding values the
            // bindings wrote into the grid during editing.
            ResetDatasource();
		}

		/// <summary>
		/// The button text decides the action: "C&amp;lose" closes the form, anything else saves.
		/// Saving reruns every field check, commits the bound row and requires a selected user when
		/// Windows authentication is on. It then adds or updates through BaseTablesBus; on a false
		/// result the form stays in edit mode so the user can correct and retry.
		/// </summary>
		private void CmdOk_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (cmdOk.Text == "C&lose")
			{
				//If the edit mode of the text is off, we may close the window
				this.Close();
			}
			else
			{
				// Reset here because the Validated handlers only ever set the flag and never clear
				// it.
				this.error = false;
				
				// Check all, see if we may SAVE or not to save:
				this.ValidateChildren();
				if (this.error)
				{
					CYMessageBox.Show("Some fields contain erroneous data, please correct.", Application.ProductName, 
						CYMessageBox.CYButtons.OK,
						CYMessageBox.CYIcon.Error);
				}
				else
				{
					// Commits the pending edit so the bound values are in the current row before
					// its cells are read.
					this.bSource.EndEdit();
                    Espir_Properties.RegionLocalAdmin localAdminToSave = GetRegionLocalAdminFromView();
                    // A Windows-authenticated administrator is identified by the UserID cell that
                    // btnSearch_Click fills; without it nothing is saved and edit mode stays on.
                    if (localAdminToSave.WindowsAuthenticated && string.IsNullOrEmpty(localAdminToSave.UserId))
                    {
                        CYMessageBox.Show(
                            string.Format(
                                    "No user selected.{0}Please select a user by pressing the '{1}' button.",
                                    Environment.NewLine,
                                    btnSearch.Text),
                            Application.ProductName,
                            CYMessageBox.CYButtons.OK,
                            CYMessageBox.CYIcon.Warning);
                        return;
                    }
					if (this.blnAdd)
					{
                        if (!BaseTablesBus.SaveRegions(dsRegions, localAdminToSave))
						{
							return;
						}
						
						this.blnAdd = false;
					}
					else
					{
                        if (!BaseTablesBus.EditRegion(dsRegions, localAdminToSave))
						{
							return;
						}
					}
					
					//If everything went ok
					//Reset the source and turn off the editing
					this.ResetDatasource();
					// After a successful save the form returns to browsing, and the check box is
					// cleared under the guard so the fields and grid are left alone.
					this.EditMode(false);
                    blnIgnoreCheck = true;
                    chkWindowsAuthentication.Checked = false;
                    blnIgnoreCheck = false;
				}
			}
		}

        /*
         * This method creates a new Espir_Properties.RegionLocalAdmin object from the
         * fields that are selected (and changed) by the user.
         */
        private Espir_Properties.RegionLocalAdmin GetRegionLocalAdminFromView()
        {
            // Region code, admin ID and user ID come from the selected grid row; the other values
            // come from the text boxes and check box. An empty cell, such as the DBNull code of a
            // row just added, gives an empty string and so 0, while a code cell of "12" gives
            // RegionCode 12.
            string regionCode = dgvRegionsGrid.SelectedRows[0].Cells[RegionCodeColumnName].Value.ToString();
            string id = dgvRegionsGrid.SelectedRows[0].Cells["ID"].Value.ToString();
            string userId = dgvRegionsGrid.SelectedRows[0].Cells["UserID"].Value.ToString();

            Espir_Properties.RegionLocalAdmin rla = new Espir_Properties.RegionLocalAdmin()
            {
                RegionName = this.txtRegion.Text,
                RegionCode = string.IsNullOrEmpty(regionCode) ? 0 : System.Convert.ToInt32(regionCode),
                AdminName = txtAdministrator.Text,
                AdminCode = string.IsNullOrEmpty(id) ? 0 : System.Convert.ToInt32(id),
                Password = txtPassword.Text,
                WindowsAuthenticated = chkWindowsAuthentication.Checked,
                UserId = userId
            };

            return rla;
        }


		/// <summary>
		/// Starts adding a region. Validation is turned on, a new row is appended through the
		/// binding source and the text boxes are bound to the row the grid reports as selected. A
		/// regional user gets the configured region name fixed in the region box. The final
		/// ValidateChildren marks the fields that still need input.
		/// </summary>
		private void cmdAdd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			EnableValidation(this.Controls);
			
			this.blnAdd = true;
			EditMode(true);
			
			//Create new row in underlying database
			this.bSource.AddNew();
			// Binding targets whichever row is selected after AddNew, which the code takes to be
			// the new row.
			Textboxes_DataBind(dgvRegionsGrid.SelectedRows[0].Index);
			
			//If user isn't a global administrator
			if (Rentetix.Properties.Settings.Default.blnCentralAdministrator == false)
			{
				txtRegion.Text =  Rentetix.Properties.Settings.Default.RegionName;
				txtRegion.Enabled = false;
				
				//set the focus on the Administrator field
				this.txtAdministrator.Focus();
			}
			this.ValidateChildren();
		}

		/// <summary>
		/// Starts editing the selected row if the user is a central administrator or the row's
		/// region code equals the configured RegionCode; the "@@@@" row cannot be edited. The
		/// stored admin name, password and Windows authentication value are first kept in the
		/// controls' Tags so that the check box handler and Cancel can restore them.
		/// </summary>
		private void cmdEdit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (dgvRegionsGrid.SelectedRows.Count > 0)
			{			
				// Example: with RegionCode 7 in the settings, a regional user may edit a row whose
				// code cell holds 7, but a row holding 8 shows the refusal message.
				if (Rentetix.Properties.Settings.Default.blnCentralAdministrator == true || (dgvRegionsGrid.SelectedRows[0].Cells[RegionCodeColumnName] != null && Rentetix.Properties.Settings.Default.RegionCode == (Convert.ToInt64(dgvRegionsGrid.SelectedRows[0].Cells[RegionCodeColumnName].Value.ToString()))))
				{
					if (dgvRegionsGrid.SelectedRows[0].Index >= 0)
					{
						if (dgvRegionsGrid.SelectedRows[0].Cells[RegionNameColumnName].Value.ToString() == "@@@@")
						{
							CYMessageBox.Show("You are not allowed to edit the Central Administrator.\n\nTo change the password, please use the Password-menu.", Application.ProductName, 
								CYMessageBox.CYButtons.OK,
								CYMessageBox.CYIcon.Information);
						}
						else
						{
							txtAdministrator.Tag = dgvRegionsGrid["AdminName", dgvRegionsGrid.SelectedRows[0].Index].Value.ToString();
							txtPassword.Tag = dgvRegionsGrid["AdminPassword", dgvRegionsGrid.SelectedRows[0].Index].Value.ToString();
							// The verify box gets the stored password so that an unchanged
							// password passes the comparison check.
							txtPasswordVerify.Text = dgvRegionsGrid["AdminPassword", dgvRegionsGrid.SelectedRows[0].Index].Value.ToString();
							chkWindowsAuthentication.Tag = dgvRegionsGrid["WindowsAuthentication", dgvRegionsGrid.SelectedRows[0].Index].Value;
							Textboxes_DataBind(dgvRegionsGrid.SelectedRows[0].Index);

							EditMode(true);
							
							//Disable Regionname when edit
							//If user isn't a global administrator
                            
                            if (Rentetix.Properties.Settings.Default.blnCentralAdministrator == false)
							{
				                txtRegion.Text =  Rentetix.Properties.Settings.Default.RegionName;
				                txtRegion.Enabled = false;
								
				                //set the focus on the Administrator field
				                this.txtAdministrator.Focus();
							}
							// Validation is enabled after the region box may have been
							// overwritten, so ValidateChildren checks the final values and flags
							// empty or invalid fields at once.
							EnableValidation(this.Controls);
							this.ValidateChildren();
                            // Setting Checked last raises CheckedChanged only when the stored
                            // value is true; the handler then locks the password and name boxes,
                            // enables Search and writes the value back to the grid.
                            chkWindowsAuthentication.Checked = (bool)dgvRegionsGrid["WindowsAuthentication", dgvRegionsGrid.SelectedRows[0].Index].Value;
						}
					}
				}
				else
				{
					CYMessageBox.Show("You are not allowed to edit outside your region.", Application.ProductName, 
						CYMessageBox.CYButtons.OK,
						CYMessageBox.CYIcon.Information);
				}
			}
		}

		/// <summary>
		/// Deletes the selected row under the same region rule as editing, and the "@@@@" row
		/// cannot be removed. The region itself goes only with its last row and only when ProjCount
		/// reports no projects; the administrator goes only when its ID appears in a single row.
		/// </summary>
		private void cmdDelete_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int Code = 0;
			int id = 0;
			bool deleteRegion = false;
			bool deleteAdmin = false;
			
			if (dgvRegionsGrid.SelectedRows.Count > 0)
			{			
				if (Rentetix.Properties.Settings.Default.blnCentralAdministrator == true || (dgvRegionsGrid.SelectedRows[0].Cells[RegionCodeColumnName] != null && Rentetix.Properties.Settings.Default.RegionCode == (Convert.ToInt64(dgvRegionsGrid.SelectedRows[0].Cells[RegionCodeColumnName].Value.ToString()))))
				{	
					if (dgvRegionsGrid.SelectedRows[0].Index >= 0)
					{
						if (dgvRegionsGrid.SelectedRows[0].Cells[RegionNameColumnName].Value.ToString() == "@@@@")
						{
							CYMessageBox.Show("You are not allowed to remove the Central Administrator.", Application.ProductName, 
								CYMessageBox.CYButtons.OK,
								CYMessageBox.CYIcon.Information);
						}
						else
						{
							// Row[0] and Row[6] are read by position, so they depend on the column
							// order of the table from getRegions.
							Code = (int) ((DataRowView) this.bSource.Current).Row[0];
							id = (int) ((DataRowView) this.bSource.Current).Row[6];
							
							//If this is the last admin, then can delete all otherwise can not
							if (dsRegions.Tables[0].Select("Regioncode ='" + Code + "'").Length == 1)
							{
								// Example: if region code 5 appears in only this row, the region
								// is deleted as well; with two rows for code 5 the region stays
								// and only this row is removed.
								deleteRegion = true;
								
								//If there are projects from this Region, the Region can not be deleted
								if (BaseTablesBus.ProjCount(Convert.ToInt64(dgvRegionsGrid.SelectedRows[0].Cells[RegionCodeColumnName].Value)) != 0)
								{
									CYMessageBox.Show("You cannot remove a region that contains project(s).", Application.ProductName, 
										CYMessageBox.CYButtons.OK,
										CYMessageBox.CYIcon.Information);
									return;
								}
							}
							// An ID found in a single row belongs to no other region, so the
							// administrator record is removed as well.
							if (dsRegions.Tables[0].Select("ID = '" + id + "'").Length == 1)
							{
								deleteAdmin = true;
							}
							if (dgvRegionsGrid.SelectedRows.Count > 0 && dgvRegionsGrid.SelectedRows[0].Index >= 0)
							{
                                // The row leaves the binding source before DeleteRegions changes
                                // the database, and ResetDatasource then reloads from the
                                // database.
                                bSource.RemoveCurrent();
								ObmeRex.BaseTablesBus.DeleteRegions(deleteRegion, deleteAdmin, Code, id);
								
								ResetDatasource();
								txtAdministrator.Clear();
								txtAdministrator.ClearUndo();
								txtPassword.Clear();
								txtPasswordVerify.Clear();
								txtRegion.Clear();
							}
						}
					}
				}
				else
				{
					CYMessageBox.Show("You are not allowed to delete outside your region.", Application.ProductName, 
						CYMessageBox.CYButtons.OK,
						CYMessageBox.CYIcon.Information);
				}
			}
		}
		
		/// <summary>
		/// Binds the region, administrator and password boxes to the cells of the given grid row,
		/// so typing writes straight into the grid. Each box is assumed to hold at most one
		/// binding, and the count on txtRegion stands for all three. The "@@@@" row is left
		/// unbound, and a negative index changes nothing.
		/// </summary>
		private void Textboxes_DataBind(int RowIndex)
		{
			if (RowIndex >= 0)
			{
				if (this.txtRegion.DataBindings.Count > 0)
				{
					this.txtRegion.DataBindings.RemoveAt(0);
					this.txtAdministrator.DataBindings.RemoveAt(0);
					this.txtPassword.DataBindings.RemoveAt(0);
				}
				
				//Laat het centeal administrator gedeelte leeg
				if (dgvRegionsGrid.Rows.Count != 0 && (dgvRegionsGrid.SelectedRows[0].Cells[RegionNameColumnName].Value.ToString() != "@@@@"))
				{
					// The "@@@@" check reads the selected row while the bindings use RowIndex;
					// callers pass the selected row's index, so both refer to the same row.
					this.txtRegion.DataBindings.Add("Text", dgvRegionsGrid[RegionNameColumnName, RowIndex], "Value", false);
					this.txtAdministrator.DataBindings.Add("Text", dgvRegionsGrid["AdminName", RowIndex], "Value", false);
					this.txtPassword.DataBindings.Add("Text", dgvRegionsGrid["AdminPassword", RowIndex], "Value", false);
				}
			}
		}
		
		/// <summary>
		/// Reloads the regions from the database into a new DataSet and binds its first table to
		/// the grid through a new BindingSource, so bSource.Current afterwards refers to the fresh
		/// table.
		/// </summary>
		private void ResetDatasource()
		{
            bSource = new BindingSource();
            
			bSource.Clear();
			dsRegions.Reset();
            dsRegions = BaseTablesBus.getRegions();
			bSource.DataSource = dsRegions.Tables[0];
			dgvRegionsGrid.DataSource = bSource;
			
			this.Textboxes_DataBind(-1);
		}

		//Enable the Causes validation (after the validation)
		private void EnableValidation(System.Windows.Forms.Control.ControlCollection controlCollection)
		{
			// Turning CausesValidation on or off decides whether moving focus runs the field
			// checks; the recursion also reaches controls inside the Regions group box.
			foreach (Control ctl in controlCollection)
			{
				ctl.CausesValidation = true;
				if (ctl.HasChildren)
				{
					this.EnableValidation(ctl.Controls);
				}
			}
		}

		//Disable the Causes validation (after the validation)
		private void DisableValidation(System.Windows.Forms.Control.ControlCollection controlCollection)
		{
			foreach (Control ctl in controlCollection)
			{
				ctl.CausesValidation = false;
				if (ctl.HasChildren)
				{
					this.DisableValidation(ctl.Controls);
				}
			}
		}
		
		/// <summary>
		/// Checks in order for empty text after trimming, the reserved name "@@@@" and then
		/// BOFunctions.isValidString. The first failure sets its message and the error flag, and
		/// passing all three clears the icon.
		/// </summary>
		private void txtRegion_Validated(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (this.txtRegion.Text.Trim() == string.Empty)
			{
				this.errorProvider.SetError(txtRegion, "Please enter a region.");
				this.error = true;
			}
			else if (this.txtRegion.Text.Trim() == "@@@@")
			{
				this.errorProvider.SetError(txtRegion, "This region name is not allowed");
				this.error = true;
			}
			else if (!BOFunctions.isValidString(this.txtRegion.Text.Trim()))
			{
				this.errorProvider.SetError(txtRegion, "Region contains an invalid character.");
				this.error = true;
			}
			else
			{
				this.errorProvider.SetError(txtRegion, string.Empty);
			}
		}
		
		private void txtAdministrator_Validated(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Same pattern as the region check: the first failing test sets the message and the
			// error flag, otherwise the icon is cleared.
			if (this.txtAdministrator.Text.Trim() == string.Empty)
			{
				this.errorProvider.SetError(this.txtAdministrator, "Please enter a administrator name.");
				this.error = true;
			}
			else if (!BOFunctions.isValidString(this.txtAdministrator.Text.Trim()))
			{
				this.errorProvider.SetError(this.txtAdministrator, "Administrator contains an invalid character.");
				this.error = true;
			}
			else
			{
				this.errorProvider.SetError(this.txtAdministrator, string.Empty);
			}
		}
		
		private void txtPassword_Validated(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Only emptiness is checked here; txtPasswordVerify_Validating compares the two boxes.
			if (this.txtPassword.Text.Trim() == string.Empty)
			{
				this.errorProvider.SetError(this.txtPassword, "Please enter a password");
				this.error = true;
			}
			else
			{
				this.errorProvider.SetError(this.txtPassword, string.Empty);
			}
		}
		
		private void txtPasswordVerify_Validating(System.Object eventSender, System.ComponentModel.CancelEventArgs eventArgs)
		{
			// Cancel is never set, so focus can still leave the box; a mismatch such as "abc"
			// against "abd" shows only through the icon and the error flag.
			if (this.txtPasswordVerify.Text.Trim() != this.txtPassword.Text)
			{
				this.errorProvider.SetError(this.txtPasswordVerify, "The two entered passwords differ, please enter again.");
				this.error = true;
			}
			else
			{
				this.errorProvider.SetError(this.txtPasswordVerify, string.Empty);
			}
		}
		/// <summary>
		/// Lets the user pick an account in the SelectUser dialog, which opens in the domain picked
		/// last time. On OK the chosen ID goes into the UserID cell of the selected row, and the
		/// administrator box shows the user's name, or the ID when the name is empty. The previous
		/// box text is kept in the Tag so the check box handler can swap it back, and the domain is
		/// remembered even when the dialog is cancelled.
		/// </summary>
		private void btnSearch_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//Open the SelectUser dialog.
			SelectUser selectUserDialog = new SelectUser(this);

            /*
             * We want the dialog to open in the domain we selected last time.
             */
            selectUserDialog.LastSelectedDomain = this.lastSelectedDomain;

			//Set the selected user in the dialog.
			DialogResult selectUserDialogResult = selectUserDialog.ShowDialog();

			//Check if the user clicked OK.
			if (selectUserDialogResult == DialogResult.OK)
			{
				//Store the ID in the grid.
				dgvRegionsGrid.SelectedRows[0].Cells["UserID"].Value = selectUserDialog.SelectedUserID;

                if (selectUserDialog.SelectedUser.ToString() == string.Empty)
                {
                    // store the administrator name in the Tag, so we can place it back when we switch the combobox again
                    txtAdministrator.Tag = txtAdministrator.Text;
                    //Show the administrator name.
                    txtAdministrator.Text = selectUserDialog.SelectedUserID;
                }
                else
                {
                    // store the administrator name in the Tag, so we can place it back when we switch the combobox again
                    txtAdministrator.Tag = txtAdministrator.Text;
                    //Show the administrator name.
                    txtAdministrator.Text = selectUserDialog.SelectedUser;
                }
            }

            /*
             * The dialog was opened, so store the domain that was in focus selected.
             * This way we can open the dialog in that same domain next time.
             */
            this.lastSelectedDomain = selectUserDialog.LastSelectedDomain;
			//Whatever happens, revalidate
			this.ValidateChildren();

		}

        //If the checkbox has been changed, manage the corresponding fields
        private void chkWindowsAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored while other code sets Checked under blnIgnoreCheck.
            if (blnIgnoreCheck)
                return;
            // During an edit the Tag holds the stored password, which is restored in both states;
            // when adding it is null and both boxes are emptied.
            if (txtPassword.Tag != null)
                txtPassword.Text = (string)txtPassword.Tag;
            else
            {
                txtPassword.Text = string.Empty;
                txtPasswordVerify.Text = string.Empty;
            }
            // Swapping Text and Tag toggles between the local administrator name and the user
            // chosen through btnSearch_Click; toggling twice brings back the first text.
            if (txtAdministrator.Tag != null)
            {
                string oldText = (string)txtAdministrator.Tag;
                txtAdministrator.Tag = txtAdministrator.Text;
                txtAdministrator.Text = oldText;
            }

            // With Windows authentication the password and name fields are locked and shown in the
            // inactive colour, and only Search can set the user.
            this.btnSearch.Enabled = this.chkWindowsAuthentication.Checked;

            txtPassword.Enabled = !(chkWindowsAuthentication.Checked);
            txtAdministrator.Enabled = !(chkWindowsAuthentication.Checked);
            txtPasswordVerify.Enabled = !(chkWindowsAuthentication.Checked);

            if (txtPassword.Enabled)
            {
                txtPassword.BackColor = System.Drawing.SystemColors.Window;
                txtPasswordVerify.BackColor = System.Drawing.SystemColors.Window;
            }
            else
            {
                txtPassword.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
                txtPasswordVerify.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            }

            // Old password errors are cleared because the boxes may now be locked, and switching
            // off their CausesValidation keeps them from raising new errors while locked.
            this.errorProvider.SetError(txtPassword, string.Empty);
            this.errorProvider.SetError(txtPasswordVerify, string.Empty);

            txtPassword.CausesValidation = !(chkWindowsAuthentication.Checked);
            txtPasswordVerify.CausesValidation = !(chkWindowsAuthentication.Checked);

            this.ValidateChildren();

            // Writes the new state to the selected grid cell; Cancel restores the old value from
            // the check box Tag.
            dgvRegionsGrid["WindowsAuthentication", dgvRegionsGrid.SelectedRows[0].Index].Value = chkWindowsAuthentication.Checked;
        }

        private void EmailUsersInRegionButtonClicked(object sender, EventArgs e)
        {
            EmailAllUsersInRegion();
        }

        private void RegionsGridSelectionChanged(object sender, EventArgs e)
        {
            // Acts only when exactly one row is selected, which also covers an empty selection.
            if (dgvRegionsGrid.SelectedRows.Count != 1)
            {
                return;
            }
            // Name and code are set first because the two button updates below read
            // selectedRegionName.
            SetSelectedRegionName();
            SetSelectedRegionCode();
            ToggleEmailButton();
            ToggleEmailButtonText();
        }

        /// <summary>
        /// Builds the recipients and subject from the selected region and passes them to Email for
        /// display; any exception is shown with its message and goes no further.
        /// </summary>
        private void EmailAllUsersInRegion()
        {
            string emailAddresses = GetEmailAddresses();
            string subjectOfEmail = GetSubjectOfEmail();
            try
            {
                Email email = new Email();
                email.To = emailAddresses;
                email.Subject = subjectOfEmail;
                email.Display();
            }
            catch (Exception err)
            {
                CYMessageBox.Show(
                    string.Format("{0}{1}{2}", Espir_Properties.ESPIRText.ProblemWithCreatingEmail, Environment.NewLine, err.Message), Application.ProductName,
                    CYMessageBox.CYButtons.OK,
                    CYMessageBox.CYIcon.Error);
            }
        }

        private string GetSubjectOfEmail()
        {
            // The database part is the DBandServerName setting for SQL Server and otherwise a
            // description built from the DatabasePath setting. Example: for a region named North
            // the subject reads "Use of ... in region North of" followed by that part, and the
            // "@@@@" row gives "all regions".
            string databaseDescription = DatabaseBus.GetDatabase().IsMsSqlServer ? Properties.Settings.Default.DBandServerName : 
                string.Format("MSAccess Database {0}", Properties.Settings.Default.DatabasePath);
            string regionDescription = selectedRegionName == "@@@@" ? "all regions" : string.Format("region {0}", selectedRegionName);
            return string.Format("Use of E-SPIR in {0} of {1}.", regionDescription, databaseDescription);
        }

        private string GetEmailAddresses()
        {
            // Addresses for selectedRegionCode are joined with semicolons, so two addresses a and
            // b give "a;b" and an empty list gives an empty string.
            List<string> emailAddresses = BaseTablesBus.GetUniqueEmailAddressInRegion(selectedRegionCode);
            return string.Join(";", emailAddresses.ToArray());
        }

        /// <summary>
        /// Null and DBNull cells, such as on a freshly added row, leave the previous code in place.
        /// </summary>
        private void SetSelectedRegionCode()
        {
            object cellInSelectedRowWithRegionCode = dgvRegionsGrid.SelectedRows[0].Cells[RegionCodeColumnName].Value;
            if(cellInSelectedRowWithRegionCode != null && cellInSelectedRowWithRegionCode.GetType() != typeof(DBNull))
            {
                selectedRegionCode = Convert.ToInt32(cellInSelectedRowWithRegionCode);
            }
        }

        private void SetSelectedRegionName()
        {
            object cellInSelectedRowWithRegionName = dgvRegionsGrid.SelectedRows[0].Cells[RegionNameColumnName].Value;
            // A null cell keeps the previous name.
            if (cellInSelectedRowWithRegionName != null)
            {
                selectedRegionName = cellInSelectedRowWithRegionName.ToString();
            }

        }

        private void ToggleEmailButton()
        {
            // For a regional user, whose configured region is not "@@@@", the button is enabled
            // only on that region's row; otherwise this method leaves it enabled.
            if (Properties.Settings.Default.RegionName != "@@@@")
            {
                this.EmailUsersInRegionButton.Enabled = selectedRegionName == Properties.Settings.Default.RegionName;
            }
        }

        private void ToggleEmailButtonText()
        {
            // The "@@@@" row covers the whole database, so the label names the database there and
            // the region everywhere else.
            EmailUsersInRegionButton.Text = string.Format("E-mail all users in {0}", (selectedRegionName == "@@@@") ? "database" : "region");
        }

        /// <summary>
        /// Set from the selected grid row by the selection handler and read when the e-mail is
        /// built; until a row is selected the code is 0 and the name is null.
        /// </summary>
        private int selectedRegionCode;

        private string selectedRegionName;
    }
}
