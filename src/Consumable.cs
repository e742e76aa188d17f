/*
 * Extends Item with a status effect, its duration and its level.
 */
using UnityEngine;

public class Consumable : Item
{
    public Consumable() : base()
    {
    }

    public float duration = 0f;
    public StatusEffect effect;
    public int levelOfEffect = 1;
}
