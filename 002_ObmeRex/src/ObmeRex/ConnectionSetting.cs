using Espir_Data;

namespace ObmeRex
{
    /// <summary>
    /// Stores the connection the data layer opens.
    /// </summary>
    public static class ConnectionSetting
    {
        /// <summary>
        /// Stores the connection string (for Access as DbSelect stores it, encrypted) and the
        /// provider ("System.Data.OleDb" or "System.Data.SqlClient") in the data layer's settings,
        /// and opens the database from them.
        /// </summary>
        public static void setConstr(string connectionString, string provider)
        {
            Espir_Data.Properties.Settings.Default.constr = connectionString;
            Espir_Data.Properties.Settings.Default.provstr = provider;
            Database.RefreshDatabase();
        }
    }
}
