/*
 * User-defined general with a general type, a name and chosen skill levels, stored in the custom
 * configuration. Instances sort by name.
 */
using System;
using System.Xml.Serialization;

namespace SiedlerSim.Common;

public class CustomGeneral : IComparable
{
	[XmlElement(Order = 0)]
	public string GeneralType { get; set; }

	[XmlElement(Order = 1)]
	public string Name { get; set; }

	[XmlArray("Skills", Order = 2)]
	[XmlArrayItem("Skill")]
	public CustomGeneralSkillCollection Skills { get; set; } = new CustomGeneralSkillCollection();

	/// <summary>
	/// Leaves the Skills element out of the XML when no skill is chosen.
	/// </summary>
	[XmlIgnore]
	public bool SkillsSpecified => Skills.Count > 0;

	/// <summary>
	/// Returns null when this general has no entry for skillType. Otherwise it returns the effect
	/// for the chosen level, with level 1 at index 0. Example: level 3 reads SkillLevels[2].
	/// </summary>
	public Effect GetEffect(SkillCollection skills, string skillType)
	{
		ArgumentNullException.ThrowIfNull(skills);

		if (string.IsNullOrEmpty(skillType))
		{
			throw new ArgumentException("\"skillType\" darf nicht NULL oder leer sein.", nameof(skillType));
		}

		Effect customSkillEffect = null;

		if (Skills.Contains(skillType))
		{
			CustomGeneralSkill customSkill = Skills[skillType];
			customSkillEffect = skills[customSkill.SkillType].SkillLevels[customSkill.Level - 1];
		}

		return customSkillEffect;
	}

	/// <inheritdoc />
	public int CompareTo(object obj)
	{
		ArgumentNullException.ThrowIfNull(obj);

		// Casting a non-CustomGeneral throws InvalidCastException. The ordinal comparison is
		// case-sensitive, so "Zora" sorts before "anna".
		CustomGeneral other = (CustomGeneral)obj;

		return string.Compare(Name, other.Name, StringComparison.Ordinal);
	}
}
