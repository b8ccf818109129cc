/*
 * Turns a subscriber's action into the kind of subscription that its ThreadOption picks, and hands
 * each payload to EventBase for publishing.
 */
namespace SiedlerSim.Common.Events;

using Properties;

/// <summary>
/// An event with a payload. Subscribers are held weakly and called on the thread that their
/// ThreadOption names.
/// </summary>
public class PubSubEvent<TPayload> : EventBase
{
    public void Subscribe(Action<TPayload> action)
    {
        Subscribe(action, ThreadOption.PublisherThread);
    }

    public void Subscribe(Action<TPayload> action, ThreadOption threadOption)
    {
        var actionReference = new DelegateReference(action, false);
        // The always-true filter is kept alive because nothing else refers to it; held weakly, it
        // could be collected and end the subscription.
        var filterReference = new DelegateReference(new Predicate<TPayload>(_ => true), true);

        // UIThread needs SynchronizationContext set beforehand; otherwise subscribing throws.
        EventSubscription subscription = threadOption switch
        {
            ThreadOption.UIThread => new DispatcherEventSubscription<TPayload>(actionReference, filterReference,
                SynchronizationContext ?? throw new InvalidOperationException(Resources.EventAggregatorNotConstructedOnUIThread)),
            ThreadOption.BackgroundThread => new BackgroundEventSubscription<TPayload>(actionReference, filterReference),
            _ => new EventSubscription<TPayload>(actionReference, filterReference),
        };

        InternalSubscribe(subscription);
    }

    public void Publish(TPayload payload)
    {
        InternalPublish(payload);
    }
}
