// Stands in for the Android part of Xamarin.Essentials' Platform class (Init and CurrentActivity),
// which the Xamarin.Essentials stand-in cannot carry because it has no Android dependency: the
// current activity is the one the host last created or resumed after Init.
using Android.App;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        static bool following;

        public static Activity CurrentActivity { get; private set; }

        public static void Init(Activity activity, Bundle bundle)
        {
            CurrentActivity = activity;
            if (following)
            {
                return;
            }
            following = true;
            ActivityThread.ActivityCreated += a => CurrentActivity = a;
            ActivityThread.ActivityResumed += a => CurrentActivity = a;
        }
    }
}
