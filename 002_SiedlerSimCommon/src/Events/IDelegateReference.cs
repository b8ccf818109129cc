namespace SiedlerSim.Common.Events;

/// <summary>
/// Refers to a subscriber's delegate; Target is null once a weakly held subscriber is gone.
/// </summary>
public interface IDelegateReference
{
    Delegate? Target { get; }
}
