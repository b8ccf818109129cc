/*
 * Wraps a subscriber's delegate reference and, on each publish, turns it either into a call or
 * into null. The base form holds a parameterless Action; EventSubscription<TPayload> holds an
 * Action<TPayload> together with a Predicate<TPayload> filter. Both check the delegate types when
 * they are built. GetExecutionStrategy resolves the references anew every time, so a weakly held
 * subscriber that has been collected yields null, and EventBase then removes that subscription.
 */
using System.Globalization;

namespace SiedlerSim.Common.Events;

using Properties;

/// <summary>
/// Calls a subscriber's action on the publisher's thread, as long as the subscriber lives.
/// </summary>
public class EventSubscription
{
    private readonly IDelegateReference actionReference;

    public EventSubscription(IDelegateReference actionReference)
        : this(actionReference, typeof(Action))
    {
    }

    protected EventSubscription(IDelegateReference actionReference, Type actionType)
    {
        // A reference whose weak target is already gone has a null Target, which IsInstanceOfType
        // rejects, so it throws as a wrong type too.
        CheckDelegateType(actionReference, actionType);

        this.actionReference = actionReference;
    }

    protected Delegate? Action => actionReference.Target;

    /// <summary>
    /// Returns null once the subscriber is gone, so the event drops this subscription.
    /// </summary>
    public virtual Action<object?[]>? GetExecutionStrategy()
    {
        var action = (Action?)Action;

        // The base action takes no payload, so the strategy ignores the arguments it is given.
        return action is null ? null : _ => InvokeAction(action);
    }

    public virtual void InvokeAction(Action action)
    {
        ArgumentNullException.ThrowIfNull(action);

        action();
    }

    protected static void CheckDelegateType(IDelegateReference delegateReference, Type delegateType)
    {
        ArgumentNullException.ThrowIfNull(delegateReference);

        if (!delegateType.IsInstanceOfType(delegateReference.Target))
        {
            throw new ArgumentException(
                string.Format(CultureInfo.CurrentCulture, Resources.InvalidDelegateRerefenceTypeException, delegateType.FullName),
                nameof(delegateReference));
        }
    }
}

/// <summary>
/// Calls a subscriber's action with the payload when its filter accepts the payload.
/// </summary>
public class EventSubscription<TPayload> : EventSubscription
{
    private readonly IDelegateReference filterReference;

    public EventSubscription(IDelegateReference actionReference, IDelegateReference filterReference)
        : base(actionReference, typeof(Action<TPayload>))
    {
        CheckDelegateType(filterReference, typeof(Predicate<TPayload>));

        this.filterReference = filterReference;
    }

    public override Action<object?[]>? GetExecutionStrategy()
    {
        var action = (Action<TPayload>?)Action;
        var filter = (Predicate<TPayload>?)filterReference.Target;

        // Both references must still resolve; losing either of them ends the subscription.
        if (action is null || filter is null)
        {
            return null;
        }

        return arguments =>
        {
            // Only the first argument is read; PubSubEvent.Publish passes the payload as the
            // single element.
            var argument = (TPayload)arguments[0]!;

            if (filter(argument))
            {
                InvokeAction(action, argument);
            }
        };
    }

    public virtual void InvokeAction(Action<TPayload> action, TPayload argument)
    {
        ArgumentNullException.ThrowIfNull(action);

        action(argument);
    }
}
