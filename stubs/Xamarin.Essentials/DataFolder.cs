// Part of the Xamarin.Essentials stand-in: the phone's app storage. Everything the stand-in keeps lives under the
// data folder named by the environment variable VALDAVEX_DATA_DIR (default <temp>/valdavex-data). SettingsFile is a
// small key/value file in JSON there, re-read whenever it changed on disk and written through on every change, so
// several App instances (or processes) using the same folder see the same values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    internal static class DataFolder
    {
        public static string Path
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("VALDAVEX_DATA_DIR");
                if (string.IsNullOrWhiteSpace(dir))
                    dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "valdavex-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }

    internal class SettingsFile
    {
        static readonly object gate = new object();

        readonly string fileName;
        string loadedPath;
        DateTime loadedStamp;
        long loadedLength;
        Dictionary<string, string> values = new Dictionary<string, string>();

        public SettingsFile(string fileName)
        {
            this.fileName = fileName;
        }

        public string Get(string key)
        {
            lock (gate)
            {
                Load();
                return values.TryGetValue(key, out var value) ? value : null;
            }
        }

        public void Set(string key, string value)
        {
            lock (gate)
            {
                Load();
                values[key] = value;
                Save();
            }
        }

        public void Remove(string key)
        {
            lock (gate)
            {
                Load();
                if (values.Remove(key))
                    Save();
            }
        }

        string FilePath => System.IO.Path.Combine(DataFolder.Path, fileName);

        void Load()
        {
            var path = FilePath;
            var info = new FileInfo(path);
            if (!info.Exists)
            {
                values = new Dictionary<string, string>();
                loadedPath = path;
                loadedStamp = DateTime.MinValue;
                loadedLength = -1;
                return;
            }
            if (path == loadedPath && info.LastWriteTimeUtc == loadedStamp && info.Length == loadedLength)
                return;

            values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                ?? new Dictionary<string, string>();
            loadedPath = path;
            loadedStamp = info.LastWriteTimeUtc;
            loadedLength = info.Length;
        }

        void Save()
        {
            var path = FilePath;
            var temp = path + "." + Guid.NewGuid().ToString("N") + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
            File.Move(temp, path, true);
            var info = new FileInfo(path);
            loadedPath = path;
            loadedStamp = info.LastWriteTimeUtc;
            loadedLength = info.Length;
        }
    }
}
