/*
 * Event carrying a single Buff instance as its payload to subscribers.
 */
namespace SiedlerSim.Common.Events;

public class BuffRemoved : PubSubEvent<Buff>
{
}
