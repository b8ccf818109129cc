/*
 * Tracks a stack of identical units through pooled Hitpoints. The current, lost and attacked
 * counts are derived from Hitpoints and the per-unit hit points, while UnitCount is stored and is
 * refreshed only by UpdateUnitCount.
 */
namespace SiedlerSim.Common;
public class UnitBlock(IUnit unit, decimal unitCount) : ICloneable
{
    public IUnit InitialUnit { get; private set; } = unit ?? throw new ArgumentNullException(nameof(unit));

    public IUnit Unit { get; private set; } = (IUnit)unit.Clone();

    public int InitialCount { get; private set; } = (int)unitCount;

    public int UnitCount { get; set; } = (int)unitCount;

    public int Hitpoints { get; set; } = unit.Hitpoints * (int)unitCount;

    /// <summary>
    /// This is ceiling division: 250 hit points at 100 per unit give 2 + 1 = 3 units.
    /// </summary>
    public int CurrentUnitCount => (Hitpoints / Unit.Hitpoints) + ((Hitpoints % Unit.Hitpoints) > 0 ? 1 : 0);

    public int RevivedUnitCount { get; set; }

    public int LostUnitCount => InitialCount - CurrentUnitCount;

    public int TotalLostUnitCount => LostUnitCount - RevivedUnitCount;

    public int AttackedUnitNumber => InitialCount - CurrentUnitCount + 1;

    public int AttackedUnitHitpoints
    {
        get
        {
            var hitpoints = Hitpoints % Unit.Hitpoints;

            // The remainder is the damaged front unit's hit points. With no remainder the front
            // unit is at full health, or at 0 when Hitpoints is 0.
            return hitpoints > 0 ? hitpoints : Math.Min(Hitpoints, Unit.Hitpoints);
        }
    }

    public void UpdateHitpoints()
    {
        Hitpoints = Unit.Hitpoints * UnitCount;
    }

    public void UpdateUnitCount()
    {
        UnitCount = CurrentUnitCount;
    }

    public object Clone()
    {
        var clone = (UnitBlock)MemberwiseClone();

        clone.Unit = (IUnit)Unit.Clone();

        return clone;
    }
}
