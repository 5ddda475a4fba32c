/*
 * Edits the supplier or advisor advice for the spare parts of one SPIR, one part at a time. Load
 * decides from the build which inputs are enabled or visible, fills the SPIR combo box and calls
 * ShowSpir, which builds one tree node per part and tags each node with the SP that LoadPart read.
 * Selecting a node runs BeforeSelect, where SaveCurrent must succeed, and then AfterSelect, where
 * ShowPart points the binding sources at that node's SP and sets the shared fields current and
 * partNode together. The loading flag stays raised while code fills controls, so the combo box
 * handlers ignore those changes. Merge, unmerge, duplicate and SAP actions first save, then call
 * the business layer, then use ReloadCurrent to read the part back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Espir_Properties;
using ObmeRex;
using ObmeRex.Searching;

namespace Rentetix
{
    /// <summary>
    /// The spare part advice of one SPIR: the tree lists the SPIR's spare parts (each with the
    /// equipment it is installed in), the fields show the selected part and its advice. Leaving an
    /// item saves it. The supplier build edits the supplier advice; the advisor build edits the
    /// advisor advice and stock data and merges, unmerges and SAP-matches parts.
    /// </summary>
    public partial class mdiSpAdvice
    {
        /// <summary>
        /// Owns the tooltip created in the constructor, so Dispose releases it together with the
        /// designer components.
        /// </summary>
        private IContainer components;
        private Label lblDeliveryTimeType, lblTotalSparePartsInstalled, lblTotalSpares, lblLastPriceUpdate, lblLastPriceUpdateInput, lblSpDeliveryTime, lblDateFormat, lblUnitPriceType, lblSpUnitPrice, lblDeliveryTime, lblUnitPrice, lblDescription, lblNameManufacturer, lblOrgManufacturerPartNo, lblEquipmentNameManufacturer, lblEquipmentPartNo, lblOrginalManufacturer, lblEquipmentManufacturer, lblSpirNo, lblSupplierRef, labelSpirNo, lblSpirDescription, lblTotalsparesSup, lblCommission, lblInitial, lblNormalOperation, lblUoM, lblSAPMMArticleNo, lblEPCCommission, lblEPCNormalOperation, lblEPCInitial, lblEPC, lblEPCArticleNo, lblAdvisorCommission, lblSupplierCommission, lblEmergencyStock, lblMinimumStock, lblSparePartIndicator, lblTotalNoOfPartsInstalled, lblTotalsparesAdv, lblSPIndicator, lblAdvisorNormalOperation, lblAdvisorInitial, lblSupplierNormalOperation, lblSupplierInitial, lblOrderQuantity, lblArticleNo, lblAdvisor, lblSupplier, lblSparepartindicatorInput, lblTypeIndicator;
        private BindingSource spareSupplierBindingSource, sparepartBindingSource, spirBindingSource, sparepartAdviceBindingSource, spareSpirEquipBindingSource;
        private Components.EspirTextBox txtEqOrgPartno, txtOrgmanName, txtEQmanName, txtEqmanPartno, txtSpDescription, txtSupplRef, txtSupInitial, txtSupNormOper, txtSupCommis, txtSAPMMArtNo, txtEPCNorm, txtEPCInit, txtEPCComm, txtEPCArtNo, txtEmergencyStock, txtMinimalStock, txtOrderqty, txtAdvNormOper, txtAdvInit, txtAdvCommis, txtSuppNormOper, txtSuppInit, txtSuppCommis, txtSupplRefPO;
        private ImageList ImageList;
        private Button cmdMatch, cmdOk, cmdCancel, btnSaveNext, btnCopy, cmdUnmerge, cmdDuplicateTest, btnSAP;
        private TreeView SpTreeview;
        private GroupBox SparePartInformation, SpirInformation, SparePartAdvice, SpartPartAdvice, grpbxSharingScope;
        private ComboBox cmbSpirDescription, cmbTypeIndicator, cmbPartIndicator;
        private Panel fraAdvisor;
        private Components.VistaGrid dgvSparePartAdvice;
        private RadioButton rbScopeDatabase, rbScopeRegion, rbScopeProject;
        private PictureBox pbSAPMatch;
        private MaskedTextBox mskArtNo;
        private ErrorProvider errorProviderSparePart, errorProviderSparePartAdvice, errorProviderGeneral, errorProviderAdvisorGrid, errorProviderSAPMMArtno;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem copyToolStripMenuItem, pasteCtrlVToolStripMenuItem;

        private readonly SPBus spBus = new SPBus();
        private readonly SparePartBus sparePartBus = new SparePartBus();
        private readonly SpareAdviceBus spareAdviceBus = new SpareAdviceBus();
        private readonly SpirBus spirBus = new SpirBus();
        private readonly EquipmentBus equipmentBus = new EquipmentBus();
        private readonly BaseTablesBus baseTablesBus = new BaseTablesBus();
        /// <summary>
        /// Every message and question on this screen goes through this callback by way of Ask and
        /// Inform.
        /// </summary>
        private readonly DecisionRequired decide;
        private readonly ToolTip toolTip;
        /// <summary>
        /// The start IDs are used only by Load, to pick the first SPIR and part.
        /// </summary>
        private readonly int startSpirID;
        private readonly int startSparePartID;
        /// <summary>
        /// Set once in Load from the starting SPIR, and used by every merge, article number and
        /// duplicate call; the combo box lists only SPIRs of this project.
        /// </summary>
        private string projectCode;
        /// <summary>
        /// The SPIR on show, replaced by each ShowSpir call.
        /// </summary>
        private Spir spir;
        /// <summary>
        /// The top-level node of the part on show and its tagged SP; ShowPart sets both, and both
        /// are null when no part is shown.
        /// </summary>
        private TreeNode partNode;
        private SP current;
        /// <summary>
        /// The article number when mskArtNo was entered; null after a change has been handled, so a
        /// later Leave without a new Enter does nothing.
        /// </summary>
        private string oldArticleNo;
        /// <summary>
        /// True while code fills controls, so the SPIR and type indicator handlers do not save,
        /// switch or write back the values being set.
        /// </summary>
        private bool loading;

        /// <summary>
        /// Opens the advice of a spare part within a SPIR. The business layer's questions go to
        /// decide and its progress to showProgress (the main window's ShowUserDecisions and
        /// ShowProgress).
        /// </summary>
        public mdiSpAdvice(int spirID, int sparePartID, DecisionRequired decide, ProgressIndication showProgress)
        {
            // InitializeComponent has to run first, because it creates the components container
            // that the tooltip is added to.
            InitializeComponent();
            toolTip = new ToolTip(components);
            startSpirID = spirID;
            startSparePartID = sparePartID;
            this.decide = decide;
            // Only spBus reports progress; sparePartBus only asks questions, and the other buses
            // get neither callback.
            spBus.OnDecisionRequired += decide;
            spBus.OnProgressIndication += showProgress;
            sparePartBus.OnDecisionRequired += decide;
        }

        /// <summary>
        /// Releases the components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void mdiSpAdvice_Load(object sender, EventArgs e)
        {
            // Raised so that filling and selecting in the SPIR combo box does not trigger its
            // save-and-switch handler.
            loading = true;
            Control[] supplierInputs = { txtSuppInit, txtSuppNormOper, txtSuppCommis };
            foreach (Control input in supplierInputs.Concat(new Control[] { txtAdvInit, txtAdvNormOper, txtAdvCommis, txtEPCInit, txtEPCNorm, txtEPCComm, txtOrderqty, txtEmergencyStock, txtMinimalStock, mskArtNo, cmbTypeIndicator }))
            {
                // txtOrderqty is always enabled, the three supplier fields are enabled only in the
                // supplier build, and every other listed input only in the advisor build; so in a
                // supplier build txtSuppInit is editable and txtAdvInit is not.
                input.Enabled = input == txtOrderqty || (supplierInputs.Contains(input) ? CurrentBuild.IsSupplierBuild : CurrentBuild.IsAdvisorBuild);
                // An edit reaches its entity at once, so the entity's dirty flag and rules tell what changed.
                foreach (Binding binding in input.DataBindings)
                {
                    binding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
                }
            }
            // The advisor tools (merge, unmerge, duplicates, SAP, copy, scope and advisor panel)
            // are hidden in the supplier build.
            foreach (Control advisorOnly in new Control[] { fraAdvisor, grpbxSharingScope, cmdMatch, cmdUnmerge, cmdDuplicateTest, btnSAP, btnCopy })
            {
                advisorOnly.Visible = CurrentBuild.IsAdvisorBuild;
            }
            // Called explicitly because setting Enabled to its current value raises no
            // EnabledChanged event, and the combo box or label still has to be chosen.
            ShowTypeIndicatorControl();
            // Gives every text box on the form, including those in nested containers, the copy and
            // paste menu.
            AttachContextMenu(Controls);
            cmbTypeIndicator.DisplayMember = "Description";
            cmbTypeIndicator.ValueMember = "Index";
            // The display and value members are set before the data source, so SelectedValue means
            // the Index column, which ShowPart matches against the part's TypeIndicator.
            cmbTypeIndicator.DataSource = baseTablesBus.getTypeIndicator();

            // Read here only for its project code; ShowSpir reads the SPIR again.
            Spir startSpir = spirBus.getFullSpir(startSpirID);
            projectCode = startSpir.ProjectCode;
            cmbSpirDescription.DisplayMember = "SpirDescrip";
            // A null list is treated as empty.
            foreach (Spir listed in spirBus.getTreeviewSpirs(projectCode) ?? new SpirList())
            {
                cmbSpirDescription.Items.Add(listed);
            }
            // Matched by ID because the listed SPIRs are different objects from startSpir; when
            // the start SPIR is not in the project's list, it is added and selected below.
            cmbSpirDescription.SelectedItem = cmbSpirDescription.Items.Cast<Spir>().FirstOrDefault(listed => listed.SpirID == startSpirID);
            if (cmbSpirDescription.SelectedItem == null)
            {
                cmbSpirDescription.SelectedIndex = cmbSpirDescription.Items.Add(startSpir);
            }
            // Loading is cleared before the radio button is checked; its CheckedChanged runs
            // SetScope, whose LoadMatches does nothing yet because no part is current.
            loading = false;
            (ESPIR_Environment.MergeScope == MergedSharingScope.Project ? rbScopeProject : ESPIR_Environment.MergeScope == MergedSharingScope.Region ? rbScopeRegion : rbScopeDatabase).Checked = true;

            // An empty tree means none of the SPIR's parts is installed in any equipment; Close is
            // queued with BeginInvoke so it runs after Load has returned rather than inside it.
            ShowSpir(startSpirID, startSparePartID);
            if (SpTreeview.Nodes.Count == 0)
            {
                Inform(ESPIRText.AdviceScreenCannotOpen);
                BeginInvoke(new MethodInvoker(Close));
            }
        }

        private void mdiSpAdvice_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close without OK that has dirty advice or part data asks; any answer other
            // than "Yes", null included, keeps the form open.
            if (DialogResult != DialogResult.OK && current != null && (current.SpareAdvices.IsDirty || current.SpareParts.IsDirty)
                && Ask(ESPIRText.DialogCancelMessageUnsavedChanges, DecisionEventArgs.CYButtons.YesNo) != "Yes")
            {
                e.Cancel = true;
            }
        }

        #region Buttons

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // The form closes only when the save passed validation; otherwise SaveCurrent has
            // already listed the broken rules.
            if (SaveCurrent())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnSaveNext_Click(object sender, EventArgs e)
        {
            // Selecting the next node runs BeforeSelect, which calls SaveCurrent again; by then
            // nothing is dirty, so it only validates. On the last node the part is saved and the
            // selection stays.
            if (partNode != null && SaveCurrent() && partNode.NextNode != null)
            {
                SpTreeview.SelectedNode = partNode.NextNode;
            }
        }

        /// <summary>
        /// Takes the supplier's advice over as the advisor's advice.
        /// </summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            if (current == null)
            {
                return;
            }
            // The copy only changes the entity; it is written when the part is saved, as for any
            // edit.
            SpareAdvice advice = current.SpareAdvices;
            advice.AdvInit = advice.SupplInit;
            advice.AdvNorm = advice.SupplNorm;
            advice.AdvCom = advice.SupplCom;
            RefreshNodeIcon();
        }

        /// <summary>
        /// Merges the parts selected in the grid into the article number of the current part.
        /// </summary>
        private void cmdMatch_Click(object sender, EventArgs e)
        {
            // Saving first makes the business layer merge the stored data, and a failed validation
            // stops the merge.
            if (current == null || !SaveCurrent())
            {
                return;
            }
            string leadingArticleNo = current.SpareParts.AdvArtNo;
            // For example, with leading number A1 and selected rows holding A1, B2, an empty
            // number and B2 again, only B2 is merged, once, into A1.
            foreach (string articleNo in SelectedGridRows().Select(row => row["AdvArtNo"].ToString()).Where(no => no.Length > 0 && no != leadingArticleNo).Distinct().ToList())
            {
                sparePartBus.MergeSpareParts(leadingArticleNo, articleNo, projectCode);
            }
            // A merge changes the part's stored data, so it is read again and its icon and fields
            // are redrawn.
            ReloadCurrent();
        }

        /// <summary>
        /// Unmerges the current part from its collection under a new auto-coded article number.
        /// </summary>
        private void cmdUnmerge_Click(object sender, EventArgs e)
        {
            if (current == null || !SaveCurrent())
            {
                return;
            }
            // An empty number means none could be made, and then nothing is unmerged.
            string newArticleNo = sparePartBus.GetNewAutoCodedArticleNumber(projectCode);
            if (newArticleNo.Length > 0)
            {
                sparePartBus.UnmergeSP_GUI(current.SpareParts.SparepartID, newArticleNo, false, projectCode, current.SpareParts.AdvArtNo);
                ReloadCurrent();
            }
        }

        /// <summary>
        /// Lists the article numbers used by more than one unmerged part and offers to merge them.
        /// </summary>
        private void cmdDuplicateTest_Click(object sender, EventArgs e)
        {
            if (!SaveCurrent())
            {
                return;
            }
            // The full list is checked first; the grid then shows the detail table from spBus.
            if (sparePartBus.GetDuplicateAdvArtNoList_Full(projectCode).Count == 0)
            {
                Inform("No duplicate article numbers that are not merged were found.");
                return;
            }
            DataTable duplicates = spBus.GetDoubleArtNos(ESPIR_Environment.RegionCode, projectCode);
            dgvSparePartAdvice.DataSource = duplicates;
            // Only rows whose Editable column reads exactly "true" are offered for merging, each
            // article number once.
            List<string> articleNos = duplicates.Rows.Cast<DataRow>().Where(row => row["Editable"].ToString() == "true").Select(row => row["AdvArtNo"].ToString()).Distinct().ToList();
            if (articleNos.Count == 0 || Ask(ESPIRText.MergeSpareParts + "?" + Environment.NewLine + string.Join(Environment.NewLine, articleNos.ToArray()), DecisionEventArgs.CYButtons.YesNo) != "Yes")
            {
                return;
            }
            // The compound &= still calls every merge after one has failed, but a single failure
            // suppresses the success message.
            bool merged = true;
            foreach (string articleNo in articleNos)
            {
                merged &= sparePartBus.MergeDuplicateAdvArtNo(articleNo, projectCode, false);
            }
            if (merged)
            {
                Inform(ESPIRText.DuplicateArticleNoSuccessfullyMerged);
            }
            // Reloaded whether or not the user merged, because the grid now holds the duplicates
            // table instead of the matches.
            ReloadCurrent();
        }

        /// <summary>
        /// Searches SAP's material master for the part's manufacturer part number and gives the
        /// part's merged collection the SAP MM article number found.
        /// </summary>
        private void btnSAP_Click(object sender, EventArgs e)
        {
            // When GetAllMergedSpareParts returns null the button silently does nothing.
            if (current == null || !SaveCurrent() || spBus.GetAllMergedSpareParts(current.SpareParts.AdvArtNo, projectCode) == null)
            {
                return;
            }
            // Only the manufacturer order number is given as a search criterion; all the other
            // criteria are empty strings.
            List<ISAPDataFinder> finders = SAPDataFinderFactory.Create(string.Empty, string.Empty, string.Empty, current.SpareParts.ManuFactOrderNo,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            // Each finder runs its search before the merger combines their results.
            finders.ForEach(finder => finder.Find());
            List<FoundSAPDataRecord> found = SAPDataResultMergerFactory.Create(SAPDataResultMergerFactory.SAPDataResultMergerTypes.BasicMerge, finders.ToArray()).Merge();
            // Only a single hit is applied; for example 3 hits give "3 SAP items were found ..."
            // and nothing changes.
            if (found.Count != 1)
            {
                Inform(string.Format("{0} SAP items were found for part number '{1}'; please use Find SAP Data.", found.Count, current.SpareParts.ManuFactOrderNo));
                return;
            }
            // The SAP number is set for the part's whole merged collection in this project, not
            // just for this part.
            sparePartBus.UpdateSAPMMMergedPartsInProject(current.SpareParts.SparepartID, current.SpareParts.AdvArtNo, found[0].MaterialNumber, projectCode);
            ReloadCurrent();
            // Set after ReloadCurrent because ShowPart clears this error provider.
            errorProviderSAPMMArtno.SetError(txtSAPMMArtNo, baseTablesBus.CheckSAPMMArticleNumber(found[0].MaterialNumber));
        }

        private void rbScopeDatabase_CheckedChanged(object sender, EventArgs e)
        {
            // Each radio button raises CheckedChanged both when checked and when unchecked;
            // SetScope acts only for the checked one.
            SetScope(rbScopeDatabase, MergedSharingScope.Database);
        }

        private void rbScopeRegion_CheckedChanged(object sender, EventArgs e)
        {
            SetScope(rbScopeRegion, MergedSharingScope.Region);
        }

        private void rbScopeProject_CheckedChanged(object sender, EventArgs e)
        {
            SetScope(rbScopeProject, MergedSharingScope.Project);
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Falls back to the focused control when the menu has no source control.
            Control source = contextMenuStrip1.SourceControl ?? ActiveControl;
            if (source is TextBoxBase)
            {
                ((TextBoxBase)source).Copy();
            }
            else if (source == dgvSparePartAdvice && dgvSparePartAdvice.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                // The grid copies only when cells are selected, using its own clipboard format of
                // the selection.
                Clipboard.SetDataObject(dgvSparePartAdvice.GetClipboardContent());
            }
        }

        private void pasteCtrlVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TextBoxBase target = (contextMenuStrip1.SourceControl ?? ActiveControl) as TextBoxBase;
            // Pasting is refused into disabled or read-only boxes, so build-locked fields stay
            // unchanged.
            if (target != null && target.Enabled && !target.ReadOnly)
            {
                target.Paste();
            }
        }

        #endregion

        #region Tree and SPIR

        private void cmbSpirDescription_SelectedIndexChanged(object sender, EventArgs e)
        {
            Spir chosen = cmbSpirDescription.SelectedItem as Spir;
            // Ignored while code sets the selection, before the first SPIR is shown, and when the
            // same SPIR is chosen again.
            if (loading || chosen == null || spir == null || chosen.SpirID == spir.SpirID)
            {
                return;
            }
            if (SaveCurrent())
            {
                // Part ID 0 matches no node key, so the new SPIR opens at its first part.
                ShowSpir(chosen.SpirID, 0);
                return;
            }
            // When the save fails, the combo box goes back to the SPIR still on show, with loading
            // raised so this handler does not run again.
            loading = true;
            cmbSpirDescription.SelectedItem = cmbSpirDescription.Items.Cast<Spir>().First(listed => listed.SpirID == spir.SpirID);
            loading = false;
        }

        /// <summary>
        /// Lists the equipment a part is installed in when its node is first expanded.
        /// </summary>
        private void SpTreeview_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            SP part = e.Node.Tag as SP;
            // Only the single untagged placeholder child triggers a fill; filled children carry an
            // Equipment tag, so a part installed in exactly one equipment is not read again, and
            // equipment nodes (whose tag is not an SP) are skipped.
            if (part == null || e.Node.Nodes.Count != 1 || e.Node.Nodes[0].Tag != null)
            {
                return;
            }
            e.Node.Nodes.Clear();
            foreach (Equipment equipment in equipmentBus.GetAdviceTreeviewEquipments(part.SpareParts.SparepartID, spir.SpirID))
            {
                // The node shows the equipment as model/type.
                TreeNode child = e.Node.Nodes.Add(equipment.EquipModel + "/" + equipment.EquipType);
                child.Tag = equipment;
                child.ImageKey = child.SelectedImageKey = "EQUIPMENT";
            }
        }

        private void SpTreeview_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Every change of selection, including one made by code, saves first and is cancelled
            // when the part's rules are broken.
            e.Cancel = !SaveCurrent();
        }

        private void SpTreeview_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // An equipment child shows its parent part, so the fields always belong to a top-level
            // part node.
            ShowPart(e.Node.Parent ?? e.Node);
        }

        /// <summary>
        /// Enter moves from the tree to the advice the user edits.
        /// </summary>
        private void SpTreeview_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && current != null)
            {
                (CurrentBuild.IsSupplierBuild ? txtSuppInit : txtAdvInit).Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// F5 reads the SPIR's parts again.
        /// </summary>
        private void SpTreeview_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5 && SaveCurrent())
            {
                // spir.SpirID and the current part ID are read before ShowSpir replaces them, so
                // the refreshed tree reselects the same part.
                ShowSpir(spir.SpirID, current == null ? 0 : current.SpareParts.SparepartID);
            }
        }

        #endregion

        #region Grid

        private void dgvSparePartAdvice_SelectionChanged(object sender, EventArgs e)
        {
            // Mirrors the filter in cmdMatch_Click: there must be a leading article number and at
            // least one selected row with a different, non-empty one.
            cmdMatch.Enabled = current != null && current.SpareParts.AdvArtNo.Length > 0
                && SelectedGridRows().Any(row => row["AdvArtNo"].ToString().Length > 0 && row["AdvArtNo"].ToString() != current.SpareParts.AdvArtNo);
        }

        /// <summary>
        /// A right click selects the cell under the pointer, so the context menu acts on it.
        /// </summary>
        private void dgvSparePartAdvice_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit = dgvSparePartAdvice.HitTest(e.X, e.Y);
            // A hit on a header gives a negative index, which is ignored.
            if (e.Button == MouseButtons.Right && hit.RowIndex >= 0 && hit.ColumnIndex >= 0)
            {
                dgvSparePartAdvice.CurrentCell = dgvSparePartAdvice[hit.ColumnIndex, hit.RowIndex];
            }
        }

        private void dgvSparePartAdvice_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
            {
                // The cursor position is converted to grid coordinates, because Show takes a point
                // relative to the grid.
                contextMenuStrip1.Show(dgvSparePartAdvice, dgvSparePartAdvice.PointToClient(Cursor.Position));
            }
        }

        /// <summary>
        /// The menu key opens the context menu at the current cell.
        /// </summary>
        private void dgvSparePartAdvice_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Apps && dgvSparePartAdvice.CurrentCell != null)
            {
                // Passing false asks for the visible part of the cell, so the menu opens at the
                // cell's top-left corner.
                System.Drawing.Rectangle cell = dgvSparePartAdvice.GetCellDisplayRectangle(dgvSparePartAdvice.CurrentCell.ColumnIndex, dgvSparePartAdvice.CurrentCell.RowIndex, false);
                contextMenuStrip1.Show(dgvSparePartAdvice, cell.Location);
            }
        }

        #endregion

        #region Fields

        private void sparepartBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            // The field bindings update on each change, so this runs on every keystroke and keeps
            // OK and Save & Next in step with the rules.
            ShowValidity();
        }

        private void sparepartAdviceSource_CurrentItemChanged(object sender, EventArgs e)
        {
            ShowValidity();
        }

        private void cmbTypeIndicator_SelectedValueChanged(object sender, EventArgs e)
        {
            // The label always mirrors the combo box text, because it stands in for the combo box
            // when that is hidden.
            lblSparepartindicatorInput.Text = cmbTypeIndicator.Text;
            // Only a user's choice reaches the part; while ShowPart sets the value, loading is
            // raised.
            if (!loading && current != null && cmbTypeIndicator.SelectedValue != null)
            {
                current.SpareParts.TypeIndicator = cmbTypeIndicator.SelectedValue.ToString();
            }
        }

        private void cmbTypeIndicator_EnabledChanged(object sender, EventArgs e)
        {
            ShowTypeIndicatorControl();
        }

        private void txtSAPMMArtNo_TextChanged(object sender, EventArgs e)
        {
            // The SAP match picture is shown only while no SAP number is present; blanks count as
            // empty.
            pbSAPMatch.Visible = txtSAPMMArtNo.Text.Trim().Length == 0;
        }

        private void mskArtNo_Enter(object sender, EventArgs e)
        {
            oldArticleNo = mskArtNo.Text.Trim();
        }

        /// <summary>
        /// A changed article number is checked by the business layer, which may merge or unmerge
        /// the part after asking, and returns the number the part keeps.
        /// </summary>
        private void mskArtNo_Leave(object sender, EventArgs e)
        {
            // Nothing is checked when the number did not change or no Enter recorded an old value.
            if (current == null || oldArticleNo == null || mskArtNo.Text.Trim() == oldArticleNo)
            {
                return;
            }
            Sparepart part = current.SpareParts;
            // The business layer may merge or unmerge after asking, and returns the number the
            // part keeps, which can differ from the typed one; that value goes to the part and
            // back into the box.
            part.AdvArtNo = spBus.CheckSparePartAdvArtNo(part, part.SparepartID, mskArtNo.Text.Trim(), oldArticleNo, projectCode, current.SpareSpirEquips.SpirEquipID);
            mskArtNo.Text = part.AdvArtNo;
            // Cleared so that a second Leave without a new Enter does not check again.
            oldArticleNo = null;
        }

        private void txtSuppInit_Validated(object sender, EventArgs e)
        {
            // Each advice quantity refreshes the part's icon once its edit is validated.
            RefreshNodeIcon();
        }

        private void txtSuppNormOper_Validated(object sender, EventArgs e)
        {
            RefreshNodeIcon();
        }

        private void txtSuppCommis_Validated(object sender, EventArgs e)
        {
            RefreshNodeIcon();
        }

        private void txtAdvInit_Validated(object sender, EventArgs e)
        {
            RefreshNodeIcon();
        }

        private void txtAdvNormOper_Validated(object sender, EventArgs e)
        {
            RefreshNodeIcon();
        }

        private void txtAdvCommis_Validated(object sender, EventArgs e)
        {
            RefreshNodeIcon();
        }

        private void txtOrderqty_Leave(object sender, EventArgs e)
        {
            // Digits-only typing does not catch pasted text, so it is stripped on leaving; for
            // example "12a3" becomes "123".
            KeepDigits(txtOrderqty);
            RefreshNodeIcon();
        }

        private void txtEmergencyStock_Leave(object sender, EventArgs e)
        {
            KeepDigits(txtEmergencyStock);
        }

        private void txtMinimalStock_Leave(object sender, EventArgs e)
        {
            KeepDigits(txtMinimalStock);
        }

        /// <summary>
        /// Each quantity box accepts only digits and backspace from the keyboard.
        /// </summary>
        private void txtSuppInit_KeyPress(object sender, KeyPressEventArgs e)
        {
            DigitsOnly(e);
        }

        private void txtSuppNormOper_KeyPress(object sender, KeyPressEventArgs e)
        {
            DigitsOnly(e);
        }

        private void txtSuppCommis_KeyPress(object sender, KeyPressEventArgs e)
        {
            DigitsOnly(e);
        }

        private void txtAdvInit_KeyPress(object sender, KeyPressEventArgs e)
        {
            DigitsOnly(e);
        }

        private void txtAdvNormOper_KeyPress(object sender, KeyPressEventArgs e)
        {
            DigitsOnly(e);
        }

        private void txtAdvCommis_KeyPress(object sender, KeyPressEventArgs e)
        {
            DigitsOnly(e);
        }

        private void txtEPCInit_KeyPress(object sender, KeyPressEventArgs e)
        {
            DigitsOnly(e);
        }

        private void txtEPCNorm_KeyPress(object sender, KeyPressEventArgs e)
        {
            DigitsOnly(e);
        }

        private void txtEPCComm_KeyPress(object sender, KeyPressEventArgs e)
        {
            DigitsOnly(e);
        }

        private void txtOrderqty_KeyPress(object sender, KeyPressEventArgs e)
        {
            DigitsOnly(e);
        }

        private void txtEmergencyStock_KeyPress(object sender, KeyPressEventArgs e)
        {
            DigitsOnly(e);
        }

        private void txtMinimalStock_KeyPress(object sender, KeyPressEventArgs e)
        {
            DigitsOnly(e);
        }

        // The read-only fields show their whole text as a tooltip, as the boxes are narrow.

        private void lblDeliveryTimeType_TextChanged(object sender, EventArgs e)
        {
            ShowFullText(sender);
        }

        private void txtEqOrgPartno_TextChanged(object sender, EventArgs e)
        {
            ShowFullText(sender);
        }

        private void lblLastPriceUpdate_TextChanged(object sender, EventArgs e)
        {
            ShowFullText(sender);
        }

        private void txtOrgmanName_TextChanged(object sender, EventArgs e)
        {
            ShowFullText(sender);
        }

        private void txtEqmanPartno_TextChanged(object sender, EventArgs e)
        {
            ShowFullText(sender);
        }

        private void txtSpDescription_TextChanged(object sender, EventArgs e)
        {
            ShowFullText(sender);
        }

        private void lblSpDeliveryTime_TextChanged(object sender, EventArgs e)
        {
            ShowFullText(sender);
        }

        private void lblUnitPriceType_TextChanged(object sender, EventArgs e)
        {
            ShowFullText(sender);
        }

        private void lblSpUnitPrice_TextChanged(object sender, EventArgs e)
        {
            ShowFullText(sender);
        }

        private void txtSupplRef_TextChanged(object sender, EventArgs e)
        {
            ShowFullText(sender);
        }

        private void lblSpirNo_TextChanged(object sender, EventArgs e)
        {
            ShowFullText(sender);
        }

        private void txtEPCArtNo_TextChanged(object sender, EventArgs e)
        {
            ShowFullText(sender);
        }

        private void mskArtNo_TextChanged(object sender, EventArgs e)
        {
            ShowFullText(sender);
        }

        private void lblSparepartindicator_TextChanged(object sender, EventArgs e)
        {
            ShowFullText(sender);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Shows the SPIR and its parts, selecting the given part (or the first).
        /// </summary>
        private void ShowSpir(int spirID, int sparePartID)
        {
            // The part fields are cleared before the tree is rebuilt, so the BeforeSelect raised
            // by the new selection finds nothing to save; callers save before calling this.
            spir = spirBus.getFullSpir(spirID);
            spirBindingSource.DataSource = spir;
            current = null;
            partNode = null;
            SpTreeview.Nodes.Clear();
            // Column 0 holds the part ID, and Distinct keeps repeated IDs to one node each.
            foreach (int id in spBus.GetUniqueSparesPartIdsInSpir(spirID).Rows.Cast<DataRow>().Select(row => Convert.ToInt32(row[0])).Distinct())
            {
                SP part = LoadPart(id);
                // Parts installed in no equipment of this SPIR get no node.
                if (part != null)
                {
                    // The node key is the part ID as text, which Find uses below to locate the
                    // start part.
                    TreeNode node = SpTreeview.Nodes.Add(id.ToString(), part.SpareParts.SpareDescr);
                    node.Tag = part;
                    sparePartBus.determineSPIcon(node, part);
                    // Placeholder until BeforeExpand lists the equipment.
                    node.Nodes.Add(string.Empty);
                }
            }
            TreeNode[] start = SpTreeview.Nodes.Find(sparePartID.ToString(), false);
            // Find searches only the top level; no match, such as ID 0, falls back to the first
            // node, and an empty tree gives null.
            SpTreeview.SelectedNode = start.Length > 0 ? start[0] : SpTreeview.Nodes.Cast<TreeNode>().FirstOrDefault();
            if (SpTreeview.SelectedNode == null)
            {
                // With no node selected, no AfterSelect clears the fields, so that is done
                // explicitly.
                ShowPart(null);
            }
        }

        /// <summary>
        /// Reads a part of the SPIR through the first equipment it is installed in; null when it is
        /// installed nowhere.
        /// </summary>
        private SP LoadPart(int sparePartID)
        {
            // The part's SPIR data is read through the first of its equipments.
            EquipmentList equipments = equipmentBus.GetAdviceTreeviewEquipments(sparePartID, spir.SpirID);
            if (equipments.Count == 0)
            {
                return null;
            }
            SP part = spBus.GetFullSP(spir.SpirID, equipments[0].SpirEquipID, sparePartID);
            // A part fresh from the database counts as unchanged, so only edits made on this
            // screen are saved or make closing ask.
            part.SpareParts.IsDirty = part.SpareAdvices.IsDirty = false;
            return part;
        }

        private void ShowPart(TreeNode node)
        {
            // Raised so setting cmbTypeIndicator below does not write the value back into the
            // part.
            loading = true;
            partNode = node;
            current = node == null ? null : (SP)node.Tag;
            // An empty SP stands in when no part is shown, so the bindings show blank fields
            // rather than failing on null.
            SP shown = current ?? new SP();
            sparepartBindingSource.DataSource = shown.SpareParts;
            spareSupplierBindingSource.DataSource = shown.SpareSupplier;
            sparepartAdviceBindingSource.DataSource = shown.SpareAdvices;
            spareSpirEquipBindingSource.DataSource = shown.SpareSpirEquips;
            // These fields are not bound and are filled by hand from the part.
            txtEQmanName.Text = current == null ? string.Empty : baseTablesBus.getCompanyName(shown.SpareSupplier.CompanyID);
            txtSAPMMArtNo.Text = shown.SpareParts.SAPMMArtNo;
            txtEPCArtNo.Text = shown.SpareSupplier.EPCArtNo;
            lblUoM.Text = shown.SpareParts.Measure;
            lblTotalsparesAdv.Text = current == null ? string.Empty : spBus.GetTotalSparePartsInSpir(spir.SpirID, shown.SpareParts.SparepartID).ToString();
            cmbTypeIndicator.SelectedValue = shown.SpareParts.TypeIndicator;
            // Only a merged part can be unmerged.
            cmdUnmerge.Enabled = shown.SpareParts.Merged;
            // An SAP number error belongs to the part it was found for, so it is cleared for every
            // part shown.
            errorProviderSAPMMArtno.SetError(txtSAPMMArtNo, string.Empty);
            loading = false;
            // Matches load after loading is cleared, once the new part is current.
            LoadMatches();
        }

        /// <summary>
        /// Reads the current part again after the business layer changed it.
        /// </summary>
        private void ReloadCurrent()
        {
            // With no part on show there is nothing to reload.
            if (partNode == null)
            {
                return;
            }
            SP part = LoadPart(current.SpareParts.SparepartID);
            // When LoadPart returns null, the node keeps its previous SP, but it is still shown
            // again.
            if (part != null)
            {
                partNode.Tag = part;
                sparePartBus.determineSPIcon(partNode, part);
            }
            ShowPart(partNode);
        }

        /// <summary>
        /// The parts that match the current one within the sharing scope (advisor build only).
        /// </summary>
        private void LoadMatches()
        {
            if (CurrentBuild.IsAdvisorBuild && current != null)
            {
                // The grid's matches depend on the current part and the merge scope, so SetScope
                // calls this again after a change.
                dgvSparePartAdvice.DataSource = spBus.GetMatchSpares(current, ESPIR_Environment.RegionCode);
            }
        }

        /// <summary>
        /// Saves the current part's advice and part data when changed; false, with the broken
        /// rules shown, when they are not valid.
        /// </summary>
        private bool SaveCurrent()
        {
            if (current == null)
            {
                // No part shown means nothing to save, which counts as success so navigation goes
                // on.
                return true;
            }
            string errors = Errors();
            // Any broken rule in the advice or the part blocks the save, and with it selection
            // changes, SPIR switches and OK.
            if (errors.Length > 0)
            {
                Inform(ESPIRText.InputFieldsAreRequiredOrIncorrect + Environment.NewLine + errors);
                return false;
            }
            // Each entity is written only when dirty, and its flag is cleared afterwards so the
            // same data is not saved twice.
            if (current.SpareAdvices.IsDirty)
            {
                spareAdviceBus.SaveSpareAdvice(current.SpareAdvices);
                current.SpareAdvices.IsDirty = false;
            }
            if (current.SpareParts.IsDirty)
            {
                spBus.SaveSparePart(current.SpareParts);
                current.SpareParts.IsDirty = false;
            }
            RefreshNodeIcon();
            return true;
        }

        private string Errors()
        {
            // Both entities' errors are joined and trimmed; for example an empty advice error and
            // a part error of "X required" give just "X required", and two empty errors give "".
            return current == null ? string.Empty : (((IDataErrorInfo)current.SpareAdvices).Error + Environment.NewLine + ((IDataErrorInfo)current.SpareParts).Error).Trim();
        }

        private void ShowValidity()
        {
            // OK and Save & Next are enabled only while no rule is broken.
            cmdOk.Enabled = btnSaveNext.Enabled = Errors().Length == 0;
        }

        /// <summary>
        /// The icon tells how far the part's advice is; the OK buttons follow the rules as well.
        /// </summary>
        private void RefreshNodeIcon()
        {
            if (partNode != null)
            {
                // The icon is worked out from current, which belongs to partNode.
                sparePartBus.determineSPIcon(partNode, current);
            }
            ShowValidity();
        }

        private void SetScope(RadioButton scopeButton, MergedSharingScope scope)
        {
            if (scopeButton.Checked)
            {
                // The scope is stored in ESPIR_Environment, which Load reads to check the matching
                // radio button.
                ESPIR_Environment.MergeScope = scope;
                LoadMatches();
            }
        }

        /// <summary>
        /// The type indicator is chosen in the combo box where it may be changed, and shown in the
        /// label in its place otherwise.
        /// </summary>
        private void ShowTypeIndicatorControl()
        {
            cmbTypeIndicator.Visible = cmbTypeIndicator.Enabled;
            lblSparepartindicatorInput.Visible = !cmbTypeIndicator.Enabled;
        }

        private void AttachContextMenu(Control.ControlCollection controls)
        {
            // Recurses into every container, so text boxes inside group boxes and panels get the
            // menu too.
            foreach (Control control in controls)
            {
                if (control is TextBoxBase)
                {
                    control.ContextMenuStrip = contextMenuStrip1;
                }
                AttachContextMenu(control.Controls);
            }
        }

        private IEnumerable<DataRowView> SelectedGridRows()
        {
            // Selected cells are reduced to their distinct bound rows; for example three cells in
            // two rows give two rows, and cells of rows without a DataRowView are skipped.
            return dgvSparePartAdvice.SelectedCells.Cast<DataGridViewCell>().Select(cell => cell.OwningRow.DataBoundItem as DataRowView).Where(row => row != null).Distinct();
        }

        private void ShowFullText(object sender)
        {
            // The tooltip repeats the control's whole current text.
            toolTip.SetToolTip((Control)sender, ((Control)sender).Text);
        }

        /// <summary>
        /// Quantities take digits only; backspace stays allowed.
        /// </summary>
        private static void DigitsOnly(KeyPressEventArgs e)
        {
            // Marking the key handled drops it; '\b' is backspace.
            e.Handled = !char.IsDigit(e.KeyChar) && e.KeyChar != '\b';
        }

        /// <summary>
        /// Drops what a paste brought in besides digits.
        /// </summary>
        private static void KeepDigits(TextBox box)
        {
            box.Text = new string(box.Text.Where(char.IsDigit).ToArray());
        }

        private string Ask(string text, DecisionEventArgs.CYButtons buttons)
        {
            // The form's own Text is passed along with the message, and the callback fills in
            // Answer.
            DecisionEventArgs args = new DecisionEventArgs(Text, text, buttons);
            decide(args);
            // A non-string answer gives null, which every caller treats as not "Yes".
            return args.Answer as string;
        }

        private void Inform(string text)
        {
            // A message with only an OK button; the answer is ignored.
            Ask(text, DecisionEventArgs.CYButtons.OK);
        }

        #endregion
    }
}
