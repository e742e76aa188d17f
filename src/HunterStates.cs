/// <summary>
/// What the hunter is doing, read by combat to decide whether a hit lands.
/// </summary>
public enum HunterStates
{
    normal,
    blocking,
    rolling,
    invincible,
    attacking
}
