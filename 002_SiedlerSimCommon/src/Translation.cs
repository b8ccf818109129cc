/*
 * A keyed text entry whose Value is the localized name for the current UI language.
 */
using System.Xml.Serialization;

namespace SiedlerSim.Common
{
    public class Translation
    {
        public string Key { get; set; }
        [XmlArray]
        public LocalizedValueCollection LocalizedNames { get; set; } = [];
        [XmlIgnore]
        public string Value => LocalizedNames.CurrentValue;
    }
}
