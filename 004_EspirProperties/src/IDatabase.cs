/*
 * Abstracts a database that can be MS Access or SQL Server, exposing parameter and command
 * creation, readers, scalar and non-query execution, transactions and schema checks. Callers in
 * this code build parameterized SQL with CreateParameter and CreateSqlCommand, run it with
 * ExecuteReader or ExecuteNonQuery, and hand each reader back to CloseAndDispose after reading it.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace Espir_Properties
{
    public interface IDatabase
    {
        bool IsMsAccess { get; }

        bool IsMsSqlServer { get; }

        int CurrentVersion { get; }

        /// <summary>
        /// Callers here give names with an @ prefix that match the placeholders in their SQL text.
        /// </summary>
        DbParameter CreateParameter(string name, object value);

        DbParameter GetSafeDateTimeNowParameter(string paramName);

        DbParameter GetSafeDateTimeNowParameter(string paramName, System.DateTime? dateTime );

        string FixWildCardForDbmsType(string searchValue);

        /// <summary>
        /// The params overload lets a single parameter be passed directly, as ImportEquipment does.
        /// </summary>
        DbCommand CreateSqlCommand(string sql, params DbParameter[] parameters);

        DbCommand CreateSqlCommand(string sql, List<DbParameter> parameters);

        DbDataReader ExecuteReader(DbCommand cmd);

        void CloseAndDispose(DbDataReader reader);

        int ExecuteNonQuery(DbCommand command);

        int ExecuteNonQuery(ITransaction transaction, DbCommand command);

        object ExecuteScalar(ITransaction transaction, DbCommand cmd);

        object ExecuteScalar(DbCommand cmd);

        int GetLatestIdentity(ITransaction transaction, string tableName);

        DataSet ExecuteDataSet(DbCommand command);

        ITransaction InitializeTransaction();

        void ReturnTransaction(ITransaction transaction);

        ITransaction CreateTransaction();

        DbTransaction BeginTransaction();

        void EnlistTransaction(ITransaction transaction);

        void ReturnConnection(DbConnection dbConnection);

        bool TableExists(string tableName);

        bool ColumnExists(string tableName, string columnName);

        bool TableColumnIsOfType(string tableName, string columnName, OleDbType columnType);

        /// <summary>
        /// Both cascade options are off unless passed as true.
        /// </summary>
        void AddForeignKeyConstraintBetween(string primaryKeyTableName, string primaryKeyColumnName, string foreignKeyTableName, string foreignKeyColumnName, bool onUpdateCascade = false, bool onDeleteCascade = false);
    }
}
