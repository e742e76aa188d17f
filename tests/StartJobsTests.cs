/*
 * Plays MainMenu, Intro, Main Scene and GameOver through input lines and checks which panels show,
 * the chosen locale, texts, the active scene, the time scale and the screen mode. Each test starts
 * its own scene with Play.Start. IntoTheGame takes a started menu through the intro into the
 * level, and ShownPanels reads which menu panels are active.
 */
using System;
using System.Linq;
using DungeonLevels;
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 1-6, played from the start through the example's scenes and input lines.
/// </summary>
public class StartJobsTests : SceneTests
{
    /// <summary>
    /// Returns the active panels in this fixed order. An inactive panel is left out.
    /// </summary>
    private static string[] ShownPanels() =>
        new[] { "TitlePanel", "SettingsPanel", "ControlsPanel", "CreditsPanel", "AdvancedSettingsPanel" }
            .Where(name => GameObject.Find(name) != null).ToArray();

    /// <summary>Play, then past the intro's delay, its three lines and the press that leaves it.</summary>
    private static void IntoTheGame()
    {
        // After the intro's delay, the first three presses each show a line and the fourth leaves
        // for the level.
        Lines("click PlayButton", "wait 250", "space", "wait 70", "space", "wait 70", "space", "wait 70", "space", "wait 70");
    }

    [Fact]
    public void MainMenuShowsOnePanelAtATimeAndBackReturnsOneLayer()
    {
        Play.Start("MainMenu");
        Assert.Equal(new[] { "TitlePanel" }, ShownPanels());

        // Back returns one layer at a time: Advanced to Settings, then Settings to Title.
        Lines("click SettingsButton");
        Assert.Equal(new[] { "SettingsPanel" }, ShownPanels());
        Lines("click AdvancedSettingsButton");
        Assert.Equal(new[] { "AdvancedSettingsPanel" }, ShownPanels());
        Lines("click BackButton");
        Assert.Equal(new[] { "SettingsPanel" }, ShownPanels());
        Lines("click BackButton");
        Assert.Equal(new[] { "TitlePanel" }, ShownPanels());

        Lines("click ControlsButton");
        Assert.Equal(new[] { "ControlsPanel" }, ShownPanels());
        Lines("click BackButton", "click CreditsButton");
        Assert.Equal(new[] { "CreditsPanel" }, ShownPanels());
        Lines("click BackButton");
        Assert.Equal(new[] { "TitlePanel" }, ShownPanels());
    }

    [Fact]
    public void HebrewSwitchesTheLocaleTheControlsListAndTheSwordInTheGame()
    {
        Play.Start("MainMenu");
        // Choosing index 1 selects Hebrew, and the game's log gains a line that reads 1 once
        // trimmed.
        Lines("click SettingsButton", "choose LanguageDropdown 1");
        Assert.Equal("Hebrew", LocalizationSettings.SelectedLocale.name);
        Assert.Contains("1", log.ToString().Split('\n').Select(l => l.Trim()));

        Lines("click BackButton", "click ControlsButton", "click OneHandedButton");
        Assert.StartsWith("<u><b>שליטה ביד אחת", Text("ControlsText"));
        Assert.True(GameObject.Find("ControlsText").GetComponent<TMP_Text>().isRightToLeftText);

        // English is chosen and then Hebrew again before Play, so the level starts in Hebrew and
        // the first bag cell shows the Hebrew item name.
        Lines("click BackButton", "click SettingsButton", "choose LanguageDropdown 0");
        Assert.Equal("English", LocalizationSettings.SelectedLocale.name);
        Lines("choose LanguageDropdown 1", "click BackButton");
        IntoTheGame();

        Assert.Equal("חֶרֶב", PlayerCharacter.Singleton.inventory.items[0][0].itemName);
    }

    [Fact]
    public void TwoHandedControlsShowTheirListAndAttackWithTheMouseInTheGame()
    {
        Play.Start("MainMenu");
        Lines("click ControlsButton", "click TwoHandedButton");
        Assert.StartsWith("<u><b>Two-Handed Controls", Text("ControlsText"));
        Lines("click OneHandedButton");
        Assert.StartsWith("<u><b>One-Handed Controls", Text("ControlsText"));
        Lines("click TwoHandedButton", "click BackButton");
        IntoTheGame();

        // The ghoul stands in reach on the side the hunter faces.
        var ghoul = GameObject.Find("Ghoul").GetComponent<AdultGhoulMovement>();
        // The ghoul is placed 0.8 to the hunter's left.
        ghoul.transform.position = PlayerCharacter.Singleton.transform.position + new Vector3(-0.8f, 0, 0);
        // With two-handed controls chosen, space leaves the ghoul at 100 and the left mouse button
        // takes it to 70.
        Lines("space", "wait 20");
        Assert.Equal(100f, ghoul.currentHealth);
        Lines("leftButton", "wait 20");
        Assert.Equal(70f, ghoul.currentHealth);
    }

    [Fact]
    public void PlayGoesThroughTheIntroLinesIntoTheLevelWhichFadesIn()
    {
        Play.Start("MainMenu");
        Lines("click PlayButton", "wait 100");
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        TMP_Text tip = GameObject.Find("LoadingTipButtonLabel").GetComponent<TMP_Text>();
        // The loading tip's label must have a font size under 20 and fit within 500 by 60.
        Assert.True(tip.fontSize < 20 && tip.preferredWidth <= 500 && tip.preferredHeight <= 60);

        // Before the delay has passed a press shows nothing.
        Lines("space", "wait 150");
        Assert.Null(GameObject.Find("IntroLine1"));
        // Each press shows the next intro line at full opacity, and the scene stays Intro.
        for (int line = 1; line <= 3; line++)
        {
            Lines("space", "wait 70");
            Assert.NotNull(GameObject.Find("IntroLine" + line));
            Assert.Equal(1f, GameObject.Find("IntroLine" + line).GetComponent<TMP_Text>().color.a);
        }
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);

        // The fourth press loads Main Scene with the fade screen over half opaque. After 70 more
        // waits it is clear, and the log holds no "Error".
        Lines("space", "wait 70");
        Assert.Equal("Main Scene", SceneManager.GetActiveScene().name);
        Assert.True(GameObject.Find("FadeScreen").GetComponent<Image>().color.a > 0.5f);
        Lines("wait 70");
        Assert.Equal(0f, GameObject.Find("FadeScreen").GetComponent<Image>().color.a);
        Assert.DoesNotContain("Error", log.ToString());
    }

    [Fact]
    public void QuitEndsTheGameAndGameOverReturnsToTheMenuWithTimeRunning()
    {
        Play.Start("MainMenu");
        Lines("click QuitButton");
        Assert.True(Application.isQuitting);

        Play.Start("GameOver");
        Lines("click QuitButton");
        Assert.True(Application.isQuitting);

        Play.Start("GameOver");
        // The time scale is forced to 0 first, so the last assert shows MainMenuButton sets it
        // back to 1.
        Time.timeScale = 0f;
        Lines("click MainMenuButton", "wait");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheMenuSetsTheDefaultResolutionAndVAndGChangeItInTheLevel()
    {
        // Starting from 1024 by 768 windowed shows that MainMenu itself applies 1920 by 1080 full
        // screen.
        Screen.SetResolution(1024, 768, false);
        Play.Start("MainMenu");
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));

        Play.Start("Main Scene");
        // In the level, v gives 640 by 480 windowed here, and g then switches to full screen
        // without changing the size.
        Lines("v");
        Assert.Equal((640, 480, false), (Screen.width, Screen.height, Screen.fullScreen));
        Lines("g");
        Assert.Equal((640, 480, true), (Screen.width, Screen.height, Screen.fullScreen));
    }

    [Fact]
    public void VStepsRoundFourResolutionsKeepingTheFullScreenChoice()
    {
        Play.Start("Main Scene");
        Lines("g");
        // With full screen set by g, five v presses go 640 by 480, 1980 by 1200, 3440 by 1440,
        // 2560 by 1080 and back to 640 by 480, staying full screen throughout.
        foreach ((int width, int height) in new[] { (640, 480), (1980, 1200), (3440, 1440), (2560, 1080), (640, 480) })
        {
            Lines("v");
            Assert.Equal((width, height, true), (Screen.width, Screen.height, Screen.fullScreen));
        }
    }
}
