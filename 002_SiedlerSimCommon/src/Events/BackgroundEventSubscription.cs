/*
 * Event subscriptions that pass each handler call to the thread pool through Task.Run, so
 * publishing returns without waiting for the handler and the handler runs on a pool thread.
 * DataEventArgs wraps one read-only value as EventArgs.
 */
namespace SiedlerSim.Common.Events;


public class BackgroundEventSubscription : EventSubscription
{
    public BackgroundEventSubscription(IDelegateReference actionReference)
        : base(actionReference)
    {
    }

    public override void InvokeAction(Action action)
    {
        Task.Run(action);
    }
}

public class BackgroundEventSubscription<TPayload> : EventSubscription<TPayload>
{
    public BackgroundEventSubscription(IDelegateReference actionReference, IDelegateReference filterReference)
        : base(actionReference, filterReference)
    {
    }

    public override void InvokeAction(Action<TPayload> action, TPayload argument)
    {
        Task.Run(() => action(argument));
    }
}

public class DataEventArgs<TData>(TData value) : EventArgs
{
    public TData Value { get; } = value;
}
