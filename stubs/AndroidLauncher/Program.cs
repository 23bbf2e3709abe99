// Stands in for the Android launcher and system: the user opens the app, so MainActivity is created
// and gets OnCreate (no saved state), OnStart and OnResume on the main thread; then the main thread
// queue runs until the activity finishes (the user leaves the app) or Ctrl+C. Given a link (the
// first argument), the app is opened as when the user taps that link in a mail: MainActivity's
// intent filter takes it, so MainActivity starts with that VIEW intent.
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using ValdaVex.Droid;

namespace AndroidLauncher
{
    public static class Program
    {
        static int Main(string[] args)
        {
            var main = Open(args.FirstOrDefault());
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                Looper.MainLooper.Quit();
            };

            Looper.MainLooper.Loop(() => main.IsDestroyed);

            Console.WriteLine(main.IsDestroyed ? "[android] app finished" : "[android] stopped");
            return 0;
        }

        /// <summary>
        /// Opens the app from its icon, or with <paramref name="link"/> as the system does when the
        /// user taps it: a VIEW intent with the link as its data, delivered to the running
        /// MainActivity (it is single-task) or starting it.
        /// </summary>
        public static MainActivity Open(string link = null)
        {
            if (link == null)
                return ActivityThread.Launch(new MainActivity());
            var view = new Intent(Intent.ActionView, Android.Net.Uri.Parse(link)).AddCategory(Intent.CategoryBrowsable);
            var running = ActivityThread.Activities.OfType<MainActivity>().LastOrDefault(a => !a.IsFinishing);
            if (running == null)
                return ActivityThread.Launch(new MainActivity(), view);
            ActivityThread.NewIntent(running, view);
            return running;
        }
    }
}
