namespace Espir_Properties.SAPMMDescriptions
{
    /// <summary>
    /// The publisher in a synchronization process. 
    /// It notifies its subscribers when an event occurs during the process.
    /// </summary>
    public interface ISynchronizationPublisher
    {
        /// <summary>
        /// Gets a value indicating whether a stopped synchronization process wants to continue or not.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the stopped process wants to continue; otherwise, <c>false</c>.
        /// </value>
        bool WasContinued { get; }

        /// <summary>
        /// Continues a stopped synchronization process.
        /// </summary>
        void Continue();

        /// <summary>
        /// Stops the synchronization process.
        /// </summary>
        void Stop();

        /// <summary>
        /// Subscribes the specified subscriber.
        /// </summary>
        /// <param name="subscriber">The subscriber.</param>
        void Subscribe(ISynchronizationSubscriber subscriber);

        /// <summary>
        /// Unsubscribes the specified subscriber.
        /// </summary>
        /// <param name="subscriber">The subscriber.</param>
        void Unsubscribe(ISynchronizationSubscriber subscriber);

        /// <summary>
        /// Updates the subscribers.
        /// </summary>
        void UpdateSubscribers();
    }
}
