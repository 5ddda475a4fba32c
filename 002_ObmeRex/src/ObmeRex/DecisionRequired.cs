/*
 * Delegate signature for handlers that receive a DecisionEventArgs when a decision is requested.
 */
using System.ComponentModel;

namespace ObmeRex
{
    [Browsable(true)]
    public delegate void DecisionRequired(DecisionEventArgs args);
}
