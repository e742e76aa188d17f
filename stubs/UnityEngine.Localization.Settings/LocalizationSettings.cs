// Stand-in for the Unity Localization package (not the package): the available locales, in the
// order the host lists them, and the selected one. Initialization is done at once.
using System.Collections.Generic;

namespace UnityEngine.Localization.Settings
{
    public class LocalesProvider
    {
        public List<Locale> Locales { get; } = new List<Locale>();
    }

    public static class LocalizationSettings
    {
        /// <summary>Already done: a coroutine yielding it goes on at once.</summary>
        public static object InitializationOperation { get; } = new object();

        public static LocalesProvider AvailableLocales { get; } = new LocalesProvider();

        public static Locale SelectedLocale { get; set; }
    }
}
