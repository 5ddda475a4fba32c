namespace Espir_Properties
{
    /// <summary>
    /// A publisher of events to which one or more listeners can register 
    /// and the listeners are notified of any subsequent event.
    /// </summary>
    public interface IEventPublisher
    {
        /// <summary>
        /// Registers the listener <paramref name="p_listener"/> with this event publisher.
        /// </summary>
        /// <param name="p_listener">A listener of this event publisher</param>
        void RegisterListener<T>(T p_listener) where T : IEventListener;

        /// <summary>
        /// Unregisters the listener <paramref name="p_listener"/> from this event publisher.
        /// </summary>
        /// <param name="p_listener">A registerred listener of the event publisher.</param>
        void UnregisterListener<T>(T p_listener) where T : IEventListener;

        /// <summary>
        /// Notifies all registerred listeners that an event occured.
        /// </summary>
        void NotifyListeners();

        /// <summary>
        /// Gets or sets wether the event publishing
        /// class has modified data been saved.
        /// </summary>
        bool IsDirty { get; set; }

        /// <summary>
        /// Signals that a publisher is initializing and some event 
        /// notifications are not in order.
        /// </summary>
        bool Initializing { get; set; }
    }
}
