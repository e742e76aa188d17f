using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using AYellowpaper.SerializedCollections;
using TMPro; // This is needed for the damage Text component

/// <summary>
/// This component manages the combat of this character.
/// </summary>
public class CombatCharacter : Character
{
    [SerializeField]
    private Image frontHealthBar;
    [SerializeField]
    private Image backHealthBar;
    [SerializeField] private Color healingColor = Color.green;
    [SerializeField]
    private GameObject damageTextPrefab;
    [SerializeField]
    private GameObject itemPickupPrefab;

    public bool dead { get; protected set; } = false;

    /// <summary>
    /// This field tracks whether or not the character can be injured/killed.
    /// </summary>
    [SerializeField]
    protected bool killable = true;


    /// <summary>
    /// Maximum health
    /// </summary>
    [SerializeField]
    public float maxHealth;
    /// <summary>
    /// Current health remaining
    /// </summary>
    [SerializeField]
    public float currentHealth;

    public float damageOutputModifierFromEffects = 1;

    public Weapon eqippedWeapon { get; protected set; }
    [SerializeField]
    protected Transform attackPoint;
    [SerializeField]
    protected LayerMask attackableLayers;

    protected float movementSpeedModifier = 1f;

    protected List<Item> drops;

    bool knockBack = false;
    Vector3 direction;

    /// <summary>
    /// The element strengths of this Unit. Maps each element to a damage multiplier.
    /// </summary>
    [SerializeField]
    protected SerializedDictionary<ElementalType, float> strengthsAndWeaknesses;

    /// <summary>
    /// The current status effects on this unit
    /// </summary>
    protected List<StatusEffect> activeStatusEffects;

    protected bool immobile = false;

    [SerializeField]
    public GameObject stunHaloObject;

    public ParticleSystem bloodPrefab;
    private ParticleSystem instantiatedBloodPrefab;

    public ParticleSystem poisonedBloodPrefab;
    private ParticleSystem instantiatedPoisonedBloodPrefab;
    [HideInInspector]
    public float shaderEffectDuration = 0.2f;
    private Material originalMaterial;

    [SerializeField] private ParticleSystem blockPrefab;

    // Start is called before the first frame update
    new protected void Start()
    {
        base.Start();
        activeStatusEffects = new List<StatusEffect>();
        drops = new List<Item>();
        // The bars are looked up by scene object name, so every character, enemies included, needs
        // objects named "HealthBarFront" and "HealthBarBack" in the scene or Start throws.
        frontHealthBar = GameObject.Find("HealthBarFront").GetComponent<Image>();
        backHealthBar = GameObject.Find("HealthBarBack").GetComponent<Image>();
        UpdateHealthBar();

        // Cached once from the first child's sprite renderer so the blood tint can be undone; the
        // first child must carry a SpriteRenderer.
        if (originalMaterial == null)
        {
            originalMaterial = transform.GetChild(0).GetComponent<SpriteRenderer>().material;
        }
    }

    new protected void Update()
    {
        base.Update();
        // The attack point's x sign must match the facing: negative x when facing left, positive
        // when facing right.
        if (attackPoint != null)
        {
            /// Checks if the attack point does not match direction.
            if ((isFacingLeft == true && attackPoint.localPosition.x > 0f) ||
                (isFacingLeft == false && attackPoint.localPosition.x < 0f))
            {
                FlipAttackPoint();
            }
        }

        // Each effect's updateEffect returns false when it has ended. Stepping i back after a
        // removal keeps the next effect from being skipped when the list shifts down.
        for (int i = 0; i < activeStatusEffects.Count; i++)
        {
            if (!activeStatusEffects[i].updateEffect(this))
            {
                activeStatusEffects.Remove(activeStatusEffects[i]);
                i--;
            }
        }

        // While the knockback coroutine runs, the agent's velocity is rewritten every frame so the
        // push is not undone by its own steering.
        if(knockBack)
        {
            if (gameObject.GetComponent<NavMeshAgent>() != null)
            {
                // Can't set NavMeshAgent velocity directly so we need to do the below
                gameObject.GetComponent<NavMeshAgent>().velocity = direction * PlayerCharacter.Singleton.perfectBlockForce;
            }
        }
    }

    /// <summary>
    /// Attacks at the attack point of the character.
    /// </summary>
    public void Attack(float damageMultiplier)
    {
        // Only colliders on attackableLayers within the weapon's range of the attack point are
        // hit. The character's own collider is skipped below.
        Collider[] hitEnemies = Physics.OverlapSphere(attackPoint.position, eqippedWeapon.range, attackableLayers);

        foreach (Collider hit in hitEnemies)
        {
            /// Filter out self.
            Debug.Log(hit.name);
            if (hit.gameObject == gameObject)
            {
                continue;
            }

            //Enemy hit Player but player blocked
            if (hit.gameObject.tag == "Player" && hit.GetComponent<PlayerCharacter>().perfectBlock)
            {
                // A perfect block by the player pushes this attacker away in the player's facing
                // direction, and the hit deals no damage.
                enemyKnockBack(hit.GetComponent<PlayerCharacter>().isFacingLeft);
                continue;
            }
            /// Potentially Check if the attack can be blocked from behind, (with a better weapon)
            /// Check if the attacked entity can block the attack or evade it.
            else
            {
                // A player is spared when rolling, invincible, or blocking while facing opposite
                // to the enemy, which means facing it. Every other case reaches TakeDamage.
                if (gameObject.tag == "Enemy" && hit.gameObject.tag == "Player"
                    && (hit.GetComponent<PlayerCharacter>().currentCondition == HunterStates.rolling || hit.GetComponent<PlayerCharacter>().currentCondition == HunterStates.invincible
                    || (hit.GetComponent<PlayerCharacter>().currentCondition == HunterStates.blocking && hit.GetComponent<PlayerCharacter>().isFacingLeft != isFacingLeft)))
                {
                    //Enemy hit player, with block, but it's the wrong direction
                    if (hit.GetComponent<PlayerCharacter>().currentCondition == HunterStates.blocking
                        && hit.GetComponent<PlayerCharacter>().isFacingLeft != isFacingLeft)
                    {
                        continue;
                    }
                    //Player is in roll invincibility frames
                    else if (hit.GetComponent<PlayerCharacter>().currentCondition == HunterStates.rolling
                        || hit.GetComponent<PlayerCharacter>().currentCondition == HunterStates.invincible)
                    {
                        continue;
                    }
                }
            }

            // Every hit collider must carry a CombatCharacter. The final damage is effect modifier
            // times call multiplier times weapon damage, for example 1 × 1.5 × 30 = 45 before
            // element scaling.
            hit.GetComponent<CombatCharacter>().TakeDamage(damageOutputModifierFromEffects * damageMultiplier*eqippedWeapon.damage, eqippedWeapon.weaponElements, eqippedWeapon.statusEffect);
        }
    }

    /// <summary>
    /// This method flips the local position and local rotation of the attackPoint.
    /// </summary>
    protected void FlipAttackPoint()
    {
        Vector3 localPosition;
        Quaternion localRotation;
        attackPoint.GetLocalPositionAndRotation(out localPosition, out localRotation);
        // The z offset is negated too, so the point stays mirrored through the character's origin.
        localPosition.Set(-localPosition.x, localPosition.y, -localPosition.z);
        attackPoint.SetLocalPositionAndRotation(localPosition, localRotation);
    }

    /// <summary>
    /// Restores a set amount of health. Does not allow overflow unless it can overflow.
    /// </summary>
    /// <param name="amountHealed"></param>
    /// <param name="canOverflowHealth"></param>
    public void Heal(float amountHealed, bool canOverflowHealth = false)
    {
        // Means we are dealing with an item we can't/shouldn't overheal: heal only up to the maximum.
        if (maxHealth < currentHealth + amountHealed && !canOverflowHealth)
        {
            amountHealed = maxHealth - currentHealth;
        }

        float previousHealthPercentage = currentHealth / maxHealth;
        currentHealth += amountHealed;
        float targetHealthPercentage = currentHealth / maxHealth;

        // Update the front health bar with a smooth lerping animation
        StartCoroutine(UpdateFrontHealthBar(previousHealthPercentage, targetHealthPercentage));

        // Update the back health bar instantly
        backHealthBar.fillAmount = currentHealth / maxHealth;
        // The back bar jumps straight to the new value in the healing colour while the front bar
        // catches up, and it turns red again after a delay.
        backHealthBar.color = healingColor;

        StartCoroutine(ResetBackHealthBarColor(previousHealthPercentage, targetHealthPercentage));
    }

    public void IncreaseMaxHealth(int healthBonus)
    {
        maxHealth += healthBonus;
        // The bonus is healed as well, so 80/100 with +20 becomes 100/120, not 80/120.
        Heal(healthBonus);
    }

    public void IncreaseBaseMovementSpeed(float speedMultiplier)
    {
        // This scales the base speed for good, and repeated calls compound: two calls with 1.1
        // give ×1.21.
        movementSpeed *= speedMultiplier;
    }

    public virtual void ApplyMovementModifier(float modifier)
    {
        /// If no effect is given, the movement speed modifier is the modifier.
        movementSpeedModifier = modifier;
    }

    public virtual void RemoveMovementModifier()
    {
        /// If something has a movement modifier that is not only applied once, 
        /// overriding this methid so that it belongs to the enemy is one option. 
        /// Otherwise this speed modifier could have been applied multiple times. So it could result in removing multiple times.
        movementSpeedModifier = 1f;
    }

    /// <summary>
    /// Calculates how much damage was taken based on elements and take the according damage.
    /// </summary>
    public virtual void TakeDamage(float damageTaken = 0, List<ElementalType> attackingElementalTypes = null, StatusEffect effectToApply = null)
    {
        /// Prevent damage for dead entities and those that can't be injured.
        if (dead == true || !killable)
            return;

        // Untyped damage counts as Kinetic, so the dictionary must hold a Kinetic entry.
        if (attackingElementalTypes == null)
        {
            attackingElementalTypes = new List<ElementalType>() { ElementalType.Kinetic };
        }

        // The multipliers of every attacking element are multiplied together. 10 damage with Fire
        // 2 and Kinetic 0.5 deals 10. An element missing from strengthsAndWeaknesses throws.
        foreach (ElementalType type in attackingElementalTypes)
        {
            /// calculates the damage based on all the elements.
            damageTaken *= strengthsAndWeaknesses[type];
        }

        // Health can drop below zero and the damage text shows the scaled amount.
        currentHealth -= damageTaken;

        /// Show damage text
        ShowDamageText(damageTaken);

        Debug.Log(name + " took " + damageTaken.ToString() + " damage!");
        UpdateHealthBar();

        /// Kill
        if (currentHealth <= 0)
        {
            // The return means a killing blow applies no status effect, no tint and no extra
            // blood, because Kill spawns its own blood.
            Kill();
            return;
        }

        bool addNewEffect = true;
        if (effectToApply != null)
        {
            for (int i = 0; i < activeStatusEffects.Count; i++)
            {
                StatusEffect checkEffect = activeStatusEffects[i];
                // An existing effect of the same type is replaced only when it is not permanent
                // and the new one lasts longer or is stronger. Otherwise a fresh copy is also
                // appended, so duplicates of one type can coexist.
                if (checkEffect.effectType == effectToApply.effectType)
                {
                    if (!checkEffect.permanent && (checkEffect.timeCount < effectToApply.timeCount
                        || checkEffect.effectLevel < effectToApply.effectLevel))
                    {
                        effectToApply.startEffect(this);
                        activeStatusEffects[i] = effectToApply;
                        addNewEffect = false;
                    }
                }
            }
            if (addNewEffect)
            {
                effectToApply.startEffect(this);
                activeStatusEffects.Add(effectToApply);
            }
        }

        // The tint runs after the health change, so it reflects the new health. It is undone after
        // shaderEffectDuration seconds.
        ApplyShaderEffect(); // Apply activeBloodShader
        StartCoroutine(RestoreShaderAfterDelay());

        if (CraftingTable.Instance.isPoisoned)
        {
            instantiatedPoisonedBloodPrefab = Instantiate(poisonedBloodPrefab, transform.position, Quaternion.identity);

        }
        else
        {
            instantiatedBloodPrefab = Instantiate(bloodPrefab, transform.position, Quaternion.identity);

        }
    }

    private void OnDrawGizmosSelected()
    {
        if (attackPoint == null)
        {

            return;
        }

        if (eqippedWeapon == null)
        {
            Gizmos.DrawWireSphere(attackPoint.position, 0.3f);
            return;
        }
        Gizmos.DrawWireSphere(attackPoint.position, eqippedWeapon.range);
    }

    public IEnumerator SetCharacterImmobileCoroutine(float timeCount)
    {
        immobile = true;
        yield return new WaitForSeconds(timeCount);
        immobile = false;
    }

    public IEnumerator ShowStunHaloCoroutine(float timeCount)
    {
        stunHaloObject.SetActive(true);
        yield return new WaitForSeconds(timeCount);
        stunHaloObject.SetActive(false);
    }

    private void ApplyShaderEffect()
    {
        // Load the flat colour shader
        Shader bloodShader = Shader.Find("GUI/Text Shader");

        // Get the sprite renderer component of the character's sprite
        SpriteRenderer spriteRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();

        // Create a new material with the flat colour shader
        Material bloodMaterial = new Material(bloodShader);

        // Calculate the color based on the character's health
        float healthPercentage = currentHealth / maxHealth;
        // The tint runs from white at full health to dark red at zero, for example half health
        // gives (0.75, 0.5, 0.5).
        Color bloodyColor = Color.Lerp(Color.white, new Color(0.5f, 0, 0), 1 - healthPercentage);

        // Set the color property of the blood material
        bloodMaterial.SetColor("_Color", bloodyColor);

        // Apply the blood material to the sprite renderer, destroying an earlier hit's one still on it
        if (spriteRenderer.material != originalMaterial)
        {
            Destroy(spriteRenderer.material);
        }
        spriteRenderer.material = bloodMaterial;
    }

    private IEnumerator RestoreShaderAfterDelay()
    {
        // Wait for the specified delay
        yield return new WaitForSeconds(shaderEffectDuration);

        // Restore the original material of the sprite; the hit's blood material is destroyed
        SpriteRenderer spriteRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
        if (spriteRenderer.material != originalMaterial)
        {
            Destroy(spriteRenderer.material);
        }
        spriteRenderer.material = originalMaterial;
    }

    private void ShowDamageText(float damageAmount)
    {
        if (damageTextPrefab != null)
        {
            GameObject damageTextObject = Instantiate(damageTextPrefab, transform.position, Quaternion.identity);
            TextMeshPro damageText = damageTextObject.GetComponent<TextMeshPro>();


            if (damageText != null)
            {
                damageText.text = damageAmount.ToString();
                // The attached DestroyPrefab only removes the text when DestroyParent is called,
                // for example from an animation event.
                damageTextObject.AddComponent<DestroyPrefab>();
            }
        }
    }

    /// <summary>
    /// Kill this unit.
    /// </summary>
    public virtual void Kill()
    {
        /// Makes this entity dead.
        dead = true;
        if (CraftingTable.Instance.isPoisoned)
        {
            instantiatedPoisonedBloodPrefab = Instantiate(poisonedBloodPrefab, transform.position, Quaternion.identity);

        }
        else
        {
            instantiatedBloodPrefab = Instantiate(bloodPrefab, transform.position, Quaternion.identity);
        }

        if (gameObject.GetComponent<AdultGhoulMovement>() != null)
        {
            // Adult ghouls report their death under the key "AG" before loot drops.
            EnemyManager.Singleton.EnemyDeath("AG");
        }
        dropLoot();

        /// This prevents the player from colliding with the dead entities.
        GetComponent<Collider>().enabled = false;
        gameObject.SetActive(false);
        Debug.Log(name + " is now Dead!");
    }

    protected void dropLoot()
    {
        for(int i = 0; i < drops.Count; i++)
        {
            GameObject pickup=Instantiate(itemPickupPrefab, transform.position, Quaternion.identity);
            ItemContainer itemCon = pickup.GetComponent<ItemContainer>();
            itemCon.setItem(drops[i]);
            itemCon.spriteRenderer.sprite= drops[i].asset;
            // Each pickup gets a mostly upward random impulse of about 1 so that piled drops
            // scatter.
            pickup.GetComponent<Rigidbody>().AddForce(Random.Range(-.2f, .2f), Random.Range(.8f, 1.2f), Random.Range(-.2f, .2f), ForceMode.Impulse);
        }
    }

    /// <summary>
    /// Updates the health bar to reflect the correct percentage
    /// </summary>
    private void UpdateHealthBar()
    {
        //Checks to see if the attached object is a player or enemy character before updating.
        if (gameObject.CompareTag("Player"))
        {
            float previousHealthPercentage = currentHealth / maxHealth;
            frontHealthBar.fillAmount = previousHealthPercentage;

            // The back bar trails the front one, waiting 1 second before sliding down over another
            // second.
            StartCoroutine(UpdateBackHealthBarDelayed(1f, previousHealthPercentage));
        }
    }

    IEnumerator UpdateFrontHealthBar(float startPercentage, float targetPercentage)
    {
        float startTime = Time.unscaledTime;
        // Unscaled time keeps the bar animating while the game is paused or slowed.
        float duration = 1f;

        while (Time.unscaledTime < startTime + duration)
        {
            float t = (Time.unscaledTime - startTime) / duration;
            float currentFillAmount = Mathf.Lerp(startPercentage, targetPercentage, t);
            frontHealthBar.fillAmount = currentFillAmount;
            yield return null;
        }

        frontHealthBar.fillAmount = targetPercentage;
    }

    IEnumerator UpdateBackHealthBarDelayed(float delay, float targetFillAmount)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(UpdateBackHealthBar(targetFillAmount));
    }

    IEnumerator ResetBackHealthBarColor(float previousHealthPercentage, float targetHealthPercentage)
    {
        yield return new WaitForSeconds(2f);

        // This waits until the back bar has reached the healed value before restoring the red
        // colour. If a later hit lowers health, it can keep waiting.
        while(backHealthBar.fillAmount < targetHealthPercentage)
        {
            yield return null;
        }

        backHealthBar.color = Color.red;
    }

    /// <summary>
    /// Smoothly transitions the background health bar
    /// </summary>
    /// <param name="targetFillAmount"></param>
    /// <returns></returns>
    IEnumerator UpdateBackHealthBar(float targetFillAmount)
    {
        float currentFillAmount = backHealthBar.fillAmount;
        float startTime = Time.unscaledTime;
        float duration = 1f;

        while (Time.unscaledTime < startTime + duration)
        {
            float t = (Time.unscaledTime - startTime) / duration;
            backHealthBar.fillAmount = Mathf.Lerp(currentFillAmount, targetFillAmount, t);
            yield return null;
        }

        backHealthBar.fillAmount = targetFillAmount;
    }

    public void setElementalAllignmentModifier(ElementalType type, float modifier)
    {
        // Dictionary.Add throws if the element already has a multiplier.
        strengthsAndWeaknesses.Add(type, modifier);
    }

    private void enemyKnockBack(bool isLeft)
    {
        if (isLeft)
        {
            direction = new Vector3(-1, 0, 0);
        }
        else
        {
            direction = new Vector3(1, 0, 0);
        }
        StartCoroutine(KnockBack());
    }

    IEnumerator KnockBack()
    {
        knockBack = true;

        if (gameObject.GetComponent<NavMeshAgent>() != null)
        {
            float tmpSpd = gameObject.GetComponent<NavMeshAgent>().speed;
            float tmpAngSped = gameObject.GetComponent<NavMeshAgent>().angularSpeed;
            float tmpAcc = gameObject.GetComponent<NavMeshAgent>().acceleration;
            int tmpAvoidance = gameObject.GetComponent<NavMeshAgent>().avoidancePriority;
            float tmpRadius = gameObject.GetComponent<NavMeshAgent>().radius;

            // During the push the enemy ignores other enemies' colliders, and a near-zero agent
            // radius lets it pass through crowds.
            physicsCollider.excludeLayers = LayerMask.GetMask("Enemy");

            /// reset avoidance
            gameObject.GetComponent<NavMeshAgent>().avoidancePriority = 990;
            gameObject.GetComponent<NavMeshAgent>().radius = 0.0001f;
            gameObject.GetComponent<NavMeshAgent>().avoidancePriority = 0;

            // The speed values are fixed for the duration of the push and restored from the saved
            // copies afterwards.
            gameObject.GetComponent<NavMeshAgent>().speed = 10;
            gameObject.GetComponent<NavMeshAgent>().angularSpeed = 0;
            gameObject.GetComponent<NavMeshAgent>().acceleration = 10;

            yield return new WaitForSeconds(PlayerCharacter.Singleton.perfectBlockPushDuration);

            physicsCollider.excludeLayers = LayerMask.GetMask("Nothing");

            gameObject.GetComponent<NavMeshAgent>().avoidancePriority = tmpAvoidance;
            gameObject.GetComponent<NavMeshAgent>().radius = tmpRadius;

            knockBack = false;

            gameObject.GetComponent<NavMeshAgent>().speed = tmpSpd;
            gameObject.GetComponent<NavMeshAgent>().angularSpeed = tmpAngSped;
            gameObject.GetComponent<NavMeshAgent>().acceleration = tmpAcc;
        }
        // The stun is also applied when no NavMeshAgent is present.
        enemyKnockBackStun();

    }

    private void enemyKnockBackStun()
    {

        StatusEffect effectToApply = new StatusEffect("temp", StatusEffect.StatusEffectType.Stunned, PlayerCharacter.Singleton.perfectBlockStunDuration);
        effectToApply.effectLevel = 1;
        effectToApply.effectType = StatusEffect.StatusEffectType.Stunned;

        bool addNewEffect = true;
        if (effectToApply != null)
        {
            for (int i = 0; i < activeStatusEffects.Count; i++)
            {
                StatusEffect checkEffect = activeStatusEffects[i];
                if (checkEffect.effectType == effectToApply.effectType)
                {
                    if (!checkEffect.permanent && (checkEffect.timeCount < effectToApply.timeCount
                        || checkEffect.effectLevel < effectToApply.effectLevel))
                    {
                        effectToApply.startEffect(this);
                        activeStatusEffects[i] = effectToApply;
                        addNewEffect = false;
                    }
                }
            }
            if (addNewEffect)
            {
                effectToApply.startEffect(this);
                activeStatusEffects.Add(effectToApply);
            }
        }

    }

}
