/*
 * Shows short or long transient messages through the platform's IMessage implementation, fetched
 * from the Xamarin.Forms DependencyService on each call.
 */
using ValdaVex.Interfaces;
using Xamarin.Forms;

namespace ValdaVex.Helpers
{
    public class Toast
    {
        public static void ShortMessage(string message)
        {
            DependencyService.Get<IMessage>().ShortAlert(message);
        }

        public static void LongMessage(string message)
        {
            DependencyService.Get<IMessage>().LongAlert(message);
        }
    }
}
