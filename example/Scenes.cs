// Stand-in for the editor's scene files (which are not written): the scenes laid out in code.
using System.Collections.Generic;
using DungeonLevels;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The scenes the editor would hold, laid out in code, registered in build order: 0 MainMenu,
/// 1 Intro, 2 Main Scene, 3 GameOver.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        if (LocalizationSettings.AvailableLocales.Locales.Count == 0)
        {
            LocalizationSettings.AvailableLocales.Locales.Add(new Locale("English"));
            LocalizationSettings.AvailableLocales.Locales.Add(new Locale("Hebrew"));
        }
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("Intro", Intro);
        Engine.AddScene("Main Scene", MainScene.Layout);
        Engine.AddScene("GameOver", GameOver);
    }

    public static void MainMenu()
    {
        Node("EventSystem").AddComponent<EventSystem>();
        Node("SceneTransitionData").AddComponent<SceneTransitionData>();
        var localization = Node("Localization").AddComponent<Localization>();
        UserInput userInput = UserInput(Node("UserInput"));
        userInput.sceneNeedsMouseAsBackup = true;
        Node("SetDefaultResolution").AddComponent<SetDefaultResolution>();

        Transform canvas = Ui("Canvas", null, 1920, 1080).transform;
        var menu = Node("MenuManager").AddComponent<MenuManager>();
        GameObject title = Ui("TitlePanel", canvas);
        GameObject settings = Ui("SettingsPanel", canvas);
        GameObject controls = Ui("ControlsPanel", canvas);
        GameObject credits = Ui("CreditsPanel", canvas);
        GameObject advanced = Ui("AdvancedSettingsPanel", canvas);

        Text("TitleText", title.transform, "The Hunter");
        var play = Button("PlayButton", title.transform, "Play");
        var transition = play.gameObject.AddComponent<SceneTransition>();
        transition.gameSceneName = "Intro";
        play.onClick.AddListener(transition.StartNewScene);
        PanelButton(menu, "SettingsButton", title.transform, "Settings");
        PanelButton(menu, "ControlsButton", title.transform, "Controls");
        PanelButton(menu, "CreditsButton", title.transform, "Credits");
        var quit = Button("QuitButton", title.transform, "Quit");
        quit.onClick.AddListener(quit.gameObject.AddComponent<QuitGame>().QuitGameApplication);

        Text("SettingsTitle", settings.transform, "Settings");
        var dropdown = Ui("LanguageDropdown", settings.transform).AddComponent<TMP_Dropdown>();
        localization.languageDropdown = dropdown;
        var advancedButton = PanelButton(menu, "AdvancedSettingsButton", settings.transform, "Advanced Settings");
        PanelButton(menu, "BackButton", settings.transform, "Back");

        var oneHanded = Button("OneHandedButton", controls.transform, "One-Handed", userInput.SetOneHandedControls);
        Button("TwoHandedButton", controls.transform, "Two-Handed", userInput.SetTwoHandedControls);
        Set(userInput, "controlsText", Text("ControlsText", controls.transform, ""));
        PanelButton(menu, "BackButton", controls.transform, "Back");

        Text("CreditsText", credits.transform, "Credits");
        var creditsBack = PanelButton(menu, "BackButton", credits.transform, "Back");

        Text("AdvancedSettingsTitle", advanced.transform, "Advanced Settings");
        var advancedBack = PanelButton(menu, "BackButton", advanced.transform, "Back");

        Set(menu, "menuPanels", new[] { title, settings, controls, credits, advanced });
        Set(menu, "firstSelectedButtons", new[] { play, advancedButton, oneHanded, creditsBack, advancedBack });
    }

    /// <summary>A button that asks the menu manager for its panel, as the scene's click event does.</summary>
    private static Button PanelButton(MenuManager menu, string name, Transform panel, string label)
    {
        Button button = Button(name, panel, label);
        button.onClick.AddListener(() => menu.ActivatePanel(button));
        return button;
    }

    public static void Intro()
    {
        Transform canvas = Ui("Canvas", null, 1920, 1080).transform;
        var sceneText = Node("SceneText").AddComponent<SceneText>();
        string[] lines =
        {
            "The dead do not rest in this valley.",
            "Something feeds on them in the dark.",
            "The hunter walks out at dusk.",
        };
        var texts = new TextMeshProUGUI[lines.Length];
        for (int i = 0; i < lines.Length; i++)
        {
            texts[i] = Text("IntroLine" + (i + 1), canvas, lines[i], false);
            texts[i].color = new Color(1f, 1f, 1f, 0f);
        }
        sceneText.textObjects = texts;
        sceneText.fadeImage = Image("FadeImage", canvas, "Black");
        sceneText.fadeImage.color = new Color(0f, 0f, 0f, 0f);

        Button tip = Button("LoadingTipButton", canvas, "");
        ((RectTransform)tip.transform).sizeDelta = new Vector2(500, 60);
        var tipText = tip.GetComponentInChildren<TextMeshProUGUI>();
        tipText.text = "Tip: pick herbs along the way and mix them at the crafting table.";
        var autoSize = tipText.gameObject.AddComponent<AutoSizeText>();
        autoSize.uiText = tipText;
        autoSize.uiButton = tip;
    }

    public static void GameOver()
    {
        Node("EventSystem").AddComponent<EventSystem>();
        Transform canvas = Ui("Canvas", null, 1920, 1080).transform;
        Text("GameOverText", canvas, "Game Over");
        var mainMenu = Button("MainMenuButton", canvas, "Main Menu");
        mainMenu.onClick.AddListener(mainMenu.gameObject.AddComponent<MainMenuReturn>().MainMenu);
        var quit = Button("QuitButton", canvas, "Quit");
        quit.onClick.AddListener(quit.gameObject.AddComponent<QuitGame>().QuitGameApplication);
        FadeScreen(canvas);
    }

    /// <summary>A full-screen black image that fades away when the scene starts.</summary>
    public static FadeEffect FadeScreen(Transform canvas)
    {
        GameObject go = Ui("FadeScreen", canvas, 1920, 1080);
        go.AddComponent<Image>().sprite = Sprite("Black");
        var fade = go.AddComponent<FadeEffect>();
        fade.fadeType = FadeEffect.FadeType.FadeIn;
        fade.imagesToDisplay = new List<Image>();
        return fade;
    }
}
