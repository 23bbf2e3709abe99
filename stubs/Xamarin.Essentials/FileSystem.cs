// Stands in for Xamarin.Essentials.FileSystem: the app's cache folder is a real folder, "cache" under the data
// folder (VALDAVEX_DATA_DIR, see DataFolder).
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string CacheDirectory
        {
            get
            {
                var dir = Path.Combine(DataFolder.Path, "cache");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }
}
