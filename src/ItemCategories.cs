/// <summary>
/// The kinds an item belongs to; the codex keeps one tab list per kind.
/// </summary>
public enum ItemCategories
{
    Weapon,
    Material,
    Monster,
    MonsterPart,
    Consumable,
    Potion,
    All
}
