using System.Reflection;

namespace SiedlerSim.Common.Events;

/// <summary>
/// Holds the delegate's target weakly unless it is to be kept alive, so an event does not keep a
/// subscriber from being collected.
/// </summary>
public class DelegateReference : IDelegateReference
{
    private readonly Delegate? strongDelegate;
    private readonly WeakReference? weakTarget;
    private readonly MethodInfo? method;
    private readonly Type? delegateType;

    public DelegateReference(Delegate @delegate, bool keepReferenceAlive)
    {
        ArgumentNullException.ThrowIfNull(@delegate);

        // A static method has no target to lose, so it is held like a kept-alive delegate.
        if (keepReferenceAlive || @delegate.Target is null)
        {
            strongDelegate = @delegate;
        }
        else
        {
            weakTarget = new WeakReference(@delegate.Target);
            method = @delegate.Method;
            delegateType = @delegate.GetType();
        }
    }

    public Delegate? Target
    {
        get
        {
            if (strongDelegate is not null)
            {
                return strongDelegate;
            }

            var target = weakTarget!.Target;

            return target is null ? null : Delegate.CreateDelegate(delegateType!, target, method!);
        }
    }
}
