// Stand-in for System.Data.OleDb.OleDbConnection to an Access (.mdb) file through Jet: the file
// named by Data Source is opened as an SQLite database through Mono.Data.Sqlite (WAL mode and a
// busy timeout, so a reader stays open while another connection writes). The other keys of the
// Jet connection string (Provider, Jet OLEDB:..., User ID, Password) are accepted and not used.
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// A connection to an Access database file.
    /// </summary>
    public sealed class OleDbConnection : DbConnection
    {
        private SqliteConnection sqlite;

        internal readonly List<OleDbDataReader> Readers = new List<OleDbDataReader>();

        /// <summary>
        /// Creates a connection without a connection string.
        /// </summary>
        public OleDbConnection()
        {
        }

        /// <summary>
        /// Creates a connection for the given connection string.
        /// </summary>
        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// The Jet connection string.
        /// </summary>
        public override string ConnectionString { get; set; } = string.Empty;

        /// <summary>
        /// Access files hold one database, without a name.
        /// </summary>
        public override string Database
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The database file.
        /// </summary>
        public override string DataSource
        {
            get { return FileOf(ConnectionString); }
        }

        /// <summary>
        /// The version of the database engine.
        /// </summary>
        public override string ServerVersion
        {
            get { return sqlite.ServerVersion; }
        }

        /// <summary>
        /// Open or closed.
        /// </summary>
        public override ConnectionState State
        {
            get { return sqlite == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        internal SqliteConnection Sqlite
        {
            get { return sqlite; }
        }

        /// <summary>
        /// The file named by Data Source, with Windows separators turned into '/'.
        /// </summary>
        internal static string FileOf(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object file;
            if (!builder.TryGetValue("Data Source", out file) || string.IsNullOrWhiteSpace(file as string))
            {
                throw new ArgumentException("The connection string names no Data Source.");
            }
            return ((string)file).Trim().Replace('\\', '/');
        }

        /// <summary>
        /// Opens the file; a missing file is an error, as with Jet.
        /// </summary>
        public override void Open()
        {
            if (sqlite != null)
            {
                throw new InvalidOperationException("The connection is already open.");
            }
            JetSql.RegisterFunctions();
            SqliteConnection connection = new SqliteConnection("Data Source=" + DataSource + ";FailIfMissing=True;Journal Mode=WAL");
            connection.Open();
            using (SqliteCommand command = new SqliteCommand("PRAGMA busy_timeout=5000;", connection))
            {
                command.ExecuteNonQuery();
            }
            sqlite = connection;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        /// <summary>
        /// Closes the readers still open on the connection, then the connection; a pending
        /// transaction is rolled back.
        /// </summary>
        public override void Close()
        {
            if (sqlite == null)
            {
                return;
            }
            foreach (OleDbDataReader reader in Readers.ToArray())
            {
                reader.Close();
            }
            sqlite.Dispose();
            sqlite = null;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        /// <summary>
        /// Access files hold one database.
        /// </summary>
        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException("An Access file holds one database.");
        }

        /// <summary>
        /// Creates a command on this connection.
        /// </summary>
        public new OleDbCommand CreateCommand()
        {
            return new OleDbCommand { Connection = this };
        }

        /// <summary>
        /// Creates a command on this connection.
        /// </summary>
        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        /// <summary>
        /// Begins a transaction; Jet's are read committed.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new OleDbTransaction(this, sqlite.BeginTransaction(IsolationLevel.ReadCommitted));
        }

        /// <summary>
        /// "Tables" (TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME) or "Columns" (the same, COLUMN_NAME and
        /// DATA_TYPE as an OleDbType number).
        /// </summary>
        public override DataTable GetSchema(string collectionName)
        {
            bool columns = string.Equals(collectionName, "Columns", StringComparison.OrdinalIgnoreCase);
            if (!columns && !string.Equals(collectionName, "Tables", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The requested collection (" + collectionName + ") is not defined.");
            }
            DataTable table = new DataTable(collectionName);
            Add(table, "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME");
            if (columns)
            {
                Add(table, "COLUMN_NAME");
                table.Columns.Add("DATA_TYPE", typeof(int));
            }
            foreach (string name in Tables(null))
            {
                if (!columns)
                {
                    table.Rows.Add(null, null, name);
                    continue;
                }
                foreach (object[] column in Pragma("table_info", name))
                {
                    table.Rows.Add(null, null, name, column[1], (int)OleDbTypeOf((string)column[2]));
                }
            }
            return table;
        }

        /// <summary>
        /// The Primary_Keys rowset (restriction 2: the table) or the Indexes rowset (restriction 4:
        /// the table), with the OLE DB column order. Jet calls a table's primary key index PrimaryKey.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            bool keys = schema == OleDbSchemaGuid.Primary_Keys;
            if (!keys && schema != OleDbSchemaGuid.Indexes)
            {
                throw new ArgumentException("The schema rowset is not supported.");
            }
            DataTable table = new DataTable(keys ? "Primary_Keys" : "Indexes");
            string restriction = restrictions != null && restrictions.Length > (keys ? 2 : 4) ? restrictions[keys ? 2 : 4] as string : null;
            Add(table, "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME");
            Add(table, keys ? new[] { "COLUMN_NAME" } : new[] { "INDEX_CATALOG", "INDEX_SCHEMA", "INDEX_NAME", "COLUMN_NAME" });
            foreach (string name in Tables(restriction))
            {
                if (keys)
                {
                    foreach (object[] column in Pragma("table_info", name).Where(c => (long)c[5] > 0).OrderBy(c => (long)c[5]))
                    {
                        table.Rows.Add(null, null, name, column[1]);
                    }
                    continue;
                }
                foreach (object[] index in Pragma("index_list", name))
                {
                    foreach (object[] column in Pragma("index_info", (string)index[1]))
                    {
                        table.Rows.Add(null, null, name, null, null, (string)index[3] == "pk" ? "PrimaryKey" : index[1], column[2]);
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }

        private static void Add(DataTable table, params string[] columns)
        {
            foreach (string column in columns)
            {
                table.Columns.Add(column, typeof(string));
            }
        }

        private List<string> Tables(string name)
        {
            List<string> tables = new List<string>();
            using (SqliteCommand command = new SqliteCommand("SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite!_%' ESCAPE '!' AND (@name IS NULL OR name = @name COLLATE NOCASE) ORDER BY name", sqlite))
            {
                command.Parameters.Add(new SqliteParameter("@name", (object)name ?? DBNull.Value));
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        tables.Add(reader.GetString(0));
                    }
                }
            }
            return tables;
        }

        private List<object[]> Pragma(string pragma, string name)
        {
            List<object[]> rows = new List<object[]>();
            using (SqliteCommand command = new SqliteCommand("PRAGMA " + pragma + "(\"" + name.Replace("\"", "\"\"") + "\")", sqlite))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            }
            return rows;
        }

        private static OleDbType OleDbTypeOf(string declared)
        {
            Type type = OleDbDataReader.JetType(declared);
            return type == typeof(int) ? OleDbType.Integer : type == typeof(double) ? OleDbType.Double : type == typeof(decimal) ? (declared.ToUpperInvariant().Contains("DEC") ? OleDbType.Numeric : OleDbType.Currency)
                 : type == typeof(bool) ? OleDbType.Boolean : type == typeof(DateTime) ? OleDbType.Date : type == typeof(byte[]) ? OleDbType.Binary : OleDbType.WChar;
        }
    }
}
