/*
 * Event carrying a bool payload to its subscribers on each publish.
 */
namespace SiedlerSim.Common.Events;

public class SimulationModeChanged : PubSubEvent<bool>
{
}
