/*
 * Event subscriptions that post each handler call to the SynchronizationContext given at
 * construction, so the handler runs asynchronously on that context rather than on the publishing
 * thread.
 */
namespace SiedlerSim.Common.Events;

public class DispatcherEventSubscription : EventSubscription
{
    private readonly SynchronizationContext syncContext;

    public DispatcherEventSubscription(IDelegateReference actionReference, SynchronizationContext context)
        : base(actionReference)
    {
        syncContext = context;
    }

    public override void InvokeAction(Action action)
    {
        syncContext.Post((o) => action(), null);
    }
}

public class DispatcherEventSubscription<TPayload> : EventSubscription<TPayload>
{
    private readonly SynchronizationContext syncContext;

    public DispatcherEventSubscription(IDelegateReference actionReference, IDelegateReference filterReference,
        SynchronizationContext context)
        : base(actionReference, filterReference)
    {
        syncContext = context;
    }

    public override void InvokeAction(Action<TPayload> action, TPayload argument)
    {
        // The payload travels as the Post state object and is cast back inside the callback, so
        // the closure captures only the action.
        syncContext.Post((o) => action((TPayload)o), argument);
    }
}
