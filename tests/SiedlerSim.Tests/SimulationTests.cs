/*
 * Builds Program's container and resolves FightSimulation and FightOptimization with
 * configurations made from the shipped units, camps and buffs. Each fight runs one pass. The tests
 * then check the changed unit values, the result tables and the German lines that UnitHit
 * publishes into the log. The constructor wires all of this per test, so each test gets a fresh
 * container and an empty log.
 */
using Autofac;
using SiedlerSim.Common;
using SiedlerSim.Common.Events;
using SiedlerSim.Main;
using SiedlerSim.Simulation;
using Xunit;

namespace SiedlerSim.Tests;

/// <summary>
/// FightSimulation, Fight and FightOptimization on the shipped data, resolved from Program's
/// container. Hit rates are fixed by buffs where an outcome is asserted.
/// </summary>
public class SimulationTests
{
    private readonly IContainer container;
    private readonly Configuration configuration;
    private readonly List<string> log = [];
    private readonly Action<string> unitHit;

    public SimulationTests()
    {
        // Removes any SiedlerSimCustom.xml from the working directory before the container is
        // built, so a file left by an earlier run cannot carry over.
        File.Delete("SiedlerSimCustom.xml");
        container = Program.InitializeContainer();
        configuration = container.Resolve<Configuration>();
        unitHit = log.Add;
        // Every UnitHit message is appended to log. The target of log.Add is the log field itself,
        // so the subscriber lives exactly as long as this test instance.
        container.Resolve<IEventAggregator>().GetEvent<UnitHit>().Subscribe(unitHit);
    }

    private static Buff Buff(Effect effect) => new() { BuffType = "Test", Effect = effect };

    /// <summary>
    /// Makes an effect with a single condition. Further conditions can be added to the returned
    /// effect, and the unit property is matched by its name.
    /// </summary>
    private static Effect Effect(string property, string value) => new() { Conditions = { new Condition { Property = property, Value = value } } };

    private UnitBlock Block(string type, int count) => new(configuration.Units[type], count);

    /// <summary>
    /// One pass and a custom general named Test. The buffs are a params tail, so tests pass them by
    /// name after the camp.
    /// </summary>
    private SimulationConfiguration Configuration(IList<UnitBlock> player, IList<UnitBlock> enemy, string generalType = "General", string camp = "None", params Buff[] buffs) => new()
    {
        Passes = 1,
        Camp = configuration.Camps[camp],
        CustomGeneral = new CustomGeneral { Name = "Test", GeneralType = generalType },
        Buffs = buffs,
        PlayerUnitBlocks = player,
        EnemyUnitBlocks = enemy,
    };

    /// <summary>
    /// Resolves a new FightSimulation for every call and hands it the configuration as a typed
    /// parameter.
    /// </summary>
    private SimulationResult Run(SimulationConfiguration simulationConfiguration) =>
        container.Resolve<FightSimulation>(new TypedParameter(typeof(SimulationConfiguration), simulationConfiguration)).Run<SimulationResult>();

    /// <summary>Every unit of both teams always hits.</summary>
    private static Buff AlwaysHit() => Buff(new Effect { HitRateIncrease = 1 });

    [Fact]
    public void EffectsAddRatiosOfTheInitialUnitClampAndTruncateHitRatesAndCheckConditions()
    {
        var ratio = Effect("Team", "Player");
        ratio.MinimumDamageRatio = 0.25;
        ratio.HitpointsRatio = 0.3125;
        var hitRate = Effect("Group", "Reiter,Nahkampf");
        hitRate.HitRateRatio = 0.9;
        // The Acronym condition sits beside the Team condition, so this effect checks both.
        var failingCondition = Effect("Team", "Player");
        failingCondition.Conditions.Add(new Condition { Property = "Acronym", Value = "M" });
        failingCondition.MaximumDamageIncrease = 1000;
        // No unit property is named Colour. The recruit's maximum damage of 30 asserted below
        // shows that neither 1000 increase was applied.
        var unknownProperty = Effect("Colour", "Rot");
        unknownProperty.MaximumDamageIncrease = 1000;
        var recruit = Block("Recruit", 2);
        var soldier = Block("Soldier", 1);
        var plunderer = Block("Plunderer", 1);

        Run(Configuration([recruit, soldier], [plunderer], buffs: [Buff(ratio), Buff(ratio), Buff(hitRate), Buff(failingCondition), Buff(unknownProperty)]));

        // 15 + 2 * Floor(15 * 0.25): both ratios are taken from the initial 15, not compounded.
        Assert.Equal(21, recruit.Unit.MinimumDamage);
        // 40 + 2 * Round(12.5) away from zero.
        Assert.Equal(66, recruit.Unit.Hitpoints);
        // Block hitpoints are the unit's hitpoints times the count: 66 * 2 = 132.
        Assert.Equal(66 * 2, recruit.Hitpoints);
        Assert.Equal(30, recruit.Unit.MaximumDamage);
        // 0.85 * 0.9 = 0.765 is cut to 0.76; the enemy's own team fails the first condition.
        Assert.Equal(0.76, soldier.Unit.HitRate);
        Assert.Equal(5, plunderer.Unit.MinimumDamage);
        // Compared to 10 decimal places because the hit rate is a computed double.
        Assert.Equal(0.54, plunderer.Unit.HitRate, 10);

        var clamped = Block("Recruit", 1);
        Run(Configuration([clamped], [Block("Plunderer", 1)], buffs: AlwaysHit()));
        // 0.85 + 1 is clamped to 1.0.
        Assert.Equal(1.0, clamped.Unit.HitRate);
        // At a certain hit, the recruit's fixed damage equals its maximum damage of 30.
        Assert.True(clamped.Unit.HasFixedDamage);
        Assert.Equal(30, clamped.Unit.FixedDamage);
    }

    [Fact]
    public void RevivalsAddUpAllRatiosAndAreSharedOutLowestPriorityFirst()
    {
        List<UnitBlock> player = [Block("Militia", 10), Block("Recruit", 10)];

        // Buff 0.1 and the field surgeon's trait 0.15 give 0.25; every unit of the player falls.
        var result = Run(Configuration(player, [Block("BanditChief", 3)], "FieldSurgeon", buffs: configuration.Buffs["HealingPotion"]));

        // Best and BestTotal hold 10 and 10 - 3 = 7 for the recruits, and 10 and 10 - 2 = 8 for
        // the militia. The revived units are the difference.
        Assert.Equal(10, result.UnitResults["R"].Best);
        Assert.Equal(10, result.UnitResults["M"].Best);
        // Ceiling(20 * 0.25) = 5 in all: the recruits first get Ceiling(2.5) = 3, the militia the 2 left.
        Assert.Equal(7, result.UnitResults["R"].BestTotal);
        Assert.Equal(8, result.UnitResults["M"].BestTotal);
        Assert.Contains("3 Rekrut wiederbelebt", log);
    }

    [Fact]
    public void TowerBonusSplashAttackWeakestAndLightningSlashShapeTheStrikes()
    {
        Run(Configuration([Block("Recruit", 1)], [Block("TowerGuard", 1)], camp: "StoneTower", buffs: AlwaysHit()));
        // 30 damage against a tower unit in a camp of factor 0.75 deals (int)(30 * 0.75).
        Assert.StartsWith("Rekrut 1 trifft Turmwache 1 mit 22 Schaden", log.First(l => l.StartsWith("Rekrut")));

        // The next run's lines are compared by position, so the earlier run's lines must go first.
        log.Clear();
        var thunder = configuration.Buffs["ThunderBlessing"];
        Run(Configuration([Block("Cannoneer", 2)], [Block("Plunderer", 4)], buffs: [AlwaysHit(), thunder]));
        // The general kills the first plunderer, the others one cannoneer; then one strike of 120
        // splashes over three plunderers of 40 hitpoints.
        Assert.Equal(["Kanonier 2 trifft Plünderer 2 mit 40 Schaden, 0 Lebenspunkte übrig", "Kanonier 2 trifft Plünderer 3 mit 40 Schaden, 0 Lebenspunkte übrig",
            "Kanonier 2 trifft Plünderer 4 mit 40 Schaden, 0 Lebenspunkte übrig"], log.Where(l => l.StartsWith("Kanonier")).Take(3));

        log.Clear();
        // Cavalry meets a thug and a watchdog, and the general gets LightningSlash at level 1.
        var general = Configuration([Block("Cavalry", 1)], [Block("Thug", 1), Block("Watchdog", 1)], buffs: AlwaysHit());
        general.CustomGeneral.Skills.Add(new CustomGeneralSkill { SkillType = "LightningSlash", Level = 1 });
        Run(general);
        // The cavalry goes for the weaker watchdog although the thug comes first by priority, and
        // the general strikes in the first strike with no unit number.
        var round = log.SkipWhile(l => !l.StartsWith("=== Runde")).ToList();
        Assert.Equal(["=== Runde 1 ===", "=== Erstschlag ===", "Reiter 1 trifft Wachhund 1 mit 10 Schaden, -5 Lebenspunkte übrig",
            "Wachhund 1 trifft Reiter 1 mit 10 Schaden, -5 Lebenspunkte übrig"], round.Take(4));
        // The double space after General is where a unit number would stand.
        Assert.StartsWith("General  trifft Schläger 1 mit ", round[4]);
    }

    [Fact]
    public void OptimizationTriesEveryCompositionWithinTheGeneralsCapSortedByCost()
    {
        var optimizationConfiguration = new OptimizationConfiguration
        {
            Camp = configuration.Camps["None"],
            CustomGeneral = new CustomGeneral { Name = "Test", GeneralType = "General" },
            Buffs = [],
            PlayerUnitTypes = ["Recruit", "Bowman"],
            EnemyUnitBlocks = [Block("Plunderer", 5)],
        };

        // Runs the optimization once over recruits and bowmen against five plunderers.
        var result = container.Resolve<FightOptimization>(new TypedParameter(typeof(OptimizationConfiguration), optimizationConfiguration)).Run();

        // Shares of 98 over two types: 99 compositions, from 200 bowmen to 200 recruits.
        Assert.Equal(99, result.SimulationCostResults.Select(r => r.InitialUnits).Distinct().Count());
        Assert.Contains(result.SimulationCostResults, r => r.InitialUnits == "200B");
        Assert.Contains(result.SimulationCostResults, r => r.InitialUnits == "200R");
        // Counts only blocks whose unit is a Unit. Each composition holds between 1 and 200 of
        // them.
        Assert.All(result.SimulationCostResults, r => Assert.InRange(r.PlayerUnitBlocks.Where(b => b.Unit is Unit).Sum(b => b.InitialCount), 1, 200));
        // Costs must already come out in ascending order.
        Assert.Equal(result.SimulationCostResults.Select(r => r.Costs).OrderBy(c => c), result.SimulationCostResults.Select(r => r.Costs));
        // SimulationPasses is a string, and at least one result reports 200.
        Assert.Contains(result.SimulationCostResults, r => r.SimulationPasses == "200");
    }

    [Fact]
    public void SeedsThatDifferOnlyInTheLowBitsStartDifferentHitRolls()
    {
        // Creates XorShiftRandom by reflection from its full name with the given seed, and returns
        // its first NextDouble.
        static double firstRoll(ulong seed)
        {
            var randomizer = Activator.CreateInstance(typeof(Fight).Assembly.GetType("SiedlerSim.Simulation.XorShiftRandom")!, seed)!;
            return (double)randomizer.GetType().GetMethod("NextDouble")!.Invoke(randomizer, null)!;
        }

        // 8 and 9 differ only in the lowest bit, yet their first rolls must differ.
        Assert.NotEqual(firstRoll(8), firstRoll(9));
        // A small seed must still give a nonzero first roll.
        Assert.NotEqual(0, firstRoll(5));
    }
}
