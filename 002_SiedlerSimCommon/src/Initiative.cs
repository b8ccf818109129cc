namespace SiedlerSim.Common;

/// <summary>
/// Order of the strikes within one round; the names key the translations and tooltip resources.
/// </summary>
public enum Initiative
{
    FirstStrike,
    SecondStrike,
    ThirdStrike
}
