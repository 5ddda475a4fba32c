using System.Data;
using Espir_Data;

namespace ObmeRex
{
    /// <summary>
    /// Business-layer access to the secure SQL Server logon of the data layer.
    /// </summary>
    public static class SecureLogonBus
    {
        /// <summary>
        /// Reads the stored logon name and password for a connection.
        /// </summary>
        public static void GetLogonCredentials(string connectionString, out string name, out string password)
        {
            SecureLogonData.GetLogonCredentials(connectionString, out name, out password);
        }

        /// <summary>
        /// Turns a connection string into a SQL Server logon with the given name and password.
        /// </summary>
        public static string ConvertToSQLConnection(string connectionString, string loginName, string password)
        {
            return SecureLogonData.ConvertToSQLConnection(connectionString, loginName, password);
        }

        /// <summary>
        /// The schema collection of the server or database of a connection.
        /// </summary>
        public static DataTable GetSchema(string connectionString, string collectionName)
        {
            return SecureLogonData.GetSchema(connectionString, collectionName);
        }

        /// <summary>
        /// True when a connection can be opened.
        /// </summary>
        public static bool CanConnect(string connectionString)
        {
            return SecureLogonData.CanConnect(connectionString);
        }

        /// <summary>
        /// True when the logon is an application role.
        /// </summary>
        public static bool IsApplicationRole(string connectionString, string loginName, string password)
        {
            return SecureLogonData.IsApplicationRole(connectionString, loginName, password);
        }

        /// <summary>
        /// True when the logon has full access to the SQL Server database.
        /// </summary>
        public static bool IsSQLFullAccess(string connectionString, string loginName, string password)
        {
            return SecureLogonData.IsSQLFullAccess(connectionString, loginName, password);
        }

        /// <summary>
        /// True when the database is an advisor or supplier database as the project code prefix
        /// asks.
        /// </summary>
        public static bool Check_Advisor_Supplier_DB(string connectionString, string projectCodePrefix, bool isMsAccess)
        {
            return SecureLogonData.Check_Advisor_Supplier_DB(connectionString, projectCodePrefix, isMsAccess);
        }
    }
}
