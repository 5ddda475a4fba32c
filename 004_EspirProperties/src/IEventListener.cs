namespace Espir_Properties
{
    /// <summary>
    /// A event listener for a event publisher 
    /// </summary>
    public interface IEventListener 
    {
        /// <summary>
        /// Called when an event publisher wants to notify this listener. 
        /// </summary>
        /// <param name="p_publisher">A caller that in need to notify the listener.</param>
        void OnNotification(IEventPublisher p_publisher);
    }
}
