/*
 * Loads the program's data from XML and image files and passes it out through read-only
 * properties. The constructor starts three loads in parallel: the main configuration, the user's
 * custom configuration and the icon sheet. It waits for all three, then replaces unknown general
 * types on custom generals and copies buff group names onto the buffs. configurationRoot and
 * customConfigurationRoot are assigned only by the load tasks, so every property that reads them
 * depends on the constructor having finished. SaveCustomConfiguration writes the custom part back
 * to its file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using SiedlerSim.Common.Properties;

namespace SiedlerSim.Common;

public class Configuration
{
	/// <summary>
	/// Edge length in pixels of each square icon cut from the sheet.
	/// </summary>
	private const int IconSize = 30;

	/// <summary>
	/// These properties return the deserialized collections themselves, so changes made through
	/// them change the loaded data. For CustomGenerals this also changes what
	/// SaveCustomConfiguration writes.
	/// </summary>
	public AdventureCollection Adventures => configurationRoot.Adventures;
	public GeneralCollection Generals => configurationRoot.Generals;
	public UnitCollection Units => configurationRoot.Units;
	public CampCollection Camps => configurationRoot.Camps;
	public SkillCollection Skills => configurationRoot.Skills;
	public BuffGroupCollection BuffGroups => configurationRoot.BuffGroups;
	public BuffCollection Buffs => configurationRoot.Buffs;
	public TranslationCollection Translations => configurationRoot.Translations;
	public CustomGeneralCollection CustomGenerals => customConfigurationRoot.CustomGenerals;

	public int EnemyMaximumUnits => configurationRoot.EnemyMaximumUnits;

	public int DefaultSimulationPasses => configurationRoot.DefaultSimulationPasses;

	public int MaximumSimulationPasses => configurationRoot.MaximumSimulationPasses;

	public int OptimizationPassOneMaximumSimulations => configurationRoot.OptimizationPassOneMaximumSimulations;

	public int OptimizationPassOneSimulationPasses => configurationRoot.OptimizationPassOneSimulationPasses;

	public double OptimizationPassTwoValidationDifference => configurationRoot.OptimizationPassTwoValidationDifference;

	public int OptimizationPassTwoSimulationPasses => configurationRoot.OptimizationPassTwoSimulationPasses;

	public int OptimizationPassTwoSimulationValidationCount => configurationRoot.OptimizationPassTwoSimulationValidationCount;

	/// <summary>
	/// Stored in the custom configuration, so it is persisted on save. BuffSelection uses it as a
	/// key into Adventures, so it must match an adventure type.
	/// </summary>
	public string LastSelectedAdventure
	{
		get => customConfigurationRoot.LastSelectedAdventure;
		set => customConfigurationRoot.LastSelectedAdventure = value;
	}

	/// <summary>
	/// LoadIcons adds the built-in unknown image first and then each tile of the sheet.
	/// </summary>
	public IconCollection Icons { get; } = new IconCollection();

	private ConfigurationRoot configurationRoot;
	private CustomConfigurationRoot customConfigurationRoot;
	public static readonly Initiative[] Initiatives = { Initiative.FirstStrike, Initiative.SecondStrike, Initiative.ThirdStrike };

	public Configuration()
	{
		Task loadConfiguration = LoadConfiguration();
		Task loadCustomConfiguration = LoadCustomConfiguration();
		Task loadIcons = LoadIcons();

		// Each task assigns a different member, so they can run concurrently. An exception from
		// any task, such as a missing main file or invalid XML, is rethrown here wrapped in an
		// AggregateException.
		Task.WaitAll(loadConfiguration, loadCustomConfiguration, loadIcons);

		// Must run after both XML loads, because it compares the custom generals against the main
		// configuration's generals.
		ValidateCustomGeneralTypes();
		configurationRoot.Buffs.SetBuffGroupDisplayNames(configurationRoot.BuffGroups);
	}

	private Task LoadConfiguration()
	{
		return Task.Run(
			() =>
			{
				XmlSerializer serializer = new XmlSerializer(typeof(ConfigurationRoot));

				using (FileStream fileStream = new FileStream(
					       Filenames.Configuration,
					       FileMode.Open))
				{
					// XmlResolver = null keeps the reader from fetching external resources
					// referenced by the document.
					XmlReader reader = XmlReader.Create(
						fileStream,
						new XmlReaderSettings
						{
							XmlResolver = null
						});

					configurationRoot = (ConfigurationRoot)serializer.Deserialize(reader);
				}
			});
	}

	private Task LoadCustomConfiguration()
	{
		return Task.Run(
			() =>
			{
				// If there is no custom file, the list starts with one custom general of type
				// "General". ValidateCustomGeneralTypes later swaps that type for the first
				// general's type if the main configuration lacks it.
				if (File.Exists(Filenames.CustomConfiguration))
				{
					XmlSerializer serializer = new XmlSerializer(typeof(CustomConfigurationRoot));

					using (FileStream fileStream = new FileStream(
						       Filenames.CustomConfiguration,
						       FileMode.Open))
					{
						XmlReader reader = XmlReader.Create(
							fileStream,
							new XmlReaderSettings
							{
								XmlResolver = null
							});

						customConfigurationRoot = (CustomConfigurationRoot)serializer.Deserialize(reader);
					}
				}
				else
				{
					CustomGeneral customGeneral = new CustomGeneral
					{
						GeneralType = "General",
						Name = "General"
					};

					customConfigurationRoot = new CustomConfigurationRoot();
					customConfigurationRoot.CustomGenerals.Add(customGeneral);
				}
			});
	}

	private Task LoadIcons()
	{
		return Task.Run(
			() =>
			{
				Icons.Add(Resources.unknown);

				string filename = GetIconFilename();

				if (!string.IsNullOrEmpty(filename))
				{
					using Image symbols = Image.FromFile(filename);

					// Counts the whole 30x30 tiles in the sheet's area and reads them row by row,
					// 20 per row. A 600x90 sheet gives 54000 / 900 = 60 tiles. Tile 23 comes from
					// x = 3*30 = 90, y = 1*30 = 30.
					for (int i = 0; i < symbols.Width * symbols.Height / (IconSize * IconSize); i++)
					{
						// Each tile is copied into its own bitmap, so the sheet can be disposed
						// when the loop ends.
						Bitmap symbol = new Bitmap(IconSize, IconSize);
						Rectangle source = new Rectangle((i % 20) * IconSize, (i / 20) * IconSize, IconSize, IconSize);
						using Graphics symbolGraphics = Graphics.FromImage(symbol);

						symbolGraphics.DrawImage(symbols, 0, 0, source, GraphicsUnit.Pixel);
						Icons.Add(symbol);
					}
				}
			});
	}

	/// <summary>
	/// Returns the PNG sheet if it exists, otherwise the GIF sheet, otherwise an empty string. With
	/// an empty string, LoadIcons adds only the unknown icon.
	/// </summary>
	private static string GetIconFilename()
	{
		string[] filenames =
		{
			Filenames.IconsPng,
			Filenames.IconsGif
		};

		for (int i = 0; i < filenames.Length; i++)
		{
			if (File.Exists(filenames[i]))
			{
				return filenames[i];
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// A custom general whose type is missing from Generals gets the type of the collection's first
	/// general, so that later lookups by type find an entry.
	/// </summary>
	private void ValidateCustomGeneralTypes()
	{
		for (int customGeneralIndex = 0; customGeneralIndex < CustomGenerals.Count; customGeneralIndex++)
		{
			if (!Generals.Contains(CustomGenerals[customGeneralIndex].GeneralType))
			{
				CustomGenerals[customGeneralIndex].GeneralType = Generals[0].Type;
			}
		}
	}

	/// <summary>
	/// Creates or overwrites the custom file in the working directory, indented with tabs.
	/// </summary>
	public void SaveCustomConfiguration()
	{
		XmlSerializer serializer = new XmlSerializer(typeof(CustomConfigurationRoot));
		XmlWriterSettings settings = new XmlWriterSettings
		{
			Indent = true,
			IndentChars = "\t"
		};

		using (XmlWriter writer = XmlWriter.Create(Filenames.CustomConfiguration, settings))
		{
			serializer.Serialize(writer, customConfigurationRoot);
		}
	}

	/// <summary>
	/// Relative names, resolved against the process's current directory.
	/// </summary>
	private static class Filenames
	{
		public const string Configuration = "SiedlerSim.xml";
		public const string CustomConfiguration = "SiedlerSimCustom.xml";
		public const string IconsPng = "SiedlerSim.png";
		public const string IconsGif = "SiedlerSim.gif";
	}
}
