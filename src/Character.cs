using UnityEngine;

/// <summary>
/// Base of every character: its animator, its physics collider, its movement speed and the way it
/// faces.
/// </summary>
public class Character : MonoBehaviour
{
    [SerializeField]
    protected float movementSpeed;

    public bool isFacingLeft;

    protected Animator animator;
    protected CapsuleCollider physicsCollider;

    private Vector3 lastPosition;

    protected void Start()
    {
        animator = GetComponent<Animator>();
        physicsCollider = GetComponent<CapsuleCollider>();
        lastPosition = transform.position;
    }

    protected void Update()
    {
        UpdateFacingDirection();
    }

    /// <summary>
    /// Nothing is common to every character's physics step; PlayerCharacter moves in its own.
    /// </summary>
    protected void FixedUpdate()
    {
    }

    /// <summary>
    /// Faces the way the character moved along x since the last frame; no move keeps the facing.
    /// </summary>
    protected virtual void UpdateFacingDirection()
    {
        if (transform.position.x < lastPosition.x)
        {
            isFacingLeft = true;
        }
        else if (transform.position.x > lastPosition.x)
        {
            isFacingLeft = false;
        }
        lastPosition = transform.position;

        if (animator != null)
        {
            animator.SetBool("IsLeft", isFacingLeft);
        }
    }
}
