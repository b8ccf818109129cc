/*
 * Root of the main XML configuration, which Configuration deserializes. The initializers are the
 * defaults kept when an element is missing from the file. Each list is wrapped in an element named
 * after its property, with one child per item; for example, Units holds Unit elements.
 */
using System.Xml.Serialization;

namespace SiedlerSim.Common;

/// <summary>
/// The root element name is shared with the custom file; only the namespace tells the two apart, so
/// the main file must use this namespace to deserialize.
/// </summary>
[XmlRoot(
	"SiedlerSim",
	Namespace = "http://schemas.siedlersim.example/09/2017/siedlersim.xsd",
	IsNullable = false)]
public class ConfigurationRoot
{
	public int DefaultSimulationPasses { get; set; } = 1000;

	public int MaximumSimulationPasses { get; set; } = 1000000;

	public int EnemyMaximumUnits { get; set; } = 200;

	public int OptimizationPassOneMaximumSimulations { get; set; } = 1000;

	public int OptimizationPassOneSimulationPasses { get; set; } = 10;

	/// <summary>
	/// Unlike the counts around it, this value is fractional.
	/// </summary>
	public double OptimizationPassTwoValidationDifference { get; set; } = 0.005;

	public int OptimizationPassTwoSimulationPasses { get; set; } = 1000;

	public int OptimizationPassTwoSimulationValidationCount { get; set; } = 5;

	[XmlArray]
	[XmlArrayItem("Unit")]
	public UnitCollection Units { get; set; } = new UnitCollection();

	[XmlArray]
	[XmlArrayItem("General")]
	public GeneralCollection Generals { get; set; } = new GeneralCollection();

	[XmlArray]
	[XmlArrayItem("Camp")]
	public CampCollection Camps { get; set; } = new CampCollection();

	[XmlArray]
	[XmlArrayItem("Adventure")]
	public AdventureCollection Adventures { get; set; } = new AdventureCollection();

	[XmlArray]
	[XmlArrayItem("Skill")]
	public SkillCollection Skills { get; set; } = new SkillCollection();

	[XmlArray]
	[XmlArrayItem("BuffGroup")]
	public BuffGroupCollection BuffGroups { get; set; } = new BuffGroupCollection();

	[XmlArray]
	[XmlArrayItem("Buff")]
	public BuffCollection Buffs { get; set; } = new BuffCollection();

	[XmlArray]
	[XmlArrayItem("Translation")]
	public TranslationCollection Translations { get; set; } = new TranslationCollection();
}
