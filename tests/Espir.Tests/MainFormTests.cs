using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Espir_Data;
using Espir_Properties;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using ObmeRex;
using Rentetix;
using Xunit;

namespace Espir.Tests
{
    /// <summary>
    /// The main window as Main creates it, started on a fresh empty supplier database; its menu jobs
    /// run through their handlers, and a timer answers the dialogs they open.
    /// </summary>
    [Collection("Database")]
    public class MainFormTests : IDisposable
    {
        private readonly mdiMainForm main;
        private readonly List<string> unexpected = new List<string>();
        private readonly List<string> savedFiles = new List<string>();

        static MainFormTests()
        {
            // The jobs show their logs in Notepad, whose stand-in the start command puts on the PATH.
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "bin"));
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        public MainFormTests()
        {
            TestDatabase.Open();
            main = new mdiMainForm();
        }

        public void Dispose()
        {
            main.Dispose();
            Database.CloseConnection();
            savedFiles.ForEach(File.Delete);
        }

        private static string DatabaseFile(string name)
        {
            return Path.Combine(TestDatabase.Folder, name);
        }

        private void Handler(string name)
        {
            typeof(mdiMainForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Runs the action; each dialog it opens is handed to the next step, an unexpected one is
        /// closed and its texts kept.
        /// </summary>
        private void Run(Action action, params Action<Form>[] steps)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
            HashSet<Form> seen = new HashSet<Form>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && seen.Add(f)).ToList())
                {
                    if (queue.Count == 0)
                    {
                        unexpected.Add(dialog.Text + ": " + string.Join(" ", Controls(dialog).OfType<Label>().Select(l => l.Text)));
                    }
                    Action<Form> step = queue.Count == 0 ? f => f.Close() : queue.Dequeue();
                    dialog.BeginInvoke(step, dialog);
                }
            };
            timer.Start();
            action();
            timer.Dispose();
            Assert.Empty(unexpected);
            Assert.Empty(queue);
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                yield return control;
                foreach (Control child in Controls(control))
                {
                    yield return child;
                }
            }
        }

        private static Action<Form> Click(params string[] names)
        {
            return dialog => Array.ForEach(names, name => ((Button)Controls(dialog).First(c => c.Name == name || c.Text == name)).PerformClick());
        }

        /// <summary>
        /// Types the text into an input box and presses OK.
        /// </summary>
        private static Action<Form> Input(string text)
        {
            return dialog =>
            {
                Controls(dialog).OfType<TextBox>().Single().Text = text;
                Click("OK")(dialog);
            };
        }

        /// <summary>
        /// Types the path as file name in a file dialog and accepts it.
        /// </summary>
        private static Action<Form> FileName(string path)
        {
            return dialog =>
            {
                Controls(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                ((Button)dialog.AcceptButton).PerformClick();
            };
        }

        /// <summary>
        /// Types the text into an input box and accepts it.
        /// </summary>
        private static Action<Form> Answer(string text)
        {
            return dialog =>
            {
                Controls(dialog).OfType<TextBox>().First().Text = text;
                Click("OK")(dialog);
            };
        }

        /// <summary>
        /// The user settings of the program kept in the Properties of the namespace.
        /// </summary>
        private static ApplicationSettingsBase Settings(string ns)
        {
            return (ApplicationSettingsBase)typeof(mdiMainForm).Assembly.GetType(ns + ".Properties.Settings").GetProperty("Default").GetValue(null);
        }

        /// <summary>
        /// Lets DbSelect offer the file as the last one used, runs the action that opens DbSelect and
        /// presses OK there.
        /// </summary>
        private void SelectDatabase(string file, Action open)
        {
            Settings("Espir")["LastUsedConnections"] = new StringCollection { file };
            Settings("Rentetix")["DatabasePath"] = file;
            Run(open, Click("btnOk"));
        }

        /// <summary>
        /// Shows the main window, as Application.Run does; it asks for the database when shown.
        /// </summary>
        private void Start()
        {
            SelectDatabase(DatabaseFile("Espir.mdb"), () => Show(main));
        }

        private static void Show(mdiMainForm form)
        {
            form.Show();
            for (DateTime end = DateTime.Now.AddSeconds(30); form.childOverview == null && DateTime.Now < end;)
            {
                Application.DoEvents();
            }
        }

        private static int Number(string sql)
        {
            Database database = Database.GetInstance();
            return Convert.ToInt32(database.ExecuteScalar(database.CreateSqlCommand(sql)));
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

        [Fact]
        public void TableEditorSavesANewUnitOfMeasure()
        {
            Start();

            Run(() => Handler("mnuTablesUoM_Click"), dialog =>
            {
                DataTable table = ((frmTableEdit)dialog).Table;
                DataRow row = table.NewRow();
                row["MEASURECODE"] = "BOX";
                row["DESCRIPTION"] = "Box";
                table.Rows.Add(row);
                Click("&Save")(dialog);
                dialog.Close();
            });

            Assert.Equal(1, Number("SELECT COUNT(*) FROM Measure WHERE MEASURECODE = 'BOX' AND DESCRIPTION = 'Box'"));
        }

        /// <summary>
        /// The two input boxes take the unit to replace and its replacement; both spare parts get it.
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
        /// </summary>
        [Fact]
        public void ManyQuestionsBoxShowsTheQuestionsAndAnswersOk()
        {
            DataTable questions = new DataTable("AbbreviatedManuf");
            questions.Columns.Add("Question");
            questions.Columns.Add("Update", typeof(bool));
            questions.Rows.Add("Do you want to update the full supplier name of supplier M001?", false);
            DecisionEventArgs decision = new DecisionEventArgs("Import Abbreviated Suppliers", true, questions);
            int shown = 0;

            Run(() => main.ShowUserDecisions(decision), dialog =>
            {
                shown = Controls(dialog).OfType<DataGridView>().Single().Rows.Count;
                Click("OK")(dialog);
            });

            Assert.Equal(1, shown);
            Assert.Equal("Ok", decision.Answer);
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
            TreeView spirs = (TreeView)typeof(mdiOverview).GetField("SpirTreeView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main.childOverview);
            spirs.SelectedNode = spirs.Nodes[0];
            string refused = null;

            Worksheet form = ExcelJobTests.Report(() =>
            {
                Run(() => Handler("mnuTablesCurrencyConv_Click"), Answer("XXX"), Answer("5"), dialog =>
                {
                    refused = Controls(dialog).OfType<Label>().First(l => l.Text.Length > 0).Text;
                    dialog.Close();
                });
                Run(() => Handler("mnuTablesCurrencyConv_Click"), Answer("EUR"), Answer("5"), Answer("Price list 2025"));
            }, savedFiles);

            Assert.Equal(ESPIRText.InputFieldsAreRequiredOrIncorrect, refused);
            // 40 USD at the rates of the empty database (USD 1, EUR 0.7808), plus 5 %.
            Assert.Equal(new object[] { "EUR", "Price list 2025", Math.Round(40 * 0.7808 * 1.05, 2) },
                new[] { ExcelJobTests.Cell(form, "eur"), ExcelJobTests.Cell(form, "Reason"), ExcelJobTests.Cell(form, "eur", 1) });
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
