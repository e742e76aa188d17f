/*
 * Shows one menu panel at a time and gives keyboard or gamepad focus to that panel's first button.
 * menuPanels and firstSelectedButtons are parallel arrays matched by index. A button click picks
 * the panel by the clicked button's GameObject name.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    [SerializeField]
    private GameObject[] menuPanels; // 0 = Title/main, 1 = Settings, 2 = Controls, 3 = Credits, 4 = Advanced Settings
    [SerializeField]
    private Button[] firstSelectedButtons; // 0 = Title/main, 1 = Settings, 2 = Controls, 3 = Credits, 4 = Advanced Settings

    private GameObject activePanel;

    private void Start()
    {
        SetActivePanel(menuPanels[0]);
    }

    private void SetActivePanel(GameObject panel)
    {
        foreach (GameObject menu in menuPanels)
        {
            menu.SetActive(false);
        }

        panel.SetActive(true);
        activePanel = panel;
        SetFirstSelectedButton(activePanel);
    }

    private void SetFirstSelectedButton(GameObject panel)
    {
        // IndexOf returns -1 for a panel not in the array. A button array shorter than the panel
        // array leaves the later panels with no focused button.
        int panelIndex = System.Array.IndexOf(menuPanels, panel);
        if (panelIndex >= 0 && panelIndex < firstSelectedButtons.Length)
        {
            firstSelectedButtons[panelIndex].Select();
        }
    }

    //Activate specific panel through button clicks
    public void ActivatePanel(Button button)
    {
        if (button.name == "SettingsButton")
        {
            SetActivePanel(menuPanels[1]);
        }
        if (button.name == "ControlsButton")
        {
            SetActivePanel(menuPanels[2]);
        }
        if (button.name == "CreditsButton")
        {
            SetActivePanel(menuPanels[3]);
        }
        if (button.name == "AdvancedSettingsButton")
        {
            SetActivePanel(menuPanels[4]);
        }
        // Back returns from Advanced Settings (4) to Settings (1); from any other panel it returns
        // to the title panel (0).
        if (button.name == "BackButton" && activePanel == menuPanels[4])
        {
            SetActivePanel(menuPanels[1]);
        } else if (button.name == "BackButton")
        {
            SetActivePanel(menuPanels[0]);
        }
    }
}
