namespace SiedlerSim.Common.Events;

/// <summary>
/// Holds an event's subscriptions and publishes to those whose subscriber still lives.
/// </summary>
public abstract class EventBase
{
    private readonly List<EventSubscription> subscriptions = [];

    /// <summary>
    /// The context on which UIThread subscribers are called.
    /// </summary>
    public SynchronizationContext? SynchronizationContext { get; set; }

    protected void InternalSubscribe(EventSubscription subscription)
    {
        ArgumentNullException.ThrowIfNull(subscription);

        lock (subscriptions)
        {
            subscriptions.Add(subscription);
        }
    }

    /// <summary>
    /// Subscriptions whose subscriber is gone are removed; the others are called outside the lock
    /// in the order they subscribed.
    /// </summary>
    protected void InternalPublish(params object?[] arguments)
    {
        var strategies = new List<Action<object?[]>>();

        lock (subscriptions)
        {
            subscriptions.RemoveAll(subscription =>
            {
                var strategy = subscription.GetExecutionStrategy();

                if (strategy is not null)
                {
                    strategies.Add(strategy);
                }

                return strategy is null;
            });
        }

        foreach (var strategy in strategies)
        {
            strategy(arguments);
        }
    }
}
