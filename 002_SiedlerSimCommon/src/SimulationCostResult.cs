/*
 * Turns the finished configurations of one simulation setup into a cost figure plus summary data
 * for display. The constructor first sums and averages the losses, then takes the pass count,
 * initial army text and player blocks from the first configuration.
 */
namespace SiedlerSim.Common
{
    public class SimulationCostResult : SimulationResult
    {
        public SimulationCostResult(Configuration configuration, SimulationConfiguration[] resultConfigurations)
            : base(configuration, resultConfigurations)
        {
            ArgumentNullException.ThrowIfNull(configuration);
            ArgumentNullException.ThrowIfNull(resultConfigurations);

            CalculateCosts(resultConfigurations);
            SetCommonData(resultConfigurations);
        }

        #region Properties
        public int SimulationIndex { get; private set; }
        public double Costs { get; private set; }
        public string InitialUnits { get; private set; }
        public IList<UnitBlock> PlayerUnitBlocks { get; private set; }
        public string SimulationPasses { get; private set; }
        public int ImageIndex { get; private set; }
        public bool IsValid { get; private set; }
        public string RoundedCosts
        {
            // Rounds to two places with halves away from zero, e.g. 2.125 shows as 2.13, in the
            // current culture's number format.
            get { return Math.Round(Costs, 2, MidpointRounding.AwayFromZero).ToString(); }
        }
        #endregion
        
        #region Private methods
        /// <summary>
        /// Costs is the average loss cost per configuration: each player block adds its lost units
        /// times the unit's Cost. For example, 100 units at Cost 1 that end at 90 and at 80 in two
        /// runs give (10 + 20) / 2 = 15. Blocks whose Unit is not a Unit, such as the general, add
        /// nothing.
        /// </summary>
        private void CalculateCosts(SimulationConfiguration[] resultConfigurations)
        {
            for (int i = 0; i < resultConfigurations.Length; i++)
            {
                if (i == 0)
                    SimulationIndex = resultConfigurations[i].SimulationIndex;

                for (int j = 0; j < resultConfigurations[i].PlayerUnitBlocks.Count; j++)
                {
                    UnitBlock unitBlock = resultConfigurations[i].PlayerUnitBlocks[j];
                    Unit unit = unitBlock.Unit as Unit;

                    if (unit != null)
                    {
                        Costs += (unitBlock.InitialCount - unitBlock.CurrentUnitCount) * unit.Cost;
                    }
                }
            }

            // An empty array leaves Costs at 0 instead of dividing by zero.
            if (resultConfigurations.Length > 0)
            {
                Costs = Costs / resultConfigurations.Length;
            }
        }
        private void SetCommonData(SimulationConfiguration[] resultConfigurations)
        {
            IsValid = resultConfigurations.Length > 0 && resultConfigurations[0] != null;

            if (IsValid)
            {
                SimulationConfiguration configuration = resultConfigurations[0];
                // Builds text like "150X 50Y", each part an initial count plus an acronym, from
                // every non-general block in block order.
                InitialUnits = string.Join(" ", configuration.PlayerUnitBlocks.Where(ub => ub.Unit is not General)
                    .Select(ub => $"{ub.InitialCount}{ub.Unit.Acronym}"));

                SimulationPasses = $"{configuration.Passes:N0}";
                // Buckets the pass count for the icon: below 1000 gives 0, below 10000 gives 1
                // (e.g. 5000 gives 1), and 10000 or more gives 2.
                ImageIndex = configuration.Passes < 1000 ? 0 : configuration.Passes < 10000 ? 1 : 2;
                // Keeps a reference to the first configuration's list, not a copy.
                PlayerUnitBlocks = configuration.PlayerUnitBlocks;
            }
        }
        #endregion
    }
}
