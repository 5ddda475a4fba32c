/*
 * Wraps a DbTransaction behind the ITransaction contract, forwarding Commit, Rollback and Dispose
 * straight to it. The transaction is either started by the database's BeginTransaction, once the
 * database is confirmed to be MS Access, or passed in already started. GetOriginalTransaction
 * hands the wrapped object back typed as object, so callers must cast it to reach provider-level
 * members.
 */
using System;
using System.Data.Common;
using Espir_Properties;

namespace Espir_Data
{
    /// <summary>
    /// MsAccessTransaction is needed by BulkUpload
    /// </summary>
    public class MsAccessTransaction : ITransaction, IDisposable
    {
        #region Local variable

        /// <summary>
        /// The transaction
        /// </summary>
        private readonly DbTransaction transaction;

        #endregion Local variable

        #region Functions

        /// <summary>
        /// Initializes a new instance of the <see cref="MsAccessTransaction"/> class.
        /// </summary>
        /// <param name="database">The database.</param>
        public MsAccessTransaction(IDatabase database)
        {
            // The check runs before BeginTransaction, so a database that is not MS Access gets an
            // ArgumentException and no transaction is opened.
            if (!database.IsMsAccess)
            {
                throw new ArgumentException("Cannot initialize MsAccessTransaction on a non MS Access database.", "database");
            }

            transaction = database.BeginTransaction();
        }

        /// <summary>
        /// No MS Access check is made here; the given transaction is wrapped as it is.
        /// </summary>
        public MsAccessTransaction(DbTransaction transaction)
        {
            this.transaction = transaction;
        }


        public void Commit()
        {
            transaction.Commit();
        }


        public void Rollback()
        {
            transaction.Rollback();
        }


        public void Dispose()
        {
            transaction.Dispose();
        }


        public object GetOriginalTransaction()
        {
            return transaction;
        }

        #endregion Functions
    }
}
