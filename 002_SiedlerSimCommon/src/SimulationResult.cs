/*
 * Merges the unit blocks of many simulation passes into per-unit loss statistics and a table of
 * display rows. The constructor first fills UnitResults, keyed by unit acronym, and then builds
 * ResultRows from those results. The rows are a Player header, the player unit rows, an Enemy
 * header, the enemy unit rows, and summary rows for outcome, experience and rounds. Best and worst
 * are judged from the player's side. An empty pass array yields no unit results and no rows.
 */
using System.Drawing;

namespace SiedlerSim.Common;
public class SimulationResult : IResultDuration
{
    private readonly Configuration configuration;

    public IDictionary<string, SimulationUnitResult> UnitResults { get; private set; }
    public IList<ResultCell[]> ResultRows { get; private set; }

    public TimeSpan Duration { get; set; }

    public SimulationResult(Configuration configuration, SimulationConfiguration[] resultConfigurations)
    {
        ArgumentNullException.ThrowIfNull(resultConfigurations);

        this.configuration = configuration;

        // This must run before GetResultRows, because the unit rows and the row capacity are read
        // from UnitResults.
        UnitResults = GetSimulationUnitResults(resultConfigurations);

        ResultRows = GetResultRows(resultConfigurations);
    }

    private List<ResultCell[]> GetResultRows(SimulationConfiguration[] resultConfigurations)
    {
        // The five extra slots hold the two team headers and the three summary rows.
        var resultRows = new List<ResultCell[]>(UnitResults.Count + 5);

        // The summary rows call Average, Max and Min, which throw on an empty sequence, so no rows
        // are built without passes.
        if (resultConfigurations.Length > 0)
        {
            var row = GetHeader(configuration.Translations["Player"].Value);
            resultRows.Add(row);

            var playerUnits = GetTeamUnits(Team.Player);
            resultRows.AddRange(playerUnits);

            row = GetHeader(configuration.Translations["Enemy"].Value);
            resultRows.Add(row);

            var enemyUnits = GetTeamUnits(Team.Enemy);
            resultRows.AddRange(enemyUnits);

            row = GetTextResult(resultConfigurations);
            resultRows.Add(row);

            row = GetExperience(resultConfigurations);
            resultRows.Add(row);

            row = GetRounds(resultConfigurations);
            resultRows.Add(row);
        }

        return resultRows;
    }

    private Dictionary<string, SimulationUnitResult> GetSimulationUnitResults(SimulationConfiguration[] resultConfigurations)
    {
        var simulationUnitResults = new Dictionary<string, SimulationUnitResult>();

        AddSimulationUnitTeamResults(simulationUnitResults, resultConfigurations, static c => c.PlayerUnitBlocks);
        AddSimulationUnitTeamResults(simulationUnitResults, resultConfigurations, static c => c.EnemyUnitBlocks);

        // Until this point Average holds the summed total losses. For example, totals of 2, 4 and
        // 3 over three passes give 9 / 3 = 3.
        foreach (var simulationUnitResult in simulationUnitResults.Values)
        {
            simulationUnitResult.Average /= simulationUnitResult.PassCount;
        }

        return simulationUnitResults;
    }

    private void AddSimulationUnitTeamResults(Dictionary<string, SimulationUnitResult> simulationUnitResults, SimulationConfiguration[] resultConfigurations,
        Func<SimulationConfiguration, ICollection<UnitBlock>> unitBlocksSelector)
    {
        var unitBlocks = resultConfigurations.SelectMany(r => unitBlocksSelector(r));
        foreach (var unitBlock in unitBlocks)
        {
            // The configured unit or general is looked up by type and used for the acronym, team
            // and display name, not the block's own copy.
            IUnit currentUnit = unitBlock.Unit is General ? configuration.Generals[unitBlock.Unit.Type] : configuration.Units[unitBlock.Unit.Type];

            // Results are keyed by acronym, so all blocks that share one are merged. The first
            // block met supplies InitialCount and seeds the best and worst values.
            if (!simulationUnitResults.TryGetValue(currentUnit.Acronym, out var simulationUnitResult))
            {
                simulationUnitResult = new SimulationUnitResult()
                {
                    Unit = currentUnit,
                    InitialCount = unitBlock.InitialCount,
                    Best = unitBlock.LostUnitCount,
                    BestTotal = unitBlock.TotalLostUnitCount,
                    Worst = unitBlock.LostUnitCount,
                    WorstTotal = unitBlock.TotalLostUnitCount,
                };

                simulationUnitResults.Add(currentUnit.Acronym, simulationUnitResult);
            }

            simulationUnitResult.Average += unitBlock.TotalLostUnitCount;
            simulationUnitResult.PassCount++;

            simulationUnitResult.Best = GetComparedUnitCount(currentUnit.Team, Team.Player, simulationUnitResult.Best, unitBlock.LostUnitCount);
            simulationUnitResult.BestTotal = GetComparedUnitCount(currentUnit.Team, Team.Player, simulationUnitResult.BestTotal, unitBlock.TotalLostUnitCount);

            simulationUnitResult.Worst = GetComparedUnitCount(currentUnit.Team, Team.Enemy, simulationUnitResult.Worst, unitBlock.LostUnitCount);
            simulationUnitResult.WorstTotal = GetComparedUnitCount(currentUnit.Team, Team.Enemy, simulationUnitResult.WorstTotal, unitBlock.TotalLostUnitCount);
        }
    }

    /// <summary>
    /// Takes the maximum when the unit's team differs from compareTeam, and the minimum otherwise.
    /// For player losses of 2 then 5, best stays 2 and worst becomes 5. For enemy losses of 10 then
    /// 7, best is 10 and worst is 7.
    /// </summary>
    private static int GetComparedUnitCount(Team currentTeam, Team compareTeam, int currentValue, int compareValue)
    {
        return currentTeam != compareTeam ? Math.Max(currentValue, compareValue) : Math.Min(currentValue, compareValue);
    }

    private static ResultCell[] GetHeader(string value)
    {
        var cell = new ResultCell(value, FontStyle.Bold);

        return [cell];
    }

    private IEnumerable<ResultCell[]> GetTeamUnits(Team team)
    {
        foreach (var unitResult in UnitResults.Values)
        {
            if (unitResult.Unit.Team == team)
            {
                // The columns are name, initial count, average to two decimals, best total and
                // worst total. When a total differs from the loss count before revives, that count
                // follows in brackets; for example BestTotal 3 and Best 5 show as "3 (5)".
                var row = new ResultCell[]
                {
                        new (unitResult.Unit.DisplayName),
                        new (unitResult.InitialCount),
                        new ($"{unitResult.Average:0.00}"),
                        new ($"{unitResult.BestTotal}{(unitResult.BestTotal != unitResult.Best ? $" ({unitResult.Best})" : string.Empty)}"),
                        new ($"{unitResult.WorstTotal}{(unitResult.WorstTotal != unitResult.Worst ? $" ({unitResult.Worst})" : string.Empty)}"),
                };

                yield return row;
            }
        }
    }

    private ResultCell[] GetTextResult(SimulationConfiguration[] resultConfigurations)
    {
        // For each pass the value is 1 when no enemy unit survives, and otherwise the UnitCount of
        // the player's general block. Single throws unless exactly one player block holds a
        // General. The sequence is lazy and is evaluated again for each aggregate.
        var generalCounts = resultConfigurations.Select(r =>
        {
            var survivors = r.EnemyUnitBlocks.Sum(ub => ub.CurrentUnitCount);
            return survivors != 0 ? r.PlayerUnitBlocks.Single(ub => ub.Unit is General).UnitCount : 1.0D;
        });

        // The columns follow the unit rows: average, then Max in the best column and Min in the
        // worst column. For example, values 1, 1, 0, 1 average 0.75 and show Victory, while the
        // minimum of 0 shows Defeat.
        var row = new[]
        {
            new ResultCell(configuration.Translations["Result"].Value, FontStyle.Bold),
            new(),
            GetGeneralResultCell(generalCounts.Average(g => g)),
            GetGeneralResultCell(generalCounts.Max(g => g)),
            GetGeneralResultCell(generalCounts.Min(g => g))
        };

        return row;
    }

    private ResultCell[] GetExperience(SimulationConfiguration[] resultConfigurations)
    {
        var experienceRatio = GetExperienceRatio(resultConfigurations);

        // For each pass, experience is the sum over enemy blocks of lost units times unit
        // experience, scaled by the ratio. For example, 10 lost at 20 each with a ratio of 1.1
        // gives 220. The cast throws for a block whose unit is not a Unit.
        var xps = resultConfigurations.Select(r => r.EnemyUnitBlocks.Sum(ub => ub.LostUnitCount * ((Unit)ub.Unit).Experience) * experienceRatio);

        var row = new ResultCell[]
        {
            new (configuration.Translations["Experience"].Value, FontStyle.Bold),
            new (),
            new (Math.Round(xps.Average(xp => xp))),
            new (Math.Round(xps.Max(xp => xp))),
            new (Math.Round(xps.Min(xp => xp))),
        };

        return row;
    }

    private ResultCell[] GetRounds(SimulationConfiguration[] resultConfigurations)
    {
        // Unlike the other summary rows, here the best column holds the fewest rounds and the
        // worst column holds the most.
        var counts = resultConfigurations.Select(r => r.Round);
        var row = new ResultCell[]
        {
            new (configuration.Translations["Rounds"].Value, FontStyle.Bold),
            new (),
            new ($"{counts.Average():0.00}"),
            new (counts.Min()),
            new (counts.Max())
        };
        return row;
    }

    private ResultCell GetGeneralResultCell(double unitCount)
    {
        // A value above 0.5 counts as a victory and is shown in green; anything else is a defeat
        // shown in red.
        var victory = unitCount > 0.5D;
        var value = configuration.Translations[victory ? "Victory" : "Defeat"].Value;
        var color = victory ? Color.Green : Color.Red;

        return new ResultCell(value, FontStyle.Bold, color);
    }

    private double GetExperienceRatio(SimulationConfiguration[] resultConfigurations)
    {
        // Only the first pass is read. The ratio starts at 1, adds each trait effect's
        // ExperienceRatio with null counting as zero, and adds the FastLearner ratio when
        // GetEffect returns one. For example, effects of 0.1 and null plus a skill of 0.2 give
        // 1.3.
        var experienceRatio = 1.0D;

        var config = resultConfigurations.FirstOrDefault();
        if (config != null)
        {
            if (config.General.Trait != null)
            {
                for (var i = 0; i < config.General.Trait.Effects.Count; i++)
                {
                    experienceRatio += config.General.Trait.Effects[i].ExperienceRatio.GetValueOrDefault();
                }
            }

            var skill = config.CustomGeneral.GetEffect(configuration.Skills, "FastLearner");
            if (skill != null)
            {
                experienceRatio += skill.ExperienceRatio.GetValueOrDefault();
            }
        }

        return experienceRatio;
    }
}
