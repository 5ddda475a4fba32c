/*
 * Adapts a System.Transactions CommittableTransaction to ITransaction by forwarding Commit,
 * Rollback and Dispose to it, and hands the wrapped object out through GetOriginalTransaction.
 */
using System.Transactions;
using Espir_Properties;

namespace Espir_Data
{
    public class MsSqlServerTransaction : ITransaction
    {
        private readonly CommittableTransaction transaction;

        /// <summary>
        /// Creates its own transaction with default options when no transaction is passed in.
        /// </summary>
        public MsSqlServerTransaction() : this(new CommittableTransaction()) { }

        public MsSqlServerTransaction(CommittableTransaction transaction)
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
    }
}
