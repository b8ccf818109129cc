/*
 * Event carrying a General instance as its payload to subscribers.
 */
namespace SiedlerSim.Common.Events;

public class CustomGeneralTypeChanged : PubSubEvent<General>
{
}
