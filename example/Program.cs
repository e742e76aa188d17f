using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: does what Unity and the scene files would do. Opens MainMenu, or the scene named
/// first on the command line, then plays the input lines read from standard input until they end
/// or the game quits.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Play.Start(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            Play.Line(line);
        }
    }
}
