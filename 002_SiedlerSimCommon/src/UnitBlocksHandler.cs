/*
 * Organizes one team's blocks for a battle: attackers are grouped by initiative and ordered by
 * priority, and two target queues each hold every block, one by priority and one favouring weak
 * targets. Each queue keeps a current target that GetTarget advances past blocks at zero hit
 * points; the target becomes null once the queue is spent. IsTeamAlive turns false when either
 * current target is null. Update refreshes both targets and then each attacker's UnitCount.
 */
namespace SiedlerSim.Common;
public class UnitBlocksHandler
{
    private readonly Dictionary<Initiative, IList<UnitBlock>> attackers = new(Configuration.Initiatives.Length);
    private readonly Queue<UnitBlock>[] targets = new Queue<UnitBlock>[2];
    private readonly UnitBlock[] currentTargets = new UnitBlock[2];

    public UnitBlocksHandler(IList<UnitBlock> unitBlocks)
    {
        ArgumentNullException.ThrowIfNull(unitBlocks);

        var byPriority = unitBlocks.
                    OrderBy(ub => ub.Unit.Priority);

        targets[0] = new Queue<UnitBlock>(byPriority);

        // Non-generals come first, because false sorts before true, then lower per-unit hit
        // points, then priority.
        var lowHp = unitBlocks
                    .OrderBy(ub => ub.Unit is General)
                    .ThenBy(ub => ub.Unit.Hitpoints)
                    .ThenBy(ub => ub.Unit.Priority);

        targets[1] = new Queue<UnitBlock>(lowHp);

        // With no blocks, both current targets stay null, so the team counts as dead from the
        // start.
        if (unitBlocks.Count > 0)
        {
            currentTargets[0] = targets[0].Dequeue();
            currentTargets[1] = targets[1].Dequeue();

        }

        foreach (var initiative in Configuration.Initiatives)
        {
            var unitBlockAttackers = unitBlocks
                .Where(ub => ub.Unit.Initiative == initiative)
                .OrderBy(ub => ub.Unit.Priority).
                ToList();

            attackers.Add(initiative, unitBlockAttackers);
        }
    }

    public IList<UnitBlock> GetAttackers(Initiative initiative)
    {
        return attackers[initiative];
    }

    public bool HasAttackers(Initiative initiative)
    {
        // This reads UnitCount, which Update refreshes from hit points.
        return attackers[initiative].Any(ub => ub.UnitCount > 0);
    }

    public UnitBlock GetTarget(bool isAttackingWeakest)
    {
        var index = isAttackingWeakest ? 1 : 0;

        while (currentTargets[index] != null && currentTargets[index].Hitpoints == 0 && targets[index].Count >= 0)
        {
            currentTargets[index] = targets[index].Count > 0 ? targets[index].Dequeue() : null;
        }

        return currentTargets[index];
    }

    public bool IsTeamAlive() => (currentTargets[0] != null) && (currentTargets[1] != null);

    public void Update()
    {
        GetTarget(true);
        GetTarget(false);

        foreach (var initiative in Configuration.Initiatives)
        {
            var initiativeAttackers = attackers[initiative];

            for (var i = 0; i < initiativeAttackers.Count; i++)
            {
                initiativeAttackers[i].UpdateUnitCount();
            }
        }
    }
}
