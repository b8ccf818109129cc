/*
 * One chosen skill: the type attribute names the skill, and the element text holds its level.
 */
using System.Xml.Serialization;

namespace SiedlerSim.Common;

public class CustomGeneralSkill
{
	[XmlAttribute("type")]
	public string SkillType { get; set; }

	[XmlText]
	public ushort Level { get; set; }
}
