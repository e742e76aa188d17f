using UnityEngine;

public class SpriteAngleScript : MonoBehaviour
{
    public Transform RotationPoint;

    void Awake()
    {
        if (RotationPoint != null) // rotate object around the pivot point
        {
            // Tilts the sprite by the level angle around the pivot's position instead of around
            // its own centre.
            transform.RotateAround(RotationPoint.position, Vector3.right, AngleManager.Singleton.levelAngle); //rotate sprites around the x axis
        }
        else
        {
            // Needs AngleManager's Awake to have run first.
            transform.Rotate(Vector3.right, AngleManager.Singleton.levelAngle); //rotate sprites around the x axis
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
