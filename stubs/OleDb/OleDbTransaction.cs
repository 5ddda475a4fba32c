// Stand-in for System.Data.OleDb.OleDbTransaction: a Jet transaction, here an SQLite transaction
// begun without a lock, so that other connections go on reading and writing until it writes.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// A transaction on one OleDbConnection.
    /// </summary>
    public sealed class OleDbTransaction : DbTransaction
    {
        private readonly OleDbConnection connection;
        private readonly SqliteTransaction transaction;

        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction transaction)
        {
            this.connection = connection;
            this.transaction = transaction;
        }

        /// <summary>
        /// Jet transactions are read committed.
        /// </summary>
        public override IsolationLevel IsolationLevel
        {
            get { return IsolationLevel.ReadCommitted; }
        }

        /// <summary>
        /// The connection the transaction runs on.
        /// </summary>
        protected override DbConnection DbConnection
        {
            get { return connection; }
        }

        /// <summary>
        /// Commits the transaction.
        /// </summary>
        public override void Commit()
        {
            transaction.Commit();
        }

        /// <summary>
        /// Rolls the transaction back.
        /// </summary>
        public override void Rollback()
        {
            transaction.Rollback();
        }

        /// <summary>
        /// Rolls back what is not committed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                transaction.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
