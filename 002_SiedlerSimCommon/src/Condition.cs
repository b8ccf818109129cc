/*
 * XML condition: the property attribute names a property, and the element text holds its value.
 */
using System.Xml.Serialization;

namespace SiedlerSim.Common;

public class Condition
{
	[XmlAttribute("property")]
	public string Property { get; set; }

	[XmlText]
	public string Value { get; set; }
}
