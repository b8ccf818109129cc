/*
 * Describes a player or enemy unit type as an XML-serializable record with combat stats,
 * experience, loss cost and the adventures it belongs to. XmlSerializer writes elements by their
 * Order values and uses the read-only ...Specified properties to skip defaults: a zero splash
 * rate, false flags, a Cost of exactly 1 and an empty adventure list. Team is derived from
 * IsPlayerUnit rather than stored. GetToolTipText formats the stats and adds the ability lines
 * from GetAbilities only when there are any.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace SiedlerSim.Common
{
    public class Unit : IUnit, ICloneable
    {
        [XmlArray(Order = 1)]
        public LocalizedValueCollection LocalizedNames { get; set; } = [];
        [XmlElement(Order = 0)]
        public string Type { get; set; }
        [XmlElement(Order = 2)]
        public string Acronym { get; set; }
        [XmlElement(Order = 3)]
        public bool IsPlayerUnit { get; set; }
        [XmlElement(Order = 4)]
        public string Group { get; set; }
        [XmlElement(Order = 5)]
        public uint Experience { get; set; }
        [XmlElement(Order = 6)]
        public ushort IconNumber { get; set; }
        [XmlElement(Order = 7)]
        public int Hitpoints { get; set; }
        [XmlElement(Order = 8)]
        public int MaximumDamage { get; set; }
        [XmlElement(Order = 9)]
        public int MinimumDamage { get; set; }
        [XmlElement(Order = 10)]
        public double HitRate { get; set; }
        [XmlElement(Order = 11)]
        public Initiative Initiative { get; set; }
        [XmlElement(Order = 12)]
        public ushort Priority { get; set; }
        [XmlElement(Order = 13)]
        public double SplashDamageRate { get; set; }
        [XmlIgnore]
        public bool SplashDamageRateSpecified => SplashDamageRate > 0;
        [XmlElement(Order = 14)]
        public bool IsAttackingWeakest { get; set; }
        [XmlIgnore]
        public bool IsAttackingWeakestSpecified => IsAttackingWeakest;
        [XmlElement(Order = 15)]
        public bool HasTowerBonus { get; set; }
        [XmlIgnore]
        public bool HasTowerBonusSpecified => HasTowerBonus;
        /// <summary>
        /// Defaults to 1, the same value CostSpecified treats as absent, so a file with no Cost
        /// element reads back as 1. SimulationCostResult multiplies lost units by this value.
        /// </summary>
        [XmlElement(Order = 16)]
        public double Cost { get; set; } = 1;
        [XmlIgnore]
        public bool CostSpecified => Cost != 1;
        /// <summary>
        /// Each entry is written as an Adventure element inside the Adventures array, and the whole
        /// array is left out when the list is empty.
        /// </summary>
        [XmlArray(Order = 17)]
        [XmlArrayItem("Adventure")]
        public Collection<string> Adventures { get; set; } = [];
        [XmlIgnore]
        public bool AdventuresSpecified => Adventures.Count > 0;
        /// <summary>
        /// Derived on every read, so changing IsPlayerUnit moves the unit to the other team.
        /// </summary>
        [XmlIgnore]
        public Team Team => IsPlayerUnit ? Team.Player : Team.Enemy;
        [XmlIgnore]
        public string DisplayName => LocalizedNames.CurrentValue;
        [XmlIgnore]
        public bool HasFixedDamage { get; set; }
        [XmlIgnore]
        public int FixedDamage { get; set; }
        [XmlIgnore]
        public bool HasFixedSplashDamage { get; set; }
        [XmlIgnore]
        public double DamageRatioPerRound { get; set; }
        public string GetToolTipText()
        {
            string damage = MinimumDamage != MaximumDamage
                ? $"{MinimumDamage:N0} - {MaximumDamage:N0}"
                : $"{MinimumDamage:N0}";

            string initiativeText = Properties.Resources.ResourceManager.GetString(Initiative.ToString());
            // UnitToolTip is filled with six arguments, with Experience fourth, where
            // GeneralToolTip gets five.
            string text = string.Format(Properties.Resources.UnitToolTip, Acronym, Hitpoints, damage, Experience, initiativeText, HitRate);

            IEnumerable<string> abilities = GetAbilities();
            string abilitiesToolTip = ToolTipHelper.GetWrappedText(Properties.Resources.Abilities, abilities);

            // With no abilities only the stat text is returned, and the wrapped abilities text is
            // discarded.
            if (abilities.Any())
            {
                return text + Environment.NewLine + abilitiesToolTip;
            }
            else
            {
                return text;
            }
        }
        /// <summary>
        /// Yields localized labels for the three flags in a fixed order; units have no trait, so
        /// nothing else is listed.
        /// </summary>
        private IEnumerable<string> GetAbilities()
        {
            if (IsAttackingWeakest)
                yield return Properties.Resources.IsAttackingWeakest;

            if (HasTowerBonus)
                yield return Properties.Resources.HasTowerBonus;

            if (SplashDamageRate > 0.0)
                yield return Properties.Resources.HasSplashDamage;
        }
        /// <summary>
        /// MemberwiseClone copies the value fields, but LocalizedNames and Adventures stay shared,
        /// so editing those collections on a copy changes the source too.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
