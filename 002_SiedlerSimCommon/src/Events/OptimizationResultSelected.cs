/*
 * Event carrying a list of UnitBlock objects as its payload.
 */
namespace SiedlerSim.Common.Events;

public class OptimizationResultSelected : PubSubEvent<IList<UnitBlock>>
{
}
