// Stand-in for System.Data.OleDb.OleDbCommand: runs the program's Jet SQL on the SQLite file,
// translated by JetSql, with the parameters bound by position as Jet binds them.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// An SQL statement run on an OleDbConnection.
    /// </summary>
    public sealed class OleDbCommand : DbCommand
    {
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();
        private OleDbConnection connection;
        private OleDbTransaction transaction;
        private SqliteCommand running;

        /// <summary>
        /// The Jet SQL.
        /// </summary>
        public override string CommandText { get; set; } = string.Empty;

        /// <summary>
        /// Seconds to wait for a table another connection is writing.
        /// </summary>
        public override int CommandTimeout { get; set; } = 30;

        /// <summary>
        /// Text only.
        /// </summary>
        public override CommandType CommandType { get; set; } = CommandType.Text;

        /// <summary>
        /// Whether a designer shows the command.
        /// </summary>
        public override bool DesignTimeVisible { get; set; }

        /// <summary>
        /// How a DataAdapter update takes results back into the row.
        /// </summary>
        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;

        /// <summary>
        /// The connection.
        /// </summary>
        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (OleDbConnection)value; }
        }

        /// <summary>
        /// The parameters, bound by position.
        /// </summary>
        protected override DbParameterCollection DbParameterCollection
        {
            get { return parameters; }
        }

        /// <summary>
        /// The transaction.
        /// </summary>
        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { transaction = (OleDbTransaction)value; }
        }

        /// <summary>
        /// Stops the statement that is running.
        /// </summary>
        public override void Cancel()
        {
            running?.Cancel();
        }

        /// <summary>
        /// SQLite prepares each statement when it runs.
        /// </summary>
        public override void Prepare()
        {
        }

        /// <summary>
        /// Runs the statement and returns the number of rows it changed.
        /// </summary>
        public override int ExecuteNonQuery()
        {
            using (SqliteCommand command = Translate())
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs the statement and returns the first column of the first row, or null.
        /// </summary>
        public override object ExecuteScalar()
        {
            using (OleDbDataReader reader = ExecuteReader())
            {
                return reader.Read() ? reader.GetValue(0) : null;
            }
        }

        /// <summary>
        /// Runs the statement and returns a reader over its rows.
        /// </summary>
        public new OleDbDataReader ExecuteReader()
        {
            return (OleDbDataReader)ExecuteDbDataReader(CommandBehavior.Default);
        }

        /// <summary>
        /// Runs the statement and returns a reader over its rows.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            SqliteCommand command = Translate();
            try
            {
                SqliteDataReader reader = command.ExecuteReader(behavior & ~CommandBehavior.CloseConnection);
                return new OleDbDataReader(reader, command, connection, (behavior & CommandBehavior.CloseConnection) != 0);
            }
            catch
            {
                command.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Creates a parameter.
        /// </summary>
        protected override DbParameter CreateDbParameter()
        {
            return new OleDbParameter();
        }

        private SqliteCommand Translate()
        {
            if (connection == null || connection.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("The command needs an open connection.");
            }
            int count;
            string sql = JetSql.Translate(CommandText, connection.Sqlite, out count);
            if (count > parameters.Count)
            {
                throw new InvalidOperationException("No value given for one or more required parameters.");
            }
            SqliteCommand command = new SqliteCommand(sql, connection.Sqlite) { CommandTimeout = CommandTimeout };
            for (int i = 0; i < count; i++)
            {
                command.Parameters.Add(new SqliteParameter("@p" + i, ((OleDbParameter)parameters[i]).SqliteValue()));
            }
            running = command;
            return command;
        }
    }
}
