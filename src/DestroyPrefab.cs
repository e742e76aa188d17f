using UnityEngine;

public class DestroyPrefab : MonoBehaviour
{
    public void DestroyParent()
    {
        // This removes the whole object the component is on, not a parent.
        Destroy(gameObject); // Destroy the object this component is attached to
    }
}
