using Espir_Data;

namespace ObmeRex
{
    /// <summary>
    /// Stores the connection the data layer opens.
    /// </summary>
    public static class ConnectionSetting
    {
        /// <summary>
        /// Sets the connection string and the provider ("System.Data.OleDb" or
        /// "System.Data.SqlClient") of the database.
        /// </summary>
        public static void setConstr(string connectionString, string provider)
        {
            Database.InitializeDatabase(connectionString, provider);
        }
    }
}
