/*
 * Event carrying a SimulationResult instance as its payload to subscribers.
 */
namespace SiedlerSim.Common.Events;

public class SimulationResultCalculated : PubSubEvent<SimulationResult>
{
}
