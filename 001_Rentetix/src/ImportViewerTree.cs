/*
 * Shows one imported SPIR as a tree of nodes in a fixed-size dialog. The constructor that takes a
 * SPIR stores it and builds the tree once, right after InitializeComponent has created the
 * TreeView; the parameterless constructor leaves the tree empty. InitializeTree makes the root
 * node, CreateTreeEquip walks the equipment recursively, and CreateTreeSparePart adds the leaves,
 * each node keeping its source object in Tag.
 */
using System;

namespace Rentetix
{
    public class ImportViewerTree : System.Windows.Forms.Form
    {
        public ImportViewerTree()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent must run first because InitializeTree adds nodes to ImportTree,
        /// which is null until then.
        /// </summary>
        public ImportViewerTree(Espir_Properties.Spir mySpir)
        {
            InitializeComponent();
            importedSpir = mySpir;
            InitializeTree();
        }


        #region Code to initialize the import viewer tree
        /// <summary>
        /// The root is labelled with the trimmed purchase order and description, e.g. "PO77 " and "
        /// Pumps" give "PO77 - Pumps"; a null SPIR leaves the tree with no nodes, and the whole
        /// branch is built before the root joins the view.
        /// </summary>
        private void InitializeTree()
        {
            if (importedSpir != null)
            {
                System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode(importedSpir.PurchaseOrder.Trim() + " - " + importedSpir.SpirDescrip.Trim());
                node.Tag = importedSpir;
                node.ImageKey = "spir";
                node.SelectedImageKey = "spir";

                if (importedSpir.Equipments != null)
                {
                    CreateTreeEquip(importedSpir.Equipments, ref node);
                }

                ImportTree.Nodes.Add(node);

            }
        }

        /// <summary>
        /// Under each equipment node, sub-equipment is added first through recursion, so nesting
        /// follows the model to any depth, and the node's spare parts come after it as its last
        /// children.
        /// </summary>
        private void CreateTreeEquip(Espir_Properties.EquipmentList myEquip, ref System.Windows.Forms.TreeNode baseNode)
        {
            foreach (Espir_Properties.Equipment eq in myEquip)
            {
                System.Windows.Forms.TreeNode newNode = baseNode.Nodes.Add(eq.EquipModel + " - " + eq.EquipType);
                newNode.Tag = eq;
                newNode.ImageKey = "EQUIPMENT";
                newNode.SelectedImageKey = "EQUIPMENT";

                if (eq.SubEquipment != null)
                {
                    CreateTreeEquip(eq.SubEquipment, ref newNode);
                }

                if (eq.Spareparts != null)
                {
                    CreateTreeSparePart(eq.Spareparts, ref newNode);
                }

            }

        }

        /// <summary>
        /// Spare parts are leaves labelled with the description of their SpareParts object; nothing
        /// is added below them.
        /// </summary>
        private void CreateTreeSparePart(Espir_Properties.SPList mySp, ref System.Windows.Forms.TreeNode baseNode)
        {
            foreach (Espir_Properties.SP sp in mySp)
            {
                System.Windows.Forms.TreeNode newNode = baseNode.Nodes.Add(sp.SpareParts.SpareDescr);
                newNode.Tag = sp;
                newNode.ImageKey = "SparePart";
                newNode.SelectedImageKey = "SparePart";
            }

        }
        #endregion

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportViewerTree));
            this.ImportTree = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // ImportTree
            // 
            this.ImportTree.HideSelection = false;
            this.ImportTree.Location = new System.Drawing.Point(12, 12);
            this.ImportTree.Name = "ImportTree";
            this.ImportTree.Size = new System.Drawing.Size(338, 475);
            this.ImportTree.TabIndex = 0;
            // 
            // ImportViewerTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 539);
            this.Controls.Add(this.ImportTree);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportViewerTree";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import viewer";
            this.ResumeLayout(false);

        }
        #endregion

        #region Variables
        private Espir_Properties.Spir importedSpir;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView ImportTree;
        #endregion
    }
}
