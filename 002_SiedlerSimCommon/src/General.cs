/*
 * Describes a general as an XML-serializable unit record that carries combat stats and builds its
 * own localized tooltip. The serializer writes elements by their Order values, so Type comes
 * before LocalizedNames even though it is declared later. The read-only ...Specified properties
 * make the serializer leave out the splash rate, weakest-target and tower flags when they are zero
 * or false. XmlIgnore members are either fixed for every general (priority 10000, player team,
 * group "General") or runtime damage fields that are not persisted. GetToolTipText builds the stat
 * line and appends the ability lines from GetAbilities only when there are any.
 */
using System.Xml.Serialization;

namespace SiedlerSim.Common
{
    public class General : IUnit, ICloneable
    {
        /// <summary>
        /// Every serialized member carries an Order, and XmlSerializer rejects a type that mixes
        /// ordered and unordered members, so any new serialized property needs one too.
        /// </summary>
        [XmlArray(Order = 1)]
        public LocalizedValueCollection LocalizedNames { get; set; } = [];
        [XmlElement(Order = 0)]
        public string Type { get; set; }
        [XmlElement(Order = 2)]
        public string Acronym { get; set; }
        [XmlElement(Order = 3)]
        public ushort IconNumber { get; set; }
        [XmlElement(Order = 4)]
        public int Hitpoints { get; set; }
        [XmlElement(Order = 5)]
        public int MaximumDamage { get; set; }
        [XmlElement(Order = 6)]
        public int MinimumDamage { get; set; }
        [XmlElement(Order = 7)]
        public double HitRate { get; set; }
        [XmlElement(Order = 8)]
        public Initiative Initiative { get; set; }
        [XmlElement(Order = 9)]
        public double SplashDamageRate { get; set; }
        [XmlIgnore]
        public bool SplashDamageRateSpecified => SplashDamageRate > 0;
        [XmlElement(Order = 10)]
        public bool IsAttackingWeakest { get; set; }
        [XmlIgnore]
        public bool IsAttackingWeakestSpecified => IsAttackingWeakest;
        [XmlElement(Order = 11)]
        public bool HasTowerBonus { get; set; }
        [XmlIgnore]
        public bool HasTowerBonusSpecified => HasTowerBonus;
        [XmlElement(Order = 12)]
        public Trait Trait { get; set; }
        [XmlElement(Order = 13)]
        public int MaximumUnits { get; set; }
        [XmlIgnore]
        public ushort Priority => 10000;
        [XmlIgnore]
        public Team Team => Team.Player;
        [XmlIgnore]
        public string DisplayName => LocalizedNames.CurrentValue;
        [XmlIgnore]
        public string Group => "General";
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
            // Shows a range when the bounds differ, e.g. 100 and 150 give "100 - 150", or one
            // number when they are equal; N0 adds the current culture's group separators.
            string damage = MinimumDamage != MaximumDamage
                ? $"{MinimumDamage:N0} - {MaximumDamage:N0}"
                : $"{MinimumDamage:N0}";

            // Looks up the resource whose name is the enum member's name, so each Initiative value
            // needs a matching resource entry, or the slot in the tooltip comes out empty.
            string initiativeText = Properties.Resources.ResourceManager.GetString(Initiative.ToString());
            string text = string.Format(Properties.Resources.GeneralToolTip, Acronym, Hitpoints, damage, initiativeText, HitRate);

            // GetAbilities is an iterator, so it runs again for each enumeration: once inside
            // GetWrappedText and once for Any.
            IEnumerable<string> abilities = GetAbilities();
            string abilitiesToolTip = ToolTipHelper.GetWrappedText(Properties.Resources.Abilities, abilities);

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
        /// Yields localized ability labels in a fixed order; unlike Unit, a general also lists its
        /// trait description when a Trait is set.
        /// </summary>
        private IEnumerable<string> GetAbilities()
        {
            if (IsAttackingWeakest)
                yield return Properties.Resources.IsAttackingWeakest;

            if (HasTowerBonus)
                yield return Properties.Resources.HasTowerBonus;

            if (SplashDamageRate > 0.0)
                yield return Properties.Resources.HasSplashDamage;

            if (Trait != null)
                yield return Trait.Description;
        }
        /// <summary>
        /// Shallow copy: the stat and runtime fields are copied, while LocalizedNames and Trait
        /// stay shared with the source.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
