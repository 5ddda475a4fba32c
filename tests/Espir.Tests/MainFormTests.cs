using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Espir_Properties;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using ObmeRex;
using Rentetix;
using Xunit;

namespace Espir.Tests
{
    /// <summary>
    /// The main window's own jobs: start, data export and import, tools.
    /// </summary>
    [Collection("Database")]
    public class MainFormTests : MainWindowTest
    {
        /// <summary>
        /// The overview's tree of SPIRs.
        /// </summary>
        private TreeView Spirs
        {
            get { return (TreeView)typeof(mdiOverview).GetField("SpirTreeView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main.childOverview); }
        }

        /// <summary>
        /// Saves a SPIR for each reference, the last one with the equipment that it returns.
        /// </summary>
        private static Equipment SaveSpirs(params string[] references)
        {
            Spir spir = null;
            foreach (string reference in references)
            {
                spir = new SpirBus().SaveSpir(new Spir { IsNew = true, ProjectCode = "###S", PurchaseOrder = "PO-" + reference, SupplRef = reference, SpirDescrip = "Pump station", EquipmSuppl = 1, UserCode = 1 });
            }
            Equipment equipment = new Equipment { IsNew = true, SpirID = spir.SpirID, EquipModel = "P-101", EquipType = "Pump", NumberUnits = "1", EquipManuf = 1 };
            equipment.SpirEquipID = equipment.ParentEquip = new EquipmentBus().GetUniqueEquipmentID();
            new EquipmentBus().SaveEquipment(equipment);
            return equipment;
        }

        [Fact]
        public void StartOnTheEmptyDatabaseReachesTheOverview()
        {
            Start();

            Assert.True(main.childOverview.Visible);
            Assert.Same(main, main.childOverview.MdiParent);
            Assert.Equal(ESPIR_Environment.SupplierDefaultProjectCode, ESPIR_Environment.ProjectCode);
            Assert.True(((ToolStripItem)typeof(mdiMainForm).GetField("mnuData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).Available);
        }

        /// <summary>
        /// The database picked in DbSelect's file dialog is stored at File > Exit; at the next start
        /// DbSelect has it selected, read back from the stored settings.
        /// </summary>
        [Fact]
        public void DatabaseOpenedIsSelectedAtTheNextStart()
        {
            Settings("Espir")["LastUsedConnections"] = new StringCollection();
            Settings("Rentetix")["DatabasePath"] = string.Empty;
            Run(() => Show(main), Click("btnChangeButton", "btnOk"), FileName(DatabaseFile("Espir.mdb")));
            Handler("mnuFileExit_Click");
            Settings("Espir").Reload();
            Settings("Rentetix").Reload();
            string offered = null;

            using (mdiMainForm next = new mdiMainForm())
            {
                Run(() => Show(next), dialog =>
                {
                    Control[] controls = Controls(dialog).ToArray();
                    offered = controls.First(c => c.Name == "cmbDBPath").Text + (controls.First(c => c.Name == "btnOk").Enabled ? " OK" : string.Empty);
                    Click("btnOk")(dialog);
                    dialog.Close();
                });
                Assert.Equal(TestDatabase.Folder + @"\Espir.mdb OK", offered);
                Assert.NotNull(next.childOverview);
            }
        }

        /// <summary>
        /// The two input boxes take the unit to replace and its replacement; both spare parts get it.
        /// Where the second box is closed without a button, nothing is replaced.
        /// </summary>
        [Fact]
        public void UnitOfMeasureUpdateReplacesTheUnitOnTheSpareParts()
        {
            foreach (string description in new[] { "Seal", "Bearing" })
            {
                new SPBus().SaveSparePart(new Sparepart { IsNew = true, SpareDescr = description, Manufact = "Acme", ManuFactOrderNo = description, Measure = "EA" });
            }
            Start();
            string shown = null;

            Run(() => Handler("mnuTablesUoMUpdate_Click"), Input("EA"), dialog => dialog.Close());
            Run(() => Handler("mnuTablesUoMUpdate_Click"), Input("EA"), Input("KIT"), dialog =>
            {
                shown = Controls(dialog).OfType<Label>().First(l => l.Text.Length > 0).Text;
                dialog.Close();
            });

            Assert.Equal("'EA' has been replaced by 'KIT'.", shown);
            Assert.Equal(2, Number("SELECT COUNT(*) FROM SparePart WHERE Measure = 'KIT'"));
        }

        /// <summary>
        /// An import's many questions (a manufacturer code already there) come in one box; OK answers them.
        /// The next box, closed without a button, answers Cancel.
        /// </summary>
        [Fact]
        public void ManyQuestionsBoxShowsTheQuestionsAndAnswersOk()
        {
            DataTable questions = new DataTable("AbbreviatedManuf");
            questions.Columns.Add("Question");
            questions.Columns.Add("Update", typeof(bool));
            questions.Rows.Add("Do you want to update the full supplier name of supplier M001?", false);
            DecisionEventArgs decision = new DecisionEventArgs("Import Abbreviated Suppliers", true, questions);
            DecisionEventArgs closed = new DecisionEventArgs("Import Abbreviated Suppliers", true, questions);
            int shown = 0;

            Run(() => { main.ShowUserDecisions(decision); main.ShowUserDecisions(closed); }, dialog =>
            {
                shown = Controls(dialog).OfType<DataGridView>().Single().Rows.Count;
                Click("OK")(dialog);
            }, dialog => dialog.Close());

            Assert.Equal(1, shown);
            Assert.Equal(new object[] { "Ok", "Cancel" }, new[] { decision.Answer, closed.Answer });
        }

        [Fact]
        public void SupplierSpirsExportedAsXmlAreImportedIntoASecondEmptyDatabase()
        {
            // The second SPIR gets an equipment with a spare part.
            Equipment equipment = SaveSpirs("REF1", "REF2");
            Sparepart part = new SPBus().SaveSparePart(new Sparepart { IsNew = true, SpareDescr = "Seal", Manufact = "Acme", ManuFactOrderNo = "S-1", Measure = "EA" });
            new SPBus().SaveSP(new SpareSupplier { IsNew = true, SparePartID = part.SparepartID, CompanyID = 1, Currency = "USD", SupplOrderNumb = "S-1" },
                new SpareSpirEquip { IsNew = true, SpirEquipID = equipment.SpirEquipID, SparePartID = part.SparepartID, NoPartsEquip = 2 },
                new SpareAdvice { IsNew = true, SpirID = equipment.SpirID, SparePartID = part.SparepartID, SPIRItemNo = "1" }, false);
            string path = DatabaseFile("spirs.xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Espir.mdb"), DatabaseFile("Second.mdb"));
            Start();

            Run(() => Handler("mnuDataExportMultipleSupplierSpirs_Click"), Click("cmbSelectAll", "cmdExport"), FileName(path));
            SelectDatabase(DatabaseFile("Second.mdb"), () => Handler("mnuFileSelectDB_Click"));
            Assert.Equal(0, Number("SELECT COUNT(*) FROM Spir"));
            Run(() => Handler("importMultipleSupplierSpirs_Click"), FileName(path));

            Assert.Equal(2, Number("SELECT COUNT(*) FROM Spir WHERE SupplRef IN ('REF1', 'REF2') AND PROJECTCODE = '###S'"));
            int importedId = Number("SELECT SPIRID FROM Spir WHERE SupplRef = 'REF2'");
            Equipment imported = Assert.Single(new SpirBus().FillCompleteSpir(new Spir { SpirID = importedId }).Equipments);
            Assert.Equal(2, Assert.Single(imported.Spareparts).SpareSpirEquips.NoPartsEquip);
        }

        /// <summary>
        /// Tables > Currency Conversion per SPIR asks the currency, the price adjustment and the
        /// reason, and writes the form of the selected SPIR with its prices converted and adjusted;
        /// a currency the table does not hold is refused with the message and writes nothing.
        /// </summary>
        [Fact]
        public void CurrencyConversionWritesTheSpirFormWithConvertedPrices()
        {
            Spir spir = new SpirBus().SaveSpir(new Spir { IsNew = true, ProjectCode = "###S", PurchaseOrder = "PO-7", SupplRef = "R7", SpirDescrip = "Pump station", EquipmSuppl = 1, UserCode = 1, OrgCurrency = "USD" });
            Equipment equipment = new Equipment { IsNew = true, SpirID = spir.SpirID, EquipModel = "P-101", EquipType = "Pump", NumberUnits = "1", EquipManuf = 1 };
            equipment.SpirEquipID = equipment.ParentEquip = new EquipmentBus().GetUniqueEquipmentID();
            new EquipmentBus().SaveEquipment(equipment);
            Sparepart part = new SPBus().SaveSparePart(new Sparepart { IsNew = true, SpareDescr = "Bearing", Manufact = "Acme", ManuFactOrderNo = "B-1", Measure = "EA" });
            new SPBus().SaveSP(new SpareSupplier { IsNew = true, SparePartID = part.SparepartID, CompanyID = 1, Currency = "USD", SupplOrderNumb = "B-1", SupplPrice = 40 },
                new SpareSpirEquip { IsNew = true, SpirEquipID = equipment.SpirEquipID, SparePartID = part.SparepartID, NoPartsEquip = 2 },
                new SpareAdvice { IsNew = true, SpirID = spir.SpirID, SparePartID = part.SparepartID, SPIRItemNo = "1" }, false);
            Start();
            Spirs.SelectedNode = Spirs.Nodes[0];
            string refused = null;

            Worksheet form = ExcelJobTests.Report(() =>
            {
                Run(() => Handler("mnuTablesCurrencyConv_Click"), Input("XXX"), Input("5"), dialog =>
                {
                    refused = Controls(dialog).OfType<Label>().First(l => l.Text.Length > 0).Text;
                    dialog.Close();
                });
                Run(() => Handler("mnuTablesCurrencyConv_Click"), Input("EUR"), Input("5"), Input("Price list 2025"));
            }, savedFiles);

            Assert.Equal(ESPIRText.InputFieldsAreRequiredOrIncorrect, refused);
            // 40 USD at the rates of the empty database (USD 1, EUR 0.7808), plus 5 %.
            Assert.Equal(new object[] { "EUR", "Price list 2025", Math.Round(40 * 0.7808 * 1.05, 2) },
                new[] { ExcelJobTests.Cell(form, "eur"), ExcelJobTests.Cell(form, "Reason"), ExcelJobTests.Cell(form, "eur", 1) });
        }

        /// <summary>
        /// File > Exit closes the main window after the overview has shown an equipment and then
        /// another SPIR.
        /// </summary>
        [Fact]
        public void ExitAfterAnEquipmentWasShownClosesTheMainWindow()
        {
            SaveSpirs("REF2", "REF1");
            Start();
            TreeView spirs = Spirs;
            TreeNode shown = spirs.Nodes.Cast<TreeNode>().Single(node => node.Text.StartsWith("REF1"));
            shown.Expand();
            spirs.SelectedNode = shown.Nodes[0];
            spirs.SelectedNode = spirs.Nodes.Cast<TreeNode>().Single(node => node.Text.StartsWith("REF2"));

            Run(() => Handler("mnuFileExit_Click"));

            Assert.True(main.IsDisposed);
        }

        /// <summary>
        /// Reports > Progress Control Tracking of a SPIR that has no progress yet writes the workbook
        /// with its header row.
        /// </summary>
        [Fact]
        public void ProgressControlTrackingOfANewSpirWritesTheHeaderRow()
        {
            SaveSpirs("REF1");
            Start();
            Spirs.SelectedNode = Spirs.Nodes[0];

            string book = ExcelJobTests.Saved(string.Empty, () => Run(() => Handler("mnuReportsPorgressControlTracking_Click")), savedFiles);

            Worksheet sheet = (Worksheet)new Microsoft.Office.Interop.Excel.Application().Workbooks.Open(book).ActiveSheet;
            Assert.Equal(new object[] { "LineNumber", "spirID", "Progress" }, ((object[,])sheet.get_Range("A1", "C1").Value2).Cast<object>());
        }

        [Fact]
        public void CompactDatabaseThroughTheToolsMenuKeepsTheData()
        {
            Start();
            string shown = null;

            Run(() => Handler("mnuToolsCompactdatabase_Click"), dialog =>
            {
                shown = Controls(dialog).OfType<Label>().First(l => l.Text.Length > 0).Text;
                dialog.Close();
            });

            Assert.Equal("The database has been compacted.", shown);
            Assert.False(File.Exists(DatabaseFile("tempdb.mdb")));
            Assert.Equal(1, Number("SELECT COUNT(*) FROM Project WHERE PROJECTCODE = '###S'"));
        }
    }
}
