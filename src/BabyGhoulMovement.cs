using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class BabyGhoulMovement : CombatCharacter
{
    #region Fields

    Transform playerLocation;

    private NavMeshAgent babyMovement;
    /// <summary>
    /// PapaBear is mother :)
    /// </summary>
    [SerializeField]
    public AdultGhoulMovement papaBear;

    /// <summary>
    /// For Baby Ghoul, max distance from PapaBear.
    /// 0- default value
    /// </summary>
    [SerializeField]
    public float leashDistanceFromPapaBear;

    /// <summary>
    /// Attack CoolDown.
    /// </summary>
    private bool canAttack = true;
    #endregion




    void Start()
    {
        base.Start();

        playerLocation = PlayerCharacter.Singleton.transform;
        babyMovement = GetComponent<NavMeshAgent>();
        // The agent's initial speed becomes the base speed that RemoveMovementModifier restores.
        movementSpeed = babyMovement.speed;
        babyMovement.updateRotation = false;

        if (papaBear != null)
        {
            papaBear.numberOfChildrenSpawned++;
        }

        Weapon weapon = new Weapon();
        weapon.damage = 10;
        weapon.range = 0.3f;
        eqippedWeapon = weapon;

    }

    void Update()
    {
        base.Update();

        // The leash is measured from the parent to the player. The minion chases only while the
        // player is inside it, so papaBear must stay assigned.
        if (Vector3.Distance(playerLocation.position, papaBear.transform.position) < leashDistanceFromPapaBear)
        {
            /// Chase to Player
            /// But somewhat far from player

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
            babyMovement.SetDestination(playerPosition);

            // We're using attackPoint (hand) for attacking the player.
            if (Vector3.Distance(playerLocation.position, attackPoint.position) < eqippedWeapon.range && PlayerCharacter.Singleton.dead == false && canAttack == true)
            {
                animator.SetTrigger("Attack");
                StartCoroutine(attackCooldown());
            }
        }
        else
        {
            // Go back to Papabear.
            if(Vector3.Distance(transform.position, papaBear.transform.position) > leashDistanceFromPapaBear / 2f)
            {
                babyMovement.SetDestination(Vector3.Lerp(transform.position, papaBear.transform.position , 0.5f));
            }
        }

        // Immobility is applied every frame after the destination is set, so a stun freezes the
        // minion without clearing its path.
        babyMovement.isStopped = immobile;
    }

    #region Overriding Methods

    private void OnCollisionEnter(Collision collision)
    {
        // This matches the object named "Player", not the tag.
        if(collision.gameObject.name == "Player")
        {
            papaBear.isAware();
        }
    }

    private IEnumerator attackCooldown(float cooldown = 2f)
    {
        canAttack = false;
        yield return new WaitForSeconds(cooldown);
        canAttack = true;
    }



    #region Overridden Methods

    public override void TakeDamage(float damageTaken = 0, System.Collections.Generic.List<ElementalType> attackingElementalTypes = null, StatusEffect effectToApply = null)
    {
        papaBear.isAware();
        base.TakeDamage(damageTaken, attackingElementalTypes, effectToApply);
    }

    public override void Kill()
    {
        // Decremented first so that the parent's spawn count frees a slot before the minion's
        // object is deactivated.
        papaBear.numberOfChildrenSpawned--;
        base.Kill();
    }

    #endregion


    #region Overriding Methods

    public override void ApplyMovementModifier(float modifier)
    {
        movementSpeedModifier = modifier;
        babyMovement.speed *= movementSpeedModifier;
    }

    public override void RemoveMovementModifier()
    {
        Debug.Log("Resetting Speed Modifier");
        movementSpeedModifier = 1f;
        babyMovement.speed = movementSpeed;
    }

    #endregion
    #endregion
}
