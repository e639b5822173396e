/// <summary>
/// Six damage kinds, numbered 0 to 5 in the order listed.
/// </summary>
public enum DamageKind
{
    Frozen,
    Thundered,
    Fired,
    Melt,
    Superconductivity,
    Overload
}
