/*
 * Effect of a buff or of one skill level, made of optional values read from XML. Each nullable
 * value has a matching Specified flag that is true only when it holds a value, so XmlSerializer
 * writes only the values that are set. The elements are written in their Order sequence.
 * CustomGeneral.GetEffect selects one Effect from a skill's levels.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace SiedlerSim.Common;

public class Effect
{
	/// <summary>
	/// Has no Specified flag, so the Conditions element is written even when the list is empty.
	/// </summary>
	[XmlArray(Order = 0)]
	[XmlArrayItem("Condition")]
	public Collection<Condition> Conditions { get; set; } = new Collection<Condition>();

	/// <summary>
	/// Null means the element was absent, which is not the same as an explicit 0; readers must
	/// check HasValue before using the value.
	/// </summary>
	[XmlElement(Order = 1)]
	public int? MinimumDamageIncrease { get; set; }

	[XmlIgnore]
	public bool MinimumDamageIncreaseSpecified => MinimumDamageIncrease.HasValue;

	[XmlElement(Order = 2)]
	public int? MaximumDamageIncrease { get; set; }

	[XmlIgnore]
	public bool MaximumDamageIncreaseSpecified => MaximumDamageIncrease.HasValue;

	[XmlElement(Order = 3)]
	public double? MinimumDamageRatio { get; set; }

	[XmlIgnore]
	public bool MinimumDamageRatioSpecified => MinimumDamageRatio.HasValue;

	[XmlElement(Order = 4)]
	public double? MaximumDamageRatio { get; set; }

	[XmlIgnore]
	public bool MaximumDamageRatioSpecified => MaximumDamageRatio.HasValue;

	[XmlElement(Order = 5)]
	public double? HitpointsRatio { get; set; }

	[XmlIgnore]
	public bool HitpointsRatioSpecified => HitpointsRatio.HasValue;

	[XmlElement(Order = 6)]
	public double? DamageRatioPerRound { get; set; }

	[XmlIgnore]
	public bool DamageRatioPerRoundSpecified => DamageRatioPerRound.HasValue;

	[XmlElement(Order = 7)]
	public int? MaximumUnitsIncrease { get; set; }

	[XmlIgnore]
	public bool MaximumUnitsIncreaseSpecified => MaximumUnitsIncrease.HasValue;

	[XmlElement(Order = 8)]
	public double? HitRateIncrease { get; set; }

	[XmlIgnore]
	public bool HitRateIncreaseSpecified => HitRateIncrease.HasValue;

	[XmlElement(Order = 9)]
	public double? HitRateRatio { get; set; }

	[XmlIgnore]
	public bool HitRateRatioSpecified => HitRateRatio.HasValue;

	[XmlElement(Order = 10)]
	public double? SplashDamageRate { get; set; }

	[XmlIgnore]
	public bool SplashDamageRateSpecified => SplashDamageRate.HasValue;

	[XmlElement(Order = 11)]
	public bool? IsAttackingWeakest { get; set; }

	[XmlIgnore]
	public bool IsAttackingWeakestSpecified => IsAttackingWeakest.HasValue;

	/// <summary>
	/// Holds an Initiative value such as those listed in Configuration.Initiatives.
	/// </summary>
	[XmlElement(Order = 12)]
	public Initiative? HasAdditionalInitiative { get; set; }

	[XmlIgnore]
	public bool HasAdditionalInitiativeSpecified => HasAdditionalInitiative.HasValue;

	[XmlElement(Order = 13)]
	public double? ExperienceRatio { get; set; }

	[XmlIgnore]
	public bool ExperienceRatioSpecified => ExperienceRatio.HasValue;

	[XmlElement(Order = 14)]
	public double? ReviveRatio { get; set; }

	[XmlIgnore]
	public bool ReviveRatioSpecified => ReviveRatio.HasValue;

	/// <summary>
	/// Written as an attribute and left out when 0. CustomGeneral.GetEffect selects effects by
	/// their position in SkillLevels, not by this value.
	/// </summary>
	[XmlAttribute("level")]
	public ushort Level { get; set; }

	[XmlIgnore]
	public bool LevelSpecified => Level > 0;
}
