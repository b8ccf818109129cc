/*
 * Searches for a cheap player army against a fixed enemy by simulating many splits of the
 * general's unit capacity over the chosen unit types. Run calls InitializeCombinations,
 * RunOptimizationPassOne and RunOptimizationPassTwo in that order. The first builds a table of
 * shares per unit type, the second simulates every row with few passes, and the third re-simulates
 * the cheapest rows with more passes until enough of them confirm their first cost. Both passes
 * write into simulationCostResults, indexed by table row, which becomes the OptimizationResult;
 * each simulation is a FightSimulation resolved from the Autofac scope with its own
 * SimulationConfiguration.
 */
using Autofac;
using SiedlerSim.Common;
using SiedlerSim.Common.Events;
using System.Diagnostics;

namespace SiedlerSim.Simulation
{
    public class FightOptimization
    {
        private readonly IEventAggregator eventAggregator;
        private readonly Configuration configuration;
        private readonly ILifetimeScope lifetimeScope;

        private readonly OptimizationConfiguration optimizationConfiguration;

        /// <summary>
        /// One row per candidate army and one column per player unit type; each row's shares sum to
        /// partitionCount - 1.
        /// </summary>
        private int[,] combinations;
        /// <summary>
        /// Indexed by combinations row. A slot stays null when its pass-one result is invalid or is
        /// never reached because of cancellation.
        /// </summary>
        private SimulationCostResult[] simulationCostResults;
        private int partitionCount;
        /// <summary>
        /// The general's MaximumUnits plus the GarrisonAnnex skill's MaximumUnitsIncrease, or plus
        /// 0 when that effect is absent.
        /// </summary>
        private readonly int maximumUnits;

        public FightOptimization(IEventAggregator eventAggregator, Configuration configuration, ILifetimeScope lifetimeScope, OptimizationConfiguration optimizationConfiguration)
        {
            ArgumentNullException.ThrowIfNull(eventAggregator, nameof(eventAggregator));
            ArgumentNullException.ThrowIfNull(configuration, nameof(configuration));
            ArgumentNullException.ThrowIfNull(lifetimeScope, nameof(lifetimeScope));
            ArgumentNullException.ThrowIfNull(optimizationConfiguration, nameof(optimizationConfiguration));

            this.eventAggregator = eventAggregator;
            this.configuration = configuration;
            this.lifetimeScope = lifetimeScope;
            this.optimizationConfiguration = optimizationConfiguration;

            var garrisonAnnexEffect = optimizationConfiguration.CustomGeneral.GetEffect(configuration.Skills, "GarrisonAnnex");
            var maximumUnitsIncrease = garrisonAnnexEffect?.MaximumUnitsIncrease ?? 0;
            maximumUnits = configuration.Generals[optimizationConfiguration.CustomGeneral.GeneralType].MaximumUnits + maximumUnitsIncrease;
        }

        public OptimizationResult Run()
        {
            var stopwatch = Stopwatch.StartNew();

            InitializeCombinations();
            RunOptimizationPassOne();
            RunOptimizationPassTwo();

            var optimizationResult = new OptimizationResult(simulationCostResults);

            stopwatch.Stop();
            optimizationResult.Duration = stopwatch.Elapsed;

            return optimizationResult;
        }

        private void InitializeCombinations()
        {
            var row = 0;
            
            InitializeArrays(optimizationConfiguration.PlayerUnitTypes.Count);
            CreateCombinations(0, ref row, 0);
        }

        private void InitializeArrays(int unitTypeCount)
        {
            partitionCount = 1;
            var combinationCount = 1;
            // Raises partitionCount while the row count, C(partitionCount + n - 2, n - 1) for n
            // unit types, stays below OptimizationPassOneMaximumSimulations. For example, n = 3
            // with a limit of 10 goes 1, 3, 6, then stops because the next count would be 10,
            // leaving 6 rows and partitionCount 3. With one unit type the loop never runs.
            while (combinationCount * (partitionCount + unitTypeCount - 1) / partitionCount < configuration.OptimizationPassOneMaximumSimulations
                && unitTypeCount > 1 && partitionCount < maximumUnits)
            {
                combinationCount = combinationCount * (partitionCount + unitTypeCount - 1) / partitionCount;
                partitionCount++;
            }

            combinations = new int[combinationCount, unitTypeCount];
            simulationCostResults = new SimulationCostResult[combinationCount];
        }

        private void CreateCombinations(int column, ref int row, int currentSum)
        {
            // Recursively enumerates, in lexicographic order, every way to split partitionCount -
            // 1 over the columns. With partitionCount 3 and three columns this yields rows such as
            // (0,0,2), (0,1,1) and (2,0,0).
            if (column < combinations.GetLength(1) - 1)
            {
                for (var i = 0; i < partitionCount - currentSum; i++)
                {
                    if (i > 0)
                    {
                        // Deeper recursion has already advanced row, so the earlier columns of the
                        // new row are copied from the row before it.
                        for (int j = 0; j < column; j++)
                        {
                            combinations[row, j] = combinations[row - 1, j];
                        }
                    }

                    combinations[row, column] = i;

                    CreateCombinations(column + 1, ref row, currentSum + i);
                }
            }
            else
            {
                // The last column takes whatever share remains, and only this step advances row.
                combinations[row++, column] = partitionCount - currentSum - 1;
            }
        }

        private List<UnitBlock> GetPlayerUnitBlocks(int combinationIndex)
        {
            // Each share is worth maximumUnits / (partitionCount - 1) units. For example, 200
            // units and partitionCount 3 turn the row (0,1,1) into 100 and 100 units.
            var multiplierFactor = (double)maximumUnits / (partitionCount - 1);
            var totalUnits = 0;

            var playerUnitBlocks = new List<UnitBlock>(optimizationConfiguration.PlayerUnitTypes.Count);
            for (var i = 0; i < optimizationConfiguration.PlayerUnitTypes.Count; i++)
            {
                var unitCount = (int)Math.Round(combinations[combinationIndex, i] * multiplierFactor);
                if (unitCount > 0)
                {
                    // Rounding can overshoot the capacity, so the last block is trimmed to what is
                    // left. Types with zero units get no block.
                    if (maximumUnits < totalUnits + unitCount)
                        unitCount = maximumUnits - totalUnits;

                    var playerUnitBlock = new UnitBlock(configuration.Units[optimizationConfiguration.PlayerUnitTypes[i]], unitCount);
                    playerUnitBlocks.Add(playerUnitBlock);
                    totalUnits = totalUnits + unitCount;
                }
            }

            return playerUnitBlocks;
        }

        private void RunOptimizationPassOne()
        {
            var progress = 0;
            var total = combinations.GetLength(0);

            eventAggregator.GetEvent<StatusMessageSent>().Publish(configuration.Translations["OptimizationPassOneStarted"].Value);

            for (int combinationIndex = 0; combinationIndex < total; combinationIndex++)
            {
                var simulationConfiguration = GetSimulationConfiguration(combinationIndex);
                // Each row is simulated with its own resolved FightSimulation using
                // OptimizationPassOneSimulationPasses passes.
                var simulation = lifetimeScope.Resolve<FightSimulation>(new TypedParameter(typeof(SimulationConfiguration), simulationConfiguration));
                var simulationCostResult = simulation.Run<SimulationCostResult>();
                if (simulationCostResult.IsValid)
                    simulationCostResults[combinationIndex] = simulationCostResult;

                // Progress is published only when the integer percentage changes; because it is
                // based on the index before this row finishes, it peaks at 99.
                var progressPercentage = combinationIndex * 100 / total;
                if (progressPercentage != progress)
                {
                    progress = progressPercentage;
                    eventAggregator.GetEvent<ProgressChanged>().Publish(progress);
                }

                // Cancellation is checked after each row, so the current simulation always
                // finishes first.
                if (optimizationConfiguration.CancellationToken.IsCancellationRequested)
                    break;
            }
        }

        private void RunOptimizationPassTwo()
        {
            // Null slots sort last as double.MaxValue, so re-simulation starts with the cheapest
            // valid pass-one results.
            var resultsOrderedBySimulationCosts = simulationCostResults.OrderBy(r => r != null ? r.Costs : double.MaxValue).ToArray();

            var similarCombinationCount = 0;
            var combinationIndex = 0;
            var progress = 0;
            var progressPercentage = 0d;

            eventAggregator.GetEvent<StatusMessageSent>().Publish(configuration.Translations["OptimizationPassTwoStarted"].Value);

            do
            {
                if (optimizationConfiguration.CancellationToken.IsCancellationRequested)
                    break;

                if (resultsOrderedBySimulationCosts[combinationIndex] != null)
                {
                    var simulationIndex = resultsOrderedBySimulationCosts[combinationIndex].SimulationIndex;
                    var simulationConfiguration = GetSimulationConfiguration(simulationIndex);
                    // Overrides the pass-one count set in GetSimulationConfiguration.
                    simulationConfiguration.Passes = configuration.OptimizationPassTwoSimulationPasses;

                    var simulation = lifetimeScope.Resolve<FightSimulation>(new TypedParameter(typeof(SimulationConfiguration), simulationConfiguration));

                    // Overwrites the slot in the results array, while the ordered array still
                    // holds the pass-one object, so the comparison below is between the old and
                    // new costs.
                    simulationCostResults[simulationIndex] = simulation.Run<SimulationCostResult>();

                    // A row counts as confirmed when its pass-two cost differs from its pass-one
                    // cost by less than OptimizationPassTwoValidationDifference, as a ratio.
                    if (Math.Abs(1 - resultsOrderedBySimulationCosts[combinationIndex].Costs / simulationCostResults[simulationIndex].Costs) < configuration.OptimizationPassTwoValidationDifference)
                        similarCombinationCount++;

                    // Adds 300 / ((k + 3)(k + 4)), which sums to 100 * (1 - 3 / (m + 3)) after m
                    // rows: 25 after one, 40 after two, nearing but never reaching 100.
                    progressPercentage = progressPercentage + 300d / (progress + 3) / (progress + 4);
                    var progressValue = (int)Math.Round(progressPercentage, MidpointRounding.AwayFromZero);
                    eventAggregator.GetEvent<ProgressChanged>().Publish(progressValue);

                    progress = progress + 1;
                }

                combinationIndex = combinationIndex + 1;
            }
            while (combinationIndex < resultsOrderedBySimulationCosts.Length && similarCombinationCount <= configuration.OptimizationPassTwoSimulationValidationCount);
        }

        private SimulationConfiguration GetSimulationConfiguration(int combinationIndex)
        {
            // Each simulation takes its camp, buffs, general and enemy blocks from a fresh Clone()
            // rather than from the shared optimization configuration.
            var clonedOptimizationConfiguration = (OptimizationConfiguration)optimizationConfiguration.Clone();
            return new SimulationConfiguration
            {
                IsOptimization = true,
                Passes = configuration.OptimizationPassOneSimulationPasses,
                SimulationIndex = combinationIndex,
                Camp = clonedOptimizationConfiguration.Camp,
                Buffs = clonedOptimizationConfiguration.Buffs,
                CustomGeneral = clonedOptimizationConfiguration.CustomGeneral,
                PlayerUnitBlocks = GetPlayerUnitBlocks(combinationIndex),
                EnemyUnitBlocks = clonedOptimizationConfiguration.EnemyUnitBlocks,
                CancellationToken = clonedOptimizationConfiguration.CancellationToken
            };
        }
    }
}
