/*
 * A skill definition read from XML: localized names and descriptions, a sort priority, an icon and
 * one Effect per level. SkillType is stored in a Type element and each level as a SkillLevel item;
 * the level list is left out when it is empty. DisplayName and ToolTipText resolve to the current
 * UI language.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace SiedlerSim.Common
{
    public class Skill
    {
        [XmlArray(Order = 1)]
        public LocalizedValueCollection LocalizedNames { get; set; } = [];
        [XmlArray(Order = 2)]
        public LocalizedValueCollection Descriptions { get; set; } = [];
        [XmlElement("Type", Order = 0)]
        public string SkillType { get; set; }
        [XmlElement(Order = 3)]
        public ushort Priority { get; set; }
        [XmlElement(Order = 4)]
        public ushort IconNumber { get; set; }
        [XmlArray(Order = 5)]
        [XmlArrayItem("SkillLevel")]
        public Collection<Effect> SkillLevels { get; set; } = [];
        [XmlIgnore]
        public bool SkillLevelsSpecified => SkillLevels.Count > 0;
        [XmlIgnore]
        public string DisplayName => LocalizedNames.CurrentValue;
        [XmlIgnore]
        public string ToolTipText => ToolTipHelper.GetWrappedText(Descriptions.CurrentValue);
    }
}
