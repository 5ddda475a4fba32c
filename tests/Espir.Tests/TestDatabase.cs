using System;
using System.Diagnostics;
using System.IO;
using Espir_Data;
using Espir_Data.Properties;
using Espir_Properties;
using ObmeRex;

namespace Espir.Tests
{
    /// <summary>
    /// A fresh copy of the empty supplier database, opened through the program's own Settings as DbSelect
    /// leaves them. The business classes keep their data objects for the whole process, so the file stays
    /// at one path per process and each test gets a fresh copy there.
    /// </summary>
    internal static class TestDatabase
    {
        internal static readonly string Folder = Path.Combine(Path.GetTempPath(), "EspirTests_" + Process.GetCurrentProcess().Id);

        /// <summary>
        /// The connection string DbSelect builds for an Access database in the folder.
        /// </summary>
        internal static string Connection
        {
            get
            {
                return "Provider=" + Database.GetInstalledAccessOLEDBProvider() + ";Data Source= " + Folder + @"\Espir.mdb;" +
                       "Jet OLEDB:System Database=" + Folder + @"\ESystem.mdw;User ID=<access-user>;Password=<access-password>;";
            }
        }

        /// <summary>
        /// Copies the empty supplier database into the folder and opens it as the program does after a
        /// database is selected.
        /// </summary>
        internal static IDatabase Open()
        {
            Database.CloseConnection();
            if (Directory.Exists(Folder))
            {
                Directory.Delete(Folder, true);
            }
            Directory.CreateDirectory(Folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Espir.mdb"), Path.Combine(Folder, "Espir.mdb"));
            Settings.Default.provstr = "System.Data.OleDb";
            Settings.Default.constr = DOFunctions.EncryptString(Connection, "YOUR_ENCRYPTION_KEY");
            Database.RefreshDatabase();
            new BaseTablesBus().CleanAllBaseTables();
            ESPIR_Environment.ProjectCode = ESPIR_Environment.SupplierDefaultProjectCode;
            ESPIR_Environment.RegionCode = 1;
            return Database.GetInstance();
        }
    }
}
