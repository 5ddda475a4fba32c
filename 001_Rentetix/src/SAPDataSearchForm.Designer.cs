using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Rentetix;
using Rentetix.Components;
using ObmeRex.Searching;
using ObmeRex;

namespace Rentetix
{
    public partial class SAPDataSearchForm : Form
    {
        private IContainer components = null;

        private Label MaterialNrLabel;
        private TextBox MaterialNrTextBox;

        private Label PlantCodeLabel;
        private TextBox PlantCodeTextBox;

        private Label BaseUnitOfMeasureLabel;
        private TextBox BaseUnitOfMeasureTextBox;

        private Label MaterialDescriptionLabel;
        private TextBox MaterialDescriptionTextBox;

        private Label ManufacturerPartNumberLabel;
        private TextBox ManufacturerPartNumberTextBox;

        private Label ManufacturerNumberLabel;
        private TextBox ManufacturerNumberTextBox;

        private Label MaterialGroupLabel;
        private TextBox MaterialGroupTextBox;

        private Label MaterialTypeLabel;
        private TextBox MaterialTypeTextBox;

        private VistaGrid FoundResultsDataGridView;
        private Button FindButton;

        private TextBox ManufacturerAbbrevNameTextBox;
        private Label ManufacturerAbbrevNameLabel;
        private TextBox ManufacturerFullNameTextBox;
        private Label ManufacturerFullNamelabel;
        private StatusStrip FindingStatusStrip;
        
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
                components.Dispose();
            base.Dispose( disposing );
        }
        
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SAPDataSearchForm));
            this.MaterialNrLabel = new System.Windows.Forms.Label();
            this.MaterialNrTextBox = new System.Windows.Forms.TextBox();
            this.PlantCodeLabel = new System.Windows.Forms.Label();
            this.PlantCodeTextBox = new System.Windows.Forms.TextBox();
            this.BaseUnitOfMeasureLabel = new System.Windows.Forms.Label();
            this.BaseUnitOfMeasureTextBox = new System.Windows.Forms.TextBox();
            this.MaterialDescriptionLabel = new System.Windows.Forms.Label();
            this.MaterialDescriptionTextBox = new System.Windows.Forms.TextBox();
            this.ManufacturerPartNumberLabel = new System.Windows.Forms.Label();
            this.ManufacturerPartNumberTextBox = new System.Windows.Forms.TextBox();
            this.ManufacturerNumberLabel = new System.Windows.Forms.Label();
            this.ManufacturerNumberTextBox = new System.Windows.Forms.TextBox();
            this.MaterialGroupLabel = new System.Windows.Forms.Label();
            this.MaterialGroupTextBox = new System.Windows.Forms.TextBox();
            this.MaterialTypeLabel = new System.Windows.Forms.Label();
            this.MaterialTypeTextBox = new System.Windows.Forms.TextBox();
            this.FoundResultsDataGridView = new VistaGrid();
            this.FindButton = new System.Windows.Forms.Button();
            this.ManufacturerAbbrevNameTextBox = new System.Windows.Forms.TextBox();
            this.ManufacturerAbbrevNameLabel = new System.Windows.Forms.Label();
            this.ManufacturerFullNameTextBox = new System.Windows.Forms.TextBox();
            this.ManufacturerFullNamelabel = new System.Windows.Forms.Label();
            this.FindingStatusStrip = new System.Windows.Forms.StatusStrip();
            ((System.ComponentModel.ISupportInitialize)(this.FoundResultsDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // MaterialNrLabel
            // 
            this.MaterialNrLabel.AutoSize = true;
            this.MaterialNrLabel.Location = new System.Drawing.Point(9, 42);
            this.MaterialNrLabel.Name = "MaterialNrLabel";
            this.MaterialNrLabel.Size = new System.Drawing.Size(111, 13);
            this.MaterialNrLabel.TabIndex = 2;
            this.MaterialNrLabel.Text = "SAP Material Number.";
            // 
            // MaterialNrTextBox
            // 
            this.MaterialNrTextBox.Location = new System.Drawing.Point(134, 39);
            this.MaterialNrTextBox.Name = "MaterialNrTextBox";
            this.MaterialNrTextBox.Size = new System.Drawing.Size(202, 20);
            this.MaterialNrTextBox.TabIndex = 3;
            // 
            // PlantCodeLabel
            // 
            this.PlantCodeLabel.AutoSize = true;
            this.PlantCodeLabel.Location = new System.Drawing.Point(9, 16);
            this.PlantCodeLabel.Name = "PlantCodeLabel";
            this.PlantCodeLabel.Size = new System.Drawing.Size(100, 13);
            this.PlantCodeLabel.TabIndex = 0;
            this.PlantCodeLabel.Text = "Plant Code ( * = all )";
            // 
            // PlantCodeTextBox
            // 
            this.PlantCodeTextBox.Location = new System.Drawing.Point(134, 13);
            this.PlantCodeTextBox.Name = "PlantCodeTextBox";
            this.PlantCodeTextBox.Size = new System.Drawing.Size(202, 20);
            this.PlantCodeTextBox.TabIndex = 1;
            // 
            // BaseUnitOfMeasureLabel
            // 
            this.BaseUnitOfMeasureLabel.AutoSize = true;
            this.BaseUnitOfMeasureLabel.Location = new System.Drawing.Point(360, 120);
            this.BaseUnitOfMeasureLabel.Name = "BaseUnitOfMeasureLabel";
            this.BaseUnitOfMeasureLabel.Size = new System.Drawing.Size(109, 13);
            this.BaseUnitOfMeasureLabel.TabIndex = 18;
            this.BaseUnitOfMeasureLabel.Text = "Base Unit of Measure";
            // 
            // BaseUnitOfMeasureTextBox
            // 
            this.BaseUnitOfMeasureTextBox.Location = new System.Drawing.Point(475, 117);
            this.BaseUnitOfMeasureTextBox.Name = "BaseUnitOfMeasureTextBox";
            this.BaseUnitOfMeasureTextBox.Size = new System.Drawing.Size(202, 20);
            this.BaseUnitOfMeasureTextBox.TabIndex = 19;
            // 
            // MaterialDescriptionLabel
            // 
            this.MaterialDescriptionLabel.AutoSize = true;
            this.MaterialDescriptionLabel.Location = new System.Drawing.Point(9, 68);
            this.MaterialDescriptionLabel.Name = "MaterialDescriptionLabel";
            this.MaterialDescriptionLabel.Size = new System.Drawing.Size(124, 13);
            this.MaterialDescriptionLabel.TabIndex = 4;
            this.MaterialDescriptionLabel.Text = "SAP Material Description";
            // 
            // MaterialDescriptionTextBox
            // 
            this.MaterialDescriptionTextBox.Location = new System.Drawing.Point(134, 65);
            this.MaterialDescriptionTextBox.Name = "MaterialDescriptionTextBox";
            this.MaterialDescriptionTextBox.Size = new System.Drawing.Size(202, 20);
            this.MaterialDescriptionTextBox.TabIndex = 5;
            // 
            // ManufacturerPartNumberLabel
            // 
            this.ManufacturerPartNumberLabel.AutoSize = true;
            this.ManufacturerPartNumberLabel.Location = new System.Drawing.Point(361, 42);
            this.ManufacturerPartNumberLabel.Name = "ManufacturerPartNumberLabel";
            this.ManufacturerPartNumberLabel.Size = new System.Drawing.Size(112, 13);
            this.ManufacturerPartNumberLabel.TabIndex = 12;
            this.ManufacturerPartNumberLabel.Text = "Manufacturer Part No.";
            // 
            // ManufacturerPartNumberTextBox
            // 
            this.ManufacturerPartNumberTextBox.Location = new System.Drawing.Point(475, 39);
            this.ManufacturerPartNumberTextBox.Name = "ManufacturerPartNumberTextBox";
            this.ManufacturerPartNumberTextBox.Size = new System.Drawing.Size(202, 20);
            this.ManufacturerPartNumberTextBox.TabIndex = 13;
            // 
            // ManufacturerNumberLabel
            // 
            this.ManufacturerNumberLabel.AutoSize = true;
            this.ManufacturerNumberLabel.Location = new System.Drawing.Point(361, 16);
            this.ManufacturerNumberLabel.Name = "ManufacturerNumberLabel";
            this.ManufacturerNumberLabel.Size = new System.Drawing.Size(90, 13);
            this.ManufacturerNumberLabel.TabIndex = 10;
            this.ManufacturerNumberLabel.Text = "Manufacturer No.";
            // 
            // ManufacturerNumberTextBox
            // 
            this.ManufacturerNumberTextBox.Location = new System.Drawing.Point(475, 13);
            this.ManufacturerNumberTextBox.Name = "ManufacturerNumberTextBox";
            this.ManufacturerNumberTextBox.Size = new System.Drawing.Size(202, 20);
            this.ManufacturerNumberTextBox.TabIndex = 11;
            // 
            // MaterialGroupLabel
            // 
            this.MaterialGroupLabel.AutoSize = true;
            this.MaterialGroupLabel.Location = new System.Drawing.Point(9, 94);
            this.MaterialGroupLabel.Name = "MaterialGroupLabel";
            this.MaterialGroupLabel.Size = new System.Drawing.Size(76, 13);
            this.MaterialGroupLabel.TabIndex = 6;
            this.MaterialGroupLabel.Text = "Material Group";
            // 
            // MaterialGroupTextBox
            // 
            this.MaterialGroupTextBox.Location = new System.Drawing.Point(134, 91);
            this.MaterialGroupTextBox.Name = "MaterialGroupTextBox";
            this.MaterialGroupTextBox.Size = new System.Drawing.Size(202, 20);
            this.MaterialGroupTextBox.TabIndex = 7;
            // 
            // MaterialTypeLabel
            // 
            this.MaterialTypeLabel.AutoSize = true;
            this.MaterialTypeLabel.Location = new System.Drawing.Point(9, 120);
            this.MaterialTypeLabel.Name = "MaterialTypeLabel";
            this.MaterialTypeLabel.Size = new System.Drawing.Size(71, 13);
            this.MaterialTypeLabel.TabIndex = 8;
            this.MaterialTypeLabel.Text = "Material Type";
            // 
            // MaterialTypeTextBox
            // 
            this.MaterialTypeTextBox.Location = new System.Drawing.Point(134, 117);
            this.MaterialTypeTextBox.Name = "MaterialTypeTextBox";
            this.MaterialTypeTextBox.Size = new System.Drawing.Size(202, 20);
            this.MaterialTypeTextBox.TabIndex = 9;
            // 
            // FoundResultsDataGridView
            // 
            this.FoundResultsDataGridView.AllowEdit = true;
            this.FoundResultsDataGridView.AllowSelectionChange = true;
            this.FoundResultsDataGridView.AllowUserToAddRows = false;
            this.FoundResultsDataGridView.AllowUserToDeleteRows = false;
            this.FoundResultsDataGridView.AllowUserToResizeRows = false;
            this.FoundResultsDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.FoundResultsDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.FoundResultsDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.FoundResultsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.FoundResultsDataGridView.ColumnPropertiesRecovery = null;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.FoundResultsDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.FoundResultsDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.FoundResultsDataGridView.Location = new System.Drawing.Point(12, 143);
            this.FoundResultsDataGridView.Name = "FoundResultsDataGridView";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.FoundResultsDataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.FoundResultsDataGridView.RowHeadersVisible = false;
            this.FoundResultsDataGridView.RowTemplate.Height = 18;
            this.FoundResultsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.FoundResultsDataGridView.Size = new System.Drawing.Size(763, 215);
            this.FoundResultsDataGridView.TabIndex = 21;
            // 
            // FindButton
            // 
            this.FindButton.Location = new System.Drawing.Point(697, 12);
            this.FindButton.Name = "FindButton";
            this.FindButton.Size = new System.Drawing.Size(77, 47);
            this.FindButton.TabIndex = 20;
            this.FindButton.Text = "Find";
            this.FindButton.UseVisualStyleBackColor = true;
            this.FindButton.Click += new System.EventHandler(this.FindButton_Click);
            // 
            // ManufacturerAbbrevNameTextBox
            // 
            this.ManufacturerAbbrevNameTextBox.Location = new System.Drawing.Point(475, 91);
            this.ManufacturerAbbrevNameTextBox.Name = "ManufacturerAbbrevNameTextBox";
            this.ManufacturerAbbrevNameTextBox.Size = new System.Drawing.Size(202, 20);
            this.ManufacturerAbbrevNameTextBox.TabIndex = 17;
            // 
            // ManufacturerAbbrevNameLabel
            // 
            this.ManufacturerAbbrevNameLabel.AutoSize = true;
            this.ManufacturerAbbrevNameLabel.Location = new System.Drawing.Point(361, 94);
            this.ManufacturerAbbrevNameLabel.Name = "ManufacturerAbbrevNameLabel";
            this.ManufacturerAbbrevNameLabel.Size = new System.Drawing.Size(96, 13);
            this.ManufacturerAbbrevNameLabel.TabIndex = 16;
            this.ManufacturerAbbrevNameLabel.Text = "Mfr. Abbrev. Name";
            // 
            // ManufacturerFullNameTextBox
            // 
            this.ManufacturerFullNameTextBox.Location = new System.Drawing.Point(475, 65);
            this.ManufacturerFullNameTextBox.Name = "ManufacturerFullNameTextBox";
            this.ManufacturerFullNameTextBox.Size = new System.Drawing.Size(202, 20);
            this.ManufacturerFullNameTextBox.TabIndex = 15;
            // 
            // ManufacturerFullNamelabel
            // 
            this.ManufacturerFullNamelabel.AutoSize = true;
            this.ManufacturerFullNamelabel.Location = new System.Drawing.Point(361, 68);
            this.ManufacturerFullNamelabel.Name = "ManufacturerFullNamelabel";
            this.ManufacturerFullNamelabel.Size = new System.Drawing.Size(101, 13);
            this.ManufacturerFullNamelabel.TabIndex = 14;
            this.ManufacturerFullNamelabel.Text = "Manufacturer Name";
            // 
            // FindingStatusStrip
            // 
            this.FindingStatusStrip.Location = new System.Drawing.Point(0, 377);
            this.FindingStatusStrip.Name = "FindingStatusStrip";
            this.FindingStatusStrip.Size = new System.Drawing.Size(794, 22);
            this.FindingStatusStrip.TabIndex = 22;
            this.FindingStatusStrip.Text = "FindingStatusStrip";
            // 
            // SAPDataSearchForm
            // 
            this.AcceptButton = this.FindButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(794, 399);
            this.Controls.Add(this.FindingStatusStrip);
            this.Controls.Add(this.ManufacturerFullNameTextBox);
            this.Controls.Add(this.ManufacturerFullNamelabel);
            this.Controls.Add(this.ManufacturerAbbrevNameTextBox);
            this.Controls.Add(this.ManufacturerAbbrevNameLabel);
            this.Controls.Add(this.FindButton);
            this.Controls.Add(this.FoundResultsDataGridView);
            this.Controls.Add(this.MaterialTypeTextBox);
            this.Controls.Add(this.MaterialTypeLabel);
            this.Controls.Add(this.MaterialGroupTextBox);
            this.Controls.Add(this.MaterialGroupLabel);
            this.Controls.Add(this.ManufacturerNumberTextBox);
            this.Controls.Add(this.ManufacturerNumberLabel);
            this.Controls.Add(this.ManufacturerPartNumberTextBox);
            this.Controls.Add(this.ManufacturerPartNumberLabel);
            this.Controls.Add(this.MaterialDescriptionTextBox);
            this.Controls.Add(this.MaterialDescriptionLabel);
            this.Controls.Add(this.BaseUnitOfMeasureTextBox);
            this.Controls.Add(this.BaseUnitOfMeasureLabel);
            this.Controls.Add(this.PlantCodeTextBox);
            this.Controls.Add(this.PlantCodeLabel);
            this.Controls.Add(this.MaterialNrTextBox);
            this.Controls.Add(this.MaterialNrLabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(802, 426);
            this.Name = "SAPDataSearchForm";
            this.ShowInTaskbar = false;
            this.Text = "Find SAP Data";
            ((System.ComponentModel.ISupportInitialize)(this.FoundResultsDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
