using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Collections;
using System.Text;
using System.Transactions;
using System.IO;
using Espir_Properties;
using System.Collections.Generic;
using Espir_Properties.Analytics;

namespace Espir_Data
{
	/// <summary>
	/// Handles connection to database and takes care
	/// of the execution of database commands.
	/// </summary>
	public sealed class Database : IDatabase
	{
        private const string OLEDB = "System.Data.OleDb";
        private const string SQLSERVER = "System.Data.SqlClient";
        private const string MSDBEncryptionKey = "YOUR_ENCRYPTION_KEY";
		
        private static DbProviderFactory dbProviderFactory;

        private static DbManager dbManager;

		private static CommandBehavior commandBehavior;

		private DbParameter dbParameter;
		private static Database database; 

        private QueryReporter queryReporter;

        /// <summary>
        /// Whether the provider behind is the MsAccess type
        /// </summary>
        public bool IsMsAccess
        {
            get { return Espir_Data.Properties.Settings.Default.provstr == OLEDB; }
        }

        /// <summary>
        /// Whether the provider behind is the MsSqlServer type
        /// </summary>
        public bool IsMsSqlServer
        {
            get { return Espir_Data.Properties.Settings.Default.provstr != OLEDB; }
        }

        private int currentVersion = -1;

        /// <summary>
        /// Current version of the DB.
        /// </summary>
        public int CurrentVersion
        {
            get
            {
                // Goes through the cached value, so after the first successful read the database
                // is not queried again.
                return GetCurrentVersion();
            }
        }

        /// <summary>
        /// Get Database Version. 
        /// </summary>
        /// <returns></returns>
        public static int GetDatabaseVersion() 
        {
            // Makes sure the singleton exists before it is used. If initialization creates no
            // instance, the next line throws.
            GetInstance();
            return database.GetCurrentVersion();            
        }

        /// <summary>
        /// DB version is stored in the database and it is retrieved with this function
        /// </summary>
        /// <returns></returns>
        private int GetCurrentVersion()
        {
            // A value of zero or below means the version has not been read yet. A database that
            // really stores zero is therefore queried again on every call.
            if(currentVersion<=0)
            {
                //This statement is to check if the database already contains new version table. 
                //If the table does not exist, it will fall to the old one.
                if (TableExists("Defaults_dbVersion"))
                {
                    DbCommand cmdSelect = CreateSqlCommand("SELECT dbVersion  FROM Defaults_dbVersion");
                    // Convert.ToInt32 turns a null or DBNull result into 0, so an empty version table
                    // falls through to the older Defaults table below.
                    currentVersion = Convert.ToInt32(database.ExecuteScalar(cmdSelect));
                }

                // The newer Defaults_dbVersion table is tried first. Only when it yields nothing
                // is the version taken from the Defaults table.
                if (currentVersion <= 0)
                {
                    GetOldCurrentVersion();
                }
            }
            return currentVersion;
        }

        /// <summary>
        /// Gets version from the old table.
        /// It checks if the table new version table has been created in the latest version. If not, create one.
        /// </summary>
        private void GetOldCurrentVersion()
        {
            // The older Defaults table is read here. CreateVersionTable then makes sure the newer
            // table exists for the next read. It does not copy the version into that table.
            DbCommand cmdSelect = CreateSqlCommand("SELECT dbVersion FROM Defaults");

            currentVersion = Convert.ToInt32(database.ExecuteScalar(cmdSelect));

            // Called after the version has been read, so creating the table cannot affect the
            // value already stored in currentVersion.
            CreateVersionTable();
        }

        /// <summary>
        /// Create Version table if not exists.
        /// </summary>
        private void CreateVersionTable()
        {
            // Returns early so that an existing version table is never recreated. A second CREATE
            // TABLE would fail.
            if (TableExists("Defaults_dbVersion"))
            {
                return;
            }

            ArrayList arrColumn = new ArrayList() { "dbVersion" };
            // The type name is sent to the database as text. "Double" must be a type name the
            // provider accepts in CREATE TABLE.
            ArrayList arrType = new ArrayList() { "Double" };
            
            CreateTable("Defaults_dbVersion", arrColumn, arrType);
        }

        private static string accessOleDbProviderString = null;

        /// <summary>
        /// Returns the best OLE DB Provider 'Microsoft.ACE.OLEDB.XX' or 'Microsoft.JET.OLEDB.XX'.
        /// </summary>
        /// <returns></returns>
        public static string GetInstalledAccessOLEDBProvider()
        {
            // The result is cached in a static field for the life of the process. Providers
            // installed later are not seen until a restart.
            if (accessOleDbProviderString != null)
            {
                return accessOleDbProviderString;
            }

            OleDbDataReader enumerator = OleDbEnumerator.GetRootEnumerator();

            while (enumerator.Read())
            {
                string providerName = enumerator[0].ToString();
                // The prefix runs up to and including the first "DB." in the name, so
                // "Microsoft.ACE.OLEDB.12.0" yields "MICROSOFT.ACE.OLEDB.", which groups every
                // version of one provider family under one key.
                string startWith = providerName.ToUpper().Substring(0, providerName.IndexOf("DB.") + 3);

                // A Jet 4 provider wins outright and ends the scan, so no ACE or later Jet entry
                // found after it can replace it.
                if (providerName.ToUpper().StartsWith("MICROSOFT.JET.OLEDB.4"))  // Old version available, using it. 
                {
                    accessOleDbProviderString = providerName;
                    break;
                }
                else if ((startWith.Equals("MICROSOFT.ACE.OLEDB.") || startWith.Equals("MICROSOFT.ACCESS.OLEDB.") || startWith.Equals("MICROSOFT.JET.OLEDB.")))
                {
                    if (accessOleDbProviderString == null)
                    {
                        accessOleDbProviderString = providerName;
                    }
                    else if (accessOleDbProviderString.ToUpper().StartsWith(startWith))
                    {
                        if (providerName.Length > accessOleDbProviderString.Length)
                        {
                            accessOleDbProviderString = providerName;
                        }
                        else if (providerName.Length == accessOleDbProviderString.Length && String.Compare(providerName, accessOleDbProviderString, true) > 0)
                        {
                            accessOleDbProviderString = providerName;
                        }
                    }
                    else if (startWith.Equals("MICROSOFT.ACE.OLEDB.") || accessOleDbProviderString.ToUpper().StartsWith("MICROSOFT.JET.OLEDB."))
                    {
                        accessOleDbProviderString = providerName;
                    }
                }
            }

            // When no Access provider is registered, a fixed placeholder name is cached. Callers
            // then get a name rather than null, and the enumerator is not queried again.
            if (accessOleDbProviderString == null)
            {
                accessOleDbProviderString = "Microsoft.ACE.OLEDB.Unknown";
            }

            return accessOleDbProviderString;
        }

        /// <summary>
        /// Gets the total number of connections
        /// </summary>
        public int NrConnections { get { return dbManager.NrConnections; } }

        /// <summary>
        /// Gets the total number of life connections.
        /// </summary>
        public int NrLifeConnections { get { return dbManager.NrLifeConnections; } }

        /// <summary>
        /// Gets the number of stored DbReader objects
        /// </summary>
        public int NrStoredDbReaders { get { return dbManager.NrStoredDbReaders; } }

        /// <summary>
        /// Gets the number of enlisted transactions.
        /// </summary>
        public int NrEnlistedTransactions { get { return dbManager.NrEnlistedTransactions; } }

						
		/// <summary>
        /// Initializes a new instance of the Database class
        /// for the specified connectionString.
		/// </summary>				
		/// <remarks>
        /// The connectionString is the ConnectionString from
        /// the application configuration file (App.config).
		/// </remarks>
        /// <param name="connectionString">
        /// The ConnectionString from the application configuration file (App.config)
        /// </param>
        /// <param name="factory">The type of provider to create Db object instances.</param>
        /// <param name="CmdBehavior">CommandBehavior parameter.</param>
        private Database(string connectionString, System.Data.Common.DbProviderFactory factory, CommandBehavior CmdBehavior)
		{
            // The factory, command behavior and manager are static. Building a new instance
            // replaces them for every existing reference.
            dbProviderFactory = factory;

			commandBehavior = CmdBehavior;
			
            dbManager = new DbManager(factory, connectionString, Properties.Settings.Default.ApplicationRole);
            queryReporter = new QueryReporter();
            // Every query run through this instance is also reported to the debug listener.
            queryReporter.Subscribe(new DebugQueryReporterListener());
		}
		
		/// <summary>
		/// Initializes the database connection object with the 
		/// connection string and the database provider assemly
		/// information from the configuration file.
		/// </summary>
		private static void InitializeDatabase()
		{
            // Only OLE DB connection strings without that marker are treated as encrypted. Any
            // other string is used exactly as stored.
            if (Espir_Data.Properties.Settings.Default.provstr == OLEDB &&
                !Espir_Data.Properties.Settings.Default.constr.Contains("AdminAllazo"))
            {
                InitializeDatabase(DOFunctions.DecryptString(Espir_Data.Properties.Settings.Default.constr,
																	 MSDBEncryptionKey),
							       Espir_Data.Properties.Settings.Default.provstr);

            }
            else
            {
                InitializeDatabase(Properties.Settings.Default.constr, Properties.Settings.Default.provstr);
            }
        }

        /// <summary>
        /// Initialize the database with connection string, the database provider assemly information.
        /// </summary>
        /// <param name="connectionstring">Database connection string.</param>
        /// <param name="providerstring">Database provider for the database.</param>
        public static void InitializeDatabase(string connectionstring, string providerstring)
        {
            bool connectionStringOk = false;

            // Does nothing once an instance exists. RefreshDatabase and CompactDatabase clear the
            // instance first so that new settings take effect.
            if (database == null)
            {
                switch (providerstring)
                {
                    case OLEDB:
                        {
                            commandBehavior = CommandBehavior.Default;
                            connectionStringOk = databaseValidityCheck(connectionstring);                            
                            break;
                        }

                    case SQLSERVER:
                        {
                            commandBehavior = CommandBehavior.Default;
                            connectionStringOk = true;
                            break;
                        }
                    default:
                        {
                            // Any other provider gets CloseConnection, but connectionStringOk
                            // stays false. In that case no instance is built and the settings are
                            // cleared below.
                            commandBehavior = CommandBehavior.CloseConnection;
                            break;
                        }
                }

                if (connectionStringOk)
                {
                    // An empty connection string that passes the check creates no instance. The
                    // settings are then left as they were.
                    if (connectionstring != string.Empty)
                    {
                        database = new Database(connectionstring, DbProviderFactories.GetFactory(providerstring), commandBehavior);
                        // The new instance is also published to the environment so that other code
                        // can reach it without calling GetInstance.
                        ESPIR_Environment.Database = database;
                    }
                }
                else
                {
                    // A failed check clears and saves both settings. The next start then has no
                    // provider or connection string.
                    Espir_Data.Properties.Settings.Default.constr = string.Empty;
                    Espir_Data.Properties.Settings.Default.provstr = string.Empty;
                    Espir_Data.Properties.Settings.Default.Save();
                }
            }
        }

        private static bool databaseValidityCheck(string connectionstring)
        {
            
            string mdbFile = DOFunctions.retrieveFileNameFromConnectionString(connectionstring);
            // An Access file counts as valid only if write access to it succeeds. A read-only file
            // therefore clears the stored settings.
            if (!DOFunctions.CheckWriteAccess(mdbFile,true))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Refresh database. Close the current connection and initilize a new one.
        /// </summary>
        public static void RefreshDatabase()
        {
            ResetDatabase();
            InitializeDatabase();
        }
        
		/// <summary>
		/// Returns the database connection as an argument
		/// </summary>
		/// <remarks>
		/// Uses the Database singleton to allow only one
		/// instance of the database object.
		/// </remarks>
		/// <param name="refdatabase"></param>
		public static void GetInstance(ref Database refdatabase)
		{
            if (database == null)
            {
                InitializeDatabase();
            }
            refdatabase = database;
        }

        /// <summary>
        /// Returns the database connection as an argument
        /// </summary>
        /// <remarks>
        /// Uses the Database singleton to allow only one
        /// instance of the database object.
        /// </remarks>		
        /// <returns></returns>
        public static Database GetInstance()
        {
            if(database == null)
            {
                InitializeDatabase();
            }
            return database;
        }

        /// <summary>
        ///  Fix Wildcard characters as '*' for search function by replacing '*' with '%'.
        /// </summary>
        /// <param name="searchValue">Original searchvalue with '*'</param>
        /// <returns>Converted searchvalue with wildcard compability</returns>
        public string FixWildCardForDbmsType(string searchValue)
        {
            // Only '*' is translated. A '?' or a literal '%' in the input is passed through
            // unchanged.
            return searchValue.Replace("*", "%");
        }

        /// <summary>
        /// Retrives the Schema information from the database. For a list of collection names see:
        /// http://www.aspfree.com/c/a/ADO-.NET/Working-with-Schema-in-ADONET-20?action=print
        /// </summary>
        /// <param name="CollectionName"> The Collection to retrive, eg. "TABLES" </param>
        /// <returns></returns>
        public DataTable GetSchema(string CollectionName)
        {
            DbConnection dbConn = dbManager.GetConnection();
            DataTable schemaTbl = dbConn.GetSchema(CollectionName);            
            // The schema table is fully loaded before the connection is returned, so the table is
            // still usable afterwards.
            dbManager.ReturnConnection(dbConn);
            return schemaTbl;            
        }

        public List<string> GetPrimaryKey(string tableName)
        {
            List<string> pk = new List<string>();

            // Provider factories are singletons, so this reference comparison tells whether the
            // provider is OLE DB. Other providers get an empty list.
            if (dbProviderFactory == DbProviderFactories.GetFactory(OLEDB))
            {
                OleDbConnection conn = (OleDbConnection)dbManager.GetConnection();
                // The restriction array filters on TABLE_NAME. Column 3 of each row is
                // COLUMN_NAME, so the list holds one entry per key column.
                DataTable schemaTbl = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Primary_Keys, new Object[] { null, null, tableName });
                dbManager.ReturnConnection(conn);
                if (schemaTbl.Rows.Count > 0)
                {
                    foreach (DataRow row in schemaTbl.Rows)
                    {
                        pk.Add(row.ItemArray[3].ToString());
                    }
                }
            }
            return pk;
        }

        public List<string> GetIndexes(string tableName)
        {
            List<string> ix = new List<string>();
            if (dbProviderFactory == DbProviderFactories.GetFactory(OLEDB))
            {
                OleDbConnection conn = (OleDbConnection)dbManager.GetConnection();

                DataTable schemaTbl = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Indexes,
                                                               new Object[] { null, null, null, null, tableName });
                dbManager.ReturnConnection(conn);
                if (schemaTbl.Rows.Count > 0)
                {
                    foreach (DataRow row in schemaTbl.Rows)
                    {
                        ix.Add(row.ItemArray[5].ToString());
                    }
                }
            }
            return ix;
        }

        public ITransaction InitializeTransaction()
        {
            return dbManager.InitializeTransaction(this);
        }

        /// <summary>
        /// Enlist an existing (committable) transaction whc has been active. Work is done with MsSqlServer connection. 
        /// </summary>
        /// <param name="trans"></param>
        public void EnlistTransaction(CommittableTransaction trans)
        {
            dbManager.EnlistTransaction(trans);
        }

        /// <summary>
        /// Enlist an existing (committable) transaction whc has been active. Work is done with MsSqlServer connection. 
        /// </summary>
        /// <param name="trans"></param>
        public void EnlistTransaction(ITransaction trans)
        {
            // Transactions of any other kind, and null, are ignored without an error.
            if (!(trans is MsSqlServerTransaction))
            {
                return;
            }

            MsSqlServerTransaction adapter = trans as MsSqlServerTransaction;            
            dbManager.EnlistTransaction(adapter.GetOriginalTransaction() as CommittableTransaction);
        }

        public DbTransaction BeginTransaction()
        {
            return dbManager.BeginTransaction();
        }

        /// <summary>
        /// Creates a SQL Command allowing the user to use his own SQL-statement
        /// </summary>
        /// <remarks>
        /// It is initializes with:
        /// 
        /// 		 - Command.CommandText = sql;	
        /// 		 - Command.CommandType = CommandType.Text.
        /// </remarks>
        /// <param name="sql">The SQL-statement</param>
        /// <returns>
        /// An object containing all necessary information to execute
        /// the SQL-statement
        /// </returns>
        /// <exception cref="ArgumentNullException">If the SQL-statement is null</exception>
        /// <exception cref="ArgumentException">If the SQL-statement is an empty string</exception>
        public DbCommand CreateSqlCommand(string sql)
        {
            if (sql == null)
                throw new ArgumentNullException("sql", "SQL-statement cannot be null");

            if (sql == string.Empty)
                throw new ArgumentException("SQL-Statement cannot be an empty string", "sql");

            DbCommand command = dbProviderFactory.CreateCommand();
            command.CommandText = sql;
            command.CommandType = CommandType.Text;
            return command;
        }

        /// <summary>
        /// Creates a SQL Command allowing the user to use his own SQL-statement 
        /// with a collection of <c>OleDbParameter</c> objects.
        /// </summary>
        /// <remarks>
        /// It is initializes with:
        /// 
        /// 		 - Command.CommandText = sql;	
        /// 		 - Command.CommandType = CommandType.Text;
        /// 		 - Command.Parameters.Add((SqlParameter)parameters[x]).
        /// </remarks>
        /// <param name="sql">The SQL-statement</param>
        /// <param name="parameters">The OleDbParameter objects containing the parameter values</param>
        /// <returns>
        /// An object containing all necessary information to execute
        /// the SQL-statement
        /// </returns>
        /// <exception cref="ArgumentNullException">If the SQL-statement is null</exception>
        /// <exception cref="ArgumentException">If the SQL-statement is an empty string</exception>
        public DbCommand CreateSqlCommand(string sql, params DbParameter[] parameters)
        {
            if (sql == null)
                throw new ArgumentNullException("sql", "SQL-statement cannot be null");

            if (sql == string.Empty)
                throw new ArgumentException("SQL-Statement cannot be an empty string", "sql");


            DbCommand command = dbProviderFactory.CreateCommand();
            command.CommandText = sql;
            command.CommandType = CommandType.Text;

            // A null params array throws NullReferenceException here. An empty array adds nothing.
            if (parameters.Length > 0)
            {
                command.Parameters.AddRange(parameters);
            }
            return command;
        }

        /// <summary>
        /// Creates a SQL Command allowing the user to use his own SQL-statement 
        /// with a collection of <c>OleDbParameter</c> objects.
        /// </summary>
        /// <remarks>
        /// It is initializes with:
        /// 
        /// 		 - Command.CommandText = sql;	
        /// 		 - Command.CommandType = CommandType.Text;
        /// 		 - Command.Parameters.Add(parameter).
        /// </remarks>
        /// <param name="sql">The SQL-statement</param>
        /// <param name="parameters">The DbParameter objects containing the parameter values</param>
        /// <returns>
        /// An object containing all necessary information to execute
        /// the SQL-statement
        /// </returns>
        /// <exception cref="ArgumentNullException">If the SQL-statement is null</exception>
        /// <exception cref="ArgumentException">If the SQL-statement is an empty string</exception>
        public DbCommand CreateSqlCommand(string sql, List<DbParameter> parameters)
        {
            // A null list throws NullReferenceException here before the SQL is checked.
            return CreateSqlCommand(sql, parameters.ToArray());           
           
        }

        /// <summary>
        /// Creates a command that executes a stored procedure
        /// </summary>
        /// <remarks>
        /// It is initializes with:
        /// 
        /// 		 - Command.CommandText = storedProc;	
        /// 		 - Command.CommandType = CommandType.StoredProcedure.
        /// </remarks>
        /// <param name="storedProc">
        /// The name of the stored procedure (eg "SelectMyTable")
        /// </param>
        /// <returns>
        /// An object containing all necessary information to execute
        /// the stored procedure
        /// </returns>
        /// <exception cref="ArgumentException">
        /// If the name of the stored procedure is an empty string
        /// </exception>
        public DbCommand CreateStoredProcedureCommand(string storedProc, params DbParameter[] parameters)
        {
            if (storedProc == null)
                throw new ArgumentException("Stored procedure name cannot be null.");

            if (storedProc == string.Empty)
                throw new ArgumentException("Stored procedure name cannot be an empty string.");

            DbCommand command = dbProviderFactory.CreateCommand();
            command.CommandText = storedProc;
            command.CommandType = CommandType.StoredProcedure;

            if (parameters.Length > 0)
            {
                command.Parameters.AddRange(parameters);
            }

            return command;
        }

        public DbParameter CreateParameter(string name, object value)
        {
            ExecuteSupplierRegionCodeParameterCheck(name);
            dbParameter = dbProviderFactory.CreateParameter();
            dbParameter.ParameterName = name;
            // With SourceColumnNullMapping set, a null argument is sent as DBNull.Value rather
            // than left unset.
            dbParameter.SourceColumnNullMapping = true;
            dbParameter.Value = value == null ? System.DBNull.Value : value;
            return dbParameter;
        }

        public DbParameter CreateParameter(string name,string srcColumn, object value)
        {
            ExecuteSupplierRegionCodeParameterCheck(name);
            dbParameter = dbProviderFactory.CreateParameter();
            dbParameter.ParameterName = name;
            dbParameter.SourceColumn = srcColumn;
            dbParameter.SourceColumnNullMapping = true;
            dbParameter.Value = value == null ? System.DBNull.Value : value;
            return dbParameter;
        }

        public DbParameter CreateParameter(string name, DbType type)
        {
            ExecuteSupplierRegionCodeParameterCheck(name);
            dbParameter = dbProviderFactory.CreateParameter();
            dbParameter.ParameterName = name;
            dbParameter.DbType = type;
            return dbParameter;
        }

        public DbParameter CreateParameter(string name, DbType type, int size)
        {
            ExecuteSupplierRegionCodeParameterCheck(name);
            dbParameter = dbProviderFactory.CreateParameter();
            dbParameter.ParameterName = name;
            dbParameter.DbType = type;
            dbParameter.Size = size;
            return dbParameter;
        }

        public DbParameter CreateParameter(string name, DbType type, int size, string srcColumn)
        {            
            return CreateParameter(name,
                                   type,
                                   size,
                                   System.Data.ParameterDirection.Input,
                                   false,
                                   srcColumn,
                                   System.Data.DataRowVersion.Current,
                                   null);
        }

        public DbParameter CreateParameter(string name,
                                           DbType type,
                                           int size,
                                           ParameterDirection direction,
                                           bool isNullable,
                                           string srcColumn,
                                           DataRowVersion srcVersion,
                                           object value)
        {
            ExecuteSupplierRegionCodeParameterCheck(name);
            dbParameter = dbProviderFactory.CreateParameter();
            dbParameter.ParameterName = name;
            dbParameter.DbType = type;
            dbParameter.Size = size;
            dbParameter.Direction = direction;
            dbParameter.SourceColumnNullMapping = isNullable;
            dbParameter.SourceColumn = srcColumn;
            dbParameter.SourceVersion = srcVersion;
            // The value is taken as given. Unlike the shorter overloads, null is not turned into
            // DBNull here.
            dbParameter.Value = value;
            return dbParameter;
        }


        /// <summary>
        /// Returns a DateTime parameter with dates gaurenteed to pass through without deviation.
        /// </summary>
        /// <param name="paramName">The name of the parameter.</param>
        public DbParameter GetSafeDateTimeNowParameter(string paramName)
        {
            return GetSafeDateTimeNowParameter(paramName, DateTime.Now);
        }

        /// <summary>
        /// Returns a DateTime parameter with dates gaurenteed to pass through without deviation.
        /// </summary>
        /// <param name="paramName">The name of the parameter.</param>
        /// <param name="datetime">The date of the parameter.</param>
        public DbParameter GetSafeDateTimeNowParameter(string paramName, DateTime? dateTime)
        {
            DateTime? newDateTimeToAddAsAParameter = null;
            if (dateTime != null)
            {
                // The value is rebuilt from year to second only, so milliseconds and ticks are
                // dropped. For example, 10:15:30.987 becomes 10:15:30. The rebuilt value has
                // DateTimeKind.Unspecified.
                newDateTimeToAddAsAParameter = new DateTime(dateTime.Value.Year, dateTime.Value.Month, dateTime.Value.Day, dateTime.Value.Hour, dateTime.Value.Minute, dateTime.Value.Second);
            }

            // The rounded value is used only for Access. SQL Server receives the original value,
            // including its fractional seconds.
            if (IsMsAccess)
            {
                // A null date becomes DBNull.Value inside CreateParameter.
                return CreateParameter(paramName, newDateTimeToAddAsAParameter);
            }
            else
            {
                return CreateParameter(paramName, dateTime);
            }
        }

        private void ExecuteSupplierRegionCodeParameterCheck(string parameterName)
        {
            if (ESPIR_Environment.DatabaseIsUpdating)
            {
                return;
            }

            // The name is compared without regard to case, so "@RegionCode" is rejected as well.
            if (parameterName.ToLowerInvariant().Equals("@regioncode") && CurrentBuild.IsSupplierBuild)
            {                    
                throw new System.Reflection.InvalidFilterCriteriaException("Supplier Build does not support regions.");                    
            }
        }

        /// <summary>
        /// Fills a DataSet with the default table name "Table"
        /// </summary>
        /// <remarks>
        /// 	DataSet ds = new DataSet();
        /// 	FillDataSet(cmd,ds,"Table");
        /// </remarks>
        /// <param name="cmd">The Command object containing all information for the execution</param>
        /// <param name="ds">The DataSet to load and will have a table name "Table"</param>
        public void FillDataSet(DbCommand cmd, DataSet ds, string tableName)
        {
            DbConnection dbConnection = dbManager.GetConnection();
            PrepareCommand(cmd, dbConnection);
            DoFillDataSet(cmd, ds, tableName);
            dbManager.ReturnConnection(dbConnection);
        }

        private void DoFillDataSet(DbCommand cmd, DataSet ds, string tableName)
        {
            // The timeout is counted in seconds, so 3000 allows a fill to run for 50 minutes.
            cmd.CommandTimeout = 3000;
            using (DbDataAdapter adapter = dbProviderFactory.CreateDataAdapter())
            {
                adapter.SelectCommand = cmd;
                // The table must already exist in the DataSet. An unknown name gives null, and
                // Fill(null) throws.
                adapter.Fill(ds.Tables[tableName]);
                adapter.Dispose();
            }
        }

        /// <summary>
        /// Loads the DataSet with one result set named "Table" 
        /// </summary>
        /// <remarks>
        /// Use when SQL statement only returns one resultset
        /// The name of the result set will be named "Table"
        /// 
        /// Example:
        /// 
        /// 	DataSet Custs = new DataSet();
        /// 	LoadDataSet(cmd,Custs,new string[]{"Customers"});
        /// </remarks>
        /// <param name="cmd">The Command object containing all information for the execution</param>
        /// <param name="ds">An empty DataSet to be filled</param>
        /// <param name="tableName">The name for the table in the DataSet</param>		
        private void LoadDataSet(DbCommand cmd, DataSet ds, string tableName)
        {
            LoadDataSet(cmd, ds, new string[] { tableName });
        }

        /// <summary>
        /// Loads the DataSet with one result set named "Table" 
        /// </summary>
        /// <remarks>
        /// Use when SQL statement only returns one resultset
        /// The name of the result set will be named "Table"
        /// 
        /// Example:
        /// 
        /// 	DataSet Custs = new DataSet();
        /// 	LoadDataSet(cmd,Custs,new string[]{"Customers"});
        /// </remarks>
        /// <param name="cmd">The Command object containing all information for the execution</param>
        /// <param name="ds">An empty DataSet to be filled</param>
        /// <param name="tableName">The name for the table in the DataSet</param>		
        private void LoadDataSet(DbTransaction Trans, DbCommand cmd, DataSet ds, string tableName)
        {
            LoadDataSet(Trans, cmd, ds, new string[] { tableName });
        }

        /// <summary>
        /// Loads the DataSet with the names of result sets in the array
        /// </summary>
        /// <remarks>
        /// Use the overloaded method with one parameter if your SQL statement
        /// only returns one resultset.
        /// 
        /// Example:
        /// 
        /// 	DataSet Custs = new DataSet();
        /// 
        /// 	LoadDataSet(cmd,Custs,new string[]{"Customers","Orders"});
        /// 
        ///  NOTE:
        ///  
        /// 	For SQL-select statemets only. For SQL such as "INSERT, UPDATE, DELETE" the
        /// 	ExecuteNonQuery is to be used. (ExecuteNonQuery returns an int bearing
        /// 	the value of number of rows affected.)
        /// </remarks>
        /// <param name="cmd">The Command object containing all information for the execution</param>
        /// <param name="ds">An empty DataSet to be filled</param>
        /// <param name="tableName">
        /// An array containing the names of the tables to be loaded from
        /// the specified DataSet
        /// </param>
        private void LoadDataSet(DbCommand cmd, DataSet ds, string[] tableNames)
        {
            DbConnection dbConnection = dbManager.GetConnection();
            PrepareCommand(cmd, dbConnection);
            DoLoadDataSet(cmd, ds, tableNames);
            dbManager.ReturnConnection(dbConnection);
        }

        /// <summary>
        /// Loads the DataSet with the names of result sets in the array
        /// </summary>
        /// <remarks>
        /// Use the overloaded method with one parameter if your SQL statement
        /// only returns one resultset.
        /// 
        /// Example:
        /// 
        /// 	DataSet Custs = new DataSet();
        /// 
        /// 	LoadDataSet(cmd,Custs,new string[]{"Customers","Orders"});
        /// 
        ///  NOTE:
        ///  
        /// 	For SQL-select statemets only. For SQL such as "INSERT, UPDATE, DELETE" the
        /// 	ExecuteNonQuery is to be used. (ExecuteNonQuery returns an int bearing
        /// 	the value of number of rows affected.)
        /// </remarks>
        /// <param name="cmd">The Command object containing all information for the execution</param>
        /// <param name="ds">An empty DataSet to be filled</param>
        /// <param name="tableName">
        /// An array containing the names of the tables to be loaded from
        /// the specified DataSet
        /// </param>
        private void LoadDataSet(DbTransaction Trans, DbCommand cmd, DataSet ds, string[] tableNames)
        {
            PrepareCommand(cmd, Trans);
            DoLoadDataSet(cmd, ds, tableNames);
        }

        private void DoLoadDataSet(DbCommand cmd, DataSet ds, string[] tableNames)
        {
            // Every name is checked before the adapter is created, so a bad name fails without
            // running the query.
            if (tableNames == null)
            {
                throw new ArgumentNullException("tableNames", "Array with tablenames cannot be null");
            }
            if (tableNames.Length == 0)
            {
                throw new ArgumentException("The array with tablenames contains no elements", "tableNames");
            }

            for (int n = 0; n < tableNames.Length; n++)
            {
                if (tableNames[n] == null)
                {
                    throw new ArgumentNullException("tableNames[" + n + "]", "Table name cannot be null");
                }
                if (tableNames[n] == string.Empty)
                {
                    throw new ArgumentException("Table name cannot be an empty string", "tableNames[" + n + "]");
                }
            }

            DbDataAdapter adapter = dbProviderFactory.CreateDataAdapter();

            adapter.SelectCommand = cmd;

            // Result sets are named "Table", "Table1", "Table2" and so on by the adapter. Each one
            // is mapped in turn to the caller's name, so the order of tableNames must match the
            // order of the result sets.
            string tableName = "Table";

            for (int n = 0; n < tableNames.Length; n++)
            {
                string newName = n == 0 ? tableName : tableName + n;
                adapter.TableMappings.Add(newName, tableNames[n]);
            }

            queryReporter.Report(cmd.CommandText, cmd.Parameters);

            adapter.Fill(ds);
            adapter.Dispose();
        }

        /// <summary>
        /// Same as LoadDataSet(cmd,ds,tableName) but creates the DataSet
        /// for you which is returned from the method
        /// </summary>
        /// <param name="cmd">The Command object containing all information for the execution</param>
        /// <returns>A DataSet filled as if it was done with LoadDataSet</returns>
        public DataSet ExecuteDataSet(DbCommand cmd)
        {
            DataSet ds = new DataSet();
            LoadDataSet(cmd, ds, "Table");
            return ds;
        }


        public DataSet ExecuteDataSet(DbTransaction Trans, DbCommand cmd)
        {
            DataSet ds = new DataSet();
            LoadDataSet(Trans, cmd, ds, "Table");
            return ds;
        }

        /// <summary>
        /// Returns a dataset reflecting the retrieved data from the commit transaction object.
        /// </summary>
        /// <param name="Trans">Commit transaction object</param>
        /// <param name="cmd">The Command object containing all information for the execution</param>
        /// <returns>A DataSet filled as if it was done with LoadDataSet</returns>
        public DataSet ExecuteDataSet(CommittableTransaction Trans, DbCommand cmd)
        {
            // This command is bound to the enlisted connection here, and the query runs on that
            // one.
            DbConnection dbConnection = dbManager.GetEnlistedConnection(Trans);
            DataSet ds = new DataSet();
            PrepareCommand(cmd, dbConnection);
            DoLoadDataSet(cmd, ds, new string[] { "Table" });
            return ds;
        }

        /// <summary>
        /// Execute a <i>SQL SELECT statement</i> query as a scalar function
        /// </summary>
        /// <remarks>
        /// This method calls the "ExecuteScalar()" method of the Command object.
        /// 
        /// Example:
        /// 
        /// 	int n;
        /// 	DbCommand cmd = database.CreateSqlCommand("SELECT count(*) FROM Customers");
        /// 	n = (int)database.ExecuteScalar(cmd);
        /// </remarks>
        /// <param name="cmd">An OleDbCommand object containing the SQL select statement</param>
        /// <returns>
        /// The value of the first column in the first row of the result set 
        /// (as an object)
        /// </returns>
        public object ExecuteScalar(DbCommand cmd)
        {
            DbConnection dbConnection = dbManager.GetConnection();
            PrepareCommand(cmd, dbConnection);
            queryReporter.Report(cmd.CommandText, cmd.Parameters);
            object result = cmd.ExecuteScalar();
            dbManager.ReturnConnection(dbConnection);
            return result;
        }
        public object ExecuteScalar(DbTransaction Trans, DbCommand cmd)
        {
            PrepareCommand(cmd, Trans);
            queryReporter.Report(cmd.CommandText, cmd.Parameters);
            return cmd.ExecuteScalar();
        }

        /// <summary>
        /// Returns a scalar based on a commit transaction object. 
        /// </summary>
        /// <param name="Trans">DO Transaction object containing the commit transaction</param>
        /// <param name="cmd">The Command object containing all information for the execution</param>
        /// <returns>Object from database</returns>
        public object ExecuteScalar(CommittableTransaction Trans, DbCommand cmd)
        {
            DbConnection dbConnection = dbManager.GetEnlistedConnection(Trans);
            PrepareCommand(cmd, dbConnection);
            queryReporter.Report(cmd.CommandText, cmd.Parameters);
            return cmd.ExecuteScalar();
        }

        /// <summary>
        /// Returns scalar based on the DO transaction object
        /// </summary>
        /// <param name="transaction">DO Transaction object containing the commit transaction</param>
        /// <param name="cmd">The Command object containing all information for the execution</param>
        /// <returns></returns>
        public object ExecuteScalar(ITransaction transaction, DbCommand cmd)
        {
            // The provider setting decides which kind of transaction the wrapper is expected to
            // hold. The "as" casts give null if the wrapper holds the other kind.
            if (!IsMsAccess)
            {
                return ExecuteScalar(transaction.GetOriginalTransaction() as CommittableTransaction, cmd);                
            }            
            return ExecuteScalar(transaction.GetOriginalTransaction() as DbTransaction, cmd);
        }

		/// <summary>
		/// Execute Transact-SQL statment that does not return any rows
		/// (insert, delete or update)
		/// </summary>
		/// <remarks>
		///  Executes commands such as "INSERT", "UPDATE",
		///  and "DELETE" against the database. In addition, there is
		///  no RowUpdated, RowUpdating or TableMapping events returned.
		///  
		///  If the query being executed is a stored procedure with output parameters
		///  or includes return values, these parameters or return values will be automatically filled into
		///  the DbParameter objects in the Command collection.
		///  
		///  Example:
		///  
		///  	int nr;
		///  	DbCommand cmd = database.CreateSqlCommand("DELETE FROM Customers WHERE City='Norway'");
		///  	nr = database.ExecuteNonQuery(cmd);
		/// </remarks>
		/// <param name="cmd">The Command object containing all information for the execution</param>
		/// <returns>The number of rows affected</returns>
		/// <exception cref="System.InvalidOperationException">
		/// When a transaction of type OleDbTransaction fails to execute the ExecuteNonQuery method.
		/// </exception>
		public int ExecuteNonQuery(DbCommand cmd)
		{			
			int rows = 0;

            if (Properties.Settings.Default.provstr == OLEDB)
			{
                // Every OLE DB write without a transaction runs inside its own transaction. This
                // way a failed statement is rolled back before the exception leaves the method.
                DbTransaction transaction = database.BeginTransaction();
				
				try
				{
					rows = ExecuteNonQuery(transaction, cmd);
					transaction.Commit();
				}
				catch (Exception ex)
				{
					transaction.Rollback();
					// The original exception is kept as the inner exception. The message adds the
					// SQL text so the failing statement can be identified.
					throw new System.InvalidOperationException("ExecuteNonQuery transaction error in: " + cmd.CommandText.ToString(), ex);					
				}
				finally
				{
					// The transaction goes back to the manager before Dispose. This is the same
					// order as the SQL Server branch below.
					database.ReturnTransaction(transaction);
					transaction.Dispose();
				}
			}
			else
			{
                // For SQL Server, each write gets its own CommittableTransaction. It is enlisted
                // in the manager before the command runs, so GetEnlistedConnection can find a
                // connection for it.
                CommittableTransaction transaction = new CommittableTransaction();
					
				try
				{
                    database.EnlistTransaction(transaction);
					rows = ExecuteNonQuery(transaction, cmd);
					transaction.Commit();
				}
				catch (Exception ex)
				{
					transaction.Rollback();
					throw new System.InvalidOperationException("ExecuteNonQuery transaction error in: " + cmd.CommandText.ToString(), ex);
				}
				finally
				{					
					ReturnTransaction(transaction);
					transaction.Dispose();
					// Passing null as an ITransaction reaches the type check in
					// EnlistTransaction(ITransaction), which returns at once. The cast is needed
					// to pick that overload over the CommittableTransaction one.
					database.EnlistTransaction((ITransaction)null);
				}

			}
						
			return rows;
		}

        public int ExecuteNonQuery(DbTransaction Trans, DbCommand cmd)
        {
            PrepareCommand(cmd, Trans);
            queryReporter.Report(cmd.CommandText, cmd.Parameters);
            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Executes a DbCommand object based on a DO CommitTransaction
        /// </summary>
        /// <param name="Trans">DO Transaction object containing the commit transaction</param>
        /// <param name="cmd">The Command object containing all information for the execution</param>
        /// <returns>The number of rows afected</returns>
        public int ExecuteNonQuery(CommittableTransaction Trans, DbCommand cmd)
        {
            DbConnection dbConnection = dbManager.GetEnlistedConnection(Trans);
            PrepareCommand(cmd, dbConnection);
            queryReporter.Report(cmd.CommandText, cmd.Parameters);
            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Executes a DbCommand object based on a DO Transaction
        /// </summary>
        /// <param name="transaction">DO Transaction object containing the commit transaction</param>
        /// <param name="cmd">The Command object containing all information for the execution</param>
        /// <returns></returns>
        public int ExecuteNonQuery(ITransaction transaction, DbCommand command)
        {
            // Access works with a plain DbTransaction, so the command joins that transaction and
            // its connection. SQL Server works through System.Transactions, so only a connection
            // enlisted in the committable transaction is set.
            if (IsMsAccess)
            {
                // The cast gives null if the wrapped object is not a DbTransaction. Reading
                // Connection on the next line would then throw a NullReferenceException.
                DbTransaction officialTransaction = transaction.GetOriginalTransaction() as DbTransaction;
                command.Transaction = officialTransaction;
                command.Connection = officialTransaction.Connection;
            }
            else
            {
                DbConnection connection = dbManager.GetEnlistedConnection(transaction.GetOriginalTransaction() as CommittableTransaction);
                command.Connection = connection;
            }
            queryReporter.Report(command.CommandText, command.Parameters);
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Gets latest identity value from the database.
        /// NOTE: This method requires a transaction because side-effects can wreak havoc if ran in a separate command.
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public int GetLatestIdentity(ITransaction trans, string tableName)
        {            
            // On Access and on SQL Server, @@IDENTITY returns the last identity created on the
            // connection, so it runs on the transaction's connection right after the insert.
            DbCommand cmd = CreateSqlCommand("SELECT @@IDENTITY AS [ID]");
            // Convert.ToInt32 gives 0 when the query returns null or DBNull.
            return Convert.ToInt32(ExecuteScalar(trans, cmd));
        }

        /// <summary>
        /// Get instance count to manage readers. Debug purpose.
        /// </summary>
        public static int ReaderInstanceCount { get; set; }

        /// <summary>
        /// Creates a SQL DataReader with data based on the SQL statement. Stores a connection and a datareader which should used a manual close/return. 
        /// </summary>
        /// <remarks>
        /// NO managed code catch in method. Must be taken care of by the user ! 
        /// </remarks>
        /// <param name="cmd">A SQLCommand bearing the query for the DataReader.</param>
        /// <returns>A SQLDataReader.</returns>
        public DbDataReader ExecuteReader(DbCommand cmd)
        {
            // Keep track of the database connection
            DbConnection dbConnection = dbManager.GetConnection();            
            PrepareCommand(cmd, dbConnection);
            queryReporter.Report(cmd.CommandText, cmd.Parameters);
            // commandBehavior is CloseConnection only for providers other than OLE DB and
            // SqlClient. For those two, closing the reader leaves the connection open, and the
            // connection goes back through ReturnDataReader.
            DbDataReader reader = cmd.ExecuteReader(commandBehavior);
            // Store the reader
            dbManager.StoreReader(dbConnection, reader);
            // This counter only goes up and down through ExecuteReader and CloseAndDispose. A
            // reader that is not passed to CloseAndDispose stays counted.
            ReaderInstanceCount++;

            return reader;
        }

        /// <summary>
        /// Updates database using parameter datatable and selectcommand.
        /// </summary>        
        /// <param name="ds">DataSet to update based on the selectcommand.</param>
        /// <param name="selectcommand">A SELECT DbCommand.</param>
        /// <param name="tableName">Name of the table to update.</param>
        /// <returns>Number of affected rows.</returns>
        public int UpdateDataSet(DataSet ds, DbCommand selectcommand, string tableName)
        {
            // Keep track of the database connection
            DbConnection dbConnection = dbManager.GetConnection();
            PrepareCommand(selectcommand, dbConnection);
            int numberOfRows = DoUpdateDataSet(ds, selectcommand, tableName);
            dbManager.ReturnConnection(dbConnection);
            return numberOfRows;
            
        }

        /// <summary>
        /// Updates database using parameter datatable, selectcommand and dbtransaction.
        /// </summary>
        /// <param name="Trans">DO Transaction object containing the commit transaction.</param>
        /// <param name="ds">DataSet to update based on the selectcommand.</param>
        /// <param name="selectcommand">A SELECT DbCommand.</param>
        /// <param name="tableName">Name of the table to update.</param>
        /// <returns>Number of affected rows.</returns>
        public int UpdateDataSet(DbTransaction Trans, DataSet ds, DbCommand selectcommand, string tableName)
        {
            PrepareCommand(selectcommand, Trans);
            return DoUpdateDataSet(ds, selectcommand, tableName);
        }

        /// <summary>
        /// Updates database using parameter datatable, selectcommand and DO Transaction object.
        /// </summary>
        /// <param name="Trans">DO Transaction object containing the commit transaction.</param>
        /// <param name="ds">DataSet to update based on the selectcommand.</param>
        /// <param name="selectcommand">A SELECT DbCommand.</param>
        /// <param name="tableName">Name of the table to update.</param>
        /// <returns>Number of affected rows.</returns>
        public int UpdateDataSet(CommittableTransaction Trans, DataSet ds, DbCommand selectcommand, string tableName)
        {
            DbConnection dbConnection = dbManager.GetEnlistedConnection(Trans);
            PrepareCommand(selectcommand, dbConnection);
            return DoUpdateDataSet(ds, selectcommand, tableName);
        }

        /// <summary>
        /// Updates the database given the parameters which have the changed data and tell to which
        /// SQL data the update applies.
        /// </summary>
        /// <param name="ds">DataSet to update based on the selectcommand.</param>
        /// <param name="tableName">Name of the table to update.</param>
        /// <param name="insertCommand">An INSERT DbCommand.</param>
        /// <param name="updateCommand">An UPDATE DbCommand.</param>
        /// <param name="deleteCommand">A DELETE DbCommand.</param>
        /// <returns>Number of affected rows.</returns>
        public int UpdateDataSet(DataSet ds, string tableName, DbCommand insertCommand, DbCommand updateCommand, DbCommand deleteCommand)
        {
            DbConnection dbConnection = dbManager.GetConnection();
            // A connection is taken before this check. If the check throws, that connection is not
            // given back.
            if (insertCommand == null && updateCommand == null && deleteCommand == null)
            {
                throw new ArgumentException("InsertCommand, UpdateCommand and DeleteCommand cannot be null all at the same time.");
            }

            if (insertCommand != null)
            {
                PrepareCommand(insertCommand, dbConnection);
            }

            if (updateCommand != null)
            {
                PrepareCommand(updateCommand, dbConnection);
            }

            if (deleteCommand != null)
            {
                PrepareCommand(deleteCommand, dbConnection);
            }
            
            int numberOfRows = DoUpdateDataSet(ds, tableName, insertCommand, updateCommand, deleteCommand);
            dbManager.ReturnConnection(dbConnection);
            return numberOfRows;
        }

        /// <summary>
        /// Updates the database given the parameters which have the changed data and tell to which
        /// SQL data the update applies.
        /// </summary>
        /// <param name="Trans">DO Transaction object containing the commit transaction.</param>
        /// <param name="ds">DataSet to update based on the selectcommand.</param>
        /// <param name="tableName">Name of the table to update.</param>
        /// <param name="insertCommand">An INSERT DbCommand.</param>
        /// <param name="updateCommand">An UPDATE DbCommand.</param>
        /// <param name="deleteCommand">A DELETE DbCommand.</param>
        /// <returns>Number of affected rows.</returns>
        public int UpdateDataSet(DbTransaction Trans, DataSet ds, string tableName, DbCommand insertCommand, DbCommand updateCommand, DbCommand deleteCommand)
        {
            if (insertCommand != null)
            {
                PrepareCommand(insertCommand, Trans);
            }

            if (updateCommand != null)
            {
                PrepareCommand(updateCommand, Trans);
            }

            if (deleteCommand != null)
            {
                PrepareCommand(deleteCommand, Trans);
            }

            return DoUpdateDataSet(ds, tableName, insertCommand, updateCommand, deleteCommand);
        }

        private int DoUpdateDataSet(DataSet ds, string tableName, DbCommand insertCommand,
                                    DbCommand updateCommand, DbCommand deleteCommand)
        {
            if (ds == null)
            {
                throw new ArgumentNullException("ds", "DataSet cannot be null");
            }
            if (tableName == null)
            {
                throw new ArgumentNullException("tableName", "The name of the table to update cannot be null.");
            }
            if (tableName == string.Empty)
            {
                throw new ArgumentException("The name of the table cannot be an empty string.", "tableName");
            }

            DbDataAdapter adapter = dbProviderFactory.CreateDataAdapter();

            if (insertCommand != null)
            {
                queryReporter.Report(insertCommand.CommandText);
                adapter.InsertCommand = insertCommand;
            }

            if (updateCommand != null)
            {
                queryReporter.Report(updateCommand.CommandText);
                adapter.UpdateCommand = updateCommand;
            }

            if (deleteCommand != null)
            {
                queryReporter.Report(deleteCommand.CommandText);
                adapter.DeleteCommand = deleteCommand;
            }

            // Only the commands that were supplied are set. A DataSet row whose state needs a
            // missing command makes Update throw.
            int numberOfRows = adapter.Update(ds, tableName);
            adapter.Dispose();
            return numberOfRows;
        }

        private int DoUpdateDataSet(DataSet ds, DbCommand SelectCommand, string tableName)
        {
            if (ds == null)
            {
                throw new ArgumentNullException("ds", "DataSet cannot be null");
            }
            if (tableName == null)
            {
                throw new ArgumentNullException("tableName", "The name of the table to update cannot be null.");
            }
            if (tableName == string.Empty)
            {
                throw new ArgumentException("The name of the table cannot be an empty string.", "tableName");
            }
            DbDataAdapter adapter = dbProviderFactory.CreateDataAdapter();
            adapter.SelectCommand = SelectCommand;
            // The builder creates INSERT, UPDATE and DELETE from the select command. The select
            // must return a key column, or the update and delete commands cannot be built.
            DbCommandBuilder cmdBuilder = dbProviderFactory.CreateCommandBuilder();
            // Square brackets suit both Access and SQL Server, so generated column names with
            // spaces or reserved words still parse.
            cmdBuilder.QuotePrefix = "[";
            cmdBuilder.QuoteSuffix = "]";
            cmdBuilder.DataAdapter = adapter;
            adapter.InsertCommand = cmdBuilder.GetInsertCommand();
            adapter.UpdateCommand = cmdBuilder.GetUpdateCommand();
            adapter.DeleteCommand = cmdBuilder.GetDeleteCommand();

            queryReporter.Report(SelectCommand.CommandText, SelectCommand.Parameters);

            int numberOfRows = adapter.Update(ds, tableName);
            adapter.Dispose();
            return numberOfRows;
        }

        private void PrepareCommand(DbCommand cmd, DbConnection con)
        {
            if(cmd == null)
            {
                throw new ArgumentNullException("cmd", "Command object cannot be null");
            }

            if(con == null)
            {
                throw new ArgumentNullException("con", "Connection object cannot be null");
            }
            cmd.Connection = con;
        }

        /// <summary>
        /// Preparing the commandobject with parameters conntection and transaction 
        /// </summary>
        /// <remarks>
        /// After the method call the Connection and Transaction properties of the command object have these values
        /// 
        /// 		Connection = trans.Connection
        /// 		Transaction = trans
        /// </remarks>
        /// <param name="cmd">The command object to be set</param>
        /// <param name="trans">The transaction in which the command object will participate</param>
        private void PrepareCommand(DbCommand cmd, DbTransaction trans)
        {
            if(cmd == null)
            {
                throw new ArgumentNullException("cmd", "Command object cannot be null");
            }

            if(trans == null)
            {
                throw new ArgumentNullException("trans", "Transaction object cannot be null");
            }

            // The command takes its connection from the transaction, so the transaction must still
            // be open.
            cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            
        }

        /// <summary>
        /// Compact MS Access database and delete old file.
        /// </summary>
        /// <param name="filename">The DB file name.</param>
        /// <param name="path">The DB folder path.</param>
        public static void CompactDatabase(string filename, string path)
        {
            // Close connection before we can access the db-file           
            ResetDatabase();
            // Forcing a collection releases objects that still hold the Access file. Without it,
            // the compact could find the file locked.
            System.GC.Collect();

            string connect = string.Empty;
            if (Properties.Settings.Default.provstr == OLEDB &&
                !Properties.Settings.Default.constr.Contains("AdminAllazo"))
            {
                connect = DOFunctions.DecryptString(Properties.Settings.Default.constr,
                                                   MSDBEncryptionKey);
            }
            else
            {
                connect = Properties.Settings.Default.constr;
            }

            // If no engine type is present, type 5 is appended. This is the Jet 4 file format, and
            // it is passed to both the source and the target connection strings.
            if (!connect.Contains("Jet OLEDB:Engine Type="))
            {
                // A trailing ';' is trimmed first, so the appended part never creates an empty
                // ";;" segment.
                connect = connect.TrimEnd(';') + ";Jet OLEDB:Engine Type=5;";
            }

            // The target connection string is the source one with the file name replaced. This
            // works only if the file name appears literally in the connection string.
            string connect2 = connect.Replace(filename, "tempdb.mdb");
            string dbPathTemp = path + @"\tempdb.mdb";
            string dbPath = path + @"\" + filename;

            // The temporary file is deleted first because CompactDatabase will not write over an
            // existing file.
            if (File.Exists(dbPathTemp))
            {
                File.Delete(dbPathTemp);
            }

            // Create temp db file and set file properties.
            object comp = Microsoft.VisualBasic.Interaction.CreateObject("JRO.JetEngine");
            object[] oParams = new object[] { connect, connect2 };
            // JRO is called through late binding, so no interop assembly is needed. The COM object
            // must be registered on the machine, or CreateObject fails.
            comp.GetType().InvokeMember(
                                                "CompactDatabase",
                                                System.Reflection.BindingFlags.InvokeMethod,
                                                null,
                                                comp,
                                                oParams);
            // The COM object is released before the file is deleted below, so that it no longer
            // holds either file.
            if (System.Runtime.InteropServices.Marshal.IsComObject(comp))
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(comp);
            }
            comp = null;

            // Delete the old file and rename the new one.
            File.Delete(dbPath);
            // The original file is deleted before the move because File.Move throws if the target
            // exists. If the process stops between the two steps, only tempdb.mdb is left.
            File.Move(dbPathTemp, dbPath);

            // Re-initialize connection.
            InitializeDatabase();
        }

        /// <summary>
        /// Check if the file exists or not.
        /// </summary>
        /// <param name="fileName">The name of the file.</param>
        /// <returns>True/False</returns>
        private static bool CheckFileExists(string fileName)
        {
            bool fileExists = false;
            // An empty name returns false without touching the file system.
            if (fileName != string.Empty && File.Exists(fileName))
            {
                fileExists = true;
            }
            return fileExists;
        }

        /// <summary>
        /// Create a persistent Sqlserver open connection for bulk copy. (Update big tables like transaction files)
        /// For higher performance only. 
        /// Remember to close connection. This SQLBulkCopy connection WILL remain open if not being closed.
        /// </summary>
        /// <returns></returns>
        public SqlBulkCopy GetBulkCopy()
        {
            if (Properties.Settings.Default.provstr == SQLSERVER)
            {
                // The bulk copy uses a connection taken from the manager, and this method does not
                // return it. The caller is responsible for closing it.
                return new SqlBulkCopy((SqlConnection)dbManager.GetConnection());
            }            
            // Always null for Access.
            return null;
        }

        /// <summary>
        /// Close database connection.
        /// </summary>
        public static void CloseConnection()
        {
            if (dbManager != null)
            {
                dbManager.CleanConnectionPools();
            }
        }        

        /// <summary>
        /// Reset database, reinitialize with new reference.
        /// </summary>
        private static void ResetDatabase()
        {
            // Pools are cleaned before the static instance is dropped, so the next GetInstance
            // builds the instance from the current settings.
            CloseConnection();
            database = null;
            GC.Collect();
        }

        /// <summary>
        /// Enable or disable application role.
        /// </summary>
        /// <param name="enable">True if enable, False when disable.</param>
        public static void SetApplicationRole(bool enable)
        {
            // The new value is saved at once but is read only when the next instance is built.
            Properties.Settings.Default.ApplicationRole = enable;
            Espir_Data.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Returns a DbTransaction object.
        /// </summary>
        /// <param name="dbTrans"></param>
        public void ReturnTransaction(DbTransaction dbTrans)
        {
            dbManager.ReturnTransaction(dbTrans);
        }

        /// <summary>
        /// Returns a CommittableTransaction object.
        /// </summary>
        /// <param name="dbTrans"></param>
        public void ReturnTransaction(CommittableTransaction dbTrans)
        {
            dbManager.ReturnTransaction(dbTrans);
        }

        /// <summary>
        /// Returns a DO transaction object.
        /// </summary>
        /// <param name="transaction">DO Transaction object.</param>
        public void ReturnTransaction(ITransaction transaction)
        {
            dbManager.ReturnTransaction(transaction);
        }

        /// <summary>
        /// Close and dispose reader with the database connection.
        /// </summary>
        /// <param name="reader"></param>
        public void CloseAndDispose(DbDataReader reader)
        {
            // The reader is closed before ReturnDataReader so that the connection goes back with
            // no open reader on it.
            reader.Close();
            // Return the connection to the managed code.
            dbManager.ReturnDataReader(reader);
            reader.Dispose();
            ReaderInstanceCount--;
        }

        /// <summary>
        /// Initilize a new transaction and begins it with respect to database type.
        /// </summary>
        /// <returns>DO transaction object.</returns>
        public ITransaction CreateTransaction()
        {
            if (IsMsAccess)
            {
                return new MsAccessTransaction(this);
            }
            else
            {
                // The SQL Server transaction is enlisted as soon as it is created. Commands that
                // run through it can then get the enlisted connection straight away.
                MsSqlServerTransaction transaction = new MsSqlServerTransaction();
                EnlistTransaction((ITransaction)transaction);
                return transaction;
            }
        }

        /// <summary>
        /// Return the database connection.
        /// </summary>
        /// <param name="dbConnection">Connection object.</param>
        public void ReturnConnection(DbConnection dbConnection)
        {
            dbManager.ReturnConnection(dbConnection);
        }

        /// <summary>
        /// Returns true if table exists
        /// </summary>
        /// <param name="tableName">Name of the table</param>
        /// <returns>True/False</returns>
        public bool TableExists(string tableName)
        {
            // Mssqlserver doesnt return tables from information schema
            if (IsMsSqlServer)
            {
                // A query with parameters is used for SQL Server, so the table name is never
                // placed in the SQL text. The search covers the dbo schema only.
                DbParameter p = CreateParameter("@TableName", tableName);
                DbCommand cmd = CreateSqlCommand("SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = 'dbo' AND TABLE_NAME = @TableName", p);
                DbDataReader reader = ExecuteReader(cmd);
                try
                {
                    bool hasRows = reader.HasRows;
                    CloseAndDispose(reader);
                    return hasRows;
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Dispose();
                    }
                }
            }
            else
            {
                // Get schema table with tables
                DataTable tableSchemaTable = database.GetSchema("Tables");
                // FindRows matches TABLE_NAME exactly after sorting, so "Orders" does not match
                // "Orders_Old".
                DataView dv = new DataView(tableSchemaTable) { Sort = "TABLE_NAME" };
                DataRowView[] rows = dv.FindRows(tableName);
                return rows.Length > 0;
            }
        }

        /// <summary>
        /// Returns true if column exists in table
        /// </summary>
        /// <param name="tableName">Name of the table</param>
        /// <param name="columnName">Name of the column</param>
        /// <returns>True/False</returns>
        public bool ColumnExists(string tableName, string columnName)
        {
            if (IsMsSqlServer)
            {
                throw new System.InvalidOperationException("TableExists currently cannot be executed on a MS SQL Server database.");
            }
            //Fast verification by fetch only one column and row
            string strSQL = "SELECT TOP 1 * FROM " + tableName;
            DbCommand cmdSelect = CreateSqlCommand(strSQL);

            //Get all columns in table
            DataSet ds = ExecuteDataSet(cmdSelect);
            DataTable table = ds.Tables[0];

            return table.Columns.Contains(columnName);
        }

        /// <summary>
        /// Checks if a column has a specific type
        /// </summary>
        /// <param name="tableName">The name of the table</param>
        /// <param name="columnName">The name of the column</param>
        /// <param name="columnType">The desired type of the columnt</param>
        /// <returns></returns>
        public bool TableColumnIsOfType(string tableName, string columnName, OleDbType columnType)
        {
            DataTable tableSchemaTable = database.GetSchema("Columns");
            string filter = string.Format("TABLE_NAME = '{0}' AND COLUMN_NAME = '{1}'", tableName, columnName);
            DataRow[] foundRows = tableSchemaTable.Select(filter);
            int columnIdx = tableSchemaTable.Columns["DATA_TYPE"].Ordinal;
            // The first matching row is used. With no match, indexing foundRows[0] throws
            // IndexOutOfRangeException.
            return ((OleDbType)foundRows[0].ItemArray[columnIdx]) == columnType;
        }

        /// <summary>
        /// Create a table with filling columns and column types from given param.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="columnType">Type of the column.</param>
        private void CreateTable(string tableName, ArrayList columnName, ArrayList columnType)
        {
            // Each column needs a type at the same index. Lists of different lengths are rejected
            // before any SQL is built.
            if (columnName.Count != columnType.Count)
            {
                string s = "Cannot create table: " + tableName + "\nMissing columntype.";
                throw new Exception(s);
            }

            string[] tableDef = new string[columnName.Count];
            for (int i = 0; i < columnName.Count; i++)
            {
                // For example, "dbVersion" and "Double" become "dbVersion Double". The pairs are
                // joined with commas into "CREATE TABLE T(a Double,b Text)".
                tableDef[i] = columnName[i] + " " + columnType[i];
            }

            string strTableCmd;
            strTableCmd = "CREATE TABLE ";
            strTableCmd += tableName;
            strTableCmd += "(";
            for (int i = 0; i < tableDef.Length; i++)
            {
                strTableCmd += tableDef[i];
                if (i != tableDef.Length - 1)
                {
                    strTableCmd += ",";
                }
            }
            strTableCmd += ")";

            database.ExecuteNonQuery(database.CreateSqlCommand(strTableCmd));
        }

        /// <summary>
        /// Create foreign key constraint between tables. (NOT NULL by default)
        /// </summary>
        /// <param name="primaryKeyTableName">Primary key table.</param>
        /// <param name="primaryKeyColumnName">Primary key column.</param>
        /// <param name="foreignKeyTableName">Foreign key table</param>
        /// <param name="foreignKeyColumnName">Foreign key column.</param>
        /// <param name="onUpdateCascade">Whether to use cascade update rule.</param>
        /// <param name="onDeleteCascade">Whether to use cascade delete rule.</param>
        public void AddForeignKeyConstraintBetween(string primaryKeyTableName, string primaryKeyColumnName, string foreignKeyTableName, string foreignKeyColumnName, bool onUpdateCascade = false, bool onDeleteCascade = false)
        {
            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.AppendFormat("ALTER TABLE {0}", foreignKeyTableName);
            // The constraint name is built from the table and column, for example
            // FK_Orders_CustomerId. Adding a second key on the same column fails because the name
            // already exists.
            sqlBuilder.AppendFormat(" ADD CONSTRAINT FK_{0}_{1} FOREIGN KEY ({1})", foreignKeyTableName, foreignKeyColumnName);
            sqlBuilder.AppendFormat(" REFERENCES {0} ({1})", primaryKeyTableName, primaryKeyColumnName);
            // NO ACTION is written out explicitly when cascading is off, so both rules always
            // appear in the statement.
            sqlBuilder.AppendFormat(" ON UPDATE {0}", onUpdateCascade ? "CASCADE" : "NO ACTION");
            sqlBuilder.AppendFormat(" ON DELETE {0}", onDeleteCascade ? "CASCADE" : "NO ACTION");
            DbCommand alterCmd = database.CreateSqlCommand(sqlBuilder.ToString());
            database.ExecuteNonQuery(alterCmd);
        }
	}

}
