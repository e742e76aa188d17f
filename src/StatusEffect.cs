/*
 * Holds one timed status effect on a CombatCharacter. startEffect applies its change, and each
 * updateEffect call counts the remaining time down by the frame's delta time. When time runs out,
 * updateEffect calls endEffect and returns false. Only level-1 Poison, Stunned and Slowing change
 * the character; Knockback only logs, and the other types do nothing in either method.
 */
using UnityEngine;

public class StatusEffect
{
    public enum StatusEffectType
    {
        Poison,
        Burning,
        Bleeding,
        Stunned,
        Slowing,
        Knockback,
        Healing,
    }

    public string name;
    public StatusEffectType effectType;
    public int effectLevel;
    public float timeCount;
    /// <summary>
    /// Countdown used by updateEffect; timeCount keeps the full duration for the stun coroutines
    /// and the log lines.
    /// </summary>
    protected float internalTimeLeft;
    public bool permanent;
    public Sprite asset;    // image that will show when effect is active. If doing a spell, this will be the image that shows in the targeting
    public ElementalType damageType;
    public bool positiveEffect;

    public StatusEffect(string name, StatusEffectType effectType, float timeDuration, Sprite asset = null, ElementalType damageType = ElementalType.Kinetic, int levelOfEffect = 1, bool positiveEffect = false, bool permanentEffect = false)
    {
        this.name = name;
        this.effectType = effectType;
        this.effectLevel = levelOfEffect;
        this.timeCount = timeDuration;
        this.internalTimeLeft = timeDuration;
        this.asset = asset;
        this.damageType = damageType;
        this.positiveEffect = positiveEffect;
        this.permanent = permanentEffect;
    }

    /// <summary>
    /// Returns true while the effect should stay. Time.deltaTime is scaled time, so the countdown
    /// stops while Time.timeScale is 0. Example: 0.02 left and a 0.016 frame leave 0.004 and return
    /// true; the next such frame reaches -0.012, ends the effect and returns false. Permanent
    /// effects return true at once and never reach endEffect here.
    /// </summary>
    public bool updateEffect(CombatCharacter affectedCharacter)
    {
        if(permanent)
        {
            return true;
        }

        this.internalTimeLeft = this.internalTimeLeft - Time.deltaTime;
        if(internalTimeLeft <= 0)
        {
            endEffect(affectedCharacter);
            return false;
        }else
        return true;
    }

    public void startEffect(CombatCharacter affectedCharacter)
    {
        switch (this.effectType)
        {
            case StatusEffectType.Poison:
                if(this.effectLevel == 1)
                {
                    // Assigns a fixed 0.75 rather than scaling the current modifier; endEffect
                    // puts back exactly 1.0.
                    affectedCharacter.damageOutputModifierFromEffects = 0.75f;
                }
                break;
            case StatusEffectType.Stunned:
                if (this.effectLevel == 1)
                {
                    Debug.Log(affectedCharacter.name + " should now be stunned for " + this.timeCount + " seconds");
                    // Both coroutines run on the character for the full duration and finish on
                    // their own, so endEffect has nothing to undo for a stun.
                    affectedCharacter.StartCoroutine(affectedCharacter.SetCharacterImmobileCoroutine(this.timeCount));
                    affectedCharacter.StartCoroutine(affectedCharacter.ShowStunHaloCoroutine(this.timeCount));
                }
                break;
            case StatusEffectType.Knockback:
                Debug.Log("KnockBack triggered but yet to be implemented - Ask Dana and Milo for Knockback Code");
                break;
            case StatusEffectType.Slowing:
                if (this.effectLevel == 1)
                {
                    // Undone by RemoveMovementModifier in endEffect.
                    affectedCharacter.ApplyMovementModifier(0.5f);
                }
                break;
            case StatusEffectType.Burning:
                break;
                default:
                break;
        }
    }

    public void endEffect(CombatCharacter affectedCharacter)
    {
        switch (this.effectType)
        {
            case StatusEffectType.Poison:
                if (this.effectLevel == 1)
                {
                    affectedCharacter.damageOutputModifierFromEffects = 1.0f;
                }
                break;
            case StatusEffectType.Stunned:
                if (this.effectLevel == 1)
                {
                    Debug.Log(affectedCharacter.name + " should no longer be stunned for " + this.timeCount + " seconds");
                    // removed after finished for coroutines
                }
                break;
            case StatusEffectType.Knockback:
                Debug.Log("KnockBack effect removed but yet to be implimented - Ask Dana and Milo for Knockback Code");
                break;
            case StatusEffectType.Slowing:
                if (this.effectLevel == 1)
                {
                    affectedCharacter.RemoveMovementModifier();
                }
                break;
            case StatusEffectType.Burning:
                break;
            default:
                break;
        }
    }
}
