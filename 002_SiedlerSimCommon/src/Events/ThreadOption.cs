namespace SiedlerSim.Common.Events;

/// <summary>
/// The thread on which a subscriber is called.
/// </summary>
public enum ThreadOption
{
    PublisherThread,
    UIThread,
    BackgroundThread
}
