// Stands in for Xamarin.Essentials.Launcher (handing an address to another app on the phone): the address is printed
// on standard output ("Launcher: open <uri>") and kept in Launcher.LastOpened for tests.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        /// <summary>The last address opened, for tests.</summary>
        public static string LastOpened { get; private set; }

        public static Task OpenAsync(string uri)
        {
            LastOpened = uri;
            Console.WriteLine("Launcher: open " + uri);
            return Task.CompletedTask;
        }

        public static Task OpenAsync(Uri uri) => OpenAsync(uri?.ToString());
    }
}
