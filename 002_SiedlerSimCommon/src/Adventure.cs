/*
 * Adventure entry read from the XML configuration, with localized names, a visibility flag and the
 * buff types listed for it. BuffsSpecified makes XmlSerializer leave out the Buffs element when
 * the list is empty.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace SiedlerSim.Common;

public class Adventure
{
	[XmlElement("Type",
		Order = 0)]
	public string AdventureType { get; set; }

	[XmlArray(Order = 1)]
	public LocalizedValueCollection LocalizedNames { get; set; } = new LocalizedValueCollection();

	[XmlElement(Order = 2)]
	public bool IsVisible { get; set; }

	[XmlArray(Order = 3)]
	[XmlArrayItem("Buff")]
	public Collection<string> Buffs { get; set; } = new Collection<string>();

	[XmlIgnore]
	public bool BuffsSpecified => Buffs.Count > 0;

	[XmlIgnore]
	public string DisplayName => LocalizedNames.CurrentValue;
}
