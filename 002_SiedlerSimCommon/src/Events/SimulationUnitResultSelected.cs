/*
 * Event carrying one SimulationUnitResult as its payload to subscribers.
 */
namespace SiedlerSim.Common.Events;

public class SimulationUnitResultSelected : PubSubEvent<SimulationUnitResult>
{
}
