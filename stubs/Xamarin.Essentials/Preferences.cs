// Stands in for Xamarin.Essentials.Preferences: the app's settings, persisted in preferences.json in the data folder
// (VALDAVEX_DATA_DIR, see DataFolder) and shared by every App instance using that folder.
using System.Globalization;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly SettingsFile file = new SettingsFile("preferences.json");

        public static string Get(string key, string defaultValue) => file.Get(key) ?? defaultValue;

        public static bool Get(string key, bool defaultValue) =>
            bool.TryParse(file.Get(key), out var value) ? value : defaultValue;

        public static void Set(string key, string value)
        {
            if (value == null)
                file.Remove(key);
            else
                file.Set(key, value);
        }

        public static void Set(string key, bool value) => file.Set(key, value.ToString(CultureInfo.InvariantCulture));
    }
}
