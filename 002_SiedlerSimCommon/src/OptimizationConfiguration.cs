/*
 * Holds the inputs for one optimization run. Clone shares the camp, custom general, buffs, unit
 * type list and token with the source, but gives the copy a new list of cloned enemy blocks. A
 * null EnemyUnitBlocks makes Clone throw.
 */
using System.Threading;

namespace SiedlerSim.Common
{
    public class OptimizationConfiguration : ICloneable
    {
        public Camp Camp { get; set; }
        public CancellationToken CancellationToken { get; set; }
        public CustomGeneral CustomGeneral { get; set; }
        public IList<Buff> Buffs { get; set; }
        public IList<string> PlayerUnitTypes { get; set; }
        public IList<UnitBlock> EnemyUnitBlocks { get; set; }
        
        public object Clone()
        {
            OptimizationConfiguration clone = (OptimizationConfiguration)MemberwiseClone();
            clone.EnemyUnitBlocks = EnemyUnitBlocks.Select(ub => (UnitBlock)ub.Clone()).ToList();
            return clone;
        }
    }
}
