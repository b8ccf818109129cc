/*
 * Publishes through real events and checks where and whether subscribers run. QueueingContext
 * stores posted calls so the test decides when the UI subscriber runs. Subscriber counts its calls
 * in a static field, so a collected instance shows only through the calls that are missing.
 * Subscriptions hold their targets weakly, so the delegates the test needs are kept alive with
 * GC.KeepAlive.
 */
using SiedlerSim.Common.Events;
using SiedlerSim.Common.Properties;
using Xunit;

namespace SiedlerSim.Tests;

public class EventTests
{
    private sealed class QueueingContext : SynchronizationContext
    {
        public List<(SendOrPostCallback Callback, object? State)> Posted { get; } = [];

        /// <summary>
        /// Post only queues; nothing runs until the test invokes a callback.
        /// </summary>
        public override void Post(SendOrPostCallback d, object? state) => Posted.Add((d, state));
    }

    private sealed class Subscriber
    {
        public static int Calls;

        public void Handle(string message) => Interlocked.Increment(ref Calls);
    }

    [Fact]
    public void PublishCallsEachSubscriberOnTheThreadItsOptionNames()
    {
        var context = new QueueingContext();
        var statusEvent = new EventAggregator().GetEvent<StatusMessageSent>();
        statusEvent.SynchronizationContext = context;
        var publisherThread = Environment.CurrentManagedThreadId;
        int? publisherCallThread = null, backgroundCallThread = null;
        string? uiMessage = null;
        using var backgroundCalled = new ManualResetEventSlim();
        Action<string> onPublisher = _ => publisherCallThread = Environment.CurrentManagedThreadId;
        Action<string> onBackground = _ => { backgroundCallThread = Environment.CurrentManagedThreadId; backgroundCalled.Set(); };
        Action<string> onUi = message => uiMessage = message;
        statusEvent.Subscribe(onPublisher);
        statusEvent.Subscribe(onBackground, ThreadOption.BackgroundThread);
        statusEvent.Subscribe(onUi, ThreadOption.UIThread);

        statusEvent.Publish("Fertig");

        Assert.Equal(publisherThread, publisherCallThread);
        // The background call runs on another thread, so the test waits up to five seconds for it.
        Assert.True(backgroundCalled.Wait(5000));
        Assert.NotEqual(publisherThread, backgroundCallThread);
        // The UI subscriber waits for its context to run the posted call.
        Assert.Null(uiMessage);
        var posted = Assert.Single(context.Posted);
        // Running the queued callback by hand stands in for the UI thread's message loop.
        posted.Callback(posted.State);
        Assert.Equal("Fertig", uiMessage);
        // Each lambda captures locals, so its target is a closure object that the event holds only
        // weakly; these calls keep the closures alive through the publish.
        GC.KeepAlive(onPublisher);
        GC.KeepAlive(onBackground);
        GC.KeepAlive(onUi);
    }

    [Fact]
    public void SubscriptionsRejectAMissingContextAndAWrongDelegate()
    {
        // Made directly and given no SynchronizationContext, so a UIThread subscription has no
        // context to post to.
        var progressEvent = new ProgressChanged();

        var missingContext = Assert.Throws<InvalidOperationException>(() => progressEvent.Subscribe(_ => { }, ThreadOption.UIThread));
        Assert.Equal(Resources.EventAggregatorNotConstructedOnUIThread, missingContext.Message);

        Action<string> wrongAction = _ => { };
        Predicate<int> filter = _ => true;
        // The action is an Action<string> where Action<int> is needed, and the constructor rejects
        // it.
        var wrongDelegate = Assert.Throws<ArgumentException>(() => new EventSubscription<int>(
            new DelegateReference(wrongAction, true), new DelegateReference(filter, true)));
        // StartsWith, because ArgumentException appends the parameter name to the message.
        Assert.StartsWith(string.Format(Resources.InvalidDelegateRerefenceTypeException, typeof(Action<int>).FullName), wrongDelegate.Message);
    }

    [Fact]
    public void ASubscriberThatIsGoneIsNoLongerCalled()
    {
        var hitEvent = new UnitHit();
        var kept = new Subscriber();
        hitEvent.Subscribe(kept.Handle);
        // Subscribing on another thread leaves no reference to the dropped subscriber on this stack.
        var thread = new Thread(() => hitEvent.Subscribe(new Subscriber().Handle));
        thread.Start();
        thread.Join();
        // Collect, run finalizers and collect again, so the unreferenced subscriber is gone before
        // publishing.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();
        Subscriber.Calls = 0;

        hitEvent.Publish("Runde 1");

        Assert.Equal(1, Subscriber.Calls);
        GC.KeepAlive(kept);
    }
}
