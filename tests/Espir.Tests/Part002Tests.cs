using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Espir_Data;
using Espir_Data.Properties;
using Espir_Properties;
using ObmeRex;
using ObmeRex.Searching;
using Xunit;

namespace Espir.Tests
{
    public class Part002Tests
    {
        /// <summary>
        /// A plant-location row of the SAP import is checked column by column with the separator the
        /// user chose: mandatory and length checks on MATNR/WERKS, whole numbers, and decimals with
        /// at most the column's number of places (the other separator groups thousands).
        /// </summary>
        [Theory]
        [InlineData(-1, null, null)]
        [InlineData(3, "1.234,56", null)]
        [InlineData(0, "", "MATNR")]
        [InlineData(1, "PLANT", "WERKS")]
        [InlineData(3, "12,345", "VERPR")]
        [InlineData(4, "1,5", "PEINH")]
        [InlineData(6, "abc", "MINBE")]
        public void SapLocationRowsAreValidatedPerColumn(int column, string value, string failingColumn)
        {
            var fields = new List<string> { "000000000000004711", "PL01", "EUR", "12,50", "1", "10", "3,000" };
            if (column >= 0)
            {
                fields[column] = value;
            }
            ISapFieldValidator validator = SapFieldValidatorFactory.CreateSapFieldValidator(SapImportType.Location, ",");

            validator.Validate(fields);

            Assert.Equal(failingColumn == null, validator.AreFieldsValid);
            if (failingColumn != null)
            {
                Assert.Equal(failingColumn, Assert.Single(validator.ValidationErrors).FieldName);
                Assert.Contains(failingColumn, validator.GetAllErrorMessagesAsText());
            }
        }

        /// <summary>
        /// A MainBulk row needs a material number and keeps each column within the MainBulk table's
        /// length; a short row lacks its later columns without failing.
        /// </summary>
        [Theory]
        [InlineData(new[] { "000000000000004711", "EA", "PUMP SEAL", "AB-12", "MFR1", "GRP1", "ERSA" }, 0)]
        [InlineData(new[] { "000000000000004711", "EACH", "PUMP SEAL" }, 1)]
        [InlineData(new[] { "", "EA" }, 1)]
        public void SapMainBulkRowsAreValidated(string[] fields, int errors)
        {
            ISapFieldValidator validator = SapFieldValidatorFactory.CreateSapFieldValidator(SapImportType.Mainbulk, ",");

            validator.Validate(new List<string>(fields));

            Assert.Equal(errors, validator.NumberOfErrors);
        }
    }

    /// <summary>
    /// The business layer over a fresh copy of the empty supplier database, opened through the
    /// Settings as the program opens it.
    /// </summary>
    [Collection("Database")]
    public class Part002DatabaseTests : IDisposable
    {
        private readonly IDatabase database;
        private readonly EquipmentBus equipmentBus;

        public Part002DatabaseTests()
        {
            database = TestDatabase.Open();
            equipmentBus = new EquipmentBus();
        }

        public void Dispose()
        {
            DatabaseBus.CloseConnection();
        }

        private Spir SaveSpir()
        {
            return new SpirBus().SaveSpir(new Spir
            {
                IsNew = true, ProjectCode = "###S", PurchaseOrder = "PO-1001", SpirDescrip = "Pump station", SupplRef = "R1",
                EquipmSuppl = 1, UserCode = 1, LastRevision = "1.0", SubmitDateSuppl = new DateTime(2024, 3, 1)
            });
        }

        private Equipment SaveEquipment(Spir spir, string model, Equipment parent, params string[] tags)
        {
            double id = equipmentBus.GetUniqueEquipmentID();
            var equipment = new Equipment
            {
                IsNew = true, SpirID = spir.SpirID, SpirEquipID = id, ParentEquip = parent == null ? id : parent.SpirEquipID,
                EquipModel = model, EquipType = "Pump", NumberUnits = tags.Length.ToString()
            };
            // Each unit of a sub-equipment hangs under the parent's unit at the same place.
            EquipmentUnitsList parentUnits = parent == null ? null : new EquipUnitBus().GetFullEquipUnit(parent.SpirEquipID, true);
            for (int i = 0; i < tags.Length; i++)
            {
                equipment.EquipmentUnits.Add(new EquipUnit
                {
                    IsNew = true, TAGNumber = tags[i], SerialNumber = "SN " + tags[i],
                    ParentID = parentUnits == null ? (int?)null : parentUnits[Math.Min(i, parentUnits.Count - 1)].SerialID
                });
            }
            return equipmentBus.SaveEquipment(equipment);
        }

        private void SaveSparePart(Spir spir, Equipment equipment, int number)
        {
            var spBus = new SPBus();
            Sparepart part = spBus.SaveSparePart(new Sparepart { IsNew = true, SpareDescr = "Seal", Manufact = "Acme", ManuFactOrderNo = "S-1", Measure = "EA" });
            spBus.SaveSP(
                new SpareSupplier { IsNew = true, SparePartID = part.SparepartID, CompanyID = 1, SupplPrice = 10, Currency = "USD", SupplOrderNumb = "S-1", SupplDelivTime = "3", LeadTimeType = "Weeks" },
                new SpareSpirEquip { IsNew = true, SpirEquipID = equipment.SpirEquipID, SparePartID = part.SparepartID, NoPartsEquip = number },
                new SpareAdvice { IsNew = true, SpirID = spir.SpirID, SparePartID = part.SparepartID, SPIRItemNo = "001" },
                false);
        }

        /// <summary>
        /// A SPIR saved with equipment, its units, a sub-equipment and a spare part comes back
        /// whole from FillCompleteSpir.
        /// </summary>
        [Fact]
        public void SpirIsSavedAndReloadedWithItsTree()
        {
            Spir spir = SaveSpir();
            Equipment pump = SaveEquipment(spir, "P-101", null, "P-101A", "P-101B");
            SaveEquipment(spir, "M-101", pump, "M-101A", "M-101B");
            SaveSparePart(spir, pump, 2);

            Spir read = new SpirBus().FillCompleteSpir(new Spir { SpirID = spir.SpirID });

            Equipment readPump = Assert.Single(read.Equipments);
            Assert.Equal(new[] { "P-101A", "P-101B" }, readPump.EquipmentUnits.Select(u => u.TAGNumber));
            Assert.Equal("M-101", Assert.Single(readPump.SubEquipment).EquipModel);
            SP seal = Assert.Single(readPump.Spareparts);
            Assert.Equal("Seal", seal.SpareParts.SpareDescr);
            Assert.Equal(2, seal.SpareSpirEquips.NoPartsEquip);
        }

        /// <summary>
        /// The SPIR's equipment with its sub-equipment lists each parent before its nested items,
        /// at every depth.
        /// </summary>
        [Fact]
        public void SubEquipmentFollowsItsParentAtEveryDepth()
        {
            Spir spir = SaveSpir();
            Equipment parent = SaveEquipment(spir, "P-101", null, "P-101A");
            foreach (string model in new[] { "M-101", "C-101", "B-101" })
            {
                parent = SaveEquipment(spir, model, parent, model + "A");
            }

            Assert.Equal(new[] { "P-101", "M-101", "C-101", "B-101" }, new SpirBus().GetAllEquipments(spir, true).Select(e => e.EquipModel));
        }

        /// <summary>
        /// Copying a SPIR asks for a description, a new purchase order and a supplier reference,
        /// and copies the equipment tree with its spare parts.
        /// </summary>
        [Fact]
        public void SpirIsCopiedWithItsEquipmentAndSpareParts()
        {
            Spir spir = SaveSpir();
            Equipment pump = SaveEquipment(spir, "P-101", null, "P-101A");
            SaveEquipment(spir, "M-101", pump, "M-101A");
            SaveSparePart(spir, pump, 3);
            var spirBus = new SpirBus();
            var answers = new Queue<string>(new[] { "Copied station", "PO-2002", "R2" });
            spirBus.OnDecisionRequired += args => { args.Answer = "Ok"; args.TextBoxText = answers.Dequeue(); };
            spirBus.OnProgressIndication += args => { };

            int copyId = spirBus.CopySpir(spir.SpirDescrip, spir.SpirID, "OILTOPIA", "Supplier");

            Spir copy = spirBus.FillCompleteSpir(new Spir { SpirID = copyId });
            Assert.NotEqual(spir.SpirID, copyId);
            Assert.Equal(new[] { "Copied station", "PO-2002", "R2" }, new[] { copy.SpirDescrip, copy.PurchaseOrder, copy.SupplRef });
            Equipment copiedPump = Assert.Single(copy.Equipments);
            Assert.Equal("M-101", Assert.Single(copiedPump.SubEquipment).EquipModel);
            Assert.Equal(3, Assert.Single(copiedPump.Spareparts).SpareSpirEquips.NoPartsEquip);
        }

        /// <summary>
        /// A SPIR exported as an ASCII file and imported again comes back as a new SPIR with the
        /// same equipment tree and spare parts, each sub-equipment unit under its parent's unit.
        /// </summary>
        [Fact]
        public void ExportedSpirIsImportedAgain()
        {
            Spir spir = SaveSpir();
            Equipment pump = SaveEquipment(spir, "P-101", null, "P-101A", "P-101B");
            SaveEquipment(spir, "M-101", pump, "M-101A", "M-101B");
            SaveSparePart(spir, pump, 2);
            string path = Path.Combine(TestDatabase.Folder, "spir.asc");
            var exporter = new ExportAdvisor();
            exporter.OnProgressIndication += args => { };
            exporter.OnDecisionRequired += args => { };
            exporter.ExpAdvisor(path, new[] { spir.SpirID }, new ProjectBus().GetProjectByCode("###S"), false, "USD", string.Empty, 0, false);
            var importer = new ImportAdvisor();
            importer.OnProgressIndication += args => { };
            // The purchase order exists already, so the import asks for another one.
            importer.OnDecisionRequired += args => { args.Answer = "Ok"; args.TextBoxText = "PO-2002"; };
            int importedId;

            importer.StartImportAdvisor(path, "###S", 1, (long)Espir_Properties.Security.Role.Supplier, out importedId, false);

            Equipment readPump = Assert.Single(new SpirBus().FillCompleteSpir(new Spir { SpirID = importedId }).Equipments);
            Assert.NotEqual(spir.SpirID, importedId);
            Assert.Equal(new[] { "P-101A", "P-101B" }, readPump.EquipmentUnits.Select(u => u.TAGNumber));
            Equipment motor = Assert.Single(readPump.SubEquipment);
            Assert.Equal(readPump.EquipmentUnits.Select(u => (int?)u.SerialID), motor.EquipmentUnits.Select(u => u.ParentID));
            Assert.Equal(2, Assert.Single(readPump.Spareparts).SpareSpirEquips.NoPartsEquip);
        }

        /// <summary>
        /// Tag numbers must be at least 3 characters and unique within an equipment; an error in a
        /// sub-equipment is reported as such (0 ok, 1 equipment, 2 sub-equipment).
        /// </summary>
        [Theory]
        [InlineData("P-101A,P-101B", "M-101A", 0)]
        [InlineData("P-101A,P-101A", "M-101A", 1)]
        [InlineData("P1", "M-101A", 1)]
        [InlineData("P-101A", "M-101A,M-101A", 2)]
        public void EquipmentTagsAreChecked(string pumpTags, string motorTags, int expected)
        {
            Spir spir = SaveSpir();
            Equipment pump = SaveEquipment(spir, "P-101", null, pumpTags.Split(','));
            SaveEquipment(spir, "M-101", pump, motorTags.Split(','));

            Assert.Equal(expected, new EquipUnitBus().CheckEquipmentTags(pump));
        }

        /// <summary>
        /// The SAP search looks in MainBulk for material fields; its plant search in SAPLocations is
        /// kept to the user's region, a condition the supplier build refuses (SAP data is advisor-only).
        /// </summary>
        [Fact]
        public void SapDataIsFoundAndThePlantSearchKeptToTheRegion()
        {
            foreach (string[] row in new[] { new[] { "000000000000004711", "PUMP SEAL" }, new[] { "000000000000004712", "BEARING" } })
            {
                database.ExecuteNonQuery(database.CreateSqlCommand("INSERT INTO MainBulk (MATNR, MEINS, MAKTX) VALUES (@MATNR, 'EA', @MAKTX)",
                    database.CreateParameter("@MATNR", row[0]), database.CreateParameter("@MAKTX", row[1])));
            }
            Func<string, List<ISAPDataFinder>> search = plant => SAPDataFinderFactory.Create("4711", plant, "", "", "", "", "", "", "", "");

            List<ISAPDataFinder> finders = search(string.Empty);
            finders.ForEach(finder => finder.Find());
            List<FoundSAPDataRecord> found = SAPDataResultMergerFactory.Create(SAPDataResultMergerFactory.SAPDataResultMergerTypes.DropEmpty, finders.ToArray()).Merge();

            Assert.Equal("PUMP SEAL", Assert.Single(found).MaterialDescription);
            Assert.Throws<System.Reflection.InvalidFilterCriteriaException>(() => search("PL01").ForEach(finder => finder.Find()));
        }

        /// <summary>
        /// The progress tracking report has a column per fact of the SPIR, and per role the date
        /// the SPIR was last sent to it and the user it went to; the archive holds it last.
        /// </summary>
        [Fact]
        public void ProgressTrackingReportShowsWhereTheSpirWent()
        {
            Spir spir = SaveSpir();
            database.ExecuteNonQuery(database.CreateSqlCommand("INSERT INTO Roles (RoleCode, RoleDescr) VALUES (2, 'Standardiser')"));
            database.ExecuteNonQuery(database.CreateSqlCommand("INSERT INTO UserRoles (UserCode, ProjCode, Role, UserName, SequenceNo) VALUES (2, '###S', 'Standardiser', 'Jan', 1)"));
            new BaseTablesBus().UpdateUserCode(2, spir.SpirID, "###S", true);
            new BaseTablesBus().UpdateUserCode(int.MaxValue, spir.SpirID, "###S", true);
            var loader = new SpirProgressTrackingDataLoader(new SpirProgressTrackingReportArguments(new[] { spir.SpirID }, database));

            loader.Load();

            Dictionary<string, string> row = loader.ReportData.ToDictionary(c => c.ColumnHeaderName, c => Assert.Single(c.Data));
            Assert.Equal("Pump station", row["SPIR Description"]);
            Assert.Equal(new[] { "Jan", DateTime.Now.ToShortDateString() }, new[] { row["Standardiser User Name"], row["Standardiser Date Received"] });
            Assert.Equal(new[] { "Archive", "Archive", "" }, new[] { row["Archive User Name"], row["Role who currently holds the SPIR"], row["User who currently holds the SPIR"] });
        }

        /// <summary>
        /// A supplier part number is a duplicate of a stored one of the same company when both are
        /// the same after cleaning, whatever their case, spaces or punctuation.
        /// </summary>
        [Theory]
        [InlineData("ab 12", 1)]
        [InlineData("AB-12", 2)]
        [InlineData("AB-13", 1)]
        public void DuplicateSupplierPartNumbersAreFound(string partNumber, int company)
        {
            Sparepart part = new SPBus().SaveSparePart(new Sparepart { IsNew = true, SpareDescr = "Seal", Manufact = "Acme", ManuFactOrderNo = "X-1", Measure = "EA" });
            new SpareSupplierBus().SaveSpareSupplier(new SpareSupplier { IsNew = true, SparePartID = part.SparepartID, CompanyID = 1, SupplOrderNumb = "AB-12", Currency = "USD" }, false);
            var imported = new SP();
            imported.SpareSupplier.SupplOrderNumbClean = BOFunctions.CleanMask(partNumber, -1);
            imported.SpareSupplier.CompanyID = company;

            Assert.Equal(partNumber == "ab 12", new SPBus().SparePartNoCombiCheck(imported).Rows.Count > 0);
        }

        /// <summary>
        /// The project's first role is the role of its lowest sequence number, not any role it has.
        /// </summary>
        [Fact]
        public void FirstRoleIsTheRoleOfTheLowestSequenceNumber()
        {
            database.ExecuteNonQuery(database.CreateSqlCommand("INSERT INTO Roles (RoleCode, RoleDescr) VALUES (2, 'EPC Contractor')"));
            database.ExecuteNonQuery(database.CreateSqlCommand("INSERT INTO UserRoles (ProjCode, Role, UserName, SequenceNo) VALUES ('###S', 'EPC Contractor', 'Jan', 1)"));
            var bus = new BaseTablesBus();

            Assert.Equal(new[] { true, false }, new[] { bus.CheckFirstRole("2", "###S"), bus.CheckFirstRole("-1", "###S") });
        }

        /// <summary>
        /// The project's users exported to XML, with one user added, are imported into the project:
        /// the new user is saved, and the seeded supplier user, who has no password, is logged as
        /// invalid and left as it is.
        /// </summary>
        [Fact]
        public void UserRolesAreExportedAndImportedThroughXml()
        {
            var bus = new BaseTablesBus();
            var importBaseTables = new ImportBaseTables();
            var messages = new List<string>();
            importBaseTables.OnDecisionRequired += args => messages.Add(args.Text);
            List<UserRole> userRoles = bus.GetUserRoles("###S");
            userRoles.Add(new UserRole { UserName = "Jan", RoleDescription = "Supplier", SequenceNo = 2, WindowsAuthentication = false, Password = "secret" });
            string path = Path.Combine(TestDatabase.Folder, "users.xml");

            importBaseTables.SaveUserRolesToXml(userRoles, path);
            importBaseTables.ImportUserRolesFromXml(path, "###S");

            Assert.Equal(new[] { "Jan", "Supplier" }, bus.GetUserRoles("###S").OrderBy(u => u.SequenceNo).Select(u => u.UserName));
            Assert.StartsWith("There is invalid user info", Assert.Single(messages));
            Assert.Contains("Username: Supplier", File.ReadAllText(importBaseTables.ActiveLogFilePath));
        }
    }
}
