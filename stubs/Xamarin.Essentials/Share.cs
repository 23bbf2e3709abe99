// Stands in for Xamarin.Essentials.Share (the phone's share sheet): what would be shared is printed on standard output
// ("Share: text <text>" / "Share: file <path> (<type>)") and kept in Share.LastShared (the text, or the file's path)
// for tests.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class ShareTextRequest
    {
        public string Subject { get; set; }
        public string Text { get; set; }
    }

    public class ShareFile
    {
        public ShareFile(string fullPath, string contentType)
        {
            FullPath = fullPath;
            ContentType = contentType;
        }

        public string FullPath { get; }
        public string ContentType { get; }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }
        public ShareFile File { get; set; }
    }

    public static class Share
    {
        /// <summary>The last text shared, or the path of the last file shared, for tests.</summary>
        public static string LastShared { get; private set; }

        public static Task RequestAsync(string text) => RequestAsync(new ShareTextRequest { Text = text });

        public static Task RequestAsync(ShareTextRequest request)
        {
            LastShared = request.Text;
            Console.WriteLine("Share: text " + (string.IsNullOrEmpty(request.Subject) ? "" : "[" + request.Subject + "] ") + request.Text);
            return Task.CompletedTask;
        }

        public static Task RequestAsync(ShareFileRequest request)
        {
            LastShared = request.File?.FullPath;
            Console.WriteLine("Share: file " + request.File?.FullPath + " (" + request.File?.ContentType + ")"
                + (string.IsNullOrEmpty(request.Title) ? "" : " [" + request.Title + "]"));
            return Task.CompletedTask;
        }
    }
}
