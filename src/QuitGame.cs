/*
 * Closes the application when its method is called, such as from a button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class QuitGame : MonoBehaviour
{
    public void QuitGameApplication()
    {
        Application.Quit();
    }
}
