// Stands in for Xamarin.Essentials.AppInfo: the app as installed on the stand-in phone (version 1.0, build 1).
// Opening the app's settings screen is printed on standard output.
using System;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        public static string VersionString => "1.0";

        public static string BuildString => "1";

        public static void ShowSettingsUI()
        {
            Console.WriteLine("AppInfo: open app settings");
        }
    }
}
