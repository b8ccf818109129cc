/*
 * Per-unit statistics across passes. Average holds a running sum of total losses until
 * SimulationResult divides it by PassCount.
 */
namespace SiedlerSim.Common;
public class SimulationUnitResult
{
    public IUnit Unit { get; set; } = null!;
    public int InitialCount { get; set; }
    public double Average { get; set; }
    public int Best { get; set; }
    public int BestTotal { get; set; }
    public int Worst { get; set; }
    public int WorstTotal { get; set; }
    public int PassCount { get; set; }
}
