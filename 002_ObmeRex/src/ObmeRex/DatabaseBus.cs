using Espir_Data;
using Espir_Properties;

namespace ObmeRex
{
    /// <summary>
    /// Business-layer access to the one Database instance of the data layer.
    /// </summary>
    public static class DatabaseBus
    {
        /// <summary>
        /// The database of the selected connection, created on first use.
        /// </summary>
        public static IDatabase GetDatabase()
        {
            return Database.GetInstance();
        }

        /// <summary>
        /// Closes the connection and drops the instance, so the next use opens it again.
        /// </summary>
        public static void CloseConnection()
        {
            Database.CloseConnection();
        }

        /// <summary>
        /// The name of the Access OLE DB provider installed on this machine.
        /// </summary>
        public static string GetInstalledAccessOLEDBProvider()
        {
            return Database.GetInstalledAccessOLEDBProvider();
        }

        /// <summary>
        /// Drops the instance so that changed connection settings take effect.
        /// </summary>
        public static void RefreshDatabase()
        {
            Database.RefreshDatabase();
        }

        /// <summary>
        /// Switches the SQL Server application role on or off for the connections made next.
        /// </summary>
        public static void SetApplicationRole(bool enable)
        {
            Database.SetApplicationRole(enable);
        }
    }
}
