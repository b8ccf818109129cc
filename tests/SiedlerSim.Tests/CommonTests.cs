/*
 * Checks the model classes on the shipped configuration without a window: unit blocks and
 * targeting, result and cost tables, buff selection, sorting of custom generals and configuration
 * fallbacks. Block, Pass and General build fight states by hand, as if a simulation had already
 * run, so the expected rows can be worked out by hand.
 */
using SiedlerSim.Common;
using Xunit;

namespace SiedlerSim.Tests;

/// <summary>
/// The model rules of 002_SiedlerSimCommon, on the shipped SiedlerSim.xml.
/// </summary>
public class CommonTests
{
    private readonly Configuration configuration;

    public CommonTests()
    {
        // xUnit makes a new instance for each test, so each test loads the shipped file without
        // saved custom settings.
        File.Delete("SiedlerSimCustom.xml");
        configuration = new Configuration();
    }

    private UnitBlock Block(string type, int count, int lost, int revived = 0)
    {
        var block = new UnitBlock(configuration.Units[type], count);
        block.Hitpoints -= lost * block.Unit.Hitpoints;
        block.RevivedUnitCount = revived;
        return block;
    }

    /// <summary>
    /// One configuration stands for 1000 passes that all ended the same way; the general is
    /// appended to the player blocks, and the custom general has FastLearner level 2.
    /// </summary>
    private SimulationConfiguration Pass(int round, UnitBlock general, params UnitBlock[] blocks) => new()
    {
        Passes = 1000,
        Round = round,
        General = configuration.Generals["General"],
        CustomGeneral = new CustomGeneral { GeneralType = "General", Skills = { new CustomGeneralSkill { SkillType = "FastLearner", Level = 2 } } },
        PlayerUnitBlocks = [.. blocks.Where(b => b.Unit.Team == Team.Player), general],
        EnemyUnitBlocks = [.. blocks.Where(b => b.Unit.Team == Team.Enemy)],
    };

    private UnitBlock General(int lost) => new(configuration.Generals["General"], 1) { UnitCount = 1 - lost };

    private static string[] Rows(SimulationResult result) => result.ResultRows.Select(r => string.Join("|", r.Select(c => c.Value))).ToArray();

    [Fact]
    public void UnitBlockCountsADamagedUnitAsAliveAndItsRevivedUnitsAsNotLost()
    {
        var block = new UnitBlock(configuration.Units["Plunderer"], 3);

        // With 40 hitpoints a Plunderer, 3 units have 120; at 90 the first unit is hit down to 10
        // but still counts as alive.
        block.Hitpoints = 90;
        Assert.Equal(3, block.CurrentUnitCount);
        Assert.Equal(10, block.AttackedUnitHitpoints);
        Assert.Equal(1, block.AttackedUnitNumber);
        // At 80, one unit of 40 is gone, and the attacked unit is the second one, still at its
        // full 40.
        block.Hitpoints = 80;
        Assert.Equal((2, 1, 40, 2), (block.CurrentUnitCount, block.LostUnitCount, block.AttackedUnitHitpoints, block.AttackedUnitNumber));
        // One lost minus one revived makes no total loss.
        block.RevivedUnitCount = 1;
        Assert.Equal(0, block.TotalLostUnitCount);
        block.Hitpoints = 0;
        Assert.Equal(0, block.AttackedUnitHitpoints);

        var clone = (UnitBlock)block.Clone();
        clone.Unit.Hitpoints = 1;
        Assert.Equal(40, block.Unit.Hitpoints);
    }

    [Fact]
    public void UnitBlocksHandlerTargetsByPriorityOrWeakestFirstWithTheGeneralLast()
    {
        var thug = new UnitBlock(configuration.Units["Thug"], 1);
        var plunderer = new UnitBlock(configuration.Units["Plunderer"], 1);
        var watchdog = new UnitBlock(configuration.Units["Watchdog"], 1);
        var general = new UnitBlock(configuration.Generals["FieldSurgeon"], 1);
        // With 1 hitpoint the general is the weakest, yet weakest-first still picks the Watchdog
        // while other blocks live.
        general.Unit.Hitpoints = 1;
        var handler = new UnitBlocksHandler([thug, general, watchdog, plunderer]);

        Assert.Same(plunderer, handler.GetTarget(false));
        Assert.Same(watchdog, handler.GetTarget(true));
        Assert.Equal([plunderer, thug], handler.GetAttackers(Initiative.SecondStrike));

        plunderer.Hitpoints = 0;
        watchdog.Hitpoints = 0;
        Assert.Same(thug, handler.GetTarget(false));
        Assert.Same(thug, handler.GetTarget(true));
        thug.Hitpoints = 0;
        Assert.Same(general, handler.GetTarget(true));
        general.Hitpoints = 0;
        handler.Update();
        Assert.False(handler.IsTeamAlive());
        Assert.False(handler.HasAttackers(Initiative.FirstStrike));
    }

    [Fact]
    public void SimulationResultJudgesFromThePlayersSideAndNeedsMoreThanHalfForVictory()
    {
        // The first pass is won in 2 rounds with all 5 plunderers lost; the second is lost in 5
        // rounds, losing the general and 4 recruits, of which 1 is revived.
        var won = Pass(2, General(0), Block("Recruit", 10, 2), Block("Plunderer", 5, 5));
        var lost = Pass(5, General(1), Block("Recruit", 10, 4, revived: 1), Block("Plunderer", 5, 3));

        var rows = Rows(new SimulationResult(configuration, [won, lost]));

        // Recruit losses are 2 and, after the revive, 3: the average is 2.50, and the lost pass
        // shows 3 with the 4 lost before reviving in brackets.
        Assert.Contains("Rekrut|10|2.50|2|3 (4)", rows);
        Assert.Contains("Plünderer|5|4.00|5|3", rows);
        // One win in two passes is only half, so the average column reads Niederlage.
        Assert.Contains("Ergebnis||Niederlage|Sieg|Niederlage", rows);
        // Enemy losses times 5 experience, raised by FastLearner level 2 by 20 %.
        Assert.Contains("Erfahrung||24|30|18", rows);
        Assert.Contains("Runden||3.50|2|5", rows);
        Assert.Empty(new SimulationResult(configuration, []).ResultRows);
    }

    [Fact]
    public void SimulationCostResultAveragesTheCostOfLostUnitsWithoutTheGeneral()
    {
        SimulationConfiguration Costing(int recruitsLost, int militiaLost, int passes)
        {
            // General(1) is lost in every costing, yet the expected cost has no term for it.
            var pass = Pass(1, General(1), Block("Recruit", 10, recruitsLost), Block("Militia", 10, militiaLost));
            pass.Passes = passes;
            return pass;
        }

        var result = new SimulationCostResult(configuration, [Costing(2, 4, 1000), Costing(0, 2, 1000)]);

        // (2 * 1 + 4 * 1.5 + 2 * 1.5) / 2 passes.
        Assert.Equal(5.5, result.Costs);
        Assert.Equal("10R 10M", result.InitialUnits);
        // Configurations of 1000 passes give image 1; 999 passes give 0 and 10000 give 2.
        Assert.Equal(1, result.ImageIndex);
        Assert.Equal(0, new SimulationCostResult(configuration, [Costing(0, 0, 999)]).ImageIndex);
        Assert.Equal(2, new SimulationCostResult(configuration, [Costing(0, 0, 10000)]).ImageIndex);
        Assert.False(new SimulationCostResult(configuration, []).IsValid);
    }

    [Fact]
    public void BuffSelectionKeepsTheConfiguredOrderAndResetsToTheAdventuresBuffs()
    {
        var selection = new BuffSelection(configuration);
        var buffs = configuration.Buffs;

        // Removing Cake before Bread still lists Bread first, in the configured order; adding both
        // back restores the full configured list.
        selection.Remove(buffs["Cake"]);
        selection.Remove(buffs["Bread"]);
        Assert.Equal([buffs["Bread"], buffs["Cake"]], selection.GetActivatedBuffs());
        selection.Add(buffs["Cake"]);
        selection.Add(buffs["Bread"]);
        Assert.Equal(buffs, selection);

        // Reset activates exactly the named buffs; an empty list activates none.
        selection.Reset(["Fish", "Meat"]);
        Assert.Equal([buffs["Fish"], buffs["Meat"]], selection.GetActivatedBuffs());
        selection.Reset([]);
        Assert.Empty(selection.GetActivatedBuffs());
    }

    [Fact]
    public void CustomGeneralsSortOrdinallyWithOneReset()
    {
        var generals = new CustomGeneralCollection();
        foreach (var name in new[] { "anna", "Zora", "Anna", "General" })
            generals.Add(new CustomGeneral { Name = name, GeneralType = "General" });
        var changes = new List<System.ComponentModel.ListChangedType>();
        generals.ListChanged += (_, e) => changes.Add(e.ListChangedType);

        // Ordinal sorting puts capitals before lower case, so anna comes last, and the whole sort
        // raises a single Reset instead of one event per move.
        generals.Sort();

        Assert.Equal(["Anna", "General", "Zora", "anna"], generals.Select(g => g.Name));
        Assert.Equal([System.ComponentModel.ListChangedType.Reset], changes);
    }

    [Fact]
    public void ConfigurationFallsBackToTheFirstGeneralAndToTheUnknownIcon()
    {
        var directory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "SiedlerSimTest")).FullName;
        var current = Environment.CurrentDirectory;
        File.Copy("SiedlerSim.xml", Path.Combine(directory, "SiedlerSim.xml"), true);
        // The custom file names a general type that the shipped file lacks.
        File.WriteAllText(Path.Combine(directory, "SiedlerSimCustom.xml"),
            "<SiedlerSim xmlns=\"http://schemas.siedlersim.example/10/2017/siedlersimcustom.xsd\"><CustomGenerals><CustomGeneral>" +
            "<GeneralType>Unbekannt</GeneralType><Name>Alt</Name></CustomGeneral></CustomGenerals></SiedlerSim>");
        // The working directory is switched so Configuration reads only these two files, and it is
        // restored in finally for the tests that follow.
        try
        {
            Environment.CurrentDirectory = directory;
            var withoutIcons = new Configuration();

            Assert.Equal("General", Assert.Single(withoutIcons.CustomGenerals).GeneralType);
            // With no icon sheet in this directory, only the built-in unknown icon is left, and an
            // index out of range also gets it.
            Assert.Single(withoutIcons.Icons);
            Assert.Equal(new Size(30, 30), withoutIcons.Icons[5].Size);
        }
        finally
        {
            Environment.CurrentDirectory = current;
        }
    }
}
