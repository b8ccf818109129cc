/*
 * A general's trait: localized descriptions plus its Effects, each written as an Effect element;
 * General lists Description among its abilities.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace SiedlerSim.Common
{
    public class Trait
    {
        [XmlArray(Order = 0)]
        public LocalizedValueCollection Descriptions { get; set; } = [];
        [XmlArray(Order = 1)]
        [XmlArrayItem("Effect")]
        public Collection<Effect> Effects { get; set; } = [];
        [XmlIgnore]
        public string Description => Descriptions.CurrentValue;
    }
}
