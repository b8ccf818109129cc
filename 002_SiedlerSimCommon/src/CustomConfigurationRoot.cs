/*
 * Root of the per-user XML file, holding the last selected adventure and the custom generals.
 * Configuration loads it, or creates it with defaults when the file is absent.
 */
using System.Xml.Serialization;

namespace SiedlerSim.Common;

[XmlRoot(
	"SiedlerSim",
	Namespace = "http://schemas.siedlersim.example/10/2017/siedlersimcustom.xsd",
	IsNullable = false)]
public class CustomConfigurationRoot
{
	/// <summary>
	/// The default applies when the element is missing. BuffSelection looks it up in Adventures, so
	/// it needs a matching adventure type.
	/// </summary>
	public string LastSelectedAdventure { get; set; } = "Hauptinsel";

	[XmlArray]
	[XmlArrayItem("CustomGeneral")]
	public CustomGeneralCollection CustomGenerals { get; set; } = new CustomGeneralCollection();
}
