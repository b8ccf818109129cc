/*
 * Event carrying a CustomGeneralSkill instance as its payload to subscribers.
 */
namespace SiedlerSim.Common.Events;

public class CustomGeneralSkillChanged : PubSubEvent<CustomGeneralSkill>
{
}
