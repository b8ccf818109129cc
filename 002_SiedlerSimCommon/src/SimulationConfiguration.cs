/*
 * Settings and state for one simulation pass: pass counters, the camp, buffs and the unit blocks
 * of both sides. Clone makes a separate General and rebuilds both block lists from each block's
 * Clone, while the camp, custom general and buffs stay shared. A null General or a null block list
 * makes Clone throw.
 */
using System.Threading;

namespace SiedlerSim.Common
{
    public class SimulationConfiguration : ICloneable
    {
        public int Passes { get; set; }
        public int PassIndex { get; set; }
        public int SimulationIndex { get; set; }
        public int Round { get; set; }
        public bool IsOptimization { get; set; }
        public Camp Camp { get; set; }
        public CancellationToken CancellationToken { get; set; }
        public CustomGeneral CustomGeneral { get; set; }
        public General General { get; set; }
        public IList<Buff> Buffs { get; set; }
        public IList<UnitBlock> PlayerUnitBlocks { get; set; }
        public IList<UnitBlock> EnemyUnitBlocks { get; set; }

        public object Clone()
        {
            SimulationConfiguration clone = (SimulationConfiguration)MemberwiseClone();
            clone.General = (General)General.Clone();
            clone.PlayerUnitBlocks = PlayerUnitBlocks.Select(ub => (UnitBlock)ub.Clone()).ToList();
            clone.EnemyUnitBlocks = EnemyUnitBlocks.Select(ub => (UnitBlock)ub.Clone()).ToList();
            return clone;
        }
    }
}
