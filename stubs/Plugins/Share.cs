// Stands in for Plugin.Share (opening an address in the phone's browser). The address is printed on standard output
// ("Share: open browser <url>"), kept in ShareStandIn.LastOpened for tests, and the call reports success.
using System;
using System.Threading.Tasks;
using Plugin.Share.Abstractions;

namespace Plugin.Share.Abstractions
{
    public class ShareColor
    {
        public int A { get; set; }
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }
    }

    public class BrowserOptions
    {
        public ShareColor SafariBarTintColor { get; set; }
        public ShareColor ChromeToolbarColor { get; set; }
        public bool UseSafariReaderMode { get; set; }
        public bool UseSafariWebViewController { get; set; }
    }

    public interface IShare
    {
        Task<bool> OpenBrowser(string url, BrowserOptions options = null);
    }
}

namespace Plugin.Share
{
    public static class CrossShare
    {
        static readonly Lazy<IShare> implementation = new Lazy<IShare>(() => new ShareStandIn());

        public static IShare Current => implementation.Value;
    }

    public class ShareStandIn : IShare
    {
        /// <summary>The last address opened in the browser, for tests.</summary>
        public string LastOpened { get; private set; }

        public Task<bool> OpenBrowser(string url, BrowserOptions options = null)
        {
            LastOpened = url;
            Console.WriteLine("Share: open browser " + url);
            return Task.FromResult(true);
        }
    }
}
