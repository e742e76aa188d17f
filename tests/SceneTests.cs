using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// What the tests that play scenes share: the English locale, the game's log caught, and the
/// typed input lines.
/// </summary>
public abstract class SceneTests : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    private readonly TextWriter console = Console.Out;

    protected SceneTests()
    {
        Localization.currentLocaleID = 0;
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Localization.currentLocaleID = 0;
    }

    protected static PlayerCharacter Player => PlayerCharacter.Singleton;

    /// <summary>The text of the active object of that name.</summary>
    protected static string Text(string name) => GameObject.Find(name).GetComponent<TMP_Text>().text;

    /// <summary>How many lines of the game's log hold that text.</summary>
    protected int Count(string text) => log.ToString().Split('\n').Count(l => l.Contains(text));

    protected static void Lines(params string[] lines)
    {
        foreach (string line in lines)
        {
            Play.Line(line);
        }
    }
}
