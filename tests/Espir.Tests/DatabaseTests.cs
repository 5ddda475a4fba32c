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
    }
}
