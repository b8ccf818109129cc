namespace SiedlerSim.Common;

/// <summary>
/// What a fight reads and changes of a unit or a general. Effect conditions look these properties
/// up by name.
/// </summary>
public interface IUnit : ICloneable
{
    string Type { get; }
    string Acronym { get; }
    string Group { get; }
    string DisplayName { get; }
    Team Team { get; }
    ushort Priority { get; }
    Initiative Initiative { get; }
    bool HasTowerBonus { get; }
    int Hitpoints { get; set; }
    int MinimumDamage { get; set; }
    int MaximumDamage { get; set; }
    double HitRate { get; set; }
    double SplashDamageRate { get; set; }
    bool IsAttackingWeakest { get; set; }
    double DamageRatioPerRound { get; set; }
    bool HasFixedDamage { get; set; }
    int FixedDamage { get; set; }
    bool HasFixedSplashDamage { get; set; }
}
