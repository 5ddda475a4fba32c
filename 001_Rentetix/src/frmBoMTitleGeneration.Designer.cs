namespace Rentetix
{
    partial class frmBoMTitleGeneration
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBoMTitleGeneration));
            this.SaveButton = new System.Windows.Forms.Button();
            this.DoCancelButton = new System.Windows.Forms.Button();
            this.SelectAllButton = new System.Windows.Forms.Button();
            this.UnselectAllButton = new System.Windows.Forms.Button();
            this.GenerateButton = new System.Windows.Forms.Button();
            this.ClearButton = new System.Windows.Forms.Button();
            this.Segment2TextBox = new System.Windows.Forms.TextBox();
            this.Segment4TextBox = new System.Windows.Forms.TextBox();
            this.Segment1TextBox = new System.Windows.Forms.TextBox();
            this.Segment3TextBox = new System.Windows.Forms.TextBox();
            this.Segment1Label = new System.Windows.Forms.Label();
            this.Segment2Label = new System.Windows.Forms.Label();
            this.Segment3Label = new System.Windows.Forms.Label();
            this.Segment4Label = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.BoMTitleGenerationGrid = new Rentetix.Components.VistaGrid();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BoMTitleGenerationGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveButton.Location = new System.Drawing.Point(656, 447);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(97, 22);
            this.SaveButton.TabIndex = 9;
            this.SaveButton.Text = "Save && Close";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // DoCancelButton
            // 
            this.DoCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DoCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DoCancelButton.Location = new System.Drawing.Point(759, 447);
            this.DoCancelButton.Name = "DoCancelButton";
            this.DoCancelButton.Size = new System.Drawing.Size(85, 22);
            this.DoCancelButton.TabIndex = 10;
            this.DoCancelButton.Text = "Cancel";
            this.DoCancelButton.UseVisualStyleBackColor = true;
            this.DoCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // SelectAllButton
            // 
            this.SelectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectAllButton.Location = new System.Drawing.Point(741, 12);
            this.SelectAllButton.Name = "SelectAllButton";
            this.SelectAllButton.Size = new System.Drawing.Size(103, 22);
            this.SelectAllButton.TabIndex = 1;
            this.SelectAllButton.Text = "Select All";
            this.SelectAllButton.UseVisualStyleBackColor = true;
            this.SelectAllButton.Click += new System.EventHandler(this.SelectAllButton_Click);
            // 
            // UnselectAllButton
            // 
            this.UnselectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.UnselectAllButton.Location = new System.Drawing.Point(741, 40);
            this.UnselectAllButton.Name = "UnselectAllButton";
            this.UnselectAllButton.Size = new System.Drawing.Size(103, 22);
            this.UnselectAllButton.TabIndex = 2;
            this.UnselectAllButton.Text = "Unselect All";
            this.UnselectAllButton.UseVisualStyleBackColor = true;
            this.UnselectAllButton.Click += new System.EventHandler(this.UnselectAllButton_Click);
            // 
            // GenerateButton
            // 
            this.GenerateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.GenerateButton.Location = new System.Drawing.Point(741, 99);
            this.GenerateButton.Name = "GenerateButton";
            this.GenerateButton.Size = new System.Drawing.Size(103, 22);
            this.GenerateButton.TabIndex = 3;
            this.GenerateButton.Text = "Regenerate";
            this.GenerateButton.UseVisualStyleBackColor = true;
            this.GenerateButton.Click += new System.EventHandler(this.GenerateButton_Click);
            // 
            // ClearButton
            // 
            this.ClearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ClearButton.Location = new System.Drawing.Point(740, 127);
            this.ClearButton.Name = "ClearButton";
            this.ClearButton.Size = new System.Drawing.Size(103, 22);
            this.ClearButton.TabIndex = 4;
            this.ClearButton.Text = "Clear";
            this.ClearButton.UseVisualStyleBackColor = true;
            this.ClearButton.Click += new System.EventHandler(this.ClearButton_Click);
            // 
            // Segment2TextBox
            // 
            this.Segment2TextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Segment2TextBox.Location = new System.Drawing.Point(242, 397);
            this.Segment2TextBox.Name = "Segment2TextBox";
            this.Segment2TextBox.Size = new System.Drawing.Size(310, 20);
            this.Segment2TextBox.TabIndex = 6;
            this.Segment2TextBox.Leave += new System.EventHandler(this.SegmentTextBoxLeave);
            this.Segment2TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.SegmentTextBoxValidating);
            // 
            // Segment4TextBox
            // 
            this.Segment4TextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Segment4TextBox.Location = new System.Drawing.Point(242, 449);
            this.Segment4TextBox.Name = "Segment4TextBox";
            this.Segment4TextBox.Size = new System.Drawing.Size(310, 20);
            this.Segment4TextBox.TabIndex = 8;
            this.Segment4TextBox.Leave += new System.EventHandler(this.SegmentTextBoxLeave);
            this.Segment4TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.SegmentTextBoxValidating);
            // 
            // Segment1TextBox
            // 
            this.Segment1TextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Segment1TextBox.Location = new System.Drawing.Point(242, 371);
            this.Segment1TextBox.Name = "Segment1TextBox";
            this.Segment1TextBox.Size = new System.Drawing.Size(310, 20);
            this.Segment1TextBox.TabIndex = 5;
            this.Segment1TextBox.Leave += new System.EventHandler(this.SegmentTextBoxLeave);
            this.Segment1TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.SegmentTextBoxValidating);
            // 
            // Segment3TextBox
            // 
            this.Segment3TextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Segment3TextBox.Location = new System.Drawing.Point(242, 423);
            this.Segment3TextBox.Name = "Segment3TextBox";
            this.Segment3TextBox.Size = new System.Drawing.Size(310, 20);
            this.Segment3TextBox.TabIndex = 7;
            this.Segment3TextBox.Leave += new System.EventHandler(this.SegmentTextBoxLeave);
            this.Segment3TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.SegmentTextBoxValidating);
            // 
            // Segment1Label
            // 
            this.Segment1Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Segment1Label.AutoSize = true;
            this.Segment1Label.Location = new System.Drawing.Point(12, 374);
            this.Segment1Label.Name = "Segment1Label";
            this.Segment1Label.Size = new System.Drawing.Size(96, 13);
            this.Segment1Label.TabIndex = 12;
            this.Segment1Label.Text = "Segement 1 Label:";
            // 
            // Segment2Label
            // 
            this.Segment2Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Segment2Label.AutoSize = true;
            this.Segment2Label.Location = new System.Drawing.Point(12, 400);
            this.Segment2Label.Name = "Segment2Label";
            this.Segment2Label.Size = new System.Drawing.Size(96, 13);
            this.Segment2Label.TabIndex = 13;
            this.Segment2Label.Text = "Segement 2 Label:";
            // 
            // Segment3Label
            // 
            this.Segment3Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Segment3Label.AutoSize = true;
            this.Segment3Label.Location = new System.Drawing.Point(12, 426);
            this.Segment3Label.Name = "Segment3Label";
            this.Segment3Label.Size = new System.Drawing.Size(96, 13);
            this.Segment3Label.TabIndex = 14;
            this.Segment3Label.Text = "Segement 3 Label:";
            // 
            // Segment4Label
            // 
            this.Segment4Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Segment4Label.AutoSize = true;
            this.Segment4Label.Location = new System.Drawing.Point(12, 452);
            this.Segment4Label.Name = "Segment4Label";
            this.Segment4Label.Size = new System.Drawing.Size(96, 13);
            this.Segment4Label.TabIndex = 15;
            this.Segment4Label.Text = "Segement 4 Label:";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // BoMTitleGenerationGrid
            // 
            this.BoMTitleGenerationGrid.AllowEdit = false;
            this.BoMTitleGenerationGrid.AllowSelectionChange = true;
            this.BoMTitleGenerationGrid.AllowUserToAddRows = false;
            this.BoMTitleGenerationGrid.AllowUserToDeleteRows = false;
            this.BoMTitleGenerationGrid.AllowUserToResizeColumns = false;
            this.BoMTitleGenerationGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Courier New", 9.75F);
            this.BoMTitleGenerationGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.BoMTitleGenerationGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BoMTitleGenerationGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.BoMTitleGenerationGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.BoMTitleGenerationGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.BoMTitleGenerationGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.BoMTitleGenerationGrid.ColumnPropertiesRecovery = null;
            this.BoMTitleGenerationGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.BoMTitleGenerationGrid.Location = new System.Drawing.Point(12, 12);
            this.BoMTitleGenerationGrid.Name = "BoMTitleGenerationGrid";
            this.BoMTitleGenerationGrid.ReadOnly = true;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.BoMTitleGenerationGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.BoMTitleGenerationGrid.RowHeadersVisible = false;
            this.BoMTitleGenerationGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.BoMTitleGenerationGrid.RowTemplate.Height = 18;
            this.BoMTitleGenerationGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.BoMTitleGenerationGrid.Size = new System.Drawing.Size(722, 342);
            this.BoMTitleGenerationGrid.TabIndex = 0;
            this.BoMTitleGenerationGrid.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.BoMTitleGenerationGrid_RowStateChanged);
            this.BoMTitleGenerationGrid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.BoMTitleGenerationGridKeyUp);
            // 
            // frmBoMTitleGeneration
            // 
            this.AcceptButton = this.SaveButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DoCancelButton;
            this.ClientSize = new System.Drawing.Size(856, 479);
            this.Controls.Add(this.Segment4Label);
            this.Controls.Add(this.Segment3Label);
            this.Controls.Add(this.Segment2Label);
            this.Controls.Add(this.Segment1Label);
            this.Controls.Add(this.Segment3TextBox);
            this.Controls.Add(this.Segment1TextBox);
            this.Controls.Add(this.Segment4TextBox);
            this.Controls.Add(this.Segment2TextBox);
            this.Controls.Add(this.ClearButton);
            this.Controls.Add(this.GenerateButton);
            this.Controls.Add(this.UnselectAllButton);
            this.Controls.Add(this.SelectAllButton);
            this.Controls.Add(this.DoCancelButton);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.BoMTitleGenerationGrid);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(560, 296);
            this.Name = "frmBoMTitleGeneration";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBoMTitleGeneration_FormClosing);
            this.Load += new System.EventHandler(this.frmBoMTitleGenerationLoad);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BoMTitleGenerationGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Rentetix.Components.VistaGrid BoMTitleGenerationGrid;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Button DoCancelButton;
        private System.Windows.Forms.Button SelectAllButton;
        private System.Windows.Forms.Button UnselectAllButton;
        private System.Windows.Forms.Button GenerateButton;
        private System.Windows.Forms.Button ClearButton;
        private System.Windows.Forms.TextBox Segment2TextBox;
        private System.Windows.Forms.TextBox Segment4TextBox;
        private System.Windows.Forms.TextBox Segment1TextBox;
        private System.Windows.Forms.TextBox Segment3TextBox;
        private System.Windows.Forms.Label Segment1Label;
        private System.Windows.Forms.Label Segment2Label;
        private System.Windows.Forms.Label Segment3Label;
        private System.Windows.Forms.Label Segment4Label;
        private System.Windows.Forms.ErrorProvider errorProvider;
    }
}
