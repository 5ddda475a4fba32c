using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Espir_Properties;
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
        [Fact]
        public void StartOnTheEmptyDatabaseReachesTheOverview()
        {
            Start();

            Assert.True(main.childOverview.Visible);
            Assert.Same(main, main.childOverview.MdiParent);
            Assert.Equal(ESPIR_Environment.SupplierDefaultProjectCode, ESPIR_Environment.ProjectCode);
            Assert.True(((ToolStripItem)typeof(mdiMainForm).GetField("mnuData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).Available);
        }

        [Fact]
        public void SupplierSpirsExportedAsXmlAreImportedIntoASecondEmptyDatabase()
        {
            Spir spir = null;
            foreach (string reference in new[] { "REF1", "REF2" })
            {
                // The second SPIR gets an equipment with a spare part.
                spir = new SpirBus().SaveSpir(new Spir { IsNew = true, ProjectCode = "###S", PurchaseOrder = "PO-" + reference, SupplRef = reference, SpirDescrip = "Pump station", EquipmSuppl = 1, UserCode = 1 });
            }
            Equipment equipment = new Equipment { IsNew = true, SpirID = spir.SpirID, EquipModel = "P-101", EquipType = "Pump", NumberUnits = "1", EquipManuf = 1 };
            equipment.SpirEquipID = equipment.ParentEquip = new EquipmentBus().GetUniqueEquipmentID();
            new EquipmentBus().SaveEquipment(equipment);
            Sparepart part = new SPBus().SaveSparePart(new Sparepart { IsNew = true, SpareDescr = "Seal", Manufact = "Acme", ManuFactOrderNo = "S-1", Measure = "EA" });
            new SPBus().SaveSP(new SpareSupplier { IsNew = true, SparePartID = part.SparepartID, CompanyID = 1, Currency = "USD", SupplOrderNumb = "S-1" },
                new SpareSpirEquip { IsNew = true, SpirEquipID = equipment.SpirEquipID, SparePartID = part.SparepartID, NoPartsEquip = 2 },
                new SpareAdvice { IsNew = true, SpirID = spir.SpirID, SparePartID = part.SparepartID, SPIRItemNo = "1" }, false);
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
