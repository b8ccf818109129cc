/*
 * Buff group keyed by its Type element; DisplayName returns the current value of its localized
 * names.
 */
using System.Xml.Serialization;

namespace SiedlerSim.Common;

public class BuffGroup
{
	[XmlElement("Type",
		Order = 0)]
	public string BuffGroupType { get; set; }

	[XmlArray(Order = 1)]
	public LocalizedValueCollection LocalizedNames { get; set; } = new LocalizedValueCollection();

	[XmlIgnore]
	public string DisplayName => LocalizedNames.CurrentValue;
}
