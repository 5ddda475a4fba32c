/*
 * Contract for raising decision events, with a check for whether any handler has subscribed.
 */
namespace ObmeRex
{
    public interface IDecisionRaiser
    {
        event DecisionRequired OnDecisionRequired;

        bool OnDecisionRequiredIsNull();
        void RaiseDecisionEvent(DecisionEventArgs args);
    }
}
