/*
 * Wraps a database transaction with commit, rollback, disposal and access to the underlying
 * object.
 */
namespace Espir_Properties
{
    public interface ITransaction
    {
        void Commit();

        void Rollback();

        void Dispose();

        object GetOriginalTransaction();
    }
}
