using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's loop: opens a scene, then runs the typed input lines, each for at least one frame of
/// 1/60 s, and prints what would be on screen.
/// </summary>
public static class Play
{
    /// <summary>Starts afresh in that scene and runs its first frame, so its scripts have started.</summary>
    public static void Start(string scene)
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(scene);
        Frames(1);
    }

    /// <summary>
    /// Runs one line: CONTROL[+CONTROL...] [N], wait N, click NAME, select NAME, choose NAME INDEX
    /// or show [WORD].
    /// </summary>
    public static void Line(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "wait";
        string rest = string.Join(" ", words.Skip(1));
        switch (command)
        {
            case "wait":
                Frames(words.Length > 1 && int.TryParse(words[1], out int n) ? n : 1);
                break;
            case "click":
                OnObject(rest, go => EventSystem.current.Click(go));
                break;
            case "select":
                OnObject(rest, go => EventSystem.current.SetSelectedGameObject(go));
                break;
            case "choose" when words.Length > 2 && int.TryParse(words[^1], out int index):
                OnObject(string.Join(" ", words.Skip(1).SkipLast(1)), go => go.GetComponent<TMP_Dropdown>().value = index);
                break;
            case "show":
                Frames(1);
                Show(rest);
                break;
            default:
                Hold(command.Split('+'), words.Length > 1 && int.TryParse(words[1], out int frames) ? frames : 1, line);
                break;
        }
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count && !Application.isQuitting; i++)
        {
            Engine.RunFrame();
        }
    }

    private static void OnObject(string name, Action<GameObject> act)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            Console.WriteLine("No active object named '" + name + "'.");
            return;
        }
        act(go);
        Frames(1);
    }

    private static void Hold(string[] controls, int frames, string line)
    {
        if (controls.Any(c => InputSystem.Control(c) == null))
        {
            Console.WriteLine("Unknown line: " + line);
            return;
        }
        foreach (string control in controls)
        {
            InputSystem.Press(control);
        }
        Frames(frames);
        foreach (string control in controls)
        {
            InputSystem.Release(control);
        }
    }

    /// <summary>The scene, screen, time and selection, then each thing drawn (only lines holding the word).</summary>
    public static void Show(string word = "")
    {
        GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
        var lines = new List<string>
        {
            SceneManager.GetActiveScene().name + " | " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full screen" : " windowed")
                + " | time scale " + Time.timeScale + " | selected " + (selected != null ? selected.name : "nothing"),
        };
        foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
        {
            string drawn = c switch
            {
                TMP_Text t when t.enabled => "\"" + t.text.Replace("\n", " / ") + "\" size " + t.fontSize + (t.isRightToLeftText ? " right to left" : "") + Alpha(t.color.a * t.crossFadeAlpha),
                Image i when i.enabled => "image " + Name(i.sprite) + " fill " + i.fillAmount.ToString("0.00") + " alpha " + i.color.a.ToString("0.00"),
                TMP_Dropdown d => "dropdown " + d.value,
                SpriteRenderer s when s.enabled => "sprite " + Name(s.sprite) + " at " + s.transform.position + " tilt " + Tilt(s.transform.rotation) + Facing(Root(s.transform)),
                ParticleSystem p => "particles at " + p.transform.position,
                _ => null,
            };
            if (drawn != null)
            {
                string owner = c is SpriteRenderer ? Root(c.transform).name : c.name;
                lines.Add(owner + ": " + drawn);
            }
        }
        foreach (string line in lines.Where(l => l.Contains(word, StringComparison.OrdinalIgnoreCase)))
        {
            Console.WriteLine(line);
        }
    }

    /// <summary>Which way a character's sprite is turned, as its animator's IsLeft would flip it.</summary>
    private static string Facing(Transform root) => root.GetComponent<Character>() is Character c ? (c.isFacingLeft ? " facing left" : " facing right") : "";

    private static string Alpha(float alpha) => alpha < 0.995f ? " alpha " + alpha.ToString("0.00") : "";

    private static string Name(Sprite sprite) => sprite != null ? sprite.name : "none";

    private static Transform Root(Transform t) => t.parent == null ? t : Root(t.parent);

    /// <summary>The turn about the x axis, in whole degrees.</summary>
    private static string Tilt(Quaternion q) => Math.Round(2 * Math.Atan2(q.x, q.w) * 180 / Math.PI).ToString();
}
