/*
 * Event carrying an array of Unit objects as its payload.
 */
namespace SiedlerSim.Common.Events;

public class UnitPageChanged : PubSubEvent<Unit[]>
{
}
