/*
 * Collects an optimization's per-candidate results, dropping nulls and sorting them ascending by
 * Costs so the cheapest comes first; the caller sets Duration.
 */
namespace SiedlerSim.Common
{
    public class OptimizationResult : IResultDuration
    {
        public OptimizationResult(SimulationCostResult[] results)
        {
            this.SimulationCostResults = results.Where(r => r != null)
                .OrderBy(r => r.Costs)
                .ToList();
        }

        public IList<SimulationCostResult> SimulationCostResults { get; private set; }
        public TimeSpan Duration { get; set; }
    }
}
