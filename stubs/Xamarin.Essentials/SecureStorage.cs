// Stands in for Xamarin.Essentials.SecureStorage (the phone's key store): values persisted in securestorage.json in
// the data folder (VALDAVEX_DATA_DIR, see DataFolder), shared by every App instance using that folder.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        static readonly SettingsFile file = new SettingsFile("securestorage.json");

        public static Task<string> GetAsync(string key) => Task.FromResult(file.Get(key));

        public static Task SetAsync(string key, string value)
        {
            file.Set(key, value);
            return Task.CompletedTask;
        }

        public static bool Remove(string key)
        {
            var had = file.Get(key) != null;
            file.Remove(key);
            return had;
        }
    }
}
