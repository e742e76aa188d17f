/*
 * Holds one shared level angle that other scripts read through a static instance, and reloads the
 * active scene when O is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AngleManager : MonoBehaviour
{
    public static AngleManager Singleton { get; private set; }

    [SerializeField] public float levelAngle;

    private void Awake()
    {
        if (Singleton != null && Singleton != this)
        {
            // A second instance removes only this component, not its GameObject, so the first one
            // stays shared.
            Destroy(this);
        }
        else
        {
            Singleton = this;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.O)) //test restart feature
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
