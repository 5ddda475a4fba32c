/*
 * Shows an imported SpirList as a tree in a fixed-size dialog and lets the user inspect each
 * item's properties. The constructor builds the controls, stores the list, then fills the tree:
 * one root per Spir, equipment nested recursively beneath it, and spare parts as leaves under
 * their equipment. Each node's Tag keeps its source object, and selecting a node passes that
 * object to the property grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Espir_Properties;

namespace ObmeRex
{
    public class mdiImportDebug : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TreeView ImportTree;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        public System.Windows.Forms.ImageList imageList1;

        private SpirList importedSpirList;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mdiImportDebug));
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.ImportTree = new System.Windows.Forms.TreeView();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(169, 497);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(75, 23);
            this.btnCopy.TabIndex = 2;
            this.btnCopy.Text = "&Copy";
            this.btnCopy.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(261, 497);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ImportTree
            // 
            this.ImportTree.HideSelection = false;
            this.ImportTree.ImageIndex = 0;
            this.ImportTree.ImageList = this.imageList1;
            this.ImportTree.Location = new System.Drawing.Point(12, 12);
            this.ImportTree.Name = "ImportTree";
            this.ImportTree.SelectedImageIndex = 0;
            this.ImportTree.Size = new System.Drawing.Size(324, 479);
            this.ImportTree.TabIndex = 5;
            this.ImportTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ImportTree_AfterSelect);
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Location = new System.Drawing.Point(342, 12);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(230, 479);
            this.propertyGrid1.TabIndex = 6;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.FromArgb(192, 192, 192);
            this.imageList1.Images.SetKeyName(0, "SPIR_RECEIVED");
            this.imageList1.Images.SetKeyName(1, "SPIR_BUSY");
            this.imageList1.Images.SetKeyName(2, "SPIR_ADVICE");
            this.imageList1.Images.SetKeyName(3, "SPIR_ORDER_QUANTITY");
            this.imageList1.Images.SetKeyName(4, "SPIR_REQUISITION");
            this.imageList1.Images.SetKeyName(5, "EQUIPMENT");
            this.imageList1.Images.SetKeyName(6, "SPAREPART");
            this.imageList1.Images.SetKeyName(7, "SPAREPART_ADVICE");
            this.imageList1.Images.SetKeyName(8, "SPAREPART_ORDER_QUANTITY");
            this.imageList1.Images.SetKeyName(9, "SPAREPART_REQUISITION");
            this.imageList1.Images.SetKeyName(10, "SPAREPART_RECEIVED");
            this.imageList1.Images.SetKeyName(11, "SPAREPART_ADVICE_DUPLICATE");
            this.imageList1.Images.SetKeyName(12, "SPAREPART_ORDER_QUANTITY_DUPLICATE");
            this.imageList1.Images.SetKeyName(13, "SPAREPART_REQUISITION_DUPLICATE");
            this.imageList1.Images.SetKeyName(14, "SPAREPART_RECEIVED_DUPLICATE");
            // 
            // mdiImportDebug
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(582, 531);
            this.Controls.Add(this.propertyGrid1);
            this.Controls.Add(this.ImportTree);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCopy);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "mdiImportDebug";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import OverView";
            this.ResumeLayout(false);
        }

        public mdiImportDebug(SpirList mySpirList)
        {
            InitializeComponent();
            // Must be assigned before InitializeTree runs, because that method reads this field.
            importedSpirList = mySpirList;
            InitializeTree();
        }

        private void InitializeTree()
        {
            // A null or empty list leaves the tree without nodes.
            if (importedSpirList != null && importedSpirList.Count > 0)
            {
                foreach (Spir mySpir in importedSpirList)
                {
                    // Both parts are trimmed, so PurchaseOrder "PO1 " and SpirDescrip " Pumps"
                    // give the text "PO1 - Pumps".
                    TreeNode myNode = new TreeNode(mySpir.PurchaseOrder.Trim() + " - " + mySpir.SpirDescrip.Trim());
                    myNode.Tag = mySpir;
                    myNode.ImageKey = "spir";
                    myNode.SelectedImageKey = "spir";
                    if (mySpir.Equipments != null)
                    {
                        // Children are attached before the root joins the tree, so the whole
                        // branch is added in one step.
                        CreateTreeEquip(mySpir.Equipments, ref myNode);
                    }
                    ImportTree.Nodes.Add(myNode);
                }
            }
        }

        /// <summary>
        /// Recursive: each Equipment becomes a child of baseNode with untrimmed text. Its
        /// SubEquipment is nested the same way to any depth, and its spare-part leaves come after
        /// those sub-equipment nodes.
        /// </summary>
        private void CreateTreeEquip(EquipmentList myEquip, ref TreeNode baseNode)
        {
            foreach (Equipment myEq in myEquip)
            {
                TreeNode myEqNode = baseNode.Nodes.Add(myEq.EquipModel + " - " + myEq.EquipType);
                myEqNode.Tag = myEq;
                myEqNode.ImageKey = "EQUIPMENT";
                myEqNode.SelectedImageKey = "EQUIPMENT";
                if (myEq.SubEquipment != null)
                {
                    CreateTreeEquip(myEq.SubEquipment, ref myEqNode);
                }
                if (myEq.Spareparts != null)
                {
                    CreateTreeSparePart(myEq.Spareparts, ref myEqNode);
                }
            }
        }
        private void CreateTreeSparePart(SPList mySp, ref TreeNode baseNode)
        {
            foreach (Espir_Properties.SP mySP in mySp)
            {
                TreeNode mySPNode = baseNode.Nodes.Add(mySP.SpareParts.SpareDescr);
                mySPNode.Tag = mySP;
                mySPNode.ImageKey = "SparePart";
                mySPNode.SelectedImageKey = "SparePart";
            }
        }

        private void ImportTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Object myObject = e.Node.Tag;
            // Matches on the runtime type's short name. A Tag of any other type leaves the grid
            // showing its previous object.
            switch (myObject.GetType().Name)
            {
                case "Spir":
                    propertyGrid1.SelectedObject = (Spir)myObject;
                    break;
                case "Equipment":
                    propertyGrid1.SelectedObject = (Espir_Properties.Equipment)myObject;
                    break;
                case "SP":
                    // For spare-part nodes the grid shows the SpareParts member, not the SP stored
                    // in the Tag.
                    propertyGrid1.SelectedObject = ((Espir_Properties.SP)myObject).SpareParts;
                    break;
            }
        }
    }
}
