// Stands in for the Android launcher and system: the user opens the app, so MainActivity is created
// and gets OnCreate (no saved state), OnStart and OnResume on the main thread; then the main thread
// queue runs until the activity finishes (the user leaves the app) or Ctrl+C.
using System;
using Android.App;
using Android.OS;
using ValdaVex.Droid;

namespace AndroidLauncher
{
    static class Program
    {
        static int Main()
        {
            var main = new MainActivity();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                Looper.MainLooper.Quit();
            };

            ActivityThread.Launch(main);
            Looper.MainLooper.Loop(() => main.IsDestroyed);

            Console.WriteLine(main.IsDestroyed ? "[android] app finished" : "[android] stopped");
            return 0;
        }
    }
}
