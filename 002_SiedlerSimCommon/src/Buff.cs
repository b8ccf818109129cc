/*
 * Buff read from the XML configuration: type, group key, localized names and descriptions, icon
 * number and the Effect it applies.
 */
using System.Xml.Serialization;

namespace SiedlerSim.Common;

public class Buff
{
	[XmlElement("Type",
		Order = 0)]
	public string BuffType { get; set; }

	[XmlElement(Order = 1)]
	public string Group { get; set; }

	[XmlArray(Order = 2)]
	public LocalizedValueCollection LocalizedNames { get; set; } = new LocalizedValueCollection();

	[XmlArray(Order = 3)]
	public LocalizedValueCollection Descriptions { get; set; } = new LocalizedValueCollection();

	[XmlElement(Order = 4)]
	public ushort IconNumber { get; set; }

	[XmlElement(Order = 5)]
	public Effect Effect { get; set; }

	/// <summary>
	/// Not read from XML; BuffCollection.SetBuffGroupDisplayNames fills it from the buff's group,
	/// and DisplayName puts it in front of the buff's own name.
	/// </summary>
	[XmlIgnore]
	public string BuffGroupDisplayName { get; set; }

	[XmlIgnore]
	public string DisplayName => $"{BuffGroupDisplayName}: {LocalizedNames.CurrentValue}";

	[XmlIgnore]
	public string ToolTipText => ToolTipHelper.GetWrappedText(Descriptions.CurrentValue);
}
