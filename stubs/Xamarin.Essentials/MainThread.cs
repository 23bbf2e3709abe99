// Stands in for Xamarin.Essentials.MainThread: work for the main (UI) thread goes to Xamarin.Forms' main-thread
// queue through Device.BeginInvokeOnMainThread.
using System;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action) => Device.BeginInvokeOnMainThread(action);
    }
}
