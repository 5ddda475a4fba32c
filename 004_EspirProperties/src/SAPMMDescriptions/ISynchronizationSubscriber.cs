namespace Espir_Properties.SAPMMDescriptions
{
    /// <summary>
    /// The subscriber in a synchronization process. 
    /// It needs to register any event that occurs in the process.
    /// </summary>
    public interface ISynchronizationSubscriber
    {
        /// <summary>
        /// Updates the specified publisher.
        /// </summary>
        /// <param name="publisher">The publisher.</param>
        void Update(ISynchronizationPublisher publisher);
    }
}
