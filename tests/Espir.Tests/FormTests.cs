/*
 * Drives the dialogs that pick the database and write the stock proposal over a fresh test
 * database, reaching their private controls by reflection and clicking their buttons as a user
 * would. Each test gets its own main form and connection from the constructor. Dispose disposes
 * the form, closes the shared Database connection and deletes any report a test recorded. Select
 * clears the stored connection and provider settings before showing DbSelect, so what the dialog
 * stores can be asserted afterwards. The stock proposal test builds a SPIR, equipment and spare
 * part through the business classes, then compares the reports folder before and after the click
 * to find the one workbook written.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Espir_Data;
using Espir_Properties;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel.Application;
using ObmeRex;
using Rentetix;
using Xunit;
using DataSettings = Espir_Data.Properties.Settings;

namespace Espir.Tests
{
    /// <summary>
    /// The dialogs of part 001 that select the database and write the stock proposal, shown over a
    /// fresh copy of the empty supplier database.
    /// </summary>
    [Collection("Database")]
    public class FormTests : IDisposable
    {
        private readonly IDatabase database;
        private readonly mdiMainForm main = new mdiMainForm();
        /// <summary>
        /// Set only by the stock proposal test; while it is null, Dispose has no file to delete.
        /// </summary>
        private string savedReport;

        public FormTests()
        {
            database = TestDatabase.Open();
        }

        public void Dispose()
        {
            main.Dispose();
            Database.CloseConnection();
            if (savedReport != null)
            {
                File.Delete(savedReport);
            }
        }

        /// <summary>
        /// Finds public or non-public instance fields by name. GetField returns null for an unknown
        /// name, so a wrong name fails here with a NullReferenceException, and a wrong T fails with
        /// an InvalidCastException.
        /// </summary>
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        private object Scalar(string sql, params object[] values)
        {
            // Each value becomes a parameter named by its position, @P0, @P1 and so on, so the SQL
            // must use those names. For example, Scalar("UPDATE SpirSpare SET OrderQnty = @P0", 3)
            // binds 3 to @P0.
            return database.ExecuteScalar(database.CreateSqlCommand(sql, values.Select((v, i) => database.CreateParameter("@P" + i, v)).ToArray()));
        }

        /// <summary>
        /// Shows DbSelect with the test database picked from its list, as the user picks it.
        /// </summary>
        private DbSelect Select()
        {
            // Closing the connection and emptying constr and provstr make the dialog start with no
            // stored database. Later asserts then see only what OK wrote; the refusal test relies
            // on constr still being empty.
            Database.CloseConnection();
            DataSettings.Default.constr = string.Empty;
            DataSettings.Default.provstr = string.Empty;
            DbSelect dbSelect = new DbSelect(main);
            dbSelect.Show();
            ComboBox path = Field<ComboBox>(dbSelect, "cmbDBPath");
            // Items.Add returns the new item's index, so setting SelectedIndex to it selects the
            // path as a user's pick would.
            path.SelectedIndex = path.Items.Add(Path.Combine(TestDatabase.Folder, "Espir.mdb"));
            return dbSelect;
        }

        /// <summary>
        /// OK on a supplier database stores its connection for the data layer, which then opens it.
        /// </summary>
        [Fact]
        public void DbSelectStoresTheSupplierDatabaseThatTheDataLayerThenOpens()
        {
            using (DbSelect dbSelect = Select())
            {
                Button ok = Field<Button>(dbSelect, "btnOk");
                Assert.True(ok.Enabled);
                ok.PerformClick();

                Assert.Equal(DialogResult.OK, dbSelect.DialogResult);
            }
            Assert.Equal("System.Data.OleDb", DataSettings.Default.provstr);
            // The stored connection string is encrypted; decrypting it with the same key must give
            // back the test connection.
            Assert.Equal(TestDatabase.Connection, DOFunctions.DecryptString(DataSettings.Default.constr, "YOUR_ENCRYPTION_KEY"));
            Assert.Equal("###S", Database.GetInstance().ExecuteScalar(Database.GetInstance().CreateSqlCommand("SELECT PROJECTCODE FROM Project")));
        }

        /// <summary>
        /// A database whose projects have no supplier ('###') code is refused with the message and
        /// OK stays disabled, so nothing is stored.
        /// </summary>
        [Fact]
        public void DbSelectRefusesADatabaseWithoutASupplierProject()
        {
            // Setting every project code to '@@@A' leaves no project with a '###' code; the value
            // is passed as parameter @P0.
            Scalar("UPDATE Project SET PROJECTCODE = @P0", "@@@A");

            using (DbSelect dbSelect = Select())
            {
                Button ok = Field<Button>(dbSelect, "btnOk");
                Label error = Field<Label>(dbSelect, "lblErrorAccess");
                ok.PerformClick();

                Assert.False(ok.Enabled);
                Assert.Equal("This is not a Supplier database.", error.Text);
                Assert.True(error.Visible);
            }
            Assert.Equal(string.Empty, DataSettings.Default.constr);
        }

        /// <summary>
        /// The stock proposal of the SPIR picked in the dialog is written from Stock_Proposal.xlt
        /// with the part to order, and the part is marked ordered; a requisition number with a
        /// character SAP refuses is shown at the field and writes nothing.
        /// </summary>
        [Fact]
        public void StockProposalWorkbookIsWrittenForTheSpir()
        {
            Spir spir = new SpirBus().SaveSpir(new Spir { IsNew = true, ProjectCode = "###S", PurchaseOrder = "PO-7", SpirDescrip = "Pump station", EquipmSuppl = 1, UserCode = 1 });
            EquipmentBus equipmentBus = new EquipmentBus();
            Equipment equipment = new Equipment { IsNew = true, SpirID = spir.SpirID, EquipModel = "P-101", EquipType = "Pump", NumberUnits = "1", EquipManuf = 1 };
            equipment.SpirEquipID = equipment.ParentEquip = equipmentBus.GetUniqueEquipmentID();
            equipmentBus.SaveEquipment(equipment);
            SPBus spBus = new SPBus();
            Sparepart part = spBus.SaveSparePart(new Sparepart { IsNew = true, SpareDescr = "Seal", Manufact = "Acme", ManuFactOrderNo = "S-1", Measure = "EA" });
            spBus.SaveSP(new SpareSupplier { IsNew = true, SparePartID = part.SparepartID, SupplSPIRID = spir.SpirID, CompanyID = 1, Currency = "USD", SupplOrderNumb = "S-1" },
                new SpareSpirEquip { IsNew = true, SpirEquipID = equipment.SpirEquipID, SparePartID = part.SparepartID, NoPartsEquip = 2 },
                new SpareAdvice { IsNew = true, SpirID = spir.SpirID, SparePartID = part.SparepartID, SPIRItemNo = "1" }, false);
            // The quantity the user orders in the overview.
            Scalar("UPDATE SpirSpare SET OrderQnty = @P0", 3);
            // The Settings class is looked up by name in the program's assembly, and its
            // ProjectCode is set to the test project before the form opens.
            Type settings = typeof(mdiMainForm).Assembly.GetType("Rentetix.Properties.Settings");
            object defaults = settings.GetProperty("Default").GetValue(null);
            settings.GetProperty("ProjectCode").SetValue(defaults, "###S");
            main.childOverview = new mdiOverview { UserCode = 1 };
            string reports = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "E-SPIRreports");
            // Files already in the reports folder before the form runs; the report is whatever
            // file appears beyond these.
            string[] before = Directory.Exists(reports) ? Directory.GetFiles(reports) : new string[0];

            using (mdiStockProposal form = new mdiStockProposal(main) { CurrentUser = "Supplier" })
            {
                form.SetFormMode("StockProposalPerSpir");
                form.Show();
                // The form must have selected the project's only SPIR by itself.
                Assert.Equal(spir.SpirID, form.cmbSPIR.SelectedValue);
                form.chkPreview.Checked = false;
                form.txtDateReq.Text = "2024-05-01";
                form.txtStoreNo.Text = "S1";
                form.txtRequisitionNo.Text = "REQ\u20131";
                form.cmdOK.PerformClick();
                Assert.Equal("Requisition number contains an invalid character.", Field<ErrorProvider>(form, "errorProvider").GetError(form.txtRequisitionNo));
                Assert.False(Directory.Exists(reports) && Directory.GetFiles(reports).Length > before.Length);

                form.txtRequisitionNo.Text = "REQ-1";
                form.cmdOK.PerformClick();
            }

            // Exactly one new file must appear; it is kept in savedReport so that Dispose deletes
            // it.
            savedReport = Assert.Single(Directory.GetFiles(reports).Except(before));
            Worksheet sheet = (Worksheet)new Excel().Workbooks.Open(savedReport).ActiveSheet;
            // Reads the top-left cell of a named range in the written workbook.
            Func<string, object> cell = name => sheet.get_Range(name, name).get_Resize(1, 1).Value2;
            Assert.Equal(new object[] { "STOCK PROPOSAL", "REQ-1", "PO-7" }, new[] { cell("Title"), cell("RequisitionNo"), cell("PurchaseOrder") });
            // The part's description must be among the first 20 cells of the datatable range's
            // first row.
            Assert.Contains("Seal", ((object[,])sheet.get_Range("datatable", "datatable").get_Resize(1, 20).Value2).Cast<object>());
            // Besides writing the workbook, OK marks the SpirSpare row as ordered.
            Assert.NotNull(Scalar("SELECT Ordered FROM SpirSpare"));
        }
    }
}
