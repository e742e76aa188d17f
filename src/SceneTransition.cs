/*
 * Loads the scene named in gameSceneName when StartNewScene is called, such as from a button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneTransition : MonoBehaviour
{
    public string gameSceneName = "";

    public void StartNewScene()
    {
        SceneManager.LoadScene(gameSceneName);
    }
}
