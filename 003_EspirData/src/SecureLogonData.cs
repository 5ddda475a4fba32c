/*
 * Wraps SQL Server access for login and setup work: checking Windows logins, reading and writing
 * the stored credential row, recording the database version and running script statements. Several
 * methods follow one sequence. They open a SqlConnection and try to activate an application role
 * through ConnectApplicationRole with the given name and password. If no cookie comes back, they
 * drop that connection and reconnect with SQL authentication built by ConvertToSQLConnection from
 * the same name and password. When a cookie was obtained, the finally block passes it to
 * DisconnectApplicationRole on the same still-open connection before closing it.
 */
namespace Espir_Data
{
	#region namespaces

	using System;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;

    using System.Data.Common;
    using System.Data.OleDb;

	#endregion end namespaces

	#region class SecureLogonData
	/// <summary>
	/// All members are static; each method creates and disposes its own connection, except
	/// ConnectApplicationRole, DisconnectApplicationRole and the DbConnection overload of
	/// GetLogonCredentials, which work on a connection the caller owns.
	/// </summary>
	public class SecureLogonData
	{
        /// <summary>
        /// Shared across calls; only Check_Advisor_Supplier_DB uses it, passing it by ref to
        /// Database.GetInstance before use.
        /// </summary>
        private static Database database;

        /// <summary>
        /// checks to see if a given domain login name exists
        /// </summary>
        /// <param name="loginName">domain login name to check</param>
        /// <returns></returns>
        public static bool CheckLoginExists(string loginName, string connectionString)
        { 
            // Exact name match against server-level principals, restricted to Windows logins;
            // COUNT(*) always yields one row, so ExecuteScalar returns an int.
            const string SQLQuery = @"SELECT COUNT(*) FROM sys.server_principals WHERE name=@loginname AND type_desc = 'WINDOWS_LOGIN'";

            // The finally below disposes both objects even when Open or the query throws.
            SqlConnection sqlConnection = new SqlConnection(connectionString);
            SqlCommand sqlCommand = sqlConnection.CreateCommand();           
            try
            {                               
                sqlCommand.CommandText = SQLQuery;                
                sqlCommand.Parameters.Add("@loginname", SqlDbType.NVarChar).Value = loginName;
                sqlConnection.Open();
                
                // True when at least one matching principal exists, false for zero.
                return ((int)sqlCommand.ExecuteScalar() > 0);                
            }
            finally
            { 
                // cleanup
                sqlCommand.Dispose();
                sqlConnection.Close();
                sqlConnection.Dispose();
            }
        }

        /// <summary>
        /// Opens a connection just long enough to fetch the named schema collection; the returned
        /// DataTable is a standalone object and stays usable after the connection is disposed.
        /// </summary>
        public static DataTable GetSchema(string connectionString, string collectionName)
        {
            SqlConnection connection = new SqlConnection(connectionString);
            connection.Open();
            DataTable dataTable = connection.GetSchema(collectionName);
            connection.Close();
            connection.Dispose();

            return dataTable;
        }


        /// <summary>
        /// Activates the application role named loginName on the caller's connection via
        /// sp_setapprole, opening the connection first if it is closed. The command and connection
        /// are left open, so the role stays active until DisconnectApplicationRole is called with
        /// the returned cookie on this same connection.
        /// </summary>
        public static byte[] ConnectApplicationRole(SqlConnection sqlConnection, string loginName, string password)
        {
            SqlCommand command = sqlConnection.CreateCommand();
            if (sqlConnection.State == System.Data.ConnectionState.Closed)
                sqlConnection.Open();

            SqlParameter[] parameters = new SqlParameter[5];
            parameters[0] = new SqlParameter();
            parameters[0].Direction = System.Data.ParameterDirection.Input;
            parameters[0].SqlDbType = System.Data.SqlDbType.Text;
            parameters[0].ParameterName = "@RoleName";
            parameters[0].Value = loginName;

            parameters[1] = new SqlParameter();
            parameters[1].Direction = System.Data.ParameterDirection.Input;
            parameters[1].SqlDbType = System.Data.SqlDbType.Text;
            parameters[1].ParameterName = "@Password";
            parameters[1].Value = password;

            parameters[2] = new SqlParameter();
            parameters[2].Direction = System.Data.ParameterDirection.Input;
            parameters[2].SqlDbType = System.Data.SqlDbType.Bit;
            parameters[2].ParameterName = "@fCreateCookie";
            // Requesting a cookie is what lets sp_unsetapprole later revert the connection to the
            // security context it had before the role was set.
            parameters[2].Value = true;

            parameters[3] = new SqlParameter();
            parameters[3].Direction = System.Data.ParameterDirection.Output;
            parameters[3].SqlDbType = System.Data.SqlDbType.VarBinary;
            // Buffer size for the output cookie, read back from this parameter after execution.
            parameters[3].Size = 8000;
            parameters[3].ParameterName = "@Cookie";

            parameters[4] = new SqlParameter();
            parameters[4].Direction = System.Data.ParameterDirection.ReturnValue;
            parameters[4].SqlDbType = System.Data.SqlDbType.Int;
            parameters[4].ParameterName = "@retvalue";

            command.Parameters.AddRange(parameters);

            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.CommandText = "sp_setapprole";

            try
            {
                command.ExecuteNonQuery();

                // The cookie is the only result returned; the return-code parameter is not
                // inspected.
                return (byte[])parameters[3].Value;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Only this one error number becomes a null result, which every caller here treats
                // as the signal to fall back to SQL authentication; any other SqlException
                // propagates.
                if (ex.Number == 15161)
                {
                    return null;
                }
                else
                {
                    throw(ex);
                }
            }
        }

        /// <summary>
        /// Reverts a role set by ConnectApplicationRole using its cookie; the connection must be
        /// the same one and still open. Returns the procedure's return code, which the callers here
        /// ignore.
        /// </summary>
        public static int DisconnectApplicationRole(SqlConnection sqlConnection, byte[] cookie)
        {
            SqlCommand command = sqlConnection.CreateCommand();            
            SqlParameter[] parameters = new SqlParameter[2];

            // set up application role parameters
            try
            { 
                parameters[0] = new SqlParameter();
                parameters[0].Direction = System.Data.ParameterDirection.Input;
                parameters[0].SqlDbType = System.Data.SqlDbType.VarBinary;
                parameters[0].Size = 8000;
                parameters[0].ParameterName = "@Cookie";
                parameters[0].Value = cookie;

                parameters[1] = new SqlParameter();
                parameters[1].Direction = System.Data.ParameterDirection.ReturnValue;
                parameters[1].SqlDbType = System.Data.SqlDbType.Int;
                parameters[1].ParameterName = "@retvalue";

                command.Parameters.AddRange(parameters);

                command.CommandType = System.Data.CommandType.StoredProcedure;
                command.CommandText = "sp_unsetapprole";

                command.ExecuteNonQuery();

                // The return code is filled in only after ExecuteNonQuery has completed.
                return (int)parameters[1].Value;
            }
            finally
            {
                command.Dispose();
            }
        }

        /// <summary>
        /// Reads only the first row of ESPIR_DB_LOGIN into name and stored password; an empty table
        /// leaves both as empty strings. The caller's connection is opened if closed and is left
        /// open afterwards.
        /// </summary>
        public static void GetLogonCredentials(DbConnection dbConnection, out string name, out string password)
        {
            const string SQLQuery = @"SELECT username, encryptedpw FROM dbo.ESPIR_DB_LOGIN";

            name = string.Empty;
            password = string.Empty;

            DbCommand dbCommand = dbConnection.CreateCommand();
            dbCommand.CommandText = SQLQuery;

            

            // Only a closed connection is opened, so an already open one is reused with whatever
            // security context it currently has.
            if (dbConnection.State == ConnectionState.Closed)
            {
                dbConnection.Open();
            }

            DbDataReader dataReader = dbCommand.ExecuteReader();

            if (dataReader.Read())
            {
                name = dataReader["username"].ToString();
                password = dataReader["encryptedpw"].ToString();
            }

            //finaly
            dataReader.Dispose();
            dbCommand.Dispose();
        }

        /// <summary>
        /// Same read as the DbConnection overload, but on a connection it creates, opens and
        /// disposes itself; GetDatabaseVersion calls this to obtain the credentials it then
        /// decrypts.
        /// </summary>
        public static void GetLogonCredentials(string connectionString, out string name, out string password)
        {
            const string SQLQuery = @"SELECT username, encryptedpw FROM dbo.ESPIR_DB_LOGIN";

            name = string.Empty;
            password = string.Empty;

            SqlConnection sqlConnection = new SqlConnection(connectionString);
            SqlCommand sqlCommand = sqlConnection.CreateCommand();
            sqlCommand.CommandText = SQLQuery;
            sqlConnection.Open();

            SqlDataReader dataReader = sqlCommand.ExecuteReader();

            if (dataReader.Read())
            {
                name = dataReader["username"].ToString();
                password = dataReader["encryptedpw"].ToString();
            }

            //finaly
            sqlCommand.Dispose();
            sqlConnection.Close();
            sqlConnection.Dispose();
        }

        /// <summary>
        /// Reports whether ESPIR_DB_LOGIN has any rows, querying under the application role named
        /// by name or, if no cookie is returned, as SQL login name/password.
        /// </summary>
        public static bool LogonCredentialsAvailable(string name, string password, string connectionString)
        {
            byte[] cookie = null;
            const string SQLQuery = @"SELECT COUNT(*) FROM dbo.ESPIR_DB_LOGIN";

            SqlConnection sqlConnection = new SqlConnection(connectionString);
            SqlCommand sqlCommand = sqlConnection.CreateCommand();

            try
            {
                cookie = SecureLogonData.ConnectApplicationRole(sqlConnection, name, password);

                // A null cookie means the role was not set. The connection, which
                // ConnectApplicationRole may have opened, is disposed and replaced by one that
                // logs in with name and password. The command must be recreated because it is
                // bound to the old connection.
                if (cookie == null)
                {
                    sqlConnection.Dispose();
                    sqlConnection = new SqlConnection(ConvertToSQLConnection(connectionString, name, password));
                    sqlCommand = sqlConnection.CreateCommand();
                }

                sqlCommand.CommandText = SQLQuery;                
                if (sqlConnection.State == ConnectionState.Closed)
                { 
                    sqlConnection.Open();
                }
                // Convert.ToBoolean maps a count of 0 to false and any positive count to true,
                // e.g. 1 row gives true.
                return (Convert.ToBoolean((int)sqlCommand.ExecuteScalar()));
            }
            finally
            {
                // The role is unset before Close so that sp_unsetapprole runs on the same open
                // connection that set it.
                if (cookie != null)
                {
                    SecureLogonData.DisconnectApplicationRole(sqlConnection, cookie);
                }
                
                sqlConnection.Close();
                sqlCommand.Dispose();
                sqlConnection.Dispose();
            }
        }

        /// <summary>
        /// Inserts a new row holding the name and the already encrypted password; password is used
        /// only to connect. GetLogonCredentials reads just the first row returned, so when several
        /// rows exist the one read back is not necessarily this one.
        /// </summary>
        public static void SaveUserCredentials(string name, string password, string encryptedPassword, string connectionString)
        {
            byte[] cookie = null;
            const string SQLQuery = @"INSERT INTO ESPIR_DB_LOGIN (username, encryptedpw) VALUES (@Name, @EncryptedPassword)";

            SqlConnection sqlConnection = new SqlConnection(connectionString);
            SqlCommand sqlCommand = sqlConnection.CreateCommand();

            try
            {
                cookie = SecureLogonData.ConnectApplicationRole(sqlConnection, name, password);
                if (cookie == null)
                {
                    sqlConnection.Dispose();
                    sqlConnection = new SqlConnection(ConvertToSQLConnection(connectionString, name, password));
                    sqlCommand = sqlConnection.CreateCommand();
                }

                // Parameters are added after the possible command replacement so they end up on
                // the command that actually runs.
                sqlCommand.Parameters.Add("@Name", SqlDbType.Text).Value = name;
                sqlCommand.Parameters.Add("@EncryptedPassword", SqlDbType.Text).Value = encryptedPassword;
                sqlCommand.CommandText = SQLQuery;

                if (sqlConnection.State == ConnectionState.Closed)
                { 
                    sqlConnection.Open();
                }
                sqlCommand.ExecuteNonQuery();
            }
            finally
            {
                if (cookie != null)
                {
                    SecureLogonData.DisconnectApplicationRole(sqlConnection, cookie);
                }

                //finaly
                sqlConnection.Close();
                sqlCommand.Dispose();
                sqlConnection.Dispose();
            }

        }

        /// <summary>
        /// The UPDATE has no WHERE clause, so it rewrites every row of ESPIR_DB_LOGIN with the same
        /// values; on an empty table it changes nothing and raises no error.
        /// </summary>
        public static void UpdateUserCredentials(string name, string password, string encryptedPassword, string connectionString)
        {
            byte[] cookie = null;
            const string SQLQuery = @"UPDATE ESPIR_DB_LOGIN SET username=@Name, encryptedpw=@EncryptedPassword";

            SqlConnection sqlConnection = new SqlConnection(connectionString);
            SqlCommand sqlCommand = sqlConnection.CreateCommand();

            try
            {
                cookie = SecureLogonData.ConnectApplicationRole(sqlConnection, name, password);
                if (cookie == null)
                {
                    sqlConnection.Dispose();
                    sqlConnection = new SqlConnection(ConvertToSQLConnection(connectionString, name, password));
                    sqlCommand = sqlConnection.CreateCommand();
                }

                // Added after the possible command replacement for the same reason as in
                // SaveUserCredentials.
                sqlCommand.Parameters.Add("@Name", SqlDbType.Text).Value = name;
                sqlCommand.Parameters.Add("@EncryptedPassword", SqlDbType.Text).Value = encryptedPassword;
                sqlCommand.CommandText = SQLQuery;

                if (sqlConnection.State == ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }
                sqlCommand.ExecuteNonQuery();
            }
            finally
            {
                if (cookie != null)
                {
                    SecureLogonData.DisconnectApplicationRole(sqlConnection, cookie);
                }

                //finaly
                sqlConnection.Close();
                sqlCommand.Dispose();
                sqlConnection.Dispose();
            }

        }

        public static void UpdateDatabaseVersion(string name, string password, int scriptVersion, string connectionString)
        {
            byte[] cookie = null;
            string SQLQuery =   @"UPDATE defaults SET dbVersion = @dbVersion";

            SqlConnection sqlConnection = new SqlConnection(connectionString);
            SqlCommand sqlCommand = sqlConnection.CreateCommand();

            try
            {
                cookie = SecureLogonData.ConnectApplicationRole(sqlConnection, name, password);
                if (cookie == null)
                {
                    sqlConnection.Dispose();
                    sqlConnection = new SqlConnection(ConvertToSQLConnection(connectionString, name, password));
                    sqlCommand = sqlConnection.CreateCommand();
                }

                // The int is sent as a SQL float parameter, e.g. 42 is stored as 42.
                sqlCommand.Parameters.Add("@dbVersion", SqlDbType.Float).Value = scriptVersion;                
                sqlCommand.CommandText = SQLQuery;
                if (sqlConnection.State == ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }
                sqlCommand.ExecuteNonQuery();

                // Only the text changes; the @dbVersion parameter added above stays on the command
                // and is bound again.
                SQLQuery = @"UPDATE defaults_dbversion SET dbVersion = @dbVersion";
                
                sqlCommand.CommandText = SQLQuery;
                // The two updates are separate statements with no transaction, so a failure here
                // leaves defaults already holding the new value.
                sqlCommand.ExecuteNonQuery();
            }
            finally
            {
                if (cookie != null)
                {
                    SecureLogonData.DisconnectApplicationRole(sqlConnection, cookie);
                }

                //finaly
                sqlConnection.Close();
                sqlCommand.Dispose();
                sqlConnection.Dispose();
            }
        }

        /// <summary>
        /// Runs a script's statements in one transaction, either all committed or all rolled back.
        /// A first element containing "sqlcommandtimeout" sets the command timeout, and a matching
        /// last element gives a timeout to restore afterwards. commands must have at least one
        /// element, since commands[0] is read unconditionally.
        /// </summary>
        public static void RunCommands(string[] commands, string loginName, string password, string connectionString)
        {
            byte[] cookie = null;
            SqlConnection sqlConnection;
            SqlCommand sqlCommand;
            int sqlCommandTimeout = 120;
            int oldSQLCommandTimeout = 0;        

            sqlConnection = new SqlConnection(connectionString);
            sqlCommand = sqlConnection.CreateCommand();
            // Same application-role-or-SQL-login choice as the other methods, made before the
            // transaction starts.
            cookie = SecureLogonData.ConnectApplicationRole(sqlConnection, loginName, password);
            if (cookie == null)
            {
                sqlConnection.Dispose();
                sqlConnection = new SqlConnection(ConvertToSQLConnection(connectionString, loginName, password));
                sqlCommand = sqlConnection.CreateCommand();
            }

            if (sqlConnection.State == ConnectionState.Closed)
            {
                sqlConnection.Open();
            }

            // The marker is matched case-insensitively, e.g. {"--SQLCommandTimeout=300", "CREATE
            // TABLE ...", "--SQLCommandTimeout=30"} gives timeout 300 and old timeout 30, and runs
            // only the CREATE statement.
            if (commands[0].ToLower().Contains("sqlcommandtimeout"))
            {
                sqlCommandTimeout = GetSQLCommandTimeout(commands[0]);
                // Values below 120, including 0 from an unparsable marker, are raised to 120
                // seconds.
                if (sqlCommandTimeout < 120)
                {   
                    sqlCommandTimeout = 120;
                }                               

                List<string> listCommands = new List<string>(commands);
                listCommands.RemoveAt(0);

                if (listCommands.Count > 0)
                {
                    // listCommands.Count equals commands.Length - 1 here, so this index is the
                    // original last element; for a 3-element array it checks commands[2].
                    if (commands[(listCommands.Count)].ToLower().Contains("sqlcommandtimeout"))
                    {
                        oldSQLCommandTimeout = GetSQLCommandTimeout(commands[(listCommands.Count)]);
                       
                        if (listCommands.Count > 0)
                            listCommands.RemoveAt(listCommands.Count - 1);
                    }
                }
                
                // Without a leading marker the array runs unchanged, and a trailing marker is then
                // not recognised or removed.
                commands = listCommands.ToArray();
            }            

            // The timeout in use is saved to the settings before running: 120 when no marker is
            // present.
            Properties.Settings.Default.SQLCommandTimeout = sqlCommandTimeout;

            Properties.Settings.Default.Save();
            
            // Every statement runs on this transaction; any exception rolls it back and is
            // rethrown unchanged.
            SqlTransaction transaction = sqlConnection.BeginTransaction();
            try
            {
                sqlCommand.Transaction = transaction;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                // One timeout applies to each statement in the batch, not to the batch as a whole.
                sqlCommand.CommandTimeout = sqlCommandTimeout;
                foreach (string command in commands)
                {
                    sqlCommand.CommandText = command;
                    sqlCommand.ExecuteNonQuery();
                }

                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
            finally
            {
                //finaly
                transaction.Dispose();
                // The transaction is disposed first, so sp_unsetapprole runs outside it on the
                // still-open connection.
                if (cookie != null)
                {
                    SecureLogonData.DisconnectApplicationRole(sqlConnection, cookie);
                }
                sqlConnection.Close();
                sqlCommand.Dispose();
                sqlConnection.Dispose();
            }

            // Reached only after a successful commit; if a statement throws, the settings keep the
            // script's timeout. A value of 0 (no trailing marker, or one that does not parse)
            // leaves the settings untouched.
            if (oldSQLCommandTimeout > 0)
            {
                Properties.Settings.Default.SQLCommandTimeout = oldSQLCommandTimeout;

                Properties.Settings.Default.Save();
            }

        }
        /// <summary>
        /// Keeps the other keys of connectionString, such as server and database, replaces the
        /// credentials with loginName and password, and switches integrated security off.
        /// </summary>
        public static string ConvertToSQLConnection(string connectionString, string loginName, string password)
        {
            var sqlConnectionStringBuilder = new SqlConnectionStringBuilder(connectionString);
            sqlConnectionStringBuilder.UserID = loginName;
            sqlConnectionStringBuilder.Password = password;
            sqlConnectionStringBuilder.IntegratedSecurity = false;

            return sqlConnectionStringBuilder.ToString();
        }

        #region GetDatabaseVersion(connectionString) method - added on 2005-01-07

        /// <summary>
        /// Gets the E-SPIR database's version number.
        /// </summary>
        /// <returns>-1 on error, version number on success.</returns>
        public static int GetDatabaseVersion(string connectionString)
        {
            SqlConnection sqlConnection = new SqlConnection(connectionString);
            SqlCommand sqlCommand = sqlConnection.CreateCommand();
            byte[] cookie = null;

            try
            {
                string name, password;

                // Credentials come from the stored row, read through connectionString itself. The
                // stored password is then passed to DOFunctions.DecryptString with the name as
                // second argument before it is used to connect.
                SecureLogonData.GetLogonCredentials(connectionString, out name, out password);  
              
                password = DOFunctions.DecryptString(password, name);
                  
                                
                cookie = SecureLogonData.ConnectApplicationRole(sqlConnection, name, password);

                if (cookie == null)
                {
                    sqlConnection.Dispose();
                    sqlConnection = new SqlConnection(ConvertToSQLConnection(connectionString, name, password));
                    sqlCommand = sqlConnection.CreateCommand();
                }

                sqlCommand.CommandText = "SELECT dbVersion FROM defaults";
               
                if (sqlConnection.State == ConnectionState.Closed)
                { 
                    sqlConnection.Open();
                }

                // Unboxes the scalar as int; a null result, a value of another type or any earlier
                // failure ends in the catch and yields -1.
                return (int)sqlCommand.ExecuteScalar();
            }
            catch
            {
                return -1;
            }
            finally
            {
                if (cookie != null)
                {
                    SecureLogonData.DisconnectApplicationRole (sqlConnection, cookie);
                }

                sqlConnection.Close();
                sqlCommand.Dispose();
                sqlConnection.Dispose();
            }
        }
        #endregion

        #region CanConnect(connectionString) - added on 2005-01-07.
        /// <summary>
        /// Tries to test the given connection string without any
        /// exceptions. If connection can be opened, opens the connection
        /// anyway to find out whether it truly works or not.
        /// </summary>
        /// <param name="connectionString">Connection string to check.</param>
        /// <returns>True if connection works (could be opened), false otherwise.</returns>
        public static bool CanConnect(string connectionString)
        {
            try
            {
                // The using block disposes the connection at once; only whether Open succeeds
                // matters.
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                }

                return true;
            }
            catch (SqlException ex)
            {
                // Only a SqlException whose message contains "Login failed" becomes false; other
                // SqlExceptions are rethrown. Non-SQL exceptions, such as one from a malformed
                // connection string, are not caught here.
                if (ex.Message.Contains("Login failed"))
                {
                    return false;
                }
                else
                {
                    throw;
                }
            }
        }
        #endregion

        #region IsApplicationRole(connectionString, loginName, password) - added on 2005-01-07.
        /// <summary>
        /// Checks whether the given login name and password are an application role login to
        /// the database in question.
        /// </summary>
        /// <param name="connectionString">Connection string with which the login name, password were aquired.</param>
        /// <param name="loginName">Login name of the </param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static bool IsApplicationRole(string connectionString, string loginName, string password)
        {
            // Success is shown by getting a cookie, and the role is unset again at once. The
            // connection is opened by ConnectApplicationRole and is closed before returning.
            byte[] cookie = null;
            SqlConnection sqlConnection = new SqlConnection(connectionString);
            SqlCommand sqlComand = sqlConnection.CreateCommand();

            try
            {
                // Any SqlException other than the one ConnectApplicationRole turns into null
                // propagates, after the finally disposes the connection.
                cookie = SecureLogonData.ConnectApplicationRole(sqlConnection, loginName, password);

                if (cookie != null)
                {
                    SecureLogonData.DisconnectApplicationRole(sqlConnection, cookie);
                    return true;
                }

                return false;
            }
            finally
            {
                sqlComand.Dispose();
                sqlConnection.Dispose();
            }
        }
        #endregion

        #region IsSQLFullAccess(connectionString, loginName, password) - added on 2005-01-07.
        /// <summary>
        /// Checks whether the given login name and password has the full
        /// access to the DB in question or not.
        /// </summary>
        /// <param name="connectionString">Connection string with which the login name, password were aquired.</param>
        /// <param name="loginName">Login name of the </param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static bool IsSQLFullAccess(string connectionString, string loginName, string password)
        {
            // Connects as SQL login loginName/password rather than with the credentials already in
            // connectionString.
            string sqlConnectionString = SecureLogonData.ConvertToSQLConnection(connectionString, loginName, password);
            System.Text.StringBuilder cmdTextBuilder = new System.Text.StringBuilder();
            cmdTextBuilder.Append("SELECT COUNT(*)");
            cmdTextBuilder.Append(" FROM fn_my_permissions(Null,'database')");
            cmdTextBuilder.Append(" WHERE permission_name IN (");
            cmdTextBuilder.Append("'ALTER','CREATE TABLE','DELETE','EXECUTE','INSERT','REFERENCES'");
            cmdTextBuilder.Append(",'SELECT','UPDATE','VIEW DATABASE STATE','VIEW DEFINITION')");

            SqlConnection connection = new SqlConnection(sqlConnectionString);
            SqlCommand command = connection.CreateCommand();
            command.CommandText = cmdTextBuilder.ToString();

            int numPermissions = 0;

            try
            {
                connection.Open();
            }
            catch
            {
                // Any failure to open, such as a rejected login, is reported as false rather than
                // thrown.
                return false;
            }

            try
            {
                numPermissions = (int)command.ExecuteScalar();
            }
            finally
            {
                command.ExecuteScalar();

                connection.Close();
                command.Dispose();
                connection.Dispose();
            }

            // True only when all ten listed permission names are found, e.g. holding nine of them
            // counts 9 and returns false.
            return (numPermissions == 10);
        }
        #endregion

        #region Check_Advisor_Supplier_DB(...) method - added on 2005-05-24
        /// <summary>
        /// Checks whether any project code in the table Project
        /// starts with the given prefix.
        /// </summary>
        /// <param name="connectionString">Connection string for the database.</param>
        /// <param name="strprojectcodePrefix">Project code prefix to look for.</param>
        /// <param name="blnMSACCESS">True for an MS Access database, false for SQL Server.</param>
        /// <returns>True, if a project code starts with the prefix, false otherwise.</returns>
        public static bool Check_Advisor_Supplier_DB(string connectionString, string strprojectcodePrefix, bool blnMSACCESS)
        {
            // Scans every PROJECTCODE and keeps reading after a match. StartsWith is
            // case-sensitive and culture-sensitive. An empty prefix matches any row, so any
            // non-empty table gives true.
            bool isPresent = false;
            string SQLQuery = @"SELECT PROJECTCODE FROM Project";
            if (blnMSACCESS)
            {
                // The Access path uses its own OleDb connection built from connectionString.
                OleDbConnection dbConnection = new OleDbConnection(connectionString);
                OleDbCommand dbCommand = dbConnection.CreateCommand();
                dbCommand.CommandText = SQLQuery;
                dbConnection.Open();
                OleDbDataReader dataReader = dbCommand.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        if (dataReader[0].ToString().StartsWith(strprojectcodePrefix))
                            isPresent = true;
                    }
                }

                dbCommand.Dispose();
                dbConnection.Close();
                dbConnection.Dispose();
            }
            else
            {
                // The SQL Server path does not use connectionString; it relies on whatever
                // connection the shared database instance holds.
                Database.GetInstance(ref database);
                using (DbDataReader dataReader = database.ExecuteReader(database.CreateSqlCommand(SQLQuery)))
                {
                    if (dataReader.HasRows)
                    {
                        while (dataReader.Read())
                        {
                            if (dataReader[0].ToString().StartsWith(strprojectcodePrefix))
                                isPresent = true;
                        }
                    }

                    // Close the reader so that the next operation does not fail.
                    database.CloseAndDispose(dataReader);
                }
            }
            return isPresent;
        }
        #endregion

        #region GetSQLCommandTimeout(command) - added on 2016-03-08.
        /// <summary>
        /// Check if script file contains SQLCommandTimeout parameter on the first row
        /// and return the timout else 0
        /// </summary> 
        /// <param name="command">SQL Script file.</param>
        /// <returns>If SQLCommandTimeout is not presents returns 0</returns>
        private static int GetSQLCommandTimeout(string command)
        {
            string[] timeoutParams;
            int timeout = 0;
            string paramValue = string.Empty;

            if (string.IsNullOrEmpty(command))
            {
                return timeout;
            }

            // The marker is found case-insensitively anywhere in the line, not only at its start.
            if (command.ToLower().Contains("sqlcommandtimeout"))
            {
                // Splits on '=' and parses only the second piece. "--SQLCommandTimeout=300" gives
                // 300, and "SQLCommandTimeout = 300 " also gives 300 because int.TryParse allows
                // surrounding spaces. "SQLCommandTimeout=300;" does not parse and returns 0.
                timeoutParams = command.Split('=');
                if (timeoutParams.Length > 1)
                {
                    paramValue = timeoutParams[1];
                    int.TryParse(paramValue, out timeout);
                }
            }
            return timeout;
        }
        #endregion

        #region ConvertToWindowsConnection(connectionString) - added on 2005-07-14.
        /// <summary>
        /// Takes connection string and tries to convert it
        /// (sort of) into Windows auth. type connection string
        /// that will then be used to create Login in non-DAO
        /// DB via SQL Server connection objects.
        /// </summary>
        /// <param name="connectionString">The connection string to be converted.</param>
        /// <returns>Converted Windows Auth. type connection string.</returns>
        private static string ConvertToWindowsConnection(string connectionString)
        {
            // Clears the user name and password and turns integrated security on, keeping every
            // other key of the input string unchanged.
            string SQLConnectionString = connectionString;
            SqlConnectionStringBuilder connStrBuilder =
                new SqlConnectionStringBuilder(SQLConnectionString);
            connStrBuilder.UserID = string.Empty;
            connStrBuilder.Password = string.Empty;
            connStrBuilder.IntegratedSecurity = true;

            return connStrBuilder.ToString();
        }
        #endregion
	}
	#endregion
}
