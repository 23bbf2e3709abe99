// Stands in for the phone's camera roll, camera and file browser shared by Plugin.Media and Plugin.FilePicker:
// the file "the user takes or picks" is the one named by the environment variable VALDAVEX_PICK_FILE; when it is
// unset the user cancels. The chosen file is copied into the app's cache folder (under the data folder named by
// VALDAVEX_DATA_DIR, default <temp>/valdavex-data), as the phone hands the app its own copy.
using System;
using System.IO;

namespace Plugins
{
    internal static class DeviceFiles
    {
        public const string PickFileVariable = "VALDAVEX_PICK_FILE";

        public static string DataFolder
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("VALDAVEX_DATA_DIR");
                if (string.IsNullOrWhiteSpace(dir))
                    dir = Path.Combine(Path.GetTempPath(), "valdavex-data");
                return dir;
            }
        }

        /// <summary>The file the user would choose, or null when the user cancels.</summary>
        public static string Chosen
        {
            get
            {
                var file = Environment.GetEnvironmentVariable(PickFileVariable);
                return string.IsNullOrWhiteSpace(file) ? null : file;
            }
        }

        /// <summary>Copies the chosen file to cache/<paramref name="folder"/>/<paramref name="name"/> and returns the copy's path.</summary>
        public static string CopyToCache(string source, string folder, string name)
        {
            var dir = Path.Combine(DataFolder, "cache");
            if (!string.IsNullOrWhiteSpace(folder))
                dir = Path.Combine(dir, folder);
            Directory.CreateDirectory(dir);

            var target = Path.Combine(dir, string.IsNullOrWhiteSpace(name) ? Path.GetFileName(source) : name);
            // A second picture under a name already taken gets a numbered name (photo_1.jpg), so an
            // earlier picture the app still holds is not overwritten.
            var stem = Path.GetFileNameWithoutExtension(target);
            for (int i = 1; File.Exists(target) && !string.Equals(Path.GetFullPath(source), Path.GetFullPath(target), StringComparison.Ordinal); i++)
                target = Path.Combine(dir, stem + "_" + i + Path.GetExtension(target));
            if (!string.Equals(Path.GetFullPath(source), Path.GetFullPath(target), StringComparison.Ordinal))
                File.Copy(source, target, true);
            return target;
        }
    }
}
