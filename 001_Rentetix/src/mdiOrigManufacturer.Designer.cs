namespace Rentetix
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Rentetix.Components;
	using ObmeRex;
	using Espir_Properties;

	public partial class mdiOrigManufacturer
	{
		public Label lblSupplCode;
		public Label lblOAbbreviatedName;
		public Label lblOAbbrevName;
		public Button cmdEdit;
		public Label lblSupplierCode;
		public Label lblDescription;
		public Button CmdOk;
		public Button CmdOAbbrevName;
		public Button cmdDelete;
		public TextBox txtDescription;
		public Button cmdCancel;
		public GroupBox Frame1;
		private VistaGrid ConfigGrid;
		private ErrorProvider errorProvider;
		private Button btnAdd;

	    /// <summary>
	    /// Required designer variable.
	    /// </summary>
	    private System.ComponentModel.IContainer components;

	    /// <summary>
	    /// Clean up any resources being used.
	    /// </summary>
	    protected override void Dispose(bool disposing)
	    {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mdiOrigManufacturer));
            this.lblSupplCode = new System.Windows.Forms.Label();
            this.lblOAbbreviatedName = new System.Windows.Forms.Label();
            this.lblOAbbrevName = new System.Windows.Forms.Label();
            this.cmdEdit = new System.Windows.Forms.Button();
            this.lblSupplierCode = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.CmdOk = new System.Windows.Forms.Button();
            this.CmdOAbbrevName = new System.Windows.Forms.Button();
            this.cmdDelete = new System.Windows.Forms.Button();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.Frame1 = new System.Windows.Forms.GroupBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.ConfigGrid = new Rentetix.Components.VistaGrid();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.Frame1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSupplCode
            // 
            this.lblSupplCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSupplCode.BackColor = System.Drawing.SystemColors.Control;
            this.lblSupplCode.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSupplCode.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblSupplCode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSupplCode.Location = new System.Drawing.Point(100, 33);
            this.lblSupplCode.Name = "lblSupplCode";
            this.lblSupplCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblSupplCode.Size = new System.Drawing.Size(200, 19);
            this.lblSupplCode.TabIndex = 25;
            // 
            // lblOAbbreviatedName
            // 
            this.lblOAbbreviatedName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOAbbreviatedName.BackColor = System.Drawing.SystemColors.Control;
            this.lblOAbbreviatedName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblOAbbreviatedName.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblOAbbreviatedName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblOAbbreviatedName.Location = new System.Drawing.Point(99, 8);
            this.lblOAbbreviatedName.Name = "lblOAbbreviatedName";
            this.lblOAbbreviatedName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblOAbbreviatedName.Size = new System.Drawing.Size(201, 19);
            this.lblOAbbreviatedName.TabIndex = 23;
            // 
            // lblOAbbrevName
            // 
            this.lblOAbbrevName.AutoSize = true;
            this.lblOAbbrevName.BackColor = System.Drawing.SystemColors.Control;
            this.lblOAbbrevName.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblOAbbrevName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblOAbbrevName.Location = new System.Drawing.Point(11, 11);
            this.lblOAbbrevName.Name = "lblOAbbrevName";
            this.lblOAbbrevName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblOAbbrevName.Size = new System.Drawing.Size(76, 13);
            this.lblOAbbrevName.TabIndex = 22;
            this.lblOAbbrevName.Text = "Abbrev. name:";
            // 
            // cmdEdit
            // 
            this.cmdEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdEdit.BackColor = System.Drawing.SystemColors.Control;
            this.cmdEdit.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdEdit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdEdit.Location = new System.Drawing.Point(350, 172);
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdEdit.Size = new System.Drawing.Size(75, 23);
            this.cmdEdit.TabIndex = 1;
            this.cmdEdit.Text = "&Edit";
            this.cmdEdit.UseVisualStyleBackColor = true;
            this.cmdEdit.Click += new System.EventHandler(this.CmdEditClick);
            // 
            // lblSupplierCode
            // 
            this.lblSupplierCode.AutoSize = true;
            this.lblSupplierCode.BackColor = System.Drawing.SystemColors.Control;
            this.lblSupplierCode.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblSupplierCode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSupplierCode.Location = new System.Drawing.Point(11, 36);
            this.lblSupplierCode.Name = "lblSupplierCode";
            this.lblSupplierCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblSupplierCode.Size = new System.Drawing.Size(75, 13);
            this.lblSupplierCode.TabIndex = 20;
            this.lblSupplierCode.Text = "Supplier code:";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.BackColor = System.Drawing.SystemColors.Control;
            this.lblDescription.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblDescription.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDescription.Location = new System.Drawing.Point(11, 62);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblDescription.Size = new System.Drawing.Size(83, 13);
            this.lblDescription.TabIndex = 19;
            this.lblDescription.Text = "Company name:";
            // 
            // CmdOk
            // 
            this.CmdOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CmdOk.BackColor = System.Drawing.SystemColors.Control;
            this.CmdOk.Cursor = System.Windows.Forms.Cursors.Default;
            this.CmdOk.ForeColor = System.Drawing.SystemColors.ControlText;
            this.CmdOk.Location = new System.Drawing.Point(357, 8);
            this.CmdOk.Name = "CmdOk";
            this.CmdOk.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.CmdOk.Size = new System.Drawing.Size(75, 23);
            this.CmdOk.TabIndex = 2;
            this.CmdOk.Text = "&OK";
            this.CmdOk.UseVisualStyleBackColor = true;
            this.CmdOk.Click += new System.EventHandler(this.CmdOkClick);
            // 
            // CmdOAbbrevName
            // 
            this.CmdOAbbrevName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CmdOAbbrevName.BackColor = System.Drawing.SystemColors.Control;
            this.CmdOAbbrevName.Cursor = System.Windows.Forms.Cursors.Default;
            this.CmdOAbbrevName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.CmdOAbbrevName.Location = new System.Drawing.Point(306, 21);
            this.CmdOAbbrevName.Name = "CmdOAbbrevName";
            this.CmdOAbbrevName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.CmdOAbbrevName.Size = new System.Drawing.Size(26, 19);
            this.CmdOAbbrevName.TabIndex = 1;
            this.CmdOAbbrevName.Text = "...";
            this.CmdOAbbrevName.UseVisualStyleBackColor = false;
            this.CmdOAbbrevName.Click += new System.EventHandler(this.CmdOAbbrevNameClick);
            // 
            // cmdDelete
            // 
            this.cmdDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdDelete.BackColor = System.Drawing.SystemColors.Control;
            this.cmdDelete.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdDelete.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdDelete.Location = new System.Drawing.Point(350, 202);
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdDelete.Size = new System.Drawing.Size(75, 23);
            this.cmdDelete.TabIndex = 2;
            this.cmdDelete.Text = "&Delete";
            this.cmdDelete.UseVisualStyleBackColor = true;
            this.cmdDelete.Click += new System.EventHandler(this.CmdDeleteClick);
            // 
            // txtDescription
            // 
            this.txtDescription.AcceptsReturn = true;
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.BackColor = System.Drawing.SystemColors.Window;
            this.txtDescription.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtDescription.Enabled = false;
            this.txtDescription.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtDescription.Location = new System.Drawing.Point(100, 58);
            this.txtDescription.MaxLength = 30;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtDescription.Size = new System.Drawing.Size(200, 20);
            this.txtDescription.TabIndex = 0;
            this.txtDescription.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtDescriptionKeyPress);
            this.txtDescription.Validating += new System.ComponentModel.CancelEventHandler(this.TxtDescriptionValidating);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
            this.cmdCancel.CausesValidation = false;
            this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdCancel.Enabled = false;
            this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdCancel.Location = new System.Drawing.Point(357, 38);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "&Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.CmdCancelClick);
            // 
            // Frame1
            // 
            this.Frame1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Frame1.BackColor = System.Drawing.SystemColors.Control;
            this.Frame1.Controls.Add(this.btnAdd);
            this.Frame1.Controls.Add(this.ConfigGrid);
            this.Frame1.Controls.Add(this.cmdDelete);
            this.Frame1.Controls.Add(this.cmdEdit);
            this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.Location = new System.Drawing.Point(5, 84);
            this.Frame1.Name = "Frame1";
            this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame1.Size = new System.Drawing.Size(431, 235);
            this.Frame1.TabIndex = 18;
            this.Frame1.TabStop = false;
            this.Frame1.Text = "Companies";
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(350, 141);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.BtnAddClick);
            // 
            // ConfigGrid
            // 
            this.ConfigGrid.AllowEdit = true;
            this.ConfigGrid.AllowSelectionChange = true;
            this.ConfigGrid.AllowUserToAddRows = false;
            this.ConfigGrid.AllowUserToDeleteRows = false;
            this.ConfigGrid.AllowUserToResizeRows = false;
            this.ConfigGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ConfigGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ConfigGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ConfigGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ConfigGrid.ColumnPropertiesRecovery = null;
            this.ConfigGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.ConfigGrid.Location = new System.Drawing.Point(10, 16);
            this.ConfigGrid.MultiSelect = false;
            this.ConfigGrid.Name = "ConfigGrid";
            this.ConfigGrid.ReadOnly = true;
            this.ConfigGrid.RowHeadersVisible = false;
            this.ConfigGrid.RowTemplate.Height = 18;
            this.ConfigGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ConfigGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ConfigGrid.Size = new System.Drawing.Size(327, 209);
            this.ConfigGrid.TabIndex = 0;
            this.ConfigGrid.SelectionChanged += new System.EventHandler(this.ConfigGridSelectionChanged);
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // mdiOrigManufacturer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(442, 322);
            this.Controls.Add(this.lblSupplCode);
            this.Controls.Add(this.lblOAbbreviatedName);
            this.Controls.Add(this.lblOAbbrevName);
            this.Controls.Add(this.lblSupplierCode);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.CmdOk);
            this.Controls.Add(this.CmdOAbbrevName);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.Frame1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(4, 23);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(420, 175);
            this.Name = "mdiOrigManufacturer";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Original manufacturers";
            this.Load += new System.EventHandler(this.MdiOrigManufacturerLoad);
            this.Frame1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ConfigGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
	}
}
