/*
 * Tracks three nested menu levels (pause, settings and advanced settings) through three flags, and
 * stops game time while the pause menu is open. ToggleMenu closes the deepest open level and
 * resumes time, or opens the pause menu when no level is open. The button handlers only move the
 * flags between levels and shift the selected button. They do not show or hide any panel
 * themselves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseController : MonoBehaviour
{
    public GameObject PauseMenu;
    public GameObject SettingsMenu;
    public GameObject AdvancedMenu;
    public Button SettingsButton;
    public Button AdvancedSettingsButton;
    public Button BackToMenuButton;
    public Button BackToSettingsButton;

    private bool menuActive;
    private bool inSettings;
    private bool inAdvancedSettings;

    void Start()
    {
        menuActive = false;
        inSettings = false;
        inAdvancedSettings = false;

        // Starting focus on the settings button gives keyboard or gamepad navigation a selection.
        SettingsButton.Select();
        SettingsButton.onClick.AddListener(SettingsOnClick);
        AdvancedSettingsButton.onClick.AddListener(AdvancedSettingsOnClick);
        BackToMenuButton.onClick.AddListener(SettingsBackButtonOnClick);
        BackToSettingsButton.onClick.AddListener(AdvancedBackButtonOnClick);
    }

    public void ToggleMenu()
    {
        // The handlers set one flag at a time, so this order finds the current level. Closing a
        // settings level hides only that panel and resumes time.
        if (inSettings)
        {
            Time.timeScale = 1f;
            SettingsMenu.SetActive(false);
            inSettings = false;
        }
        else if (inAdvancedSettings)
        {
            Time.timeScale = 1f;
            AdvancedMenu.SetActive(false);
            inAdvancedSettings = false;
        }
        else if (menuActive)
        {
            Time.timeScale = 1f;
            PauseMenu.SetActive(false);
            menuActive = false;
        }
        else
        {
            Time.timeScale = 0f;
            PauseMenu.SetActive(true);
            menuActive = true;

            // Restores focus each time the pause menu opens.
            SettingsButton.Select();
        }
    }

    public void SettingsOnClick()
    {
        inSettings = true;
        menuActive = false;

        BackToMenuButton.Select();
    }

    public void AdvancedSettingsOnClick()
    {
        inAdvancedSettings = true;
        inSettings = false;

        BackToSettingsButton.Select();
    }

    public void SettingsBackButtonOnClick()
    {
        inSettings = false;
        menuActive = true;

        SettingsButton.Select();
    }

    public void AdvancedBackButtonOnClick()
    {
        inAdvancedSettings = false;
        inSettings = true;

        BackToMenuButton.Select();
    }

    /// <summary>
    /// True while either settings level is open, even though menuActive is false then.
    /// </summary>
    public bool inAnySettings()
    {
        return inSettings || inAdvancedSettings;
    }
}
