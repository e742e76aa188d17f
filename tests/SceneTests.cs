using System;
using System.IO;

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

    protected static void Lines(params string[] lines)
    {
        foreach (string line in lines)
        {
            Play.Line(line);
        }
    }
}
