/*
 * Drives an enemy that becomes alerted for a timed window when the player comes within
 * playerDetectionRadius or when it takes damage. While alerted, it chases a point beside the
 * player on the NavMesh, triggers an attack animation on a two-second cooldown, and spawns child
 * enemies every five seconds up to a limit. Update runs this loop each frame after the
 * CombatCharacter update, and coroutines own the alert, attack and spawn flags. The child count is
 * shared with the spawned BabyGhoulMovement instances, which raise it in their Start and lower it
 * in their Kill.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;

public class AdultGhoulMovement : CombatCharacter
{
    #region Fields
    /// <summary>
    /// Player
    /// </summary>
    Transform playerLocation;
    public CodexManager codexManager;
    public Localization localization;
    [SerializeField] private GameObject fleshspawnPrefab;

    public Sprite ghoulSprite;

    /// <summary>
    /// spawnFleshspawn does not raise this count itself; each spawned child increments it in its
    /// own Start and decrements it in its Kill, so the limit counts living children.
    /// </summary>
    public int numberOfChildrenSpawned = 0;
    public int fleshspawnCountLimit = 5;

    private NavMeshAgent adultMovement;

    [SerializeField]
    public float playerDetectionRadius;
    public Item item { get; protected set; }

    public bool canSpawnFleshspawn{ get; protected set; } = true;

    public Coroutine isAwareTimer { get; protected set; }
    public bool isAlerted { get; protected set; }
    private bool canAttack = true;

    public Sprite heartSpriteForDrops;
    # endregion

    void Start()
    {
        // This must run first, because the base Start creates the drops list that the heart item
        // is added to below.
        base.Start();

        playerLocation = PlayerCharacter.Singleton.transform;
        adultMovement = GetComponent<NavMeshAgent>();
        // The agent never turns the transform; facing comes from UpdateFacingDirection and the
        // IsLeft animator flag instead.
        adultMovement.updateRotation = false;

        // Only locale ID 0 or 1 adds a heart drop; any other ID leaves drops empty.
        if(Localization.currentLocaleID == 0)
        {
            Item newItem = new Item("Ghoul Heart", heartSpriteForDrops, "The heart of a ghoul has alchemical properties useful in strengthening the body.", 5, 1, 5, new List<ItemCategories>() { ItemCategories.Material, ItemCategories.All }, "The heart of a Ghoul is the first thing that is corrupted by the act of cannibalism. As all Ghouls are believed to have once been human, this is the part of them that changes first before their appearance betrays their true nature.");
            drops.Add(newItem);
            Debug.Log("Item added to " + this.name + " : " + newItem.itemName);
        }
        else if (Localization.currentLocaleID == 1)
        {
            Item newItem = new Item("לב השד", heartSpriteForDrops, "ללב של גולן יש תכונות אלכימיות שימושיות בחיזוק הגוף.", 5, 1, 5, new List<ItemCategories>() { ItemCategories.Material, ItemCategories.All }, "לב השד הוא הדבר הראשון שמושחת על ידי מעשה הקניבליזם. האמונה היא שכל השדים היו פעם בני אדם, זה החלק שלהם שמשתנה קודם כל לפני שהמראה שלהם מסגיר את הטבע האמיתי שלהם.");
            drops.Add(newItem);
            Debug.Log("Item added to " + this.name + " : " + newItem.itemName);
        }

        // A range of 0.5 is compared in Update against the distance from attackPoint to the
        // player, and it is also the sphere radius that CombatCharacter.Attack uses.
        Weapon weapon = new Weapon();
        weapon.damage = 30;
        weapon.range = 0.5f;
        eqippedWeapon = weapon;

    }

    void Update()
    {
        base.Update();

        if (adultMovement.velocity != Vector3.zero)
        {
            animator.SetBool("IsMoving", true);
        }
        else
        {
            animator.SetBool("IsMoving", false);
        }

        /// Chase
        if (Vector3.Distance(playerLocation.position, transform.position) < playerDetectionRadius)
        {
            // The alert timer only starts when the ghoul is not already alerted, so standing in
            // range does not extend an active window; once it ends, the next frame in range starts
            // a new one.
            isAware();
        }

        // Immobility takes precedence over chasing, but the alert timer keeps running in the
        // meantime.
        if (immobile)
        {
            adultMovement.isStopped = true;
            adultMovement.velocity = Vector3.zero;
        }
        else if (isAlerted)
        {
            adultMovement.isStopped = false;

            // We're using attackPoint (hand) for attacking the player.
            if (Vector3.Distance(playerLocation.position, attackPoint.position) < eqippedWeapon.range && !PlayerCharacter.Singleton.dead && canAttack == true)
            {
                // Only the animation trigger is set here; this line deals no damage itself.
                animator.SetTrigger("Attack");
                StartCoroutine(attackCooldown());
            }

            // The target is a point beside the player on the ghoul's side rather than the player's
            // centre. For example, with player x = 2, ghoul x = 4 and collider radius 0.5, the
            // target x is 2.8; with the ghoul at x = 0 it would be 1.2.
            Vector3 playerPosition = playerLocation.position;

            // Check if the player is to the left of the ghoul
            if (playerLocation.position.x < transform.position.x)
            {
                // Set the target position to the player's position offset by some safety radius towards the ghoul
                playerPosition.x = playerLocation.position.x + physicsCollider.radius + 0.3f;
            }
            else // Player is to the right of the ghoul
            {
                // Set the target position to the player's position offset by some safety radius towards the ghoul
                playerPosition.x = playerLocation.position.x - physicsCollider.radius - 0.3f;
            }

            // Set the destination of the NavMeshAgent to the calculated target position
            adultMovement.SetDestination(playerPosition);


            // At most one child spawns per five-second window while alerted. The count only rises
            // when the child's Start runs, after this frame.
            if (canSpawnFleshspawn && numberOfChildrenSpawned < fleshspawnCountLimit)
            {
                spawnFleshspawn();
                StartCoroutine(spawningFleshspawnCooldown());
            }
        }

    }



    #region Overridden Methods

    public override void TakeDamage(float damageTaken = 0, List<ElementalType> attackingElementalTypes = null, StatusEffect effectToApply = null)
    {
        // The ghoul is alerted before damage is applied, so a hit from beyond the detection radius
        // still starts the chase.
        isAware();
        base.TakeDamage(damageTaken, attackingElementalTypes, effectToApply);
    }

    public override void Kill()
    {
        // Base Kill marks the ghoul dead, drops its loot, reports the death and deactivates the
        // object; the codex entry is still added afterwards in this same call.
        base.Kill();

        // As with drops, locale IDs other than 0 and 1 add no codex entry.
        if (Localization.currentLocaleID == 0)
        {
            string title = "Adult Ghoul";
            Sprite sprite = ghoulSprite;
            string summary = "";
            int maxStackSize = 0;
            int stackSize = 0;
            int itemID = 0;
            List<ItemCategories> categories = new List<ItemCategories>() { ItemCategories.Monster, ItemCategories.All };
            string codexDescription = "      This creature, born of hunger and desperation, feasts on the dead flesh of humans. They can be found wherever corpses may lay.\n      Ghouls reek of the rotting flesh they consume and seemingly grow stronger from this. They are identifiable from their gaunt bodies, long limbs, and sharp teeth.\n      They are often found near burial sites and graveyards during the darkest hours of the night.";
            Item ghoulCodex = new Item(title, sprite, summary, maxStackSize, stackSize, itemID, categories, codexDescription);

            codexManager.AddItemCodex(ghoulCodex);
        }
        else if (Localization.currentLocaleID == 1)
        {
            string title = "שֵׁד";
            Sprite sprite = ghoulSprite;
            string summary = "";
            int maxStackSize = 0;
            int stackSize = 0;
            int itemID = 0;
            List<ItemCategories> categories = new List<ItemCategories>() { ItemCategories.Monster, ItemCategories.All };
            string codexDescription = "היצור הזה, שנולד מרעב וייאוש, מתענג על בשר גוויות. הם יכולים להימצא בכל מקום בו עשויות להיות גופות. שדים מסריחים מריח הבשר הנרקב שהן צורכים ולכאורה מתחזקים מכך. ניתן לזהות אותם על פי גופם הכחוש, הגפיים הארוכים והשיניים החדות. הם נמצאים לעתים קרובות ליד אתרי קבורה ובתי קברות בשעות החשוכות ביותר של הלילה.";
            Item ghoulCodex = new Item(title, sprite, summary, maxStackSize, stackSize, itemID, categories, codexDescription);

            codexManager.AddItemCodex(ghoulCodex);
        }
    }

    public override void ApplyMovementModifier(float modifier)
    {
        movementSpeedModifier = modifier;
        // This multiplies the agent's current speed, so repeated calls compound: a speed of 4 with
        // modifier 0.5 applied twice gives 1.
        adultMovement.speed *= movementSpeedModifier;
    }

    public override void RemoveMovementModifier()
    {
        movementSpeedModifier = 1f;
        // This restores the base movementSpeed rather than dividing out the applied modifiers.
        adultMovement.speed = movementSpeed;
    }
    #endregion
    /// <summary>
    /// Attack Cooldown.
    /// </summary>
    private IEnumerator attackCooldown(float cooldown = 2f)
    {
        // canAttack gates the attack trigger in Update; the cooldown is two seconds by default.
        canAttack = false;
        yield return new WaitForSeconds(cooldown);
        canAttack = true;
    }

    /// <summary>
    /// Aware that the player is around?
    /// </summary>
    public void isAware(float time = 10)
    {
        // Returning early keeps at most one alert coroutine started through this method running at
        // a time.
        if (isAlerted)
            return;
        isAwareTimer = StartCoroutine(isAlertedCoroutineTimer(time));
    }

    /// <summary>
    /// Coroutine for isAware.
    /// </summary>
    private IEnumerator isAlertedCoroutineTimer(float time)
    {
        isAlerted = true;
        yield return new WaitForSeconds(time);
        isAlerted = false;
        // Clearing the path stops the ghoul where it is once the alert expires, unless the player
        // is still in range on the next frame.
        adultMovement.ResetPath();
    }

    /// <summary>
    /// Spawning Flesh cooldown.
    /// </summary>
    private IEnumerator spawningFleshspawnCooldown()
    {
        canSpawnFleshspawn = false;
        yield return new WaitForSeconds(5f);
        canSpawnFleshspawn = true;
    }

    /// <summary>
    /// Spawning Flesh.
    /// </summary>
    private void spawnFleshspawn(int numToSpawn = 1)
    {
        for (int i = 0; i < numToSpawn; i++)
        {
            // Children start at this ghoul's position. Their leash of 5 is the distance from this
            // ghoul within which the player must be for them to chase.
            BabyGhoulMovement fleshspawn = Instantiate(fleshspawnPrefab, transform.position, Quaternion.identity).GetComponent<BabyGhoulMovement>();
            fleshspawn.papaBear = this;
            fleshspawn.leashDistanceFromPapaBear = 5f;
        }
    }

    protected override void UpdateFacingDirection()
    {
        // Zero horizontal velocity keeps the previous facing, so a stopped ghoul does not snap to
        // one side.
        if (adultMovement.velocity.x < 0)
        {
            isFacingLeft = true;
        }
        else if (adultMovement.velocity.x > 0)
        {
            isFacingLeft = false;
        }

        if (animator != null)
        {
            // CombatCharacter.Update reads isFacingLeft to mirror the attack point, so this flag
            // also decides which side attacks come from.
            animator.SetBool("IsLeft", isFacingLeft);
        }
    }

}
