/*
 * Event carrying a string payload to its subscribers on each publish.
 */
namespace SiedlerSim.Common.Events;

public class CustomGeneralSkillRemoved : PubSubEvent<string>
{
}
