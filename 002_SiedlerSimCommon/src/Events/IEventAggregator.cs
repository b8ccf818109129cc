namespace SiedlerSim.Common.Events;

/// <summary>
/// Hands out one shared instance per event type.
/// </summary>
public interface IEventAggregator
{
    TEventType GetEvent<TEventType>()
        where TEventType : EventBase, new();
}
