/*
 * Applies a set width, height and fullscreen mode at start; by default 1920×1080 fullscreen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SetDefaultResolution : MonoBehaviour
{
    public int pixelHeight = 1080;
    public int pixelWidth = 1920;
    public bool fullscreen = true;

	void Start()
	{
		Screen.SetResolution(pixelWidth, pixelHeight, fullscreen);
	}
}
