/*
 * Runs the project overview. mdiOverview_Load loads the project, lists and defaults, and LoadTree
 * fills the SPIR tree, whose SPIR and equipment nodes get an untagged placeholder child that
 * BeforeExpand replaces with the equipment and spare parts the buses return. A node change passes
 * BeforeSelect, where MayLeave asks about unsaved edits, then AfterSelect, where Bind reloads the
 * item and binds it to one of three panes. The loading flag marks fills made by the form itself,
 * so Changed sets dirty only for user edits. OK runs SaveNode, which checks the pane's rules,
 * saves through the buses and binds the node again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Espir_Properties;
using ObmeRex;
using Rentetix.Components;

namespace Rentetix
{
    /// <summary>
    /// The overview of the selected project: the SPIR tree at the left (SPIRs, their equipment,
    /// sub-equipment and spare parts, loaded as a node is expanded) and at the right the pane of the
    /// selected node under the project frame. OK saves the pane through the business classes; a
    /// broken rule of the entity is shown at its field and refuses the save.
    /// </summary>
    public partial class mdiOverview
    {
        #region Designer fields

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button cmdObjectType, cmdEquipManufInfo, _CmdOrigManuf_0, _CmdEquipManuf_3, cmdUpLine, cmdDownLine, cmdDeleteLine, cmdInsertLine,
            cmdCancelPrintDate, cmdAddSparepart, cmdAddEquipment, cmdAdvice, cmdOk, cmdCreatePartsDesc, cmdEditSparePart, cmdCodeSpPart, cmdFind, cmdBudget,
            EditEquipmentButton, btnDrawNo, _CmdGo_2, _CmdGo_1, _CmdGo_0, btnSendToUser, cmbNext, cmbPrevious, cmdSuppInfo, cmdProjectInfo, cmdEquipDetails, cmdCancel;
        private System.Windows.Forms.GroupBox Frame2, fraProject, fraEquipment, fraEqAdvisor, fraSpPart, fraSpAdvisor, Frame3, Frame1, fraSpir, fraGridEntrySimulation, groupBox1;
        private Rentetix.Components.EspirTextBox txtSPOrgMfcAbbrevName, txtSPOrgManuName, txtSPOrgManuPartNo, projectNameTextBox, operatingTextBox, txtBoMTitle,
            txtAbrevMfcName, txtEqReviewComments, txtObjectType, txtTotSubUnits, txtDocumentName, txtEquipType, txtEquipModel, txtNumberOfUnits, lblClassification,
            txtUnitNr, txtEquipPenaltyCosts, txtEquipmentManufacturer, txtSAPMMArTNo, txtSpReviewComments, txtURLTechSpec, txtURLManufDraw, txtURLTechManual,
            txtEPCArtNo, txtUserDef2, txtUserDef1, txtSPEqMfcAbbrevName, txtSPEquipManuPartNo, txtSPPosNo, txtSPPartPerUnit, txtSPDrawNo, txtSpDescription,
            txtSPIRReviewComments, txtSpirNo, txtPurchaseOrder, txtRevisionNo, txtPlantNo, txtPlant, txtSpirDescription, txtSupplierRef, txtRemarks,
            txtEquipmentSupplier, txtTotalNoOfSPIRS;
        private System.Windows.Forms.BindingSource sparepartBindingSource, projectBindingSource, equipBindingSource, spareAdviceBindingSource,
            spareSpirEquipBindingSource, spareSupplierBindingSource, spirBindingSource, equipmentUnitsBindingSource;
        private System.Windows.Forms.Label Label47, Label46, lblEqReviewComments, label10, lblTotSubUnits, lblBoMTitle, Label15, Label12, Label23, Label29,
            LabelNrOfUnits, lblObjectType, Label8, Label9, lblPenCostCurrency, Label6, lblSAPMMArticleNo, Label22, lblSparePartIndicator, Label19,
            lblSpReviewComments, lblTechSpec, lblmanufDraw, lblManufManual, lblCapMaterial, lblEPCArticleNo, lblMaterial, lblShelfLife, lblHazardous,
            lblDimension, lbldim, lblhaz, lblshelf, lblUserDef4, lblUserDef5, Label45, Label38, lblSPDeliveryTime, lblSPUnitPrice, Label11, lblDeliveTimeType,
            lblCurrency, lblUnitsofMes, Label56, Label54, Label53, Label51, Label50, Label7, lblSPIRReviewComments, lblPurchaseOrder, Label14, Label13,
            lblRevisionNo, Label1, Label2, Label3, Label20, lblContactPerson, Label5, label18;
        private System.Windows.Forms.ImageList ImageList1;
        private Rentetix.Components.VistaGrid grdEquipSerNumbers, grdEntrySim;
        private System.Windows.Forms.CheckBox chkBulkItem, chkNotification;
        private System.Windows.Forms.ComboBox cmbEquipClassif, cmbEquipManuf, cmbSparePartIndicator, cmbMaterialGroup, cmbEquipSupp;
        private System.Windows.Forms.MaskedTextBox mskSpArticleNo;
        private System.Windows.Forms.Panel fraSpComments, pnlSPIRAdvisor, buttonPanel, panel1;
        private Rentetix.Components.CollapsableGroupBox Frame4;
        private Rentetix.Components.EspirComboBox cmbSPEquipManuName;
        private System.Windows.Forms.ContextMenuStrip contextMnuTreeview, contextMnuLSpine, contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuAdd, mnuAddEquip, mnuAddSubEquip, mnuAddSpare, mnuCopySpir, mnuCopyEquipment, mnuDelete, mnuChangeUser,
            copyToolStripMenuItem, pasteCtrlVToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1, splitContainer2;
        private Rentetix.Components.LeftSpine RolesAndUsersSpine;
        private System.Windows.Forms.TableLayoutPanel TwoColumnGrid;
        /// <summary>
        /// The SPIR tree; nodes are named by the id of their SPIR, equipment or spare part.
        /// </summary>
        internal Rentetix.Components.CustomTreeview SpirTreeView;
        private System.Windows.Forms.RadioButton rbSortByDescription, rbSortByPO, rbSortByRole;
        private System.Windows.Forms.ErrorProvider errorProvider, errorProviderSAPMMArtNo;

        #endregion

        private readonly SpirBus spirBus = new SpirBus();
        private readonly EquipmentBus equipmentBus = new EquipmentBus();
        private readonly EquipUnitBus equipUnitBus = new EquipUnitBus();
        private readonly SPBus spBus = new SPBus();
        private readonly SparePartBus sparePartBus = new SparePartBus();
        private readonly BaseTablesBus baseTablesBus = new BaseTablesBus();
        private readonly ProjectBus projectBus = new ProjectBus();
        /// <summary>
        /// Decides which characters SapCharactersOnly lets into the fields that feed SAP
        /// descriptions.
        /// </summary>
        private readonly SAPBigRulesCharacters sapCharacters = new SAPBigRulesCharacters();
        /// <summary>
        /// Set by TargetControl; the copy and paste menu items act on it.
        /// </summary>
        private Control activeChildControl;
        /// <summary>
        /// Row 0 holds the database defaults this form reads: supplier company, focal point,
        /// currency, unit of measure and the two user-defined field labels.
        /// </summary>
        private DataTable defaults;
        /// <summary>
        /// The progress lines of the bound SPIR, wrapped in a DataSet for SaveProgressControl; set
        /// only when a saved SPIR is bound in the advisor build.
        /// </summary>
        private DataSet progress;
        /// <summary>
        /// A new, unsaved node the user agreed to drop in MayLeave. MayLeave no longer asks about
        /// it, and AfterSelect removes it from the tree once another node is selected.
        /// </summary>
        private TreeNode discardedNode;
        /// <summary>
        /// The advisor article number of the part when it was bound; the advisor save receives it
        /// next to the new one.
        /// </summary>
        private string oldArticleNo;
        /// <summary>
        /// True while the form fills its own controls (load, Bind, SortTree, a reload); change
        /// events raised then do not set dirty, and AfterSelect ignores selections made then.
        /// </summary>
        private bool loading;
        /// <summary>
        /// Set by Changed on a user edit; cleared by Bind, by MayLeave and by a delete.
        /// </summary>
        private bool dirty;

        /// <summary>
        /// The project the overview shows; loaded from the project code of the settings when the form loads.
        /// </summary>
        public Project selectedproject;

        /// <summary>
        /// The SPIR of the selected node, or null.
        /// </summary>
        public Spir selectedSpir;

        /// <summary>
        /// Creates the overview; the main form sets the user and role of the login before showing it.
        /// </summary>
        public mdiOverview()
        {
            InitializeComponent();
            // mnuChangeUser_Click changes this role and the stored setting together.
            RoleCode = Properties.Settings.Default.RoleCode;
        }

        /// <summary>
        /// The role code of the logged-in user (7 is the SPIR coordinator).
        /// </summary>
        public long RoleCode { get; set; }

        /// <summary>
        /// The user code of the logged-in user; new SPIRs belong to this user.
        /// </summary>
        public long UserCode { get; set; }

        /// <summary>
        /// The control last entered; the Edit menu cuts, copies and pastes on it.
        /// </summary>
        public Control ActiveChildControl
        {
            get { return activeChildControl; }
        }

        /// <summary>
        /// Records the control that became active.
        /// </summary>
        public void TargetControl(Control control)
        {
            activeChildControl = control;
        }

        private string ProjectCode
        {
            // Valid only once mdiOverview_Load has set selectedproject.
            get { return selectedproject.ProjectCode; }
        }

        private mdiMainForm MainForm
        {
            // Null when the MDI parent is not an mdiMainForm; mdiOverview_Load and cmdAdvice_Click
            // test for that.
            get { return MdiParent as mdiMainForm; }
        }

        private bool ReadOnlyRole
        {
            // Either role keeps the user from changing data: SaveNode, delete, the tree menu and
            // several buttons test this.
            get { return ESPIR_Environment.IsReadOnlyRoleSelected || ESPIR_Environment.IsArchiveRoleSelected; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Members other forms use

        /// <summary>
        /// The selected SPIR in full, with its top-level equipment; null when nothing is selected.
        /// </summary>
        public Spir getSelectedSpir()
        {
            // A new SPIR exists only in its tree node, so there is nothing to load.
            if (selectedSpir == null || selectedSpir.IsNew)
            {
                return null;
            }
            Spir spir = spirBus.getFullSpir(selectedSpir.SpirID);
            // Only the top-level equipment is loaded, the same call BeforeExpand makes for a SPIR
            // node; a null list becomes an empty one so callers can enumerate it.
            spir.Equipments = equipmentBus.getTreeviewEquipments(spir.SpirID, string.Empty) ?? new EquipmentList();
            return spir;
        }

        /// <summary>
        /// Stacks the frames of the spare part pane that the build shows below the material frame,
        /// after one was collapsed or expanded.
        /// </summary>
        public void reorderForms()
        {
            // Each frame starts at the bottom of the one before. E.g. with Frame3.Bottom 200 and
            // frames 80, 120 and 40 high, their tops become 200, 280 and 400, and the pane becomes
            // 440 + 6 = 446 high.
            int top = Frame3.Bottom;
            foreach (Control frame in CurrentBuild.IsAdvisorBuild ? new Control[] { fraSpAdvisor, Frame4, fraSpComments } : new Control[] { Frame4 })
            {
                frame.Top = top;
                top = frame.Bottom;
            }
            fraSpPart.Height = top + 6;
        }

        /// <summary>
        /// Reloads the SPIRs of the project when asked, then expands and/or selects the SPIR with the given id.
        /// </summary>
        public void RefreshTree(int spirId, bool expand, bool select, bool reload)
        {
            if (reload)
            {
                // Setting loading first keeps the events of the refilled company lists from
                // marking the pane dirty; SortTree, reached through LoadTree, clears it again
                // before the node is sought.
                loading = true;
                LoadCompanies();
                LoadTree();
            }
            // SPIR nodes are named by their id in invariant culture (UpdateNode), and only the top
            // level is searched, so an equipment or part id is not found here.
            TreeNode[] found = SpirTreeView.Nodes.Find(spirId.ToString(CultureInfo.InvariantCulture), false);
            if (found.Length == 0)
            {
                // An id not in the tree, such as the 0 SortTree passes when nothing was selected,
                // leaves the selection as it is.
                return;
            }
            if (expand)
            {
                found[0].Expand();
            }
            if (select)
            {
                // The selection passes BeforeSelect, so MayLeave can still refuse it.
                SpirTreeView.SelectedNode = found[0];
            }
        }

        /// <summary>
        /// Adds a new SPIR to the tree with the defaults of the database; OK saves it.
        /// </summary>
        internal void AddSpir()
        {
            // Asking here clears dirty and marks a new node as dropped, so the BeforeSelect of the
            // selection below passes without a second question.
            if (!MayLeave())
            {
                return;
            }
            // A null supplier company becomes company 0; focal point and currency are copied as
            // text.
            DataRow row = defaults.Rows[0];
            Spir spir = new Spir
            {
                IsNew = true,
                ProjectCode = ProjectCode,
                UserCode = UserCode,
                EquipmSuppl = row["SupplierCompany"] == DBNull.Value ? 0 : Convert.ToInt32(row["SupplierCompany"]),
                FocalPointSuppl = row["FocalPointName"].ToString(),
                OrgCurrency = row["Currency"].ToString(),
                SubmitDateSuppl = DateTime.Today
            };
            // The SPIR lives only in the node's Tag until SaveNode stores it; it is not yet in
            // selectedproject.Spirs and the SPIR count does not include it.
            SpirTreeView.SelectedNode = AddNode(SpirTreeView.Nodes, spir);
        }

        #endregion

        #region Form

        private void mdiOverview_Load(object sender, EventArgs e)
        {
            // loading covers the filling of lists and bindings, so their change events do not mark
            // the form dirty.
            loading = true;
            // The project code comes from the settings; everything after reads the project through
            // selectedproject and ProjectCode.
            selectedproject = projectBus.GetProjectByCode(Properties.Settings.Default.ProjectCode);
            projectBindingSource.DataSource = selectedproject;
            defaults = baseTablesBus.getDefaults();
            // The labels of the two user-defined fields come from the database defaults, with a
            // colon added.
            lblUserDef4.Text = defaults.Rows[0]["UserDefLabel1"] + ":";
            lblUserDef5.Text = defaults.Rows[0]["UserDefLabel2"] + ":";
            // The article number field takes its input mask from the database.
            mskSpArticleNo.Mask = baseTablesBus.getDefaultsMask();

            LoadCompanies();
            SetList(cmbEquipClassif, baseTablesBus.getClassification(), "CLASSIFDESCR", "CLASSIFCODE");
            SetList(cmbMaterialGroup, baseTablesBus.getMaterial(), "Description", "GroupCode");
            SetList(cmbSparePartIndicator, baseTablesBus.getTypeIndicator(), "Description", "Index");

            // The three columns are added by hand; with AutoGenerateColumns off, binding adds no
            // columns for the other unit properties.
            grdEquipSerNumbers.AutoGenerateColumns = false;
            grdEquipSerNumbers.Columns.Add(GridColumn("SerialNumber", "Serial no."));
            grdEquipSerNumbers.Columns.Add(GridColumn("TAGNumber", "Tag no."));
            grdEquipSerNumbers.Columns.Add(GridColumn("OperatorEquipNumber", "Operator equip. no."));
            // Mono's BindingSource does not follow the data member of the designer's chain; the grid is
            // bound to a list of units from the start, so its columns belong to the units.
            equipmentUnitsBindingSource.DataMember = string.Empty;
            equipmentUnitsBindingSource.DataSource = new EquipmentUnitsList();
            grdEquipSerNumbers.DataSource = equipmentUnitsBindingSource;

            // What only the advisor works with: roles and users, review comments, requisition and
            // progress, classification, article and SAP numbers, BoM titles.
            bool advisor = CurrentBuild.IsAdvisorBuild;
            // In builds other than the advisor one the left panel of splitContainer1 is collapsed
            // and the advisor frames and buttons are hidden.
            splitContainer1.Panel1Collapsed = !advisor;
            groupBox1.Visible = advisor;
            pnlSPIRAdvisor.Visible = advisor;
            fraEqAdvisor.Visible = advisor;
            lblEqReviewComments.Visible = txtEqReviewComments.Visible = advisor;
            lblBoMTitle.Visible = txtBoMTitle.Visible = advisor;
            cmdEquipDetails.Visible = cmdCodeSpPart.Visible = cmdCreatePartsDesc.Visible = advisor;
            lblEPCArticleNo.Visible = txtEPCArtNo.Visible = ESPIR_Environment.EnableEPCFeatures;
            fraSpAdvisor.Visible = fraSpComments.Visible = advisor;
            // Run after the frames are shown or hidden, as it stacks a different set of frames per
            // build.
            reorderForms();
            Frame4.setScreen(this);
            // Read-only and archive roles get no add and advice buttons, no OK button and no
            // editable company and classification lists.
            cmdAddEquipment.Visible = cmdAddSparepart.Visible = cmdAdvice.Visible = !ReadOnlyRole;
            cmdOk.Enabled = cmbEquipClassif.Enabled = cmbEquipManuf.Enabled = cmbEquipSupp.Enabled = !ReadOnlyRole;
            // Each of the three lists shows as a read-only text box in its place when disabled;
            // the EnabledChanged handlers repeat this when that changes.
            ShowTextForDisabledList(cmbEquipClassif, lblClassification);
            ShowTextForDisabledList(cmbEquipManuf, txtEquipmentManufacturer);
            ShowTextForDisabledList(cmbEquipSupp, txtEquipmentSupplier);
            if (advisor)
            {
                // The roles on the spine come from the project; only the advisor build shows the
                // spine.
                LoadSpine();
            }

            // Every nested control is visited, hidden panes included, since the panes are swapped
            // later.
            InitializeControls(this);
            // Mono's binding throws on a text that is no number; it becomes 0, which the rule refuses.
            txtSPPartPerUnit.DataBindings[0].Parse += (s, args) =>
            {
                int number;
                // args.Value arrives as the box text: "7" is stored as 7, while an empty box or
                // "7a" is stored as 0.
                args.Value = int.TryParse(args.Value as string, out number) ? number : 0;
            };
            // Mono's binding does not convert the bulk indicator between bool and CheckState itself.
            Binding bulk = chkBulkItem.DataBindings["CheckState"];
            // Only a true indicator checks the box; false and null both show unchecked, and
            // parsing back yields true only for Checked.
            bulk.Format += (s, args) => args.Value = Equals(args.Value, true) ? CheckState.Checked : CheckState.Unchecked;
            bulk.Parse += (s, args) => args.Value = Equals(args.Value, CheckState.Checked);
            // Without an mdiMainForm parent the decision and progress events of SpirBus are not
            // handled here.
            if (MainForm != null)
            {
                spirBus.OnDecisionRequired += MainForm.ShowUserDecisions;
                spirBus.OnProgressIndication += MainForm.ShowProgress;
            }
            // No pane is shown until a node is bound.
            ShowPane(null);
            LoadTree();
            loading = false;
        }

        private void mdiOverview_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled when the user keeps the unsaved edits.
            e.Cancel = !MayLeave();
        }

        private void mdiOverview_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The main form's reference is cleared only while it still points at this overview.
            if (MainForm != null && MainForm.childOverview == this)
            {
                MainForm.childOverview = null;
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // The result is not used: a refused save leaves the pane with its errors shown.
            SaveNode();
        }

        private static void SetList(ComboBox combo, DataTable table, string display, string value)
        {
            // Members are set before the data source, so the list is bound with them from the
            // start.
            combo.DisplayMember = display;
            combo.ValueMember = value;
            combo.DataSource = table;
        }

        /// <summary>
        /// Fills the company lists; a job such as an import may have added a company.
        /// </summary>
        private void LoadCompanies()
        {
            // Supplier, equipment manufacturer and spare part manufacturer lists show the company
            // Name and yield COMPANYID.
            SetList(cmbEquipSupp, baseTablesBus.getCompany(), "Name", "COMPANYID");
            SetList(cmbEquipManuf, baseTablesBus.getCompany(), "Name", "COMPANYID");
            SetList(cmbSPEquipManuName, baseTablesBus.getCompany(), "Name", "COMPANYID");
        }

        private static DataGridViewTextBoxColumn GridColumn(string property, string header)
        {
            // The column is named after its property, so it can be found by that name.
            return new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, Name = property };
        }

        /// <summary>
        /// Lets the controls report themselves as active, and gives the text boxes the copy/paste menu.
        /// </summary>
        private void InitializeControls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                IActiveControl active = control as IActiveControl;
                if (active != null)
                {
                    // Controls that implement IActiveControl receive this form.
                    active.Initialize(this);
                }
                if (control is EspirTextBox || control is EspirComboBox)
                {
                    // Only EspirTextBox and EspirComboBox get the copy and paste menu.
                    control.ContextMenuStrip = contextMenuStrip1;
                }
                // Recursing reaches controls inside group boxes, panels and split containers.
                InitializeControls(control);
            }
        }

        private void Changed()
        {
            // Events raised while the form fills its own controls are not user edits.
            if (!loading)
            {
                dirty = true;
            }
        }

        /// <summary>
        /// True when there is nothing unsaved, or the user agrees to drop it.
        /// </summary>
        private bool MayLeave()
        {
            TreeNode node = SpirTreeView.SelectedNode;
            // A new node counts as unsaved until it has been dropped once (discardedNode) or has
            // left the tree (TreeView null), so the user is asked only once about it.
            bool isNew = node != null && node != discardedNode && node.TreeView != null && ((GenBusProp)node.Tag).IsNew;
            // The question comes only when there is something to lose; any answer but "Yes",
            // including Escape, keeps the user on the pane.
            if ((dirty || isNew) && CYMessageBox.Show(ESPIRText.DialogCancelMessageUnsavedChanges, Application.ProductName, CYMessageBox.CYButtons.YesNo, CYMessageBox.CYIcon.Question) != "Yes")
            {
                return false;
            }
            // A new node being dropped is remembered for AfterSelect to remove; when the current
            // node is not new, an earlier dropped node stays marked.
            discardedNode = isNew ? node : discardedNode;
            // The caller moves on, so the edits of the pane no longer count.
            dirty = false;
            return true;
        }

        #endregion

        #region Tree

        private int SortMode
        {
            // Role gives 0, description 1 and purchase order 2, the numbers of SortColumn that
            // sortSpirs takes.
            get { return rbSortByRole.Checked ? 0 : rbSortByDescription.Checked ? 1 : 2; }
        }

        /// <summary>
        /// Loads the SPIRs of the project (in the advisor build those of the user) and shows them sorted.
        /// </summary>
        private void LoadTree()
        {
            SpirList spirs = CurrentBuild.IsAdvisorBuild ? spirBus.getTreeviewSpirs(ProjectCode, UserCode) : spirBus.getTreeviewSpirs(ProjectCode);
            // A null list from the bus becomes an empty one, so sorting and counting still work.
            selectedproject.Spirs = spirs ?? new SpirList();
            SortTree();
        }

        private void SortTree()
        {
            // Sorting by role needs each SPIR's role text, looked up from its user code in this
            // project.
            if (CurrentBuild.IsAdvisorBuild && SortMode == 0)
            {
                foreach (Spir spir in selectedproject.Spirs)
                {
                    spir.RoleDescr = baseTablesBus.GetUserRoleDescr(ProjectCode, spir.UserCode);
                }
            }
            // The selected SPIR id is kept before the nodes are cleared, to select it again after;
            // 0 when nothing was selected.
            int selected = selectedSpir == null ? 0 : selectedSpir.SpirID;
            // loading keeps AfterSelect from binding the nodes the tree selects while it is
            // cleared and refilled.
            loading = true;
            selectedproject.Spirs = spirBus.sortSpirs(selectedproject.Spirs, SortMode);
            // BeginUpdate and EndUpdate hold back redrawing while every node is rebuilt.
            SpirTreeView.BeginUpdate();
            SpirTreeView.Nodes.Clear();
            foreach (Spir spir in selectedproject.Spirs)
            {
                AddNode(SpirTreeView.Nodes, spir);
            }
            SpirTreeView.EndUpdate();
            txtTotalNoOfSPIRS.Text = selectedproject.Spirs.Count.ToString(CultureInfo.InvariantCulture);
            // loading is cleared before the reselect, so AfterSelect binds that node.
            loading = false;
            RefreshTree(selected, false, true, false);
            // When the old SPIR is gone or nothing was selected, Bind(null) hides the panes and
            // clears selectedSpir.
            if (SpirTreeView.SelectedNode == null)
            {
                Bind(null);
            }
        }

        /// <summary>
        /// Adds the node of a SPIR, equipment or spare part; a SPIR or equipment with content gets a
        /// placeholder child that is replaced by the content when expanded.
        /// </summary>
        private TreeNode AddNode(TreeNodeCollection nodes, GenBusProp item)
        {
            // The node is added blank; UpdateNode sets its name, text, icon and Tag.
            TreeNode node = nodes.Add(string.Empty);
            UpdateNode(node, item);
            Equipment equipment = item as Equipment;
            // A SPIR with equipment, or an equipment with a sub-equipment or spare part holder,
            // gets an untagged child so the tree shows an expander; BeforeExpand knows it by its
            // null Tag. A spare part node never gets one.
            if (item is Spir ? ((Spir)item).EquipCount > 0 : equipment != null && (equipment.SubEquipHolderId != null || equipment.SpareHolderId != null))
            {
                node.Nodes.Add(new TreeNode());
            }
            return node;
        }

        private void UpdateNode(TreeNode node, GenBusProp item)
        {
            string key, tip;
            Spir spir = item as Spir;
            Equipment equipment = item as Equipment;
            SP sp = item as SP;
            if (spir != null)
            {
                // RefreshTree and cmdFind_Click find SPIR nodes by this invariant-culture id.
                node.Name = spir.SpirID.ToString(CultureInfo.InvariantCulture);
                // The supplier build shows supplier reference then description; the others put the
                // description first only when sorting by description, e.g. "Pumps - PO-1" instead
                // of "PO-1 - Pumps".
                node.Text = CurrentBuild.IsSupplierBuild ? spir.SupplRef + " - " + spir.SpirDescrip
                    : SortMode == 1 ? spir.SpirDescrip + " - " + spir.PurchaseOrder : spir.PurchaseOrder + " - " + spir.SpirDescrip;
                // Tested in order against LngTeller: 0 gives SPIR_RECEIVED, equal to LngOrdered
                // SPIR_REQUISITION, to LngOrderQty SPIR_ORDER_QUANTITY, to LngReady SPIR_ADVICE,
                // else SPIR_BUSY. E.g. LngTeller 5, LngOrdered 3 and LngOrderQty 5 give
                // SPIR_ORDER_QUANTITY.
                key = spir.LngTeller == 0 ? "SPIR_RECEIVED" : spir.LngOrdered == spir.LngTeller ? "SPIR_REQUISITION"
                    : spir.LngOrderQty == spir.LngTeller ? "SPIR_ORDER_QUANTITY" : spir.LngReady == spir.LngTeller ? "SPIR_ADVICE" : "SPIR_BUSY";
                // Only received and advice SPIRs get a tooltip.
                tip = key == "SPIR_RECEIVED" ? ESPIRText.SPIRReceivedUpperCase : key == "SPIR_ADVICE" ? ESPIRText.SPIRAdviceUpperCase : string.Empty;
            }
            else if (equipment != null)
            {
                node.Name = equipment.SpirEquipID.ToString(CultureInfo.InvariantCulture);
                node.Text = equipment.EquipModel + " - " + equipment.EquipType;
                key = "EQUIPMENT";
                tip = ESPIRText.EquipmentUpperCase;
            }
            else
            {
                // The tree holds only Spir, Equipment and SP tags, so the rest is an SP, named by
                // its spare part id.
                node.Name = sp.SpareParts.SparepartID.ToString(CultureInfo.InvariantCulture);
                node.Text = sp.SpareParts.SpareDescr;
                key = "SPAREPART";
                tip = string.Empty;
            }
            // The Tag becomes the item passed in, so after a save the node holds the reloaded
            // entity.
            node.Tag = item;
            node.ImageKey = node.SelectedImageKey = key;
            node.ToolTipText = tip;
            // A saved part's icon is then set by determineSPIcon; a new part keeps SPAREPART.
            if (sp != null && !sp.IsNew)
            {
                sparePartBus.determineSPIcon(node, sp);
            }
        }

        private void SpirTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Only a node whose single child is the untagged placeholder loads, so each node loads
            // once and an empty node is left alone.
            if (e.Node.Nodes.Count != 1 || e.Node.Nodes[0].Tag != null)
            {
                return;
            }
            e.Node.Nodes.Clear();
            Equipment parent = e.Node.Tag as Equipment;
            // The SPIR id comes from the nearest SPIR node, the node itself when a SPIR expands.
            int spirId = ((Spir)NodeOf<Spir>(e.Node).Tag).SpirID;
            // A SPIR node loads its top-level equipment, an equipment node its sub-equipment; a
            // null list adds nothing.
            EquipmentList equipments = parent == null ? equipmentBus.getTreeviewEquipments(spirId, string.Empty) : equipmentBus.GetSubEquipment(parent.SpirEquipID);
            foreach (Equipment equipment in equipments ?? new EquipmentList())
            {
                AddNode(e.Node.Nodes, equipment);
            }
            // Spare parts go only under equipment, after its sub-equipment.
            if (parent != null)
            {
                foreach (SP sp in spBus.GetTreeviewSP(spirId, parent.SpirEquipID, string.Empty) ?? new SPList())
                {
                    AddNode(e.Node.Nodes, sp);
                }
            }
        }

        private void SpirTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Clicking the shown node asks nothing; any other node needs MayLeave, and a refusal
            // cancels the selection.
            e.Cancel = e.Node != SpirTreeView.SelectedNode && !MayLeave();
        }

        private void SpirTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Mono selects the next node while the tree is cleared for a reload; the reload selects the node to show.
            if (loading)
            {
                return;
            }
            // A dropped new node is removed once a different node is selected; reselecting the new
            // node itself keeps it.
            if (discardedNode != null && discardedNode != e.Node)
            {
                discardedNode.Remove();
            }
            discardedNode = null;
            // Clearing discardedNode first ensures that a node removed here is not removed again
            // later.
            Bind(e.Node);
        }

        private void SpirTreeView_MouseUp(object sender, MouseEventArgs e)
        {
            // Only a right click on a node opens the menu.
            TreeNode node = SpirTreeView.GetNodeAt(e.Location);
            if (e.Button != MouseButtons.Right || node == null)
            {
                return;
            }
            SpirTreeView.SelectedNode = node;
            // MayLeave may have refused the selection, and then no menu is shown for a node that
            // is not bound.
            if (SpirTreeView.SelectedNode != node)
            {
                return;
            }
            // New items and read-only roles get no editing entries.
            bool editable = !ReadOnlyRole && !((GenBusProp)node.Tag).IsNew;
            bool isEquipment = node.Tag is Equipment;
            // Equipment may be added under a SPIR or equipment, spare parts under equipment or
            // next to a part; sub-equipment and equipment copies need an equipment, a SPIR copy a
            // SPIR.
            mnuAddEquip.Enabled = editable && !(node.Tag is SP);
            mnuAddSubEquip.Enabled = mnuCopyEquipment.Enabled = editable && isEquipment;
            mnuAddSpare.Enabled = editable && !(node.Tag is Spir);
            // The Add submenu is enabled when either of its entries is.
            mnuAdd.Enabled = mnuAddEquip.Enabled || mnuAddSpare.Enabled;
            mnuCopySpir.Enabled = editable && node.Tag is Spir;
            mnuDelete.Enabled = editable;
            contextMnuTreeview.Show(SpirTreeView, e.Location);
        }

        private void SpirTreeView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && SpirTreeView.SelectedNode != null && !ReadOnlyRole)
            {
                // Delete takes the menu's path, which asks before deleting a saved item.
                deleteToolStripMenuItem_Click(sender, e);
            }
            else if (e.KeyCode == Keys.F5 && MayLeave())
            {
                // F5 reloads once MayLeave agrees; SortTree selects the same SPIR again when it is
                // still there.
                LoadTree();
            }
        }

        private void SpirTreeView_Resize(object sender, EventArgs e)
        {
            if (SpirTreeView.SelectedNode != null)
            {
                // Keeps the selected node in view after the tree changes size.
                SpirTreeView.SelectedNode.EnsureVisible();
            }
        }

        private void rbSortByDescription_CheckedChanged(object sender, EventArgs e)
        {
            Resort(rbSortByDescription);
        }

        private void rbSortByPO_CheckedChanged(object sender, EventArgs e)
        {
            Resort(rbSortByPO);
        }

        private void rbSortByRole_CheckedChanged(object sender, EventArgs e)
        {
            Resort(rbSortByRole);
        }

        private void Resort(RadioButton button)
        {
            // CheckedChanged fires for the button turned off as well; only the one turned on
            // sorts, and not during a load, before the project exists or when the user keeps
            // unsaved edits.
            if (button.Checked && !loading && selectedproject != null && MayLeave())
            {
                SortTree();
            }
        }

        #endregion

        #region Panes

        private void ShowPane(GroupBox pane)
        {
            // At most one pane is shown; null hides all three.
            fraSpir.Visible = pane == fraSpir;
            fraEquipment.Visible = pane == fraEquipment;
            fraSpPart.Visible = pane == fraSpPart;
        }

        private static TreeNode NodeOf<T>(TreeNode node) where T : class
        {
            // Climbs from the node itself up to the first whose Tag is a T, giving null for a null
            // node or when none is found. E.g. from a spare part node, NodeOf<Spir> passes its
            // equipment nodes and stops at the SPIR.
            while (node != null && !(node.Tag is T))
            {
                node = node.Parent;
            }
            return node;
        }

        /// <summary>
        /// Loads the item of the node in full and binds it to its pane.
        /// </summary>
        private void Bind(TreeNode node)
        {
            // loading holds until the binding ends, so the binding sources and lists mark nothing
            // changed; dirty is then cleared.
            loading = true;
            // Errors shown for the previous pane go away.
            errorProvider.Clear();
            errorProviderSAPMMArtNo.Clear();
            TreeNode spirNode = NodeOf<Spir>(node);
            // selectedSpir follows every bind and is null when nothing is selected.
            selectedSpir = spirNode == null ? null : (Spir)spirNode.Tag;
            if (node == null)
            {
                ShowPane(null);
            }
            else if (node.Tag is Spir)
            {
                BindSpir((Spir)node.Tag);
            }
            else if (node.Tag is Equipment)
            {
                BindEquipment((Equipment)node.Tag);
            }
            else
            {
                // AddNode puts spare parts only under equipment nodes, so the parent's Tag is the
                // part's equipment.
                BindSparePart((SP)node.Tag, (Equipment)node.Parent.Tag);
            }
            loading = false;
            dirty = false;
        }

        private void BindSpir(Spir item)
        {
            // A new SPIR is bound as it is; a saved one is reloaded in full.
            Spir spir = item.IsNew ? item : spirBus.getFullSpir(item.SpirID);
            DataTable history = item.IsNew ? null : baseTablesBus.getHistSpir(spir.SpirID);
            // Plant and plant number come from the last history row, and are empty for a new SPIR
            // or an empty history.
            DataRow last = history != null && history.Rows.Count > 0 ? history.Rows[history.Rows.Count - 1] : null;
            txtPlant.Text = last == null ? string.Empty : last["Hist_Plant"].ToString();
            txtPlantNo.Text = last == null ? string.Empty : last["Hist_Plant_No"].ToString();
            txtRevisionNo.Text = spir.LastRevision;
            spirBindingSource.DataSource = spir;
            // The label's TextChanged writes back to the SPIR only outside loading, so binding
            // leaves FocalPointSuppl as it is.
            lblContactPerson.Text = spir.FocalPointSuppl;
            cmdProjectInfo.Enabled = !spir.IsNew;
            // Progress lines and role moves exist only in the advisor build and for saved SPIRs.
            if (CurrentBuild.IsAdvisorBuild && !spir.IsNew)
            {
                progress = new DataSet();
                progress.Tables.Add(baseTablesBus.getProgress(spir.SpirID));
                grdEntrySim.DataSource = progress.Tables[0];
                // An empty role name disables its move button.
                string next = baseTablesBus.getPrevNextRole(ProjectCode, UserCode, RoleCode, true);
                string previous = baseTablesBus.getPrevNextRole(ProjectCode, UserCode, RoleCode, false);
                cmbNext.Text = "Move to " + next;
                cmbPrevious.Text = "Move to " + previous;
                cmbNext.Enabled = next.Length > 0;
                cmbPrevious.Enabled = previous.Length > 0;
            }
            ShowPane(fraSpir);
        }

        private void BindEquipment(Equipment item)
        {
            Equipment equipment = item;
            if (!item.IsNew)
            {
                // A saved equipment is reloaded in full with its unit rows.
                equipment = equipmentBus.getFullEquipment(item.SpirEquipID);
                equipment.EquipmentUnits = equipUnitBus.GetFullEquipUnit(equipment.SpirEquipID, true);
            }
            // A sub-equipment has a parent other than itself and not 0; SaveEquipment makes a
            // top-level one its own parent. E.g. ParentEquip 12 on SpirEquipID 30 is a
            // sub-equipment; 30 on 30, or 0, is not.
            bool isSub = equipment.ParentEquip != equipment.SpirEquipID && equipment.ParentEquip != 0;
            lblTotSubUnits.Visible = txtTotSubUnits.Visible = isSub;
            // The total is shown only for a saved sub-equipment.
            txtTotSubUnits.Text = isSub && !equipment.IsNew ? equipmentBus.GetTotalNumberOfUnits(equipment.SpirID, equipment.SpirEquipID).ToString(CultureInfo.InvariantCulture) : string.Empty;
            // The number of units can be typed only for a new equipment; EditEquipmentButtonClick
            // unlocks it for a saved one.
            txtNumberOfUnits.ReadOnly = !equipment.IsNew;
            equipBindingSource.DataSource = equipment;
            equipmentUnitsBindingSource.DataSource = equipment.EquipmentUnits;
            // Run by hand so the read-only manufacturer box shows the bound list's text.
            cmbEquipManuf_SelectedValueChanged(cmbEquipManuf, EventArgs.Empty);
            lblClassification.Text = cmbEquipClassif.Text;
            // Bulk equipment has no unit rows to edit.
            grdEquipSerNumbers.Enabled = !equipment.BulkIndicator;
            ShowPane(fraEquipment);
        }

        private void BindSparePart(SP item, Equipment equipment)
        {
            // A saved part is reloaded in full by SPIR, equipment and part id.
            SP sp = item.IsNew ? item : spBus.GetFullSP(item.SpareAdvices.SpirID, equipment.SpirEquipID, item.SpareParts.SparepartID);
            sparepartBindingSource.DataSource = sp.SpareParts;
            spareSupplierBindingSource.DataSource = sp.SpareSupplier;
            spareSpirEquipBindingSource.DataSource = sp.SpareSpirEquips;
            spareAdviceBindingSource.DataSource = sp.SpareAdvices;
            // Kept for the advisor save, which takes the old article number next to the new one.
            oldArticleNo = sp.SpareParts.AdvArtNo;
            lblUnitsofMes.Text = sp.SpareParts.Measure;
            // SAP number, material and type indicator are set by hand; their change handlers write
            // them back to the part only outside loading.
            txtSAPMMArTNo.Text = sp.SpareParts.SAPMMArtNo;
            // A null value selects by an empty string instead.
            cmbMaterialGroup.SelectedValue = sp.SpareParts.Material ?? string.Empty;
            cmbSparePartIndicator.SelectedValue = sp.SpareParts.TypeIndicator ?? string.Empty;
            // Run by hand to show the abbreviations of the bound names.
            txtSPOrgManuName_TextChanged(txtSPOrgManuName, EventArgs.Empty);
            cmbSPEquipManuName_TextChanged(cmbSPEquipManuName, EventArgs.Empty);
            ShowPane(fraSpPart);
        }

        #endregion

        #region Saving

        /// <summary>
        /// Writes the edited controls of the shown pane to the entity and shows the broken rules at
        /// their fields; true when no rule is broken.
        /// </summary>
        private bool CheckPane(Control parent)
        {
            bool valid = true;
            foreach (Control control in parent.Controls)
            {
                if (control.Visible)
                {
                    // & rather than && checks every visible control even after a failure, so all
                    // broken rules are shown at once; hidden controls and their children are
                    // skipped.
                    valid &= CheckPane(control) & ShowRule(control);
                }
            }
            return valid;
        }

        /// <summary>
        /// Writes an edited control to its entity and shows the rule of the bound property that is broken.
        /// </summary>
        private bool ShowRule(Control control)
        {
            TextBoxBase box = control as TextBoxBase;
            // Unbound controls and read-only boxes count as valid.
            if (control.DataBindings.Count == 0 || (box != null && box.ReadOnly))
            {
                return true;
            }
            Binding binding = control.DataBindings[0];
            if (box != null)
            {
                // Only text boxes are written here, so the rule sees the typed text.
                binding.WriteValue();
            }
            // The rule comes from the IDataErrorInfo indexer of the current item, by the bound
            // property name; an entity without it, or an empty message, counts as valid.
            IDataErrorInfo entity = ((BindingSource)binding.DataSource).Current as IDataErrorInfo;
            string error = entity == null ? string.Empty : entity[binding.BindingMemberInfo.BindingField];
            errorProvider.SetError(control, error);
            return error.Length == 0;
        }

        /// <summary>
        /// Saves the item of the selected node through its business class; false when a rule refuses it.
        /// </summary>
        private bool SaveNode()
        {
            TreeNode node = SpirTreeView.SelectedNode;
            // Nothing selected, or a read-only role, counts as success without saving.
            if (node == null || ReadOnlyRole)
            {
                return true;
            }
            // Only the pane of the node's type is checked.
            GroupBox pane = node.Tag is Spir ? fraSpir : node.Tag is Equipment ? fraEquipment : fraSpPart;
            // CheckUnique runs only when the rules pass; both failures show the same warning.
            if (!CheckPane(pane) || !CheckUnique(node))
            {
                CYMessageBox.Show(ESPIRText.InputFieldsAreRequiredOrIncorrect, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
                return false;
            }
            try
            {
                if (node.Tag is Spir)
                {
                    // A saved SPIR is replaced by id; a new one is added, raising the count by
                    // one.
                    selectedproject.Spirs.RemoveAll(spir => spir.SpirID == ((Spir)node.Tag).SpirID);
                    // SaveSpir returns the stored SPIR, which UpdateNode makes the node's Tag.
                    UpdateNode(node, SaveSpir());
                    selectedproject.Spirs.Add((Spir)node.Tag);
                    txtTotalNoOfSPIRS.Text = selectedproject.Spirs.Count.ToString(CultureInfo.InvariantCulture);
                }
                else if (node.Tag is Equipment)
                {
                    UpdateNode(node, SaveEquipment());
                }
                else
                {
                    UpdateNode(node, SaveSparePart((Equipment)node.Parent.Tag));
                    // Saving a part can change the SPIR's counters, so the SPIR node's icon is
                    // refreshed too.
                    UpdateNode(NodeOf<Spir>(node), spirBus.getSpirIcon(selectedSpir.SpirID));
                }
            }
            catch (Exception exception)
            {
                // A failing save keeps the pane and its edits; the exception's message is shown.
                CYMessageBox.Show(ESPIRText.UnableToSaveData + Environment.NewLine + exception.Message, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Error);
                return false;
            }
            // A saved SPIR or equipment without children gets a placeholder so it can be expanded.
            if (node.Nodes.Count == 0 && !(node.Tag is SP))
            {
                node.Nodes.Add(new TreeNode());
            }
            // Binding again reloads the item and clears dirty.
            Bind(node);
            return true;
        }

        /// <summary>
        /// The purchase order is unique in the project and the model/type of an equipment in its SPIR.
        /// </summary>
        private bool CheckUnique(TreeNode node)
        {
            Spir spir = node.Tag as Spir;
            // Used only when the node is an equipment.
            Equipment equipment = equipBindingSource.Current as Equipment;
            // The purchase order checked is that of the bound SPIR, with the edits written to it.
            if (spir != null && !spirBus.PurchaseOrderUnique((Spir)spirBindingSource.Current))
            {
                errorProvider.SetError(txtPurchaseOrder, "Purchase Order number already exists.");
                return false;
            }
            if (node.Tag is Equipment && !equipmentBus.CheckEquipmentName(equipment))
            {
                errorProvider.SetError(txtEquipModel, "Manuf. model/type number already exists in this SPIR.");
                return false;
            }
            return true;
        }

        private Spir SaveSpir()
        {
            // The bus returns the stored SPIR, with its id when it was new.
            Spir spir = spirBus.SaveSpir((Spir)spirBindingSource.Current);
            DataTable history = baseTablesBus.getHistSpir(spir.SpirID);
            DataRow last = history.Rows.Count > 0 ? history.Rows[history.Rows.Count - 1] : null;
            // A SPIR without history gets a first row with the current time, its revision and
            // currency, the project's name and operating company and the typed plant.
            if (last == null)
            {
                baseTablesBus.InsertHistSpir(DateTime.Now, string.Empty, spir.LastRevision, spir.OrgCurrency, 0, selectedproject.ProjectName, selectedproject.Operating, txtPlant.Text, 0, spir.SpirID, txtPlantNo.Text);
            }
            else if (last["Hist_Plant"].ToString() != txtPlant.Text || last["Hist_Plant_No"].ToString() != txtPlantNo.Text)
            {
                // A changed plant or plant number rewrites the last row with its other values
                // kept; a null exchange rate or price adjustment becomes 0.
                baseTablesBus.InsertOrUpdateHistSpir(Convert.ToDateTime(last["dDate"]), last["Remark"].ToString(), last["OldRevision"].ToString(), last["Hist_Currency"].ToString(),
                    Convert.ToDouble(last["Hist_ExchangeRate"] == DBNull.Value ? 0 : last["Hist_ExchangeRate"]), last["Hist_Project"].ToString(), last["Hist_Oper_Company"].ToString(),
                    txtPlant.Text, Convert.ToDouble(last["Price_adjustment"] == DBNull.Value ? 0 : last["Price_adjustment"]), spir.SpirID, txtPlantNo.Text);
            }
            // Progress lines are saved only in the advisor build and once they were loaded;
            // EndEdit first commits the cell being edited.
            if (CurrentBuild.IsAdvisorBuild && progress != null)
            {
                grdEntrySim.EndEdit();
                baseTablesBus.SaveProgressControl(progress);
            }
            // getSpirIcon returns the SPIR for the node, with the values UpdateNode picks its icon
            // from.
            return spirBus.getSpirIcon(spir.SpirID);
        }

        private Equipment SaveEquipment()
        {
            Equipment equipment = (Equipment)equipBindingSource.Current;
            // Ends the edit of the unit grid so its last cell reaches the units before the save.
            grdEquipSerNumbers.EndEdit();
            if (equipment.IsNew)
            {
                // A new equipment takes its id from the bus before it is saved.
                equipment.SpirEquipID = equipmentBus.GetUniqueEquipmentID();
                if (equipment.ParentEquip == 0)
                {
                    // A top-level equipment (ParentEquip 0) becomes its own parent, the rule
                    // BindEquipment uses to tell it from a sub-equipment.
                    equipment.ParentEquip = equipment.SpirEquipID;
                }
            }
            equipmentBus.SaveEquipment(equipment);
            // Marked saved, so the unit rows can be loaded by its id.
            equipment.IsNew = false;
            equipment.EquipmentUnits = equipUnitBus.GetFullEquipUnit(equipment.SpirEquipID, true);
            // The unit rows are reloaded and then brought in line with the number of units by
            // ChecknrEquipmentUnits.
            equipment.EquipmentUnits = equipUnitBus.ChecknrEquipmentUnits(equipment);
            return equipment;
        }

        private SP SaveSparePart(Equipment equipment)
        {
            Sparepart part = (Sparepart)sparepartBindingSource.Current;
            SpareSupplier supplier = (SpareSupplier)spareSupplierBindingSource.Current;
            SpareSpirEquip link = (SpareSpirEquip)spareSpirEquipBindingSource.Current;
            SpareAdvice advice = (SpareAdvice)spareAdviceBindingSource.Current;
            // The clean forms of the manufacturer and order numbers come from
            // BOFunctions.CleanMask before the save.
            part.ManufactClean = BOFunctions.CleanMask(part.Manufact, -1);
            part.ManufactOrderNoClean = BOFunctions.CleanMask(part.ManuFactOrderNo, -1);
            supplier.SupplOrderNumbClean = BOFunctions.CleanMask(supplier.SupplOrderNumb, -1);
            // The advisor save also receives the old article number, the project and the
            // equipment.
            part = CurrentBuild.IsAdvisorBuild ? spBus.SaveSparePart(part, oldArticleNo, ProjectCode, equipment.SpirEquipID) : spBus.SaveSparePart(part);
            if (advice.IsNew)
            {
                // A new part's id goes to its supplier, link and advice rows, and the advice gets
                // the SPIR's next item number.
                supplier.SparePartID = link.SparePartID = advice.SparePartID = part.SparepartID;
                advice.SPIRItemNo = spirBus.IncrementSpareItems(advice.SpirID).ToString(CultureInfo.InvariantCulture);
            }
            spBus.SaveSP(supplier, link, null, false);
            // Counted after SaveSP has written the link row.
            advice.TotalUnits = (int)spBus.GetTotalSparePartsInSpir(advice.SpirID, part.SparepartID);
            // The advice takes the id of the supplier row.
            advice.SupplierID = supplier.SpareSupplID;
            spBus.SaveSpareAdvice(advice);
            // The part is reloaded in full for the node.
            return spBus.GetFullSP(advice.SpirID, equipment.SpirEquipID, part.SparepartID);
        }

        #endregion

        #region Adding, copying, deleting

        private void mdiOverview_AddEquipment(object sender, EventArgs e)
        {
            // The form's own add commands take the same path as the tree menu.
            mnuAddEquip_Click(sender, e);
        }

        private void mdiOverview_AddSparepart(object sender, EventArgs e)
        {
            mnuAddSpare_Click(sender, e);
        }

        /// <summary>
        /// Adds a new equipment under the SPIR of the selected node.
        /// </summary>
        internal void mnuAddEquip_Click(object sender, EventArgs e)
        {
            TreeNode spirNode = NodeOf<Spir>(SpirTreeView.SelectedNode);
            // A new SPIR, nothing selected or a selected spare part cannot take equipment here.
            if (spirNode == null || ((Spir)spirNode.Tag).IsNew || SpirTreeView.SelectedNode.Tag is SP)
            {
                CYMessageBox.Show(ESPIRText.PleaseSelectSPIROrEquipment, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
                return;
            }
            // Parent 0 marks a top-level equipment.
            AddEquipment(spirNode, 0);
        }

        /// <summary>
        /// Adds a new sub-equipment under the selected equipment.
        /// </summary>
        internal void mnuAddSubEquip_Click(object sender, EventArgs e)
        {
            TreeNode node = SpirTreeView.SelectedNode;
            if (node == null || !(node.Tag is Equipment) || ((Equipment)node.Tag).IsNew)
            {
                CYMessageBox.Show(ESPIRText.PleaseSelectSPIROrEquipment, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
                return;
            }
            // The selected equipment's id becomes the parent of the sub-equipment.
            AddEquipment(node, ((Equipment)node.Tag).SpirEquipID);
        }

        private void AddEquipment(TreeNode parent, double parentEquipment)
        {
            if (!MayLeave())
            {
                return;
            }
            // Expanding before adding loads the existing children; a new node added next to the
            // placeholder would make two children, and BeforeExpand would never load them.
            parent.Expand();
            // A new equipment starts with one unit.
            Equipment equipment = new Equipment { IsNew = true, SpirID = selectedSpir.SpirID, ParentEquip = parentEquipment, NumberUnits = "1" };
            // The manufacturer defaults to the SPIR's supplier for top-level equipment and to the
            // parent's manufacturer for a sub-equipment.
            equipment.EquipManuf = parentEquipment == 0 ? spirBus.getFullSpir(selectedSpir.SpirID).EquipmSuppl : equipmentBus.getFullEquipment(parentEquipment).EquipManuf;
            SpirTreeView.SelectedNode = AddNode(parent.Nodes, equipment);
        }

        /// <summary>
        /// Adds a new spare part under the selected equipment, or under the equipment of the selected spare part.
        /// </summary>
        internal void mnuAddSpare_Click(object sender, EventArgs e)
        {
            TreeNode node = NodeOf<Equipment>(SpirTreeView.SelectedNode);
            if (node == null || ((Equipment)node.Tag).IsNew)
            {
                CYMessageBox.Show(ESPIRText.PleaseSelectEquipmentOrSparePart, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
                return;
            }
            if (!MayLeave())
            {
                return;
            }
            // Expanded first for the same reason as in AddEquipment.
            node.Expand();
            Equipment equipment = equipmentBus.getFullEquipment(((Equipment)node.Tag).SpirEquipID);
            DataRow row = defaults.Rows[0];
            SP sp = new SP { IsNew = true };
            // All four parts are marked new; SaveSparePart links them by the saved part's id when
            // the advice is new.
            sp.SpareParts.IsNew = sp.SpareSupplier.IsNew = sp.SpareSpirEquips.IsNew = sp.SpareAdvices.IsNew = true;
            sp.SpareParts.Measure = row["UnitOfMeasure"].ToString();
            // The supplier defaults to the equipment's manufacturer, the default currency and
            // today, with one part per equipment.
            sp.SpareSupplier.CompanyID = equipment.EquipManuf;
            sp.SpareSupplier.Currency = row["Currency"].ToString();
            sp.SpareSupplier.SupplSPIRID = equipment.SpirID;
            sp.SpareSupplier.SupplDate = DateTime.Today;
            sp.SpareSpirEquips.SpirEquipID = equipment.SpirEquipID;
            sp.SpareSpirEquips.NoPartsEquip = 1;
            sp.SpareAdvices.SpirID = equipment.SpirID;
            SpirTreeView.SelectedNode = AddNode(node.Nodes, sp);
        }

        /// <summary>
        /// Copies the selected SPIR with all its equipment and spare parts, asking for the new
        /// description, purchase order and supplier reference.
        /// </summary>
        internal void mnuCopySpir_Click(object sender, EventArgs e)
        {
            if (selectedSpir == null || selectedSpir.IsNew)
            {
                CYMessageBox.Show(ESPIRText.NoSpirSelected, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
                return;
            }
            if (!MayLeave())
            {
                return;
            }
            // CopySpir returns the new SPIR's id; 0 or less leaves the tree as it is.
            int spirId = spirBus.CopySpir(selectedSpir.SpirDescrip, selectedSpir.SpirID, selectedproject.ProjectName, selectedproject.Operating);
            // The progress bar, status text and wait cursor are reset whatever the copy's result.
            MainForm.UpdateProgressBar(0, 0, false);
            MainForm.UpdateStatusMessage("Ready");
            Application.UseWaitCursor = false;
            if (spirId > 0)
            {
                // The tree is reloaded and the copy selected.
                RefreshTree(spirId, false, true, true);
            }
        }

        /// <summary>
        /// Copies the selected equipment with its sub-equipment and spare parts next to it.
        /// </summary>
        internal void mnuCopyEquipment_Click(object sender, EventArgs e)
        {
            TreeNode node = SpirTreeView.SelectedNode;
            if (node == null || !(node.Tag is Equipment) || ((Equipment)node.Tag).IsNew)
            {
                CYMessageBox.Show(ESPIRText.PleaseSelectSPIROrEquipment, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
                return;
            }
            if (!MayLeave())
            {
                return;
            }
            // The copy starts from the full equipment with its unit rows.
            Equipment source = equipmentBus.getFullEquipment(((Equipment)node.Tag).SpirEquipID);
            source.EquipmentUnits = equipUnitBus.GetFullEquipUnit(source.SpirEquipID, true);
            Spir spir = getSelectedSpir();
            Equipment parent = node.Parent.Tag as Equipment;
            // A top-level equipment is copied into the SPIR; a sub-equipment under its parent
            // equipment, with its own number of units.
            if (parent == null)
            {
                equipmentBus.CopyEquipment(source, spir);
            }
            else
            {
                equipmentBus.CopyEquipment(source, equipmentBus.getFullEquipment(parent.SpirEquipID), spir, source.NumberUnits);
            }
            TreeNode parentNode = node.Parent;
            // The parent gets a fresh placeholder and is expanded, so BeforeExpand reloads its
            // children with the copy among them.
            parentNode.Collapse();
            parentNode.Nodes.Clear();
            parentNode.Nodes.Add(new TreeNode());
            parentNode.Expand();
        }

        /// <summary>
        /// Deletes the selected SPIR, equipment or spare part after confirmation.
        /// </summary>
        internal void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = SpirTreeView.SelectedNode;
            if (node == null || ReadOnlyRole)
            {
                return;
            }
            GenBusProp item = (GenBusProp)node.Tag;
            // A new item is removed without asking; a saved one needs "Yes".
            if (!item.IsNew && CYMessageBox.Show("Are you sure you want to delete '" + node.Text + "'?", Application.ProductName, CYMessageBox.CYButtons.YesNo, CYMessageBox.CYIcon.Question) != "Yes")
            {
                return;
            }
            TreeNode spirNode = NodeOf<Spir>(node);
            // spirNode is the node itself when a SPIR is deleted.
            Spir spir = (Spir)spirNode.Tag;
            // Only saved items reach the database; a new one is only removed from the tree.
            if (item is Spir && !item.IsNew)
            {
                spirBus.DeleteSpir(spir, false);
                selectedproject.Spirs.RemoveAll(other => other.SpirID == spir.SpirID);
                txtTotalNoOfSPIRS.Text = selectedproject.Spirs.Count.ToString(CultureInfo.InvariantCulture);
            }
            else if (item is Equipment && !item.IsNew)
            {
                equipmentBus.DeleteEquipment(spir.SpirID, (Equipment)item, false);
            }
            else if (item is SP && !item.IsNew)
            {
                spBus.DeleteSparepart((SP)item, spir.SpirID, ((Equipment)node.Parent.Tag).SpirEquipID, false);
            }
            // The node's edits go with it, so no unsaved question or later removal remains for it.
            dirty = false;
            discardedNode = null;
            node.Remove();
            // After removing an equipment or part of a saved SPIR, the SPIR node's icon is
            // refreshed.
            if (spirNode != node && !spir.IsNew)
            {
                UpdateNode(spirNode, spirBus.getSpirIcon(spir.SpirID));
            }
            // When the removal leaves nothing selected, the panes are cleared.
            if (SpirTreeView.SelectedNode == null)
            {
                Bind(null);
            }
        }

        #endregion

        #region Roles and users

        /// <summary>
        /// Moves the selected SPIR to the next or previous role in the sequence of the project.
        /// </summary>
        private void MoveSpir(bool next)
        {
            if (selectedSpir == null || selectedSpir.IsNew || !MayLeave())
            {
                return;
            }
            // The role's name comes from the project's role sequence; a role without users sends
            // nothing.
            string role = baseTablesBus.getPrevNextRole(ProjectCode, UserCode, RoleCode, next);
            DataTable users = baseTablesBus.GetUserNames(ProjectCode, role);
            if (users.Rows.Count == 0)
            {
                return;
            }
            SendSpir(users, next);
        }

        /// <summary>
        /// Gives the selected SPIR to the user chosen from the list (the only one, or the one typed in).
        /// </summary>
        private void SendSpir(DataTable users, bool next)
        {
            // A single user is taken without asking.
            DataRow user = users.Rows[0];
            if (users.Rows.Count > 1)
            {
                List<string> names = new List<string>();
                foreach (DataRow row in users.Rows)
                {
                    names.Add(row["UserName"].ToString());
                }
                string answer, name;
                // The prompt lists the user names with the first as suggestion; the typed name
                // must match a UserName of the table, else nothing is sent.
                InputMessageBox.Show(string.Join(Environment.NewLine, names.ToArray()), btnSendToUser.Text, names[0], out answer, out name);
                // Single quotes are doubled for the Select filter.
                DataRow[] chosen = users.Select("UserName = '" + (name ?? string.Empty).Replace("'", "''") + "'");
                if (answer != "Ok" || chosen.Length == 0)
                {
                    return;
                }
                user = chosen[0];
            }
            // The SPIR goes to the chosen user; next gives the direction of the move.
            baseTablesBus.UpdateUserCode(Convert.ToInt64(user["UserCode"]), selectedSpir.SpirID, ProjectCode, next);
            if (chkNotification.Checked)
            {
                // With notification on, a mail to that user opens with the SPIR node's text as
                // subject.
                Email email = new Email { To = baseTablesBus.GetUserEmail(Convert.ToInt64(user["UserCode"])), Subject = NodeOf<Spir>(SpirTreeView.SelectedNode).Text };
                email.Display();
            }
            // Reloaded, as in the advisor build the SPIR may no longer be the user's.
            LoadTree();
        }

        private void cmbNext_Click(object sender, EventArgs e)
        {
            MoveSpir(true);
        }

        private void cmbPrevious_Click(object sender, EventArgs e)
        {
            MoveSpir(false);
        }

        private void btnSendToUser_Click(object sender, EventArgs e)
        {
            if (selectedSpir == null || selectedSpir.IsNew || !MayLeave())
            {
                return;
            }
            // Users of the same role, without the logged-in user; with no one left nothing is
            // sent.
            DataTable users = baseTablesBus.GetUserNames(ProjectCode, baseTablesBus.getRoleDescription(RoleCode));
            foreach (DataRow row in users.Select("UserCode = " + UserCode))
            {
                users.Rows.Remove(row);
            }
            if (users.Rows.Count > 0)
            {
                SendSpir(users, true);
            }
        }

        /// <summary>
        /// Puts the roles of the project on the buttons of the spine.
        /// </summary>
        private void LoadSpine()
        {
            List<string> roles = baseTablesBus.GetUniqueUserRolesInProject(ProjectCode);
            for (int i = 0; i < RolesAndUsersSpine.RoleButtons.Length; i++)
            {
                // The first roles.Count buttons show the roles in order and the rest are hidden;
                // beyond eight roles only the first eight show.
                RolesAndUsersSpine.RoleButtons[i].Visible = i < roles.Count;
                RolesAndUsersSpine.RoleButtons[i].Text = i < roles.Count ? roles[i] : string.Empty;
            }
        }

        /// <summary>
        /// Lists the users of the role of a spine button below the buttons.
        /// </summary>
        private void ShowRoleUsers(int number)
        {
            // number runs from 1 to 8, as given by the spine's button events.
            ToolStripButton button = RolesAndUsersSpine.RoleButtons[number - 1];
            // Items after the eight role buttons are the users listed before; they are removed so
            // only one role's users show.
            while (RolesAndUsersSpine.Items.Count > RolesAndUsersSpine.RoleButtons.Length)
            {
                RolesAndUsersSpine.Items.RemoveAt(RolesAndUsersSpine.RoleButtons.Length);
            }
            foreach (DataRow row in baseTablesBus.GetUserNames(ProjectCode, button.Text).Rows)
            {
                // The long user code in Tag is how the other spine handlers tell users from role
                // buttons.
                RolesAndUsersSpine.Items.Add(new ToolStripButton(row["UserName"].ToString()) { Tag = Convert.ToInt64(row["UserCode"]) });
            }
        }

        private void leftSpine1_RoleClicked(object sender, EventArgs e)
        {
            foreach (ToolStripButton button in RolesAndUsersSpine.RoleButtons)
            {
                // Only the clicked role button stays checked.
                button.Checked = button == sender;
            }
        }

        private void leftSpine1_RoleButton1Clicked(object sender, EventArgs e)
        {
            ShowRoleUsers(1);
        }

        private void leftSpine1_RoleButton2Clicked(object sender, EventArgs e)
        {
            ShowRoleUsers(2);
        }

        private void leftSpine1_RoleButton3Clicked(object sender, EventArgs e)
        {
            ShowRoleUsers(3);
        }

        private void leftSpine1_RoleButton4Clicked(object sender, EventArgs e)
        {
            ShowRoleUsers(4);
        }

        private void leftSpine1_RoleButton5Clicked(object sender, EventArgs e)
        {
            ShowRoleUsers(5);
        }

        private void leftSpine1_RoleButton6Clicked(object sender, EventArgs e)
        {
            ShowRoleUsers(6);
        }

        private void leftSpine1_RoleButton7Clicked(object sender, EventArgs e)
        {
            ShowRoleUsers(7);
        }

        private void leftSpine1_RoleButton8Clicked(object sender, EventArgs e)
        {
            ShowRoleUsers(8);
        }

        /// <summary>
        /// A right click on a user of the spine offers to log in as that user.
        /// </summary>
        private void leftSpine1_RightClick(object sender, MouseEventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            // Only user items carry a long Tag; role buttons and empty space get no menu.
            if (item != null && item.Tag is long)
            {
                // The menu keeps the item for mnuChangeUser_Click.
                contextMnuLSpine.Tag = item;
                contextMnuLSpine.Show(RolesAndUsersSpine, e.Location);
            }
        }

        private void leftSpine1_LeftClick(object sender, MouseEventArgs e)
        {
            contextMnuLSpine.Close();
        }

        /// <summary>
        /// A click on a user of the spine shows the number of SPIRs that user holds.
        /// </summary>
        private void leftSpine1_ItemClick(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag is long)
            {
                // Counted at each click and shown as the item's tooltip, e.g. "3 SPIR(s)".
                e.ClickedItem.ToolTipText = baseTablesBus.SpirCount((long)e.ClickedItem.Tag).ToString(CultureInfo.InvariantCulture) + " SPIR(s)";
            }
        }

        /// <summary>
        /// Logs in as the user chosen on the spine: the tree then shows that user's SPIRs in that role.
        /// </summary>
        private void mnuChangeUser_Click(object sender, EventArgs e)
        {
            ToolStripItem item = contextMnuLSpine.Tag as ToolStripItem;
            if (item == null || !MayLeave())
            {
                return;
            }
            // The change works only while this overview is the only MDI child.
            if (MdiParent != null && MdiParent.MdiChildren.Length > 1)
            {
                CYMessageBox.Show(ESPIRText.CloseFormsBeforeChangeUser, ESPIRText.LoginAsUser, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
                return;
            }
            // User, role, environment role and stored role change together.
            UserCode = (long)item.Tag;
            RoleCode = baseTablesBus.GetRoleCode(UserCode);
            ESPIR_Environment.CurrentUserRole = (Espir_Properties.Security.Role)RoleCode;
            Properties.Settings.Default.RoleCode = RoleCode;
            // Clearing selectedSpir keeps SortTree from selecting a SPIR of the old user.
            selectedSpir = null;
            LoadTree();
            Bind(null);
        }

        #endregion

        #region Buttons of the panes

        internal void cmdFind_Click(object sender, EventArgs e)
        {
            string answer, text;
            // The prompt's title is the Find button's text without its & access key.
            InputMessageBox.Show(ESPIRText.SpirDescription, cmdFind.Text.Replace("&", string.Empty), string.Empty, out answer, out text);
            if (answer != "Ok" || string.IsNullOrEmpty(text))
            {
                return;
            }
            Search search = new Search { Level = "SPIR", Spirdescrip = text, ProjectName = selectedproject.ProjectName };
            // A SPIR-level search on the typed description within the project; the first result
            // found in the tree is selected.
            DataTable found = SearchBus.ExecuteSearch(search, RoleCode, ESPIR_Environment.RegionCode.ToString(CultureInfo.InvariantCulture)).FindResults;
            foreach (DataRow row in found.Rows)
            {
                // Results without a node, e.g. SPIRs of other users in the advisor build, are
                // skipped.
                if (SpirTreeView.Nodes.Find(row["SPIRID"].ToString(), false).Length > 0)
                {
                    RefreshTree(Convert.ToInt32(row["SPIRID"]), false, true, false);
                    return;
                }
            }
            CYMessageBox.Show(ESPIRText.NoSpirSelected, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
        }

        /// <summary>
        /// Shows the revision history of the SPIR.
        /// </summary>
        private void cmdProjectInfo_Click(object sender, EventArgs e)
        {
            List<string> lines = new List<string>();
            foreach (DataRow row in baseTablesBus.getHistSpir(selectedSpir.SpirID).Rows)
            {
                // Each history row becomes a line of short date, old revision, currency and remark
                // in the user's culture.
                lines.Add(string.Format(CultureInfo.CurrentCulture, "{0:d}  {1}  {2}  {3}", row["dDate"], row["OldRevision"], row["Hist_Currency"], row["Remark"]));
            }
            CYMessageBox.Show(lblRevisionNo.Text + " " + txtRevisionNo.Text + Environment.NewLine + string.Join(Environment.NewLine, lines.ToArray()),
                cmdProjectInfo.Text, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
        }

        /// <summary>
        /// Lets the project budget be changed.
        /// </summary>
        private void cmdBudget_Click(object sender, EventArgs e)
        {
            string answer, text;
            double budget;
            // The budget is shown and parsed in the user's culture; another answer than "Ok" or an
            // unreadable number leaves it unchanged.
            InputMessageBox.Show("Budget", selectedproject.ProjectName, selectedproject.budget.ToString(CultureInfo.CurrentCulture), out answer, out text);
            if (answer == "Ok" && double.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out budget))
            {
                selectedproject.budget = budget;
                projectBus.Save(selectedproject);
            }
        }

        private void ShowCompany(object companyId)
        {
            // Nothing is shown without a selected company or when the company has no row.
            DataTable company = companyId == null ? null : baseTablesBus.getCompany(Convert.ToInt32(companyId));
            if (company == null || company.Rows.Count == 0)
            {
                return;
            }
            DataRow row = company.Rows[0];
            CYMessageBox.Show(string.Join(Environment.NewLine, new[] { row["ADDRESS1"].ToString(), row["ADDRESS2"].ToString(), row["ADDRESS3"].ToString(), row["COUNTRY"].ToString(),
                row["FOCALPOINT"].ToString(), row["Phone"].ToString(), row["Fax"].ToString(), row["EMAIL"].ToString() }), row["Name"].ToString(), CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
        }

        private void cmdSuppInfo_Click(object sender, EventArgs e)
        {
            ShowCompany(cmbEquipSupp.SelectedValue);
        }

        private void cmdEquipManufInfo_Click(object sender, EventArgs e)
        {
            ShowCompany(cmbEquipManuf.SelectedValue);
        }

        private void _CmdEquipManuf_3_Click(object sender, EventArgs e)
        {
            ShowCompany(cmbSPEquipManuName.SelectedValue);
        }

        /// <summary>
        /// Opens the original manufacturer of the spare part for editing; its abbreviation may change.
        /// </summary>
        private void _CmdOrigManuf_0_Click(object sender, EventArgs e)
        {
            using (mdiOrigManufacturer form = new mdiOrigManufacturer(txtSPOrgManuName.Text, !ReadOnlyRole))
            {
                form.ShowDialog(this);
            }
            // Run again after the dialog, as the manufacturer's abbreviation may have changed.
            txtSPOrgManuName_TextChanged(txtSPOrgManuName, EventArgs.Empty);
        }

        /// <summary>
        /// Picks the object type of the equipment from the list.
        /// </summary>
        private void cmdObjectType_Click(object sender, EventArgs e)
        {
            using (ObjectTypeForm form = new ObjectTypeForm(false, true))
            {
                if (form.ShowDialog(this) == DialogResult.OK && form.SelectedObjectType != null)
                {
                    Equipment equipment = (Equipment)equipBindingSource.Current;
                    equipment.ObjectType = form.SelectedObjectType.Type;
                    equipment.ObjectTypeAndText = form.SelectedObjectType.Type + " - " + form.SelectedObjectType.Text;
                    // The object type is written to the entity, and the bindings are refreshed to
                    // show it.
                    equipBindingSource.ResetBindings(false);
                }
            }
        }

        /// <summary>
        /// Takes the drawing number from a drawing file.
        /// </summary>
        private void btnDrawNo_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Title = ESPIRText.OpenFile })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The file name without folder and extension, cut to the field's length,
                    // becomes the drawing number.
                    txtSPDrawNo.Text = BOFunctions.Truncate(Path.GetFileNameWithoutExtension(dialog.FileName), txtSPDrawNo.MaxLength);
                }
            }
        }

        /// <summary>
        /// Opens a web address, or a file or server location, in the program the system has for it.
        /// </summary>
        private static void Go(TextBox address)
        {
            string target = address.Text.Trim();
            // Web targets are known by an http or www start; anything else must exist as a file or
            // folder.
            bool isWeb = target.StartsWith("http", StringComparison.OrdinalIgnoreCase) || target.StartsWith("www", StringComparison.OrdinalIgnoreCase);
            if (target.Length == 0 || target == "http://" || (!isWeb && !File.Exists(target) && !Directory.Exists(target)))
            {
                CYMessageBox.Show(string.Format(ESPIRText.FileNotFound, target), ESPIRText.FileNotFoundLiteral, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Warning);
                return;
            }
            Process.Start(target);
        }

        private void _CmdGo_0_Click(object sender, EventArgs e)
        {
            Go(txtURLTechSpec);
        }

        private void _CmdGo_1_Click(object sender, EventArgs e)
        {
            Go(txtURLManufDraw);
        }

        private void _CmdGo_2_Click(object sender, EventArgs e)
        {
            Go(txtURLTechManual);
        }

        /// <summary>
        /// Opens the review of all equipment of the SPIR.
        /// </summary>
        private void cmdEquipDetails_Click(object sender, EventArgs e)
        {
            if (selectedSpir == null || selectedSpir.IsNew || !MayLeave())
            {
                return;
            }
            using (frmCodeEquip form = new frmCodeEquip(this))
            {
                form.ShowDialog(this);
            }
            // Bound again, as the review may have changed the SPIR's equipment.
            Bind(SpirTreeView.SelectedNode);
        }

        /// <summary>
        /// Opens the SAP MM descriptions of the spare parts of the SPIR.
        /// </summary>
        private void cmdCreatePartsDesc_Click(object sender, EventArgs e)
        {
            Spir spir = getSelectedSpir();
            // Nothing opens for a new or missing SPIR, or when MayLeave refuses.
            if (spir == null || !MayLeave())
            {
                return;
            }
            using (SAPMMDescriptionGenerationForm form = new SAPMMDescriptionGenerationForm(spir))
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Sets the columns of the review of the spare parts of the project.
        /// </summary>
        private void cmdCodeSpPart_Click(object sender, EventArgs e)
        {
            using (frmCodeSpKeuzes form = new frmCodeSpKeuzes(ProjectCode))
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Opens the advice of the selected spare part.
        /// </summary>
        internal void cmdAdvice_Click(object sender, EventArgs e)
        {
            if (!(SpirTreeView.SelectedNode != null && SpirTreeView.SelectedNode.Tag is SP))
            {
                CYMessageBox.Show(ESPIRText.PleaseSelectSparePart, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
                return;
            }
            SP sp = (SP)SpirTreeView.SelectedNode.Tag;
            // A new part, no main form or a refused MayLeave shows the cannot-open message.
            if (sp.IsNew || MainForm == null || !MayLeave())
            {
                CYMessageBox.Show(ESPIRText.AdviceScreenCannotOpen, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
                return;
            }
            // The advice form receives the main form's decision and progress handlers.
            using (mdiSpAdvice form = new mdiSpAdvice(selectedSpir.SpirID, sp.SpareParts.SparepartID, MainForm.ShowUserDecisions, MainForm.ShowProgress))
            {
                form.ShowDialog(this);
            }
            // Bound again to show the advice's changes.
            Bind(SpirTreeView.SelectedNode);
        }

        /// <summary>
        /// Puts the spare part pane in edit: the first field gets the focus.
        /// </summary>
        internal void cmdEditSparePart_Click(object sender, EventArgs e)
        {
            if (!(SpirTreeView.SelectedNode != null && SpirTreeView.SelectedNode.Tag is SP))
            {
                CYMessageBox.Show(ESPIRText.PleaseSelectSparePart, Application.ProductName, CYMessageBox.CYButtons.OK, CYMessageBox.CYIcon.Information);
                return;
            }
            txtSPEquipManuPartNo.Focus();
        }

        /// <summary>
        /// Lets the number of units of the equipment be changed; saving adds or removes its unit rows.
        /// </summary>
        private void EditEquipmentButtonClick(object sender, EventArgs e)
        {
            // A read-only role keeps the field read-only.
            txtNumberOfUnits.ReadOnly = ReadOnlyRole;
            txtNumberOfUnits.Focus();
        }

        private void cmdInsertLine_Click(object sender, EventArgs e)
        {
            DataTable table = progress.Tables[0];
            DataRow row = table.NewRow();
            // LineNumber is the row count before the add, so with three rows the new line gets 3.
            row["LineNumber"] = table.Rows.Count;
            row["spirID"] = selectedSpir.SpirID;
            // The line belongs to the user's role with today's date, and stays editable.
            row["Usergroup"] = baseTablesBus.getRoleDescription(RoleCode);
            row["Checkdate"] = DateTime.Today;
            row["ReadOnlyLine"] = false;
            table.Rows.Add(row);
            Changed();
        }

        private void cmdDeleteLine_Click(object sender, EventArgs e)
        {
            DataRowView row = grdEntrySim.CurrentRow == null ? null : grdEntrySim.CurrentRow.DataBoundItem as DataRowView;
            // Lines marked ReadOnlyLine cannot be deleted.
            if (row != null && !Convert.ToBoolean(row["ReadOnlyLine"]))
            {
                row.Row.Delete();
                Changed();
            }
        }

        private void grdEntrySim_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Ends the edit on leaving a cell so the value reaches the progress table.
            grdEntrySim.EndEdit();
        }

        private void grdEntrySim_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // A value the grid cannot take is shown as the row's error text and the event is
            // cancelled.
            grdEntrySim.Rows[e.RowIndex].ErrorText = e.Exception.Message;
            e.Cancel = true;
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TextBoxBase box = activeChildControl as TextBoxBase;
            // Takes the selection of a text box, or the whole text of another control; nothing is
            // copied when empty.
            string text = box != null ? box.SelectedText : activeChildControl == null ? string.Empty : activeChildControl.Text;
            if (text.Length > 0)
            {
                // true keeps the text on the clipboard after the program exits.
                Clipboard.SetDataObject(text, true);
            }
        }

        private void pasteCtrlVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TextBoxBase box = activeChildControl as TextBoxBase;
            // Pastes only into a writable text box.
            if (box != null && !box.ReadOnly)
            {
                box.Paste();
            }
        }

        #endregion

        #region Field events

        /// <summary>
        /// Enter in a one-line field goes to the next field.
        /// </summary>
        private void NextFieldOnEnter(object sender, KeyPressEventArgs e)
        {
            TextBoxBase box = sender as TextBoxBase;
            // Enter moves on from one-line boxes and other controls; a multi-line box keeps its
            // new line.
            if (e.KeyChar == '\r' && (box == null || !box.Multiline))
            {
                // Forward in tab order, only to tab stops, into nested controls, wrapping at the
                // end.
                SelectNextControl((Control)sender, true, true, true, true);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only digits reach a number field.
        /// </summary>
        private void DigitsOnly(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
            // Enter is handled first; then any key that is neither digit nor control is dropped,
            // so Backspace still works.
            e.Handled |= !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
        }

        /// <summary>
        /// Only the characters the SAP rules allow reach a field that goes into SAP descriptions.
        /// </summary>
        private void SapCharactersOnly(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
            // Control keys pass; other characters only when sapCharacters supports them.
            e.Handled |= !char.IsControl(e.KeyChar) && !sapCharacters.IsSupported(e.KeyChar);
        }

        private void projectNameTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
        }

        private void operatingTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
        }

        private void txtEqReviewComments_KeyPress(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
        }

        private void txtObjectType_KeyPress(object sender, KeyPressEventArgs e)
        {
            SapCharactersOnly(sender, e);
        }

        private void txtDocumentName_KeyPress(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
        }

        private void txtEquipType_KeyPress(object sender, KeyPressEventArgs e)
        {
            SapCharactersOnly(sender, e);
        }

        private void txtEquipModel_KeyPress(object sender, KeyPressEventArgs e)
        {
            SapCharactersOnly(sender, e);
        }

        private void txtUnitNr_KeyPress(object sender, KeyPressEventArgs e)
        {
            SapCharactersOnly(sender, e);
        }

        private void txtEquipPenaltyCosts_KeyPress(object sender, KeyPressEventArgs e)
        {
            DigitsOnly(sender, e);
        }

        private void txtSAPMMArTNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            DigitsOnly(sender, e);
        }

        private void mskSpArticleNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
        }

        private void txtSpReviewComments_KeyPress(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
        }

        private void txtEPCArtNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
        }

        private void cmbSPEquipManuName_KeyPress(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
        }

        private void txtSPPosNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
        }

        private void txtSPPartPerUnit_KeyPress(object sender, KeyPressEventArgs e)
        {
            DigitsOnly(sender, e);
        }

        private void txtSPDrawNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
        }

        private void txtSPIRReviewComments_KeyPress(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
        }

        private void txtSpirNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
        }

        private void txtPurchaseOrder_KeyPress(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
        }

        private void txtPlantNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
        }

        private void txtPlant_KeyPress(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
        }

        private void txtSpirDescription_KeyPress(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
        }

        private void txtSupplierRef_KeyPress(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
        }

        private void txtRemarks_KeyPress(object sender, KeyPressEventArgs e)
        {
            NextFieldOnEnter(sender, e);
        }

        /// <summary>
        /// Enter in a web address field opens it.
        /// </summary>
        private void GoOnEnter(object sender, KeyPressEventArgs e, Button go)
        {
            if (e.KeyChar == '\r')
            {
                // Enter presses the field's Go button.
                go.PerformClick();
                e.Handled = true;
            }
        }

        private void txtURLTechSpec_KeyPress(object sender, KeyPressEventArgs e)
        {
            GoOnEnter(sender, e, _CmdGo_0);
        }

        private void txtURLManufDraw_KeyPress(object sender, KeyPressEventArgs e)
        {
            GoOnEnter(sender, e, _CmdGo_1);
        }

        private void txtURLTechManual_KeyPress(object sender, KeyPressEventArgs e)
        {
            GoOnEnter(sender, e, _CmdGo_2);
        }

        private void projectNameTextBox_Validating(object sender, CancelEventArgs e)
        {
            // Each field shows its rule as it is left.
            ShowRule((Control)sender);
        }

        private void operatingTextBox_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtObjectType_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtDocumentName_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtEquipType_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtEquipModel_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtUnitNr_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void mskSpArticleNo_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtSpReviewComments_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtURLTechSpec_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtURLManufDraw_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtURLTechManual_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtEPCArtNo_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtSPPosNo_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtSPPartPerUnit_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtSPDrawNo_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtSpirNo_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtPurchaseOrder_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtPlantNo_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtPlant_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtSpirDescription_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtSupplierRef_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        private void txtRemarks_Validating(object sender, CancelEventArgs e)
        {
            ShowRule((Control)sender);
        }

        /// <summary>
        /// The SAP MM article number must be in the SAP data.
        /// </summary>
        private void txtSAPMMArTNo_Validating(object sender, CancelEventArgs e)
        {
            // Its own error provider keeps this check and ShowRule from overwriting each other's
            // message on the field.
            errorProviderSAPMMArtNo.SetError(txtSAPMMArTNo, baseTablesBus.CheckSAPMMArticleNumber(txtSAPMMArTNo.Text));
        }

        private void sparepartBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            // A change in a bound item marks the pane dirty outside loading.
            Changed();
        }

        private void equipBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void spareAdviceBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void spareSpirEquipBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void spareSupplierBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void spirBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void txtSPOrgManuPartNo_TextChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void projectNameTextBox_TextChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void operatingTextBox_TextChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void txtEqReviewComments_TextChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void txtObjectType_TextChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void txtEPCArtNo_TextChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void txtUserDef2_TextChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void txtUserDef1_TextChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void txtSPEquipManuPartNo_TextChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void lblSPDeliveryTime_TextChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void lblSPUnitPrice_TextChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void txtSpDescription_TextChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void lblDeliveTimeType_TextChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void lblCurrency_TextChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void txtSPIRReviewComments_TextChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void txtPlantNo_TextChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void txtPlant_TextChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void cmbEquipSupp_TextChanged(object sender, EventArgs e)
        {
            Changed();
        }

        private void txtSpReviewComments_TextChanged(object sender, EventArgs e)
        {
            Changed();
        }

        /// <summary>
        /// The number of units decides the unit rows; saving brings them in line.
        /// </summary>
        private void txtNumberOfUnits_TextChanged(object sender, EventArgs e)
        {
            // Only marks the pane dirty; SaveEquipment brings the unit rows in line.
            Changed();
        }

        /// <summary>
        /// Shows the abbreviated name of the original manufacturer.
        /// </summary>
        private void txtSPOrgManuName_TextChanged(object sender, EventArgs e)
        {
            Changed();
            // The abbreviation is looked up by the typed name at every change.
            txtSPOrgMfcAbbrevName.Text = baseTablesBus.GetOrigSpareManufAbbrevName(txtSPOrgManuName.Text);
        }

        private string Abbreviation(object companyId)
        {
            // getAbbrev is asked only for an int id; its third element is shown, and an id of
            // another type or a shorter list gives an empty text.
            System.Collections.ArrayList abbreviation = companyId is int ? baseTablesBus.getAbbrev((int)companyId) : null;
            return abbreviation != null && abbreviation.Count > 2 ? abbreviation[2].ToString() : string.Empty;
        }

        /// <summary>
        /// Shows the abbreviated name of the equipment manufacturer of the spare part.
        /// </summary>
        private void cmbSPEquipManuName_TextChanged(object sender, EventArgs e)
        {
            Changed();
            txtSPEqMfcAbbrevName.Text = Abbreviation(cmbSPEquipManuName.SelectedValue);
        }

        private void cmbSPEquipManuName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                // Delete and Backspace are suppressed, so the manufacturer can be picked but not
                // erased.
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// The manufacturer name in the read-only text box follows the list.
        /// </summary>
        private void cmbEquipManuf_SelectedValueChanged(object sender, EventArgs e)
        {
            Changed();
            // The text box's TextChanged then shows the abbreviation.
            txtEquipmentManufacturer.Text = cmbEquipManuf.Text;
        }

        /// <summary>
        /// Shows the abbreviated name of the equipment manufacturer.
        /// </summary>
        private void txtEquipmentManufacturer_TextChanged(object sender, EventArgs e)
        {
            txtAbrevMfcName.Text = Abbreviation(cmbEquipManuf.SelectedValue);
        }

        /// <summary>
        /// A disabled list shows as a read-only text box in its place.
        /// </summary>
        private static void ShowTextForDisabledList(ComboBox combo, TextBox box)
        {
            // The text box takes the list's text and stands in its place when the list is
            // disabled; it stays read-only.
            box.Text = combo.Text;
            box.ReadOnly = true;
            box.Visible = !combo.Enabled;
            combo.Visible = combo.Enabled;
        }

        private void cmbEquipClassif_EnabledChanged(object sender, EventArgs e)
        {
            ShowTextForDisabledList(cmbEquipClassif, lblClassification);
        }

        private void cmbEquipManuf_EnabledChanged(object sender, EventArgs e)
        {
            ShowTextForDisabledList(cmbEquipManuf, txtEquipmentManufacturer);
        }

        private void cmbEquipSupp_EnabledChanged(object sender, EventArgs e)
        {
            ShowTextForDisabledList(cmbEquipSupp, txtEquipmentSupplier);
        }

        /// <summary>
        /// The contact person of the chosen supplier.
        /// </summary>
        private void cmbEquipSupp_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtEquipmentSupplier.Text = cmbEquipSupp.Text;
            DataRowView company = cmbEquipSupp.SelectedItem as DataRowView;
            // The supplier's focal point fills the contact label only on a user's choice, not
            // while binding.
            if (!loading && company != null)
            {
                lblContactPerson.Text = company["FOCALPOINT"].ToString();
            }
        }

        private void lblContactPerson_TextChanged(object sender, EventArgs e)
        {
            Spir spir = spirBindingSource.Current as Spir;
            if (!loading && spir != null)
            {
                // The label is the way the contact reaches the SPIR, whether typed or taken from
                // the supplier.
                spir.FocalPointSuppl = lblContactPerson.Text;
            }
        }

        private void txtSAPMMArTNo_TextChanged(object sender, EventArgs e)
        {
            Sparepart part = sparepartBindingSource.Current as Sparepart;
            if (!loading && part != null)
            {
                // The SAP number is not bound, so the typed text is written here, outside loading.
                part.SAPMMArtNo = txtSAPMMArTNo.Text;
            }
        }

        private void cmbSparePartIndicator_SelectedValueChanged(object sender, EventArgs e)
        {
            Sparepart part = sparepartBindingSource.Current as Sparepart;
            // A null selected value, as when no row matches, leaves the part unchanged.
            if (!loading && part != null && cmbSparePartIndicator.SelectedValue != null)
            {
                part.TypeIndicator = cmbSparePartIndicator.SelectedValue.ToString();
            }
        }

        private void cmbMaterialGroup_SelectedValueChanged(object sender, EventArgs e)
        {
            Sparepart part = sparepartBindingSource.Current as Sparepart;
            if (!loading && part != null && cmbMaterialGroup.SelectedValue != null)
            {
                part.Material = cmbMaterialGroup.SelectedValue.ToString();
            }
        }

        /// <summary>
        /// A bulk item has no serial and tag numbers.
        /// </summary>
        private void chkBulkItem_CheckedChanged(object sender, EventArgs e)
        {
            Changed();
            // A bulk item's unit grid is disabled.
            grdEquipSerNumbers.Enabled = !chkBulkItem.Checked;
        }

        /// <summary>
        /// Leaving the equipment pane ends an edit of the unit rows.
        /// </summary>
        private void fraEquipment_Leave(object sender, EventArgs e)
        {
            // Ends the edit of the unit grid so its last cell is not lost when focus leaves the
            // pane.
            grdEquipSerNumbers.EndEdit();
        }

        /// <summary>
        /// The SPIR pane opens on its description.
        /// </summary>
        private void fraSpir_VisibleChanged(object sender, EventArgs e)
        {
            if (fraSpir.Visible)
            {
                // Each time the SPIR pane appears, its description gets the focus.
                txtSpirDescription.Select();
            }
        }

        #endregion
    }
}
