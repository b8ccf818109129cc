/*
 * Camp type read from XML, with localized names and a defence factor that its display name
 * reflects.
 */
using System.Xml.Serialization;

namespace SiedlerSim.Common;

public class Camp
{
	[XmlElement("Type")] 
	public string CampType { get; set; }
	
	[XmlArray] 
	public LocalizedValueCollection LocalizedNames { get; set; } = new LocalizedValueCollection();

	public double DefenceFactor { get; set; }
	
	[XmlIgnore]
	public string DisplayName
	{
		get
		{
			// A factor below 1 appends the reduction. Example: 0.75 gives 1 - 0.75 = 0.25, shown
			// as "Name (-25%)".
			if (DefenceFactor < 1)
			{
				return $"{LocalizedNames.CurrentValue} (-{1 - DefenceFactor:0%})";
			}

			return LocalizedNames.CurrentValue;
		}
	}
}
