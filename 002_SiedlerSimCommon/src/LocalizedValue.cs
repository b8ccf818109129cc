/*
 * One translated text: the language code goes in an attribute and the text is element content.
 */
using System.Xml.Serialization;

namespace SiedlerSim.Common
{
    public class LocalizedValue
    {
        [XmlAttribute("language")]
        public string Language { get; set; }
        [XmlText]
        public string Value { get; set; }
    }
}
