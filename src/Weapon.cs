/*
 * Item subtype that adds weapon stats such as damage, range, elements and weapon kind. Its
 * parameterless constructor passes the same empty values that the empty item uses.
 */
using System.Collections.Generic;
using UnityEngine;

public class Weapon : Item
{
    public enum WeaponTypes
    {
        Sword,
        Bow,
        Axe,
        Scythe
    }
    public int rarity { get; protected set; }
    public float damage { get; set; }
    public float attackSpeed { get; protected set; }
    public List<ElementalType> weaponElements { get; set; }

    public StatusEffect statusEffect { get; set; }
    public float range { get; set; }

    public WeaponTypes weaponType {  get; protected set; }

    public Weapon() : base("Empty", null, "", 0, 0, 0, null, "") { }

}
