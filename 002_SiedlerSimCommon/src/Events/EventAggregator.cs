/*
 * Hands out one shared instance per event type and creates it on first request under a lock, so
 * concurrent callers receive the same object. Each new event gets the SynchronizationContext that
 * was current when the aggregator was built, so build the aggregator on the thread that events
 * should post to.
 */
namespace SiedlerSim.Common.Events;

using Properties;

public class EventAggregator : IEventAggregator
{
    private readonly Dictionary<Type, EventBase> events = [];
    private readonly SynchronizationContext syncContext = SynchronizationContext.Current!;

    public TEventType GetEvent<TEventType>()
    where TEventType : EventBase, new()
    {
        lock (events)
        {
            if (!events.TryGetValue(typeof(TEventType), out var eventInstance))
            {
                var newEvent = new TEventType { SynchronizationContext = syncContext };

                events[typeof(TEventType)] = newEvent;

                return newEvent;
            }

            return (TEventType)eventInstance;
        }
    }
}
