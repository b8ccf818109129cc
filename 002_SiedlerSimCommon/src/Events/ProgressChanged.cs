/*
 * Event carrying an int payload to its subscribers on each publish.
 */
namespace SiedlerSim.Common.Events;

public class ProgressChanged : PubSubEvent<int>
{
}
