/*
 * Drives the overview window directly against a fresh empty supplier database, with no main
 * window. Each test opens the database and sets the project code before creating the window. It
 * then seeds data through the business classes and shows the window. It picks tree nodes by their
 * text and calls the window's private click handlers and fields by reflection. Results are checked
 * through the business classes and the window's controls. Message boxes raised during a handler
 * are answered by a short timer in Answering, and Dispose disposes the window before closing the
 * shared connection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Espir_Data;
using Espir_Properties;
using ObmeRex;
using Rentetix;
using Xunit;

namespace Espir.Tests
{
    /// <summary>
    /// The overview window over a fresh empty supplier database.
    /// </summary>
    [Collection("Database")]
    public class OverviewTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own window over a freshly
        /// opened database.
        /// </summary>
        private readonly mdiOverview overview;

        /// <summary>
        /// The database must be open before the window is created, and the project code is set on
        /// the settings' static Default instance before construction too.
        /// </summary>
        public OverviewTests()
        {
            TestDatabase.Open();
            // The project the login chose, in the program's own (internal) settings.
            Type settings = typeof(mdiOverview).Assembly.GetType("Rentetix.Properties.Settings");
            settings.GetProperty("ProjectCode").SetValue(settings.GetProperty("Default").GetValue(null), ESPIR_Environment.SupplierDefaultProjectCode);
            overview = new mdiOverview { UserCode = 1 };
        }

        /// <summary>
        /// Called by xUnit after each test; the window is disposed first, while the connection it
        /// may still use is open.
        /// </summary>
        public void Dispose()
        {
            overview.Dispose();
            Database.CloseConnection();
        }

        private TreeView Tree
        {
            get { return Field<TreeView>("SpirTreeView"); }
        }

        /// <summary>
        /// Reads a private instance field of the window by name; a wrong name makes GetField return
        /// null and the call throw, and a wrong T fails the cast.
        /// </summary>
        private T Field<T>(string name)
        {
            return (T)typeof(mdiOverview).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(overview);
        }

        /// <summary>
        /// Calls a private event handler with a null sender and EventArgs.Empty, as a menu or
        /// button click would but without a control behind it.
        /// </summary>
        private void Handler(string name)
        {
            typeof(mdiOverview).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(overview, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Follows the path level by level from the tree's roots, matching each node's text
        /// exactly; every matched node is expanded before its Nodes are searched for the next text.
        /// For example ("REF1 - Pump station", "P-101 - Pump", "Seal") ends at the spare part. The
        /// last node is selected, and the tests read the detail panes right after this.
        /// </summary>
        private TreeNode Node(params string[] path)
        {
            TreeNodeCollection nodes = Tree.Nodes;
            TreeNode node = null;
            foreach (string text in path)
            {
                node = null;
                foreach (TreeNode child in nodes)
                {
                    // Where several children share the text, the last one wins; none leaves node
                    // null and fails the assert.
                    node = child.Text == text ? child : node;
                }
                Assert.NotNull(node);
                node.Expand();
                nodes = node.Nodes;
            }
            Tree.SelectedNode = node;
            return node;
        }

        /// <summary>
        /// Runs the action and answers the first message it shows with the button; returns the message.
        /// </summary>
        private static string Answering(string button, Action action)
        {
            string shown = null;
            // The ticks run on the UI thread while the action sits in a modal message loop; the
            // first modal form found stops the timer, so only one box is answered, and where none
            // appears shown stays null.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal)
                    {
                        timer.Stop();
                        List<Control> controls = new List<Control>();
                        Collect(form, controls);
                        // The first non-empty label is taken as the message text; a box with no
                        // such label, or no button with that text, throws inside the tick.
                        shown = controls.Find(c => c is Label && c.Text.Length > 0).Text;
                        ((Button)controls.Find(c => c is Button && c.Text == button)).PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
            action();
            // Stops the timer where the action showed no box, so it cannot answer a later one.
            timer.Stop();
            return shown;
        }

        /// <summary>
        /// Depth-first, each control before its children, so nested panels' labels and buttons are
        /// found.
        /// </summary>
        private static void Collect(Control parent, List<Control> controls)
        {
            foreach (Control control in parent.Controls)
            {
                controls.Add(control);
                Collect(control, controls);
            }
        }

        /// <summary>
        /// A SPIR with an equipment and a spare part, saved through the business classes.
        /// </summary>
        private static Spir SaveSpir()
        {
            // The node texts the tests look for are SupplRef and description, "REF1 - Pump
            // station", and for equipment model and type, "P-101 - Pump".
            Spir spir = new SpirBus().SaveSpir(new Spir { IsNew = true, ProjectCode = "###S", PurchaseOrder = "PO-100", SupplRef = "REF1", SpirDescrip = "Pump station", Remarks = "FOB", EquipmSuppl = 1 });
            EquipmentBus equipmentBus = new EquipmentBus();
            Equipment equipment = new Equipment { IsNew = true, SpirID = spir.SpirID, EquipModel = "P-101", EquipType = "Pump", NumberUnits = "2", EquipManuf = 1 };
            // One new id serves as both the equipment's own id and its ParentEquip.
            equipment.SpirEquipID = equipment.ParentEquip = equipmentBus.GetUniqueEquipmentID();
            equipmentBus.SaveEquipment(equipment);
            SPBus spBus = new SPBus();
            Sparepart part = spBus.SaveSparePart(new Sparepart { IsNew = true, SpareDescr = "Seal", Manufact = "Acme", ManuFactOrderNo = "S-1", Measure = "EA" });
            SpareSupplier supplier = new SpareSupplier { IsNew = true, SparePartID = part.SparepartID, SupplSPIRID = spir.SpirID, CompanyID = 1, Currency = "USD", SupplOrderNumb = "S-1" };
            // The drawing and position numbers live on this equipment link, which is where the
            // spare part pane's D-1 comes from.
            SpareSpirEquip link = new SpareSpirEquip { IsNew = true, SpirEquipID = equipment.SpirEquipID, SparePartID = part.SparepartID, NoPartsEquip = 2, DrawNo = "D-1", PosNo = "1" };
            spBus.SaveSP(supplier, link, new SpareAdvice { IsNew = true, SpirID = spir.SpirID, SparePartID = part.SparepartID, SPIRItemNo = "1" }, false);
            return spir;
        }

        [Fact]
        public void TreeShowsTheSpirWithItsEquipmentAndSparePart()
        {
            SaveSpir();
            overview.Show();

            // One saved SPIR gives a count of "1"; selecting the spare part fills its drawing
            // number from the link.
            Assert.Equal("1", Field<TextBox>("txtTotalNoOfSPIRS").Text);
            Node("REF1 - Pump station", "P-101 - Pump", "Seal");
            Assert.Equal("D-1", Field<TextBox>("txtSPDrawNo").Text);
        }

        /// <summary>
        /// A spare part edited in its pane is saved by OK; a required field left empty is refused with
        /// the rule's message at the field and nothing is saved.
        /// </summary>
        [Fact]
        public void EditedSparePartIsSavedAndAnEmptyRequiredFieldIsRefused()
        {
            Spir spir = SaveSpir();
            overview.Show();
            TreeNode node = Node("REF1 - Pump station", "P-101 - Pump", "Seal");
            // Equipment nodes carry an Equipment in Tag and spare part nodes an SP, giving the ids
            // for reading back.
            double equipmentId = ((Equipment)node.Parent.Tag).SpirEquipID;
            int partId = ((SP)node.Tag).SpareParts.SparepartID;

            Field<TextBox>("txtSpDescription").Text = "Mechanical seal";
            Field<TextBox>("txtSPPosNo").Text = "7";
            // The first OK saves both edits; the draw number is emptied only afterwards, so the
            // refused second OK must leave D-1 in the database.
            Handler("cmdOk_Click");
            Field<TextBox>("txtSPDrawNo").Text = string.Empty;
            string message = Answering("OK", () => Handler("cmdOk_Click"));

            SP saved = new SPBus().GetFullSP(spir.SpirID, equipmentId, partId);
            Assert.Equal("Mechanical seal", saved.SpareParts.SpareDescr);
            Assert.Equal("7", saved.SpareSpirEquips.PosNo);
            Assert.Equal("D-1", saved.SpareSpirEquips.DrawNo);
            Assert.Equal("Mechanical seal", node.Text);
            Assert.Equal(ESPIRText.InputFieldsAreRequiredOrIncorrect, message);
            Assert.Equal("Drawing number cannot be blank.", Field<ErrorProvider>("errorProvider").GetError(Field<TextBox>("txtSPDrawNo")));
        }

        [Fact]
        public void EquipmentAndSparePartAddedThroughTheMenuAreSaved()
        {
            Spir spir = SaveSpir();
            overview.Show();
            Node("REF1 - Pump station");

            // The spare part is added after the new equipment's OK, and the asserts expect it
            // under C-201 with exactly one unit row, as no unit count was typed.
            Handler("mnuAddEquip_Click");
            Field<TextBox>("txtEquipModel").Text = "C-201";
            Field<TextBox>("txtEquipType").Text = "Compressor";
            Handler("cmdOk_Click");
            Handler("mnuAddSpare_Click");
            Field<TextBox>("txtSpDescription").Text = "Valve";
            Field<TextBox>("txtSPDrawNo").Text = "D-9";
            Field<TextBox>("txtSPPosNo").Text = "3";
            Handler("cmdOk_Click");

            Equipment equipment = new EquipmentBus().getTreeviewEquipments(spir.SpirID, string.Empty).Find(e => e.EquipModel == "C-201");
            SPList spares = new SPBus().GetTreeviewSP(spir.SpirID, equipment.SpirEquipID, string.Empty);
            Assert.Equal("Valve", Assert.Single(spares).SpareParts.SpareDescr);
            Assert.Single(new EquipUnitBus().GetFullEquipUnit(equipment.SpirEquipID, true));
            Assert.Equal("Valve", Tree.SelectedNode.Text);
        }

        /// <summary>
        /// The serial and tag numbers typed into the unit rows of a new equipment are saved by OK and
        /// shown when it is shown again (in the order of the tags).
        /// </summary>
        [Fact]
        public void EquipmentWithTwoUnitsShowsTheirSerialNumbers()
        {
            SaveSpir();
            overview.Show();
            Node("REF1 - Pump station");
            DataGridView grid = Field<DataGridView>("grdEquipSerNumbers");

            Handler("mnuAddEquip_Click");
            Field<TextBox>("txtEquipModel").Text = "C-201";
            Field<TextBox>("txtEquipType").Text = "Compressor";
            Field<TextBox>("txtNumberOfUnits").Text = "2";
            Handler("cmdOk_Click");
            // The unit rows exist only after the first OK with two units; the second OK saves the
            // typed numbers.
            for (int i = 0; i < 2; i++)
            {
                grid.Rows[i].Cells["SerialNumber"].Value = "SN-" + (i + 1);
                grid.Rows[i].Cells["TAGNumber"].Value = "T-" + (i + 1);
            }
            Handler("cmdOk_Click");
            // Moving to another equipment and back reloads the grid, so the assert reads saved
            // values rather than the typed ones.
            Node("REF1 - Pump station", "P-101 - Pump");
            Node("REF1 - Pump station", "C-201 - Compressor");

            Assert.Equal(new object[] { "SN-1", "SN-2" }, grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells["SerialNumber"].Value));
        }

        /// <summary>
        /// A SPIR of a company that a job (an import) added after the overview opened is shown with
        /// that supplier once the main window refreshes the overview; the refresh asks nothing.
        /// </summary>
        [Fact]
        public void SpirOfACompanyAddedByAJobIsShownAfterTheRefresh()
        {
            SaveSpir();
            new SpirBus().SaveSpir(new Spir { IsNew = true, ProjectCode = "###S", PurchaseOrder = "PO-200", SupplRef = "REF2", SpirDescrip = "Pump station", Remarks = "FOB", EquipmSuppl = 1 });
            overview.Show();
            Node("REF1 - Pump station");
            BaseTablesBus companies = new BaseTablesBus();
            // The company is saved with -1 as id, and its new id is read back by name.
            companies.SaveCompany(-1, "Newco Pumps", "Street 1", "", "", "", "Jan Smit", "NL", "555", "", "");
            int companyId = Convert.ToInt32(companies.getCompany().Select("Name = 'Newco Pumps'")[0]["COMPANYID"]);
            Spir spir = new SpirBus().SaveSpir(new Spir { IsNew = true, ProjectCode = "###S", PurchaseOrder = "PO-900", SupplRef = "NREF1", SpirDescrip = "Newco station", Remarks = "EXW", EquipmSuppl = companyId });

            // Answering returns null where no box appeared, which is how the test proves the
            // refresh asked nothing.
            string asked = Answering("Yes", () => overview.RefreshTree(spir.SpirID, false, false, true));
            Node("NREF1 - Newco station");

            Assert.Null(asked);
            Assert.Equal("Newco Pumps", Field<ComboBox>("cmbEquipSupp").Text);
        }

        [Fact]
        public void DeletedSparePartIsGone()
        {
            Spir spir = SaveSpir();
            overview.Show();
            TreeNode node = Node("REF1 - Pump station", "P-101 - Pump", "Seal");
            TreeNode equipmentNode = node.Parent;

            // The delete's confirmation box is answered Yes.
            Answering("Yes", () => Handler("deleteToolStripMenuItem_Click"));

            // GetTreeviewSP returns null for an equipment left with no spare parts.
            Assert.Null(new SPBus().GetTreeviewSP(spir.SpirID, ((Equipment)equipmentNode.Tag).SpirEquipID, string.Empty));
            Assert.Empty(equipmentNode.Nodes);
        }
    }
}
