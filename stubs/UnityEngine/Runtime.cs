// Stand-in for the Unity engine (not the engine): time, the log, the old input calls, the screen,
// the application, the cursor and the inspector attributes, kept as plain values.
using System;
using System.Linq;
using UnityEngine.InputSystem;

namespace UnityEngine
{
    public static class Time
    {
        private const double FrameSeconds = 1.0 / 60.0;
        internal static double timeValue;
        private static double unscaledValue;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledTime => (float)unscaledValue;

        internal static void BeginFrame()
        {
            // Every frame lasts exactly a sixtieth of a second times timeScale, unlike Unity,
            // which measures the real time since the last frame.
            deltaTime = (float)(FrameSeconds * timeScale);
            timeValue += FrameSeconds * timeScale;
            unscaledValue += FrameSeconds;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = 0f;
            timeValue = 0;
            unscaledValue = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message?.ToString() ?? "Null");
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + (message?.ToString() ?? "Null"));
        }

        public static void LogException(Exception exception)
        {
            // Only the first line of the stack trace is printed, where Unity logs the whole trace
            // with the exception.
            string where = exception.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? "";
            Console.WriteLine("Error: " + exception.GetType().Name + ": " + exception.Message + " " + where);
        }
    }

    public enum KeyCode
    {
        G,
        O,
        V,
    }

    /// <summary>The old input calls, reading the same keyboard and mouse as the input system.</summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return InputSystem.InputSystem.Control(key.ToString().ToLowerInvariant()).wasPressedThisFrame;
        }

        public static bool anyKeyDown => InputSystem.InputSystem.Controls.Any(c => c.wasPressedThisFrame);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static bool fullScreen { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The new size applies at once, whereas Unity switches resolution only when the
            // current frame ends.
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host ends when it sees it.</summary>
        public static bool isQuitting { get; internal set; }

        public static void Quit()
        {
            // This only sets the flag, where a Unity player shuts itself down.
            isQuitting = true;
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined,
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped here; Unity shows it in the inspector.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}
