// Stands in for Plugin.FilePicker (the phone's document picker). The file the user picks is the one named by
// VALDAVEX_PICK_FILE, copied into the app's cache folder (see DeviceFiles); when it is unset, or when the file is not
// of one of the MIME types offered (e.g. "image/*", "application/pdf"), the user cancels and the result is null.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Plugin.FilePicker.Abstractions;
using Plugins;

namespace Plugin.FilePicker.Abstractions
{
    public class FileData
    {
        readonly Func<Stream> streamGetter;

        public FileData(string fileName, Func<Stream> streamGetter)
        {
            FileName = fileName;
            this.streamGetter = streamGetter;
        }

        public string FileName { get; }

        public Stream GetStream() => streamGetter();
    }

    public interface IFilePicker
    {
        Task<FileData> PickFile(string[] allowedTypes = null);
    }
}

namespace Plugin.FilePicker
{
    public static class CrossFilePicker
    {
        static readonly Lazy<IFilePicker> implementation = new Lazy<IFilePicker>(() => new FilePickerStandIn());

        public static IFilePicker Current => implementation.Value;
    }

    internal class FilePickerStandIn : IFilePicker
    {
        public Task<FileData> PickFile(string[] allowedTypes = null)
        {
            var source = DeviceFiles.Chosen;
            if (source == null)
            {
                Console.WriteLine("FilePicker: cancelled");
                return Task.FromResult<FileData>(null);
            }

            // Only MIME types (with a '/') can be matched against the file here; other filters offer every file.
            var mimeTypes = allowedTypes?.Where(t => t != null && t.Contains("/")).ToArray();
            if (mimeTypes != null && mimeTypes.Length > 0 && !mimeTypes.Any(t => Matches(t, MimeTypeOf(source))))
            {
                Console.WriteLine("FilePicker: " + Path.GetFileName(source) + " is not one of " + string.Join(", ", mimeTypes) + ", cancelled");
                return Task.FromResult<FileData>(null);
            }

            var path = DeviceFiles.CopyToCache(source, "Documents", null);
            Console.WriteLine("FilePicker: picked " + path);
            return Task.FromResult(new FileData(Path.GetFileName(path), () => File.OpenRead(path)));
        }

        static bool Matches(string allowed, string type)
        {
            if (allowed.EndsWith("/*", StringComparison.Ordinal))
                return type.StartsWith(allowed.Substring(0, allowed.Length - 1), StringComparison.OrdinalIgnoreCase);
            return string.Equals(allowed, type, StringComparison.OrdinalIgnoreCase);
        }

        static string MimeTypeOf(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg":
                    return "image/jpeg";
                case ".png":
                    return "image/png";
                case ".gif":
                    return "image/gif";
                case ".bmp":
                    return "image/bmp";
                case ".webp":
                    return "image/webp";
                case ".heic":
                    return "image/heic";
                case ".pdf":
                    return "application/pdf";
                default:
                    return "application/octet-stream";
            }
        }
    }
}
