namespace Espir_Properties
{
    /// <summary>
    /// Interface for synchronizing data.
    /// </summary>
    public interface ISynchronizer
    {
        /// <summary>
        /// Synchronize data.
        /// </summary>
        void Synchronize();
    }
}
