/*
 * The two sides of a fight; Player is 0 and Enemy 1.
 */
namespace SiedlerSim.Common;

public enum Team
{
    Player,
    Enemy
}
