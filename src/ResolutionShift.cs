/*
 * Cycles the window through four fixed resolutions on V and toggles fullscreen on G, applying both
 * through updateScreenRatio after each key press; a second copy of the component destroys itself
 * in Awake so Singleton keeps the first.
 */
using UnityEngine;

public class ResolutionShift : MonoBehaviour
{
    public static ResolutionShift Singleton { get; private set; }
    private bool fullscreen;
    private int resolutionState;

    private void Awake()
    {
        // Singleton mechanism
        if (Singleton != null && Singleton != this)
        {
            Destroy(this);
        }
        else
        {
            Singleton = this;
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.V))
        {
            resolutionState++;
            updateScreenRatio();
        }
        if (Input.GetKeyDown(KeyCode.G))
        {
            fullscreen = !fullscreen;
            // Reapplies the current resolution so only the fullscreen flag changes.
            updateScreenRatio();
        }
    }
    
    private void updateScreenRatio()
    {
        // Wraps the ever-growing counter into the four cases, e.g. five V presses give 5 % 4 = 1,
        // so 640x480.
        int state = resolutionState % 4;
        Debug.Log(state.ToString() + "   " + fullscreen.ToString());
        switch (state)
        {
            case 0:
                // Works out to 2560x1080.
                Screen.SetResolution(16*160, 9*120, fullscreen);
                break;
            case 1:
                Screen.SetResolution(640, 480, fullscreen);
                break;
            case 2:
                Screen.SetResolution(165*12, 10*120, fullscreen);
                break;
            case 3:
                Screen.SetResolution(3440, 1440, fullscreen);
                break;
        }
        
    }

}
