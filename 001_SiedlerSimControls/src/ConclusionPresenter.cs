/*
 * Shows simulation results and republishes unit results on request. Initialize subscribes to two
 * events. A calculated result is stored and its rows refill the view. A worst-result selection
 * republishes each stored unit result with Worst scaled by the given direction.
 */
using SiedlerSim.Common;
using SiedlerSim.Common.Events;

namespace SiedlerSim.Controls
{
    public class ConclusionPresenter(IEventAggregator eventAggregator) : AbstractPresenter<IConclusionView, ConclusionPresenter>
    {
        private readonly IEventAggregator eventAggregator = eventAggregator;

        private SimulationResult simulationResult;

        public void Initialize()
        {
            eventAggregator.GetEvent<WorstSimulationResultSelected>().Subscribe(WorstSimulationResultSelected);
            eventAggregator.GetEvent<SimulationResultCalculated>().Subscribe(SimulationResultCalculated);
        }

        private void SimulationResultCalculated(SimulationResult simulationResult)
        {
            this.simulationResult = simulationResult;
            View.ClearResults();
            foreach (ResultCell[] resultRow in simulationResult.ResultRows)
            {
                View.AddResultRow(resultRow);
            }
        }

        private void WorstSimulationResultSelected(int direction)
        {
            // Before the first calculated result arrives there is nothing to republish, so the
            // request is ignored.
            if (simulationResult is not null)
            {
                foreach (SimulationUnitResult simulationUnitResult in simulationResult.UnitResults.Values)
                {
                    // Subscribers see Worst multiplied by direction only while Publish runs. The
                    // second multiplication restores it for 1 or -1: with -1, a Worst of 5 is
                    // published as -5 and then set back to 5.
                    simulationUnitResult.Worst *= direction;
                    eventAggregator.GetEvent<SimulationUnitResultSelected>().Publish(simulationUnitResult);
                    simulationUnitResult.Worst *= direction;
                }
            }
        }
    }
}
