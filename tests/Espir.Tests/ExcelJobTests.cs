using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Espir_Properties;
using Espir_Properties.Objects;
using Espir_Properties.Security;
using Microsoft.Office.Interop.Excel;
using ObmeRex;
using Xunit;

namespace Espir.Tests
{
    /// <summary>
    /// The jobs of part 002 that read or write workbooks, over a fresh copy of the empty supplier
    /// database; the workbooks they read are written here through the Excel stand-in.
    /// </summary>
    [Collection("Database")]
    public class ExcelJobTests : IDisposable
    {
        private readonly IDatabase database;
        private readonly List<string> messages = new List<string>();
        private readonly List<string> savedFiles = new List<string>();

        public ExcelJobTests()
        {
            database = TestDatabase.Open();
        }

        public void Dispose()
        {
            DatabaseBus.CloseConnection();
            savedFiles.ForEach(File.Delete);
        }

        /// <summary>
        /// Answers every question with Yes or OK and unticks its check box (the SPIL import's "test
        /// only"), and keeps the texts shown.
        /// </summary>
        private T Listen<T>(T job) where T : IProgressReporter, IDecisionRaiser
        {
            job.OnProgressIndication += args => { };
            job.OnDecisionRequired += args => { messages.Add(args.Text); args.Answer = args.Buttons.ToString().StartsWith("Yes") ? "Yes" : "OK"; args.CheckBoxValue = false; };
            return job;
        }

        /// <summary>
        /// Writes the cells (row by row from A1) to a new workbook in the test folder.
        /// </summary>
        private string WriteWorkbook(string name, object[,] cells)
        {
            Workbook book = new Application().Workbooks.Add();
            ((Worksheet)book.ActiveSheet).get_Range("A1").get_Resize(cells.GetLength(0), cells.GetLength(1)).Value2 = cells;
            string path = Path.Combine(TestDatabase.Folder, name);
            book.SaveAs(path, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlExclusive,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            return path;
        }

        private object Scalar(string sql)
        {
            return database.ExecuteScalar(database.CreateSqlCommand(sql));
        }

        /// <summary>
        /// Material groups, object types and manufacturers are read from row 5 under the headers of
        /// row 2; a row whose description is too long is reported as corrupt and left out.
        /// </summary>
        [Theory]
        [InlineData("prod/serv code", "", "SELECT Description FROM Material WHERE GroupCode = 'K1'")]
        [InlineData("object type", "object type description", "SELECT ObjText FROM ObjectType WHERE ObjType = 'K1'")]
        [InlineData("mfr code", "manufacturer name", "SELECT FullName FROM AbbrevSuppl WHERE SupplCode = 'K1'")]
        public void BaseTableListsAreImported(string header1, string header2, string query)
        {
            string path = WriteWorkbook("list.xlsx", new object[,]
            {
                { null, null, null }, { header1, header2, "abbrev. mfr name" }, { null, null, null }, { null, null, null },
                { "K1", "Centrifugal pump", "Pump" }, { "K2", "A description far longer than thirty characters", "Long" }
            });
            var import = Listen(new ImportBaseTables());

            string log = header1 == "prod/serv code" ? import.importMaterialTable(path)
                : header1 == "object type" ? import.ImportObjectType(path) : import.ImportAbbrevSupp(path);

            Assert.Equal("Centrifugal pump", Scalar(query));
            Assert.Null(Scalar(query.Replace("K1", "K2")));
            Assert.Contains(messages, m => m.StartsWith("Row 6 in import file is corrupt"));
            Assert.True(File.Exists(log));
        }

        /// <summary>
        /// The spare parts list (data from row 5) adds each row as a spare part with its supplier; a
        /// row without an Equip Man Part No. is left out, and so is every row whose number repeats.
        /// </summary>
        [Fact]
        public void SparePartsListRowsWithTheirOwnPartNumbersAreImported()
        {
            Func<string, string, string, object[]> part = (description, original, supplier) => new object[]
                { description, "Seals Inc", original, null, "EA", null, null, null, supplier, "USD", "12.5", "Acme Pumps", null, null, "3", null, "Steel" };
            object[][] rows = { part("Mechanical seal", "AB-12", "S-1"), part("Bearing", "AB-13", "S-2"), part("Gasket", "AB-14", null),
                part("O-ring", "AB-15", "S-9"), part("Shaft sleeve", "AB-16", "S-9") };
            var cells = new object[4 + rows.Length, rows[0].Length];
            cells[1, 0] = "description";
            for (int r = 0; r < rows.Length; r++)
            {
                for (int c = 0; c < rows[r].Length; c++) cells[4 + r, c] = rows[r][c];
            }

            Listen(new ImportBaseTables()).importSparePartsList(WriteWorkbook("spareparts.xlsx", cells));

            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SparePart WHERE SpareDescr IN ('Mechanical seal', 'Bearing')")));
            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SparePart")));
            Assert.Equal(2, messages.Count(m => m.Contains("contains a duplicate part number")));
        }

        /// <summary>
        /// Imports a supplier SPIL workbook: one SPIR with one pump and one spare part. Its headers
        /// are mapped to the importer's fields in the SPIL configuration, as the user maps them in
        /// Tables > SPIL Configuration; the company and project name are set there too. A blank
        /// column can be put before the third header. Parts (supplier part number, description,
        /// original part number) replace the one spare part, a row each.
        /// </summary>
        private void ImportSpil(bool blankColumn = false, params string[][] parts)
        {
            var fields = new Dictionary<string, string>
            {
                { "cmbPurchOrder", "PO-1001" }, { "cmbSpirDescr", "Pump station" }, { "cmbSupplRef", "R1" }, { "cmbCommCond", "FOB" },
                { "cmbSPIREquipSup", "Acme Pumps" }, { "cmbSPIRAddress", "Main Street 1" }, { "cmbSPIRCountry", "NL" },
                { "cmbSPIRTelephoneNumber", "+31 10 1234567" }, { "cmbSPIRContact", "J. Smith" }, { "cmbSPIREmail", "sales@acme.com" },
                { "cmbEquipName", "Acme Pumps" }, { "cmbManufModelType", "P-101" }, { "cmbEquipDescr", "Centrifugal pump" }, { "cmbUnits", "1" },
                { "cmbEquipAddress", "Main Street 1" }, { "cmbEquipCountry", "NL" }, { "cmbEquipTelephoneNumber", "+31 10 1234567" },
                { "cmbEquipContact", "J. Smith" }, { "cmbEquipEmail", "sales@acme.com" },
                { "cmbEqPartNo", "S-1" }, { "cmbSPName", "Acme Pumps" }, { "cmbPartDescr", "Mechanical seal" }, { "cmbUoM", "EA" },
                { "cmbPrice", "12.5" }, { "cmbCurrency", "USD" }, { "cmbDelivTime", "3" }, { "cmbDelivType", "Weeks" }, { "cmbDrawNo", "D-1" },
                { "cmbPosNo", "1" }, { "cmbParts", "2" }, { "cmbSPAddress", "Main Street 1" }, { "cmbSPCountry", "NL" },
                { "cmbSPTelephoneNumber", "+31 10 1234567" }, { "cmbSPContactPerson", "J. Smith" }, { "cmbSPEmail", "sales@acme.com" },
                { "cmbOrgPartNo", "AB-12" }, { "cmbOrgManufName", "Seals Inc" }
            };
            var cells = new object[1 + Math.Max(1, parts.Length), fields.Count + (blankColumn ? 1 : 0)];
            int column = 0;
            foreach (KeyValuePair<string, string> field in fields)
            {
                column += blankColumn && column == 2 ? 1 : 0;
                cells[0, column] = field.Key;
                int part = Array.IndexOf(new[] { "cmbEqPartNo", "cmbPartDescr", "cmbOrgPartNo" }, field.Key);
                for (int row = 1; row < cells.GetLength(0); row++)
                {
                    cells[row, column] = parts.Length == 0 || part < 0 ? field.Value : parts[row - 1][part];
                }
                column++;
            }
            string path = WriteWorkbook("spil.xlsx", cells);
            var bus = new BaseTablesBus();
            DataSet configuration = bus.getSPILColumns("###S");
            foreach (string[] row in fields.Keys.Select(k => new[] { k, k }).Concat(new[] { new[] { "TOPOIL", "txtCompany" }, new[] { "OILTOPIA", "txtProjectName" } }))
            {
                configuration.Tables[0].Rows.Add(null, "###S", row[0], row[1]);
            }
            bus.SaveSPILColumns(configuration);

            Listen(new ImportSPILBus()).ImportSPIL(path, "###S");
        }

        /// <summary>
        /// Runs a job and returns the one workbook it saved to the folder (added to the test's list
        /// of files removed when it ends): reports go to Documents\E-SPIRreports, workbooks handed to
        /// the user to Documents.
        /// </summary>
        internal static string Saved(string subfolder, Action job, List<string> savedFiles)
        {
            string saved = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), subfolder);
            string[] before = Directory.Exists(saved) ? Directory.GetFiles(saved) : new string[0];
            job();
            string file = Assert.Single(Directory.GetFiles(saved).Except(before));
            savedFiles.Add(file);
            return file;
        }

        internal static Worksheet Report(Action export, List<string> savedFiles)
        {
            return (Worksheet)new Application().Workbooks.Open(Saved("E-SPIRreports", export, savedFiles)).ActiveSheet;
        }

        internal static object Cell(Worksheet sheet, string name, int rowOffset = 0)
        {
            return sheet.get_Range(name, name).get_Offset(rowOffset).get_Resize(1, 1).Value2;
        }

        /// <summary>
        /// The SPIL workbook becomes a SPIR with its equipment, units and spare part, and the SPIR
        /// form written from SupDraw.xlt shows them. A column without a header is left out, and the
        /// values after it stay under their own headers.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SpilWorkbookIsImportedAndItsSpirFormExported(bool blankColumn)
        {
            ImportSpil(blankColumn);

            var spirBus = new SpirBus();
            Spir spir = spirBus.FillCompleteSpir(spirBus.getFullSpir((int)Scalar("SELECT SPIRID FROM Spir")));
            Assert.Equal(new[] { "PO-1001", "Pump station" }, new[] { spir.PurchaseOrder, spir.SpirDescrip });
            Equipment pump = Assert.Single(spir.Equipments);
            Assert.Equal(new[] { "Centrifugal pump", "P-101" }, new[] { pump.EquipModel, pump.EquipType });
            Assert.Single(pump.EquipmentUnits);
            SP seal = Assert.Single(pump.Spareparts);
            Assert.Equal(new object[] { "Mechanical seal", 12.5 }, new object[] { seal.SpareParts.SpareDescr, seal.SpareSupplier.SupplPrice });
            Assert.Equal(2, seal.SpareSpirEquips.NoPartsEquip);

            // The SPIL import leaves the SPIR's currency empty, which the form's prices are converted
            // to; the user sets it in the overview.
            spir.OrgCurrency = "USD";
            spirBus.SaveSpir(spir);
            Worksheet form = Report(() => Listen(new ExcelConnector()).toExcel(new ReportBus().getSparePartsReport(spir.SpirID, 1, true), true, "###S", string.Empty, string.Empty, 0, false), savedFiles);

            Assert.Equal(new object[] { "OILTOPIA", "PO-1001", "Acme Pumps", "USD" }, new[] { Cell(form, "PROJECTNAME"), Cell(form, "PurchaseOrder"), Cell(form, "Name"), Cell(form, "eur") });
            Assert.Equal(new object[] { "Centrifugal pump", "P-101", 1.0 }, new[] { Cell(form, "_des1"), Cell(form, "_mod1"), Cell(form, "_no1") });
            Assert.Equal(new object[] { 2.0, "Mechanical seal", 12.5, "D-1/1", "Seals Inc" }, new[] { Cell(form, "_nr1", 1), Cell(form, "des", 1), Cell(form, "eur", 1), Cell(form, "pos", 2), Cell(form, "_man2", 2) });
        }

        /// <summary>
        /// A row whose original part also stands under an earlier supplier part number is dropped,
        /// and drops its SPIR at once, even where it sorts first by its own number; the next row
        /// with its number, of another original part, is not dropped with it.
        /// </summary>
        [Theory]
        [InlineData("Seal again", "S-5|Seal|AB-12", "S-1|Seal again|AB-12")]
        [InlineData("Seal again|Gasket again", "S-5|Seal|AB-12", "S-1|Seal again|AB-12", "S-1|Bearing|AB-77", "S-2|Gasket|AB-20",
            "S-3|Gasket again|AB-20", "S-3|Sleeve|AB-99")]
        public void SpilRowsOfARepeatedOriginalPartAreDroppedWithTheirSpirAlone(string dropped, params string[] parts)
        {
            ImportSpil(false, parts.Select(p => p.Split('|')).ToArray());

            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SparePart")));
            string log = File.ReadAllText(Path.Combine(TestDatabase.Folder, "spil.xlsx.log"));
            Assert.Contains("contains errors and could not be imported, subsequent the whole SPIR is not imported", log);
            Assert.Equal(dropped.Split('|'), System.Text.RegularExpressions.Regex.Matches(log, "description '(.*?)' will be dropped")
                .Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value));
        }

        /// <summary>
        /// The order requisition and the stock proposal list the spare part that has an order
        /// quantity, and mark it ordered.
        /// </summary>
        [Theory]
        [InlineData(false, "REQUISITION")]
        [InlineData(true, "STOCK PROPOSAL")]
        public void OrderReportsListTheSparePartToOrder(bool stockProposal, string title)
        {
            ImportSpil();
            int spirId = (int)Scalar("SELECT SPIRID FROM Spir");
            // The quantity the user orders in the overview.
            database.ExecuteNonQuery(database.CreateSqlCommand("UPDATE SpirSpare SET OrderQnty = 3"));
            var bus = new ReportBus();
            ReportDataSet data = stockProposal
                ? bus.GetStockProposalReport(new StockProposalReportArguments(new object[] { "Supplier", "REQ-1", spirId, "2024-05-01", "Supplier", "", "", "Spares", "S1" }, false), false)
                : bus.GetOrderRequisistionReport(spirId, "Supplier", "REQ-1", "2024-05-01", false);

            Worksheet sheet = Report(() => Listen(new ExcelConnector()).toExcel_OrderRequisistionReport(data, "###S"), savedFiles);

            Assert.Equal(new object[] { title, "REQ-1", "PO-1001" }, new[] { Cell(sheet, "Title"), Cell(sheet, "RequisitionNo"), Cell(sheet, "PurchaseOrder") });
            object[,] firstRow = (object[,])sheet.get_Range("datatable", "datatable").get_Resize(1, 20).Value2;
            Assert.Contains("Mechanical seal", firstRow.Cast<object>());
            Assert.Contains(3.0, firstRow.Cast<object>());
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SpirSpare WHERE Ordered IS NOT NULL")));
        }

        /// <summary>
        /// The equipment list handed to the user in a workbook comes back with the user's change
        /// to the bulk item and document columns; a workbook of another layout is refused.
        /// </summary>
        [Fact]
        public void EquipmentInformationIsExportedAndImportedAgain()
        {
            ImportSpil();
            var spirIds = new ArrayList { (int)Scalar("SELECT SPIRID FROM Spir") };
            long supplier = (long)Role.Supplier;
            Workbook book = new Application().Workbooks.Open(Saved(string.Empty, () => Listen(new EquipmentExporter(spirIds, supplier)).Export(), savedFiles));
            var sheet = (Worksheet)book.ActiveSheet;
            Assert.Equal(new object[] { "SpirEquip Id", "Centrifugal pump", true }, new[] { Cell(sheet, "A1"), Cell(sheet, "E3"), Cell(sheet, "K3") });
            sheet.get_Range("K3").Value2 = "FALSE";
            sheet.get_Range("L3").Value2 = "P-101.pdf";
            string path = Path.Combine(TestDatabase.Folder, "equipment.xlsx");
            book.SaveAs(path, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlExclusive,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

            Listen(new EquipmentImporter(path, 1, supplier)).Import();

            Assert.Equal(new object[] { false, "P-101.pdf" }, new[] { Scalar("SELECT BulkIndicator FROM SpirEquip"), Scalar("SELECT PathToDoc FROM SpirEquip") });

            // A workbook of another layout, its cell A1 empty, is refused with the message.
            Listen(new EquipmentImporter(WriteWorkbook("other.xlsx", new object[,] { { null, "Material" } }), 1, supplier)).Import();
            Assert.Equal(string.Format(ESPIRText.ImportFileIsCorrupt, Environment.NewLine), messages.Last());
        }

        /// <summary>
        /// The SPIR's spare part information, written with the fields of an export set, comes back
        /// unchanged: the row without supplier advices is updated, and the exported emergency
        /// stock is the part's own, not the project total.
        /// </summary>
        [Fact]
        public void SparePartInformationIsExportedAndImportedAgain()
        {
            ImportSpil();
            database.ExecuteNonQuery(database.CreateSqlCommand("UPDATE SparePart SET EmergencyStock = 5"));
            // A new set with every field ticked, as saved in Data > Export Spare Part Information.
            var bus = new BaseTablesBus();
            DataTable sets = bus.GetExportSpSets(-1);
            DataRow set = sets.NewRow();
            foreach (DataColumn field in sets.Columns.Cast<DataColumn>().Where(c => c.DataType == typeof(bool)))
            {
                set[field] = true;
            }
            set["Name"] = "All";
            sets.Rows.Add(set);
            bus.SaveExportSpSets(sets);
            int spirId = (int)Scalar("SELECT SPIRID FROM Spir"), setId = (int)Scalar("SELECT SET_ID FROM ExportSpSets");

            string book = Saved(string.Empty, () => Listen(new ImportBaseTables()).ExportSparePartInformationSuppl(spirId, setId), savedFiles);
            var sheet = (Worksheet)new Application().Workbooks.Open(book).ActiveSheet;
            Assert.Equal(new object[] { "Mechanical seal", null, 5.0 }, new[] { Cell(sheet, "G3"), Cell(sheet, "AA3"), Cell(sheet, "AI3") });
            Listen(new ImportBaseTables()).ImportSparePartInformation_Suppl(book);
            savedFiles.Add(book + ".log");

            Assert.Contains("Rows updated:  1", messages.Last());
            Assert.Equal(new object[] { "Mechanical seal", 5 }, new[] { Scalar("SELECT SpareDescr FROM SparePart"), Scalar("SELECT EmergencyStock FROM SparePart") });
        }

        /// <summary>
        /// A SAP plant location workbook becomes the program's upload file: a version and date line,
        /// the column header, and the rows with the material number padded to 18 digits. (The
        /// upload itself is advisor-only: the supplier build refuses its region parameter.)
        /// </summary>
        [Fact]
        public void SapLocationWorkbookIsConvertedToCsv()
        {
            string path = WriteWorkbook("locations.xlsx", new object[,]
            {
                { "MATNR", "WERKS", "WAERS", "VERPR", "PEINH", "PLIFZ", "MINBE" },
                { "4712", "PL01", "EUR", "7.25", "1", "5", "0" }, { "4711", "PL01", "EUR", "12.5", "1", "10", "3" }
            });
            var converter = new SapToCsvConverter();
            converter.OnProgressIndication += args => { };

            string[] lines = File.ReadAllLines(converter.ExcelLocationToImportableCsv(path, true, "."));

            Assert.StartsWith("EspirNext_Locations_", lines[0]);
            Assert.Equal(new[] { "MATNR,WERKS,WAERS,VERPR,PEINH,PLIFZ,MINBE", "\"000000000000004711\",\"PL01\",\"EUR\",\"12.5\",\"1\",\"10\",\"3\"" },
                lines.Skip(1).Take(2));
            Assert.Equal(4, lines.Length);
        }
    }
}
