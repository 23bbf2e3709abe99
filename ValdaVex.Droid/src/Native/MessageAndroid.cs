/*
 * Android implementation of IMessage, registered with the Xamarin.Forms dependency service so
 * shared code can show toasts through it.
 */
using Android.Widget;
using ValdaVex.Droid.Native;
using ValdaVex.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(MessageAndroid))]

namespace ValdaVex.Droid.Native
{
    /// <summary>
    /// Short and long on-screen messages as Android toasts.
    /// </summary>
    public class MessageAndroid : IMessage
    {
        public void LongAlert(string message)
        {
            // Uses the application context, so no activity is needed; the two methods differ only
            // in toast duration.
            Toast.MakeText(Android.App.Application.Context, message, ToastLength.Long).Show();
        }

        public void ShortAlert(string message)
        {
            Toast.MakeText(Android.App.Application.Context, message, ToastLength.Short).Show();
        }
    }
}
