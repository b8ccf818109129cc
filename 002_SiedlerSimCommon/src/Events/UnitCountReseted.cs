/*
 * Event carrying a Team value as its payload to subscribers.
 */
namespace SiedlerSim.Common.Events;

public class UnitCountReseted : PubSubEvent<Team>
{
}
