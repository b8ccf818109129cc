/*
 * Event whose payload is a list of strings, handed to every subscriber.
 */
namespace SiedlerSim.Common.Events;

public class AdventureBuffsChanged : PubSubEvent<IList<string>>
{
}
