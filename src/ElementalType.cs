/// <summary>
/// The element of a hit; each character maps these to a damage multiplier.
/// </summary>
public enum ElementalType
{
    Kinetic,
    ToxicM
}
