using System;
using System.IO;
using System.Threading;
using Espir_Data;
using Espir_Data.Properties;
using Espir_Properties;
using Xunit;

namespace Espir.Tests
{
    /// <summary>
    /// The Database singleton and the Settings are shared by the whole process, so these tests run
    /// alone, after the others.
    /// </summary>
    [CollectionDefinition("Database", DisableParallelization = true)]
    public class DatabaseCollection
    {
    }

    /// <summary>
    /// The data layer over a fresh copy of the empty supplier database, reached through the
    /// Settings and the Database singleton as the program reaches it.
    /// </summary>
    [Collection("Database")]
    public class DatabaseTests : IDisposable
    {
        private readonly string folder = TestDatabase.Folder;
        private readonly string connection = TestDatabase.Connection;
        private readonly IDatabase database;

        public DatabaseTests()
        {
            database = TestDatabase.Open();
        }

        public void Dispose()
        {
            Database.CloseConnection();
        }

        private int Count(string sql)
        {
            return (int)database.ExecuteScalar(database.CreateSqlCommand(sql));
        }

        /// <summary>
        /// The shipped database is current (only the patch run at every start is applied) and is a
        /// supplier database, not an advisor one.
        /// </summary>
        [Fact]
        public void EmptyDatabaseOpensAtVersion34AsASupplierDatabase()
        {
            Assert.Equal(34, Database.GetDatabaseVersion());
            Assert.False(DatabaseUpdate.DBNeedsUpdate());
            Assert.True(SecureLogonData.Check_Advisor_Supplier_DB(connection, "###", true));
            Assert.False(SecureLogonData.Check_Advisor_Supplier_DB(connection, "@@@", true));
        }

        /// <summary>
        /// A SPIR, its equipment, a spare part and the part's supplier, link and advice rows are
        /// saved through the data classes and read back joined.
        /// </summary>
        [Fact]
        public void SpirWithEquipmentAndSparePartIsSavedAndReadBack()
        {
            Spir spir = new SpirData().Save(new Spir
            {
                IsNew = true, ProjectCode = "###S", PurchaseOrder = "PO-1", SpirDescrip = "Pump station", EquipmSuppl = 1, UserCode = 1,
                SubmitDateSuppl = new DateTime(2024, 3, 1)
            });
            Equipment equipment = new EquipmentData().SaveEquipment(
                new Equipment { IsNew = true, SpirID = spir.SpirID, EquipModel = "P-101", EquipType = "Pump", NumberUnits = "2" }, false);
            Sparepart part = new Sparepart { IsNew = true, SpareDescr = "Seal", Manufact = "Acme", ManuFactOrderNo = "S-1", Measure = "EA", AdvArtNo = "A-1" };
            part.SparepartID = new SparePartData().SaveSparePart(part);
            SpareSupplier supplier = new SpareSupplier
            {
                IsNew = true, SparePartID = part.SparepartID, CompanyID = 1, SupplPrice = 12.5, Currency = "USD", SupplOrderNumb = "S-1"
            };
            SpareSpirEquip link = new SpareSpirEquip { IsNew = true, SpirEquipID = equipment.SpirEquipID, SparePartID = part.SparepartID, NoPartsEquip = 2 };
            SpareAdvice advice = new SpareAdvice { IsNew = true, SpirID = spir.SpirID, SparePartID = part.SparepartID, SupplInit = "1", SupplNorm = "2" };

            new SPData().SaveSP(supplier, link, advice, false);

            SP read = new SPData().GetFullSP(spir.SpirID, equipment.SpirEquipID, part.SparepartID);
            Assert.Equal("Seal", read.SpareParts.SpareDescr);
            Assert.Equal(12.5, read.SpareSupplier.SupplPrice);
            Assert.Equal("2", read.SpareAdvices.SupplNorm);
            Assert.Equal("Pump station", new SpirData().getFullSpir(spir.SpirID).SpirDescrip);
        }

        /// <summary>
        /// A row written inside a transaction that is rolled back is gone.
        /// </summary>
        [Fact]
        public void RolledBackTransactionLeavesNothing()
        {
            ITransaction transaction = database.CreateTransaction();
            database.ExecuteNonQuery(transaction, database.CreateSqlCommand("INSERT INTO Measure (MEASURECODE, DESCRIPTION) VALUES (@Code, @Description)",
                database.CreateParameter("@Code", "XX"), database.CreateParameter("@Description", "Test")));
            transaction.Rollback();
            database.ReturnTransaction(transaction);

            Assert.Equal(0, Count("SELECT COUNT(*) FROM Measure WHERE MEASURECODE = 'XX'"));
        }

        /// <summary>
        /// Tables and columns are found in any case; the index and primary key lists come from the file.
        /// </summary>
        [Fact]
        public void SchemaQueriesSeeTablesColumnsIndexesAndKeys()
        {
            Assert.True(database.TableExists("spirspare"));
            Assert.False(database.TableExists("NoSuchTable"));
            Assert.True(database.ColumnExists("Project", "mergescopecode"));
            Assert.False(database.ColumnExists("Project", "NoSuchColumn"));
            Assert.Contains("IX_SpirSpare_SpirID", Database.GetInstance().GetIndexes("SpirSpare"));
            Assert.Equal(new[] { "PROJECTCODE" }, Database.GetInstance().GetPrimaryKey("Project"));
        }

        /// <summary>
        /// Text compares without regard to case, as in Access.
        /// </summary>
        [Fact]
        public void TextSearchIgnoresCase()
        {
            Assert.Single(new BaseTables().GetUserCodes("SUPPLIER", "###s"));
        }

        /// <summary>
        /// A version 33 database without the merge scope column and the BAG unit is backed up and
        /// brought to version 34.
        /// </summary>
        [Fact]
        public void UpdateFrom33To34AddsMergeScopeAndBag()
        {
            database.ExecuteNonQuery(database.CreateSqlCommand("ALTER TABLE Project DROP COLUMN MergeScopeCode"));
            database.ExecuteNonQuery(database.CreateSqlCommand("DELETE FROM Measure WHERE MEASURECODE = 'BAG'"));
            database.ExecuteNonQuery(database.CreateSqlCommand("UPDATE Defaults_dbVersion SET dbVersion = 33"));
            database.ExecuteNonQuery(database.CreateSqlCommand("UPDATE Defaults SET dbVersion = 33"));
            Assert.True(DatabaseUpdate.DBNeedsUpdate());

            DatabaseUpdate.UpdateDataBase();
            for (int i = 0; i < 600 && !DatabaseUpdate.Error && (DatabaseUpdate.Progress < 100 || ESPIR_Environment.DatabaseIsUpdating); i++)
            {
                Thread.Sleep(100);
            }

            Assert.False(DatabaseUpdate.Error, DatabaseUpdate.ErrorMessage);
            Assert.Equal(34, DatabaseUpdate.GetCurrentDatabaseVersion());
            Assert.Equal(2, Count("SELECT MergeScopeCode FROM Project WHERE PROJECTCODE = '###S'"));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM Measure WHERE MEASURECODE = 'BAG'"));
            // The update first copies the file to the user's documents folder.
            string backup = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Espir.mdbBackUp");
            Assert.True(File.Exists(backup));
            File.Delete(backup);
        }

        /// <summary>
        /// Compacting replaces the file by its compacted copy with the same rows.
        /// </summary>
        [Fact]
        public void CompactingKeepsTheData()
        {
            database.ExecuteNonQuery(database.CreateSqlCommand("INSERT INTO Measure (MEASURECODE, DESCRIPTION) VALUES ('XX', 'Test')"));

            Database.CompactDatabase("Espir.mdb", folder);

            Assert.False(File.Exists(Path.Combine(folder, "tempdb.mdb")));
            Database compacted = Database.GetInstance();
            Assert.Equal(1, (int)compacted.ExecuteScalar(compacted.CreateSqlCommand("SELECT COUNT(*) FROM Measure WHERE MEASURECODE = 'XX'")));
        }
    }
}
