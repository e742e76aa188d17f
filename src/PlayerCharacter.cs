/*
 * Drives the player: input handling, physics movement, rolling, blocking, death and the starting
 * sword. Start captures the base speed and rigidbody, then adds a locale-specific sword to both
 * the codex and the inventory. Update turns UserInput presses into attack, roll and block actions.
 * FixedUpdate brakes, freezes or pushes the rigidbody and feeds the animator. currentCondition is
 * the shared state that the roll, block and attack paths set and that movement and facing checks
 * read. Kill sets isPlayerAlive false, which stops both update loops before the fade to the
 * GameOver scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement; // for scene changes 

public class PlayerCharacter : CombatCharacter
{
    public Inventory inventory { get; private set; } = new Inventory(5,5);

    public static PlayerCharacter Singleton { get; private set; }
    public Item item {get; protected set;}

    /// <summary>
    /// Rolling is set by Roll, blocking by held block input, and attacking by
    /// StopPlayerWhileAttacking. FixedUpdate pushes the player from input only in the normal state.
    /// </summary>
    [SerializeField] public HunterStates currentCondition;
    protected Rigidbody rb;
    public CodexManager codexManager;
    public Localization localization;
    /// <summary>
    /// The unmodified speed, captured from movementSpeed in Start. Movement modifiers scale from
    /// it, so repeated modifiers never compound.
    /// </summary>
    private float topSpeed;

    [Header("Rolling")]
    public float rollSpeed;
    public float rollDuration;
    public float rollCooldown;
    [SerializeField] private bool rollCD;

    [Header("Blocking")]
    [SerializeField] private bool blockCD;
    public float blockDuration;
    public float blockCooldown;

    [Header("Attacking")]
    public float attackDuration;
    public float perfectBlockForce;
    public float perfectBlockPushDuration;
    public float perfectBlockStunDuration;
    public float perfectBlockCD;
    public bool perfectBlock;
    [SerializeField] private bool canPerfectBlock = true;
    public float perfectBlockDuration;
    public bool canAttack = true;

    [SerializeField] public Sprite swordAssetForObjectCreation;

    // New variable to keep track of player's health
    private bool isPlayerAlive = true;

    void Awake()
    {
      // If there is an instance and it's not this one, destroy this component, there should only be one PlayerCharacter
      if(Singleton != null && Singleton != this)
      {
         // Destroy(this) removes only this component from a duplicate player, not its GameObject.
         Destroy(this);
      }
      else
      {
         // There is no instance -- create this instance and save it to a static singleton property
         Singleton = this;
      }
   }

    // Start is called before the first frame update
    protected void Start()
    {
        base.Start();

        rb = gameObject.GetComponent<Rigidbody>();
        // Caps how fast the physics engine pushes the body out of overlaps, to 1 unit per second.
        rb.maxDepenetrationVelocity = 1f;
        topSpeed = movementSpeed;
        isFacingLeft = true;

        Weapon defaultWeapon = new Weapon();
        defaultWeapon.damage = 30;
        defaultWeapon.range = 0.3f;
        defaultWeapon.weaponElements = new List<ElementalType> {ElementalType.Kinetic};

        eqippedWeapon = defaultWeapon;
        // Only locales 0 and 1 create a sword. The codex is keyed by item name, so the sword's
        // codex name follows the locale active at Start.
        if (Localization.currentLocaleID == 0){
            Item sword = new Item(
                "Sword", 
                swordAssetForObjectCreation, 
                "The Hunter's weapon of choice.",
                1,
                1,
                100,
                new List<ItemCategories> {ItemCategories.Weapon, ItemCategories.All},
                "<size=20>The Hunter's weapon of choice.</size>"
            );
            // The codex entry is added before the inventory insert, and it also raises the codex
            // exclamation mark at game start.
            codexManager.AddItemCodex(sword);
            inventory.addItemToInventory(sword);
        }
        if (Localization.currentLocaleID == 1){
            Item sword = new Item(
                "חֶרֶב", 
                swordAssetForObjectCreation, 
                "נשק הבחירה של הצייד",
                1,
                1,
                100,
                new List<ItemCategories> {ItemCategories.Weapon, ItemCategories.All},
                "<size=20>נשק הבחירה של הצייד</size>"
            );
            codexManager.AddItemCodex(sword);
            inventory.addItemToInventory(sword);
        }
    }

    // Update is called once per frame
    protected void Update()
    {
        // After Kill, input is ignored and the base update no longer runs.
        if (!isPlayerAlive) return;
        base.Update();

        if(UserInput.Singleton.attackJustPressed && canAttack){
            animator.SetTrigger("Attack");
        }

        // self-explanatory 
        if ( (UserInput.Singleton.dodgeJustPressed && currentCondition == HunterStates.normal) && !rollCD)
        {
            // Rolls move only along x: -1 when facing left, +1 otherwise.
            Vector3 movement = new Vector3(1,0,0);
            if(isFacingLeft){
                StartCoroutine(Roll(movement*-1));
            } else {
                StartCoroutine(Roll(movement));
            }

        }

        // Each frame the block is held, the player is zeroed and fully frozen. The first held
        // frame with canPerfectBlock set opens the perfect-block window.
        if(UserInput.Singleton.blockBeingHeld){

            rb.velocity = new Vector3(0,0,0);
            rb.constraints = RigidbodyConstraints.FreezeAll;
            animator.SetBool("Blocking", true);
            currentCondition = HunterStates.blocking;

            if(canPerfectBlock){
                StartCoroutine(EnablePerfectBlock());
            }

        } else if (UserInput.Singleton.blockJustReleased){
            // Releasing the block restores normal movement with rotation still frozen, and ends
            // any open perfect-block window early.
            currentCondition = HunterStates.normal;
            rb.constraints = RigidbodyConstraints.FreezeRotation;
            animator.SetBool("Blocking", false);

            if(perfectBlock){
                perfectBlock = false;
            };
        }
        
    }

    protected void FixedUpdate(){
        if (!isPlayerAlive) return;
        base.FixedUpdate();

        float horizontalInput = UserInput.Singleton.horizontalMovement;
        float verticalInput = UserInput.Singleton.verticalMovement;

        //stops slipping when letting go of movement input. 
        if(rb.velocity.magnitude > 0.1 && verticalInput == 0 && horizontalInput == 0){
            // With no input, each physics step removes half the velocity, for example 4, 2, 1,
            // 0.5, and so on, until the speed is under 0.1.
            rb.AddForce(-rb.velocity/2f, ForceMode.VelocityChange);
        }else if(rb.velocity.magnitude < 0.1 && verticalInput == 0 && horizontalInput == 0 && currentCondition != HunterStates.blocking && currentCondition != HunterStates.rolling){
            // Once nearly still, the body is frozen so it cannot drift. Blocking and rolling are
            // excluded because they manage their own constraints and velocity.
            rb.constraints = RigidbodyConstraints.FreezeAll;
        }else{
            rb.constraints = RigidbodyConstraints.FreezeRotation;
        }

        if(currentCondition == HunterStates.rolling){
            // Keeps the roll at exactly rollSpeed and forces its x direction to the facing side.
            // Velocity (-3,0,4) normalizes to (-0.6,0,0.8), which becomes (0.6,0,0.8)*rollSpeed
            // when facing right.
            Vector3 normalizedRbVelocity = rb.velocity.normalized;
            if(isFacingLeft){
                normalizedRbVelocity.x = Mathf.Abs(normalizedRbVelocity.x) * -1.0f;
            }else {
                normalizedRbVelocity.x = Mathf.Abs(normalizedRbVelocity.x);
            }
            Vector3 rollingMovement = normalizedRbVelocity * rollSpeed;
            rb.velocity = rollingMovement;


        }


        Vector3 verticalMovement = transform.forward * verticalInput;
        Vector3 horizontalMovement = transform.right * horizontalInput;
        // Normalizing stops diagonal input from being faster than straight input. The scale of 30
        // is the force applied each step.
        Vector3 finalMovement = (verticalMovement + horizontalMovement).normalized;

        finalMovement *= 30;

        // The lines below take the larger magnitude of x and z, not the vector length. (-3,_,2)
        // gives 3, and (4,_,4) gives 4 rather than 5.66.
        float maxValue = Mathf.Max(rb.velocity.x, rb.velocity.z);

        float minValue = Mathf.Min(rb.velocity.x, rb.velocity.z);

        float velocity = Mathf.Abs(minValue) > Mathf.Abs(maxValue) ? minValue : maxValue;
        velocity = Mathf.Abs(velocity);


        if (velocity < 0.1)
        {
            animator.SetBool("IsMoving", false);
        }
        else
        {
            animator.SetBool("IsMoving", true);
        }

        animator.SetFloat("HorizontalSpeed", rb.velocity.x);

        // Input force is added only while below movementSpeed and in the normal state, so rolling,
        // blocking and attacking ignore movement input.
        if(velocity < movementSpeed && velocity > -movementSpeed && currentCondition == HunterStates.normal){
            rb.AddForce(finalMovement, ForceMode.Force);
        }


    }


    //Enacts the dodging mechanic 
    IEnumerator Roll(Vector3 movement)       
    {
         
         

        // The impulse starts the roll, then FixedUpdate holds its speed while the state stays
        // rolling.
        Vector3 rollForce = movement * rollSpeed; 
        rb.AddForce(rollForce, ForceMode.Impulse); 
        animator.SetBool("Rolling", true);
        currentCondition = HunterStates.rolling; 

        //enemy will go through the player while rolling 
        physicsCollider.excludeLayers = LayerMask.GetMask("Enemy");
        
        yield return new WaitForSeconds(rollDuration); 

        
        animator.SetBool("Rolling", false);
        // Only resets to normal if nothing else changed the state during the roll, such as holding
        // block.
        if (currentCondition == HunterStates.rolling)
        {
            currentCondition = HunterStates.normal; 
        }
        physicsCollider.excludeLayers = LayerMask.GetMask("Nothing");
        // rollCD blocks a new roll in Update until rollCooldown has passed after the roll ends.
        rollCD = true; 
        yield return new WaitForSeconds(rollCooldown);
        rollCD = false; 
        
    }

    /// <summary>
    /// A fixed-length block: it holds the blocking state for blockDuration, then sets blockCD for
    /// blockCooldown.
    /// </summary>
    IEnumerator Block() 
    {

        rb.velocity = new Vector3(0,0,0); //you cant move while blocking, prevents awkward animations 
        animator.SetBool("Blocking", true);
        currentCondition = HunterStates.blocking;

        yield return new WaitForSeconds(blockDuration);

        currentCondition = HunterStates.normal;
        animator.SetBool("Blocking", false);
        blockCD = true; 
        yield return new WaitForSeconds(blockCooldown);
        blockCD = false; 

    }

    /// <summary>
    /// Re-enables attacking once duration seconds have passed.
    /// </summary>
    public IEnumerator AttackBlock(float duration){

        yield return new WaitForSeconds(duration);
        canAttack = true; 

    }

    public void StopPlayerWhileAttacking() 
    {
        // The attacking state stops FixedUpdate from applying input force until something sets the
        // state back to normal.
        currentCondition = HunterStates.attacking;
        rb.velocity = new Vector3(0,0,0); //you cant move while attacking, prevents awkward animations 
    }

    public override void ApplyMovementModifier(float modifier)
    {
        movementSpeedModifier = modifier;
        // For example, topSpeed 5 with modifier 0.5 gives movementSpeed 2.5.
        // RemoveMovementModifier restores topSpeed but leaves movementSpeedModifier at its last
        // value.
        movementSpeed = topSpeed * movementSpeedModifier;
    }

    public override void RemoveMovementModifier()
    {
        movementSpeed = topSpeed;
    }

    /// <summary>
    /// Reports held input, not actual motion, so it can differ from the animator's IsMoving flag,
    /// which uses velocity.
    /// </summary>
    public bool IsMoving(){
        float horizontalInput = UserInput.Singleton.horizontalMovement;
        float verticalInput = UserInput.Singleton.verticalMovement;

        return horizontalInput != 0.0f || verticalInput != 0.0f;
    }

    public bool IsAlive(){
        return isPlayerAlive;
    }

    public override void Kill()
    {
        isPlayerAlive = false;
        this.dead = true;

        // Disable the player's collider and sprite
        GetComponent<Collider>().enabled = false;
        SpriteRenderer spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        if (spriteRenderer != null)
        {
            spriteRenderer.enabled = false;
        }

        StartCoroutine(FadeOutAndLoadGameOver());
    }

    private IEnumerator FadeOutAndLoadGameOver()
    {
        // If no FadeEffect exists in the scene, the coroutine ends without loading GameOver.
        FadeEffect fadeEffect = FindObjectOfType<FadeEffect>();
        if (fadeEffect != null)
        {
            yield return StartCoroutine(fadeEffect.FadeOut());
            Cursor.visible = true;
            SceneManager.LoadScene("GameOver");
        }
    }

    protected override void UpdateFacingDirection(){
        // Facing is frozen while blocking or invincible. Zero input keeps the last facing.
        if (currentCondition == HunterStates.blocking || currentCondition == HunterStates.invincible) return;
        if (UserInput.Singleton.horizontalMovement < 0)
        {
            isFacingLeft = true;
        }
        else if (UserInput.Singleton.horizontalMovement > 0)
        {
            isFacingLeft = false;
        }

        // Update animator with the facing direction
        if (animator != null)
        {
            animator.SetBool("IsLeft", isFacingLeft);
        }
    }

    /// <summary>
    /// Timeline: perfectBlock is true for perfectBlockDuration, then canPerfectBlock is false for
    /// perfectBlockCD, after which a new hold can open the window again.
    /// </summary>
    private IEnumerator EnablePerfectBlock()
    {
        perfectBlock = true;
        yield return new WaitForSeconds (perfectBlockDuration);
        perfectBlock = false;
        canPerfectBlock = false;
        yield return new WaitForSeconds(perfectBlockCD);
        canPerfectBlock = true;

    }

    public void SetEquippedWeapon(Weapon weapon){
        eqippedWeapon = weapon; 
    }
}
