/*
 * Builds a support screen whose constructor wires three buttons after the XAML is loaded, since
 * the handlers reference the named controls InitializeComponent creates. The phone button dials
 * the current user's helpline. The FAQ and chat buttons each open a WebViewPage on the navigation
 * stack, but only when the device reports internet access; otherwise they show a no-internet
 * message. Each handler wraps its work in an empty catch, so exceptions end the handler without
 * reaching the caller.
 */
using System;
using Microsoft.AppCenter.Analytics;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SupportPage : ContentPage
    {
        public SupportPage()
        {
            InitializeComponent();
            // With no current user, the null-conditional read leaves the label null, and the click
            // handler passes that same null helpline to the dialer.
            btnPhone.Text = Helpers.Utils.User?.helpline;
            btnPhone.Clicked += (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("Support - Phone Button Clicked");
                    PhoneDialer.Open(Helpers.Utils.User?.helpline);
                }
                catch { }
            };
            btnFaq.Clicked += async (s, e) =>
            {
                try
                {
                    // The event is tracked before the connectivity check, so offline taps are
                    // counted too, unlike the chat button.
                    Analytics.TrackEvent("Support Page - FAQ Button Clicked");
                    if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                    {
                        WebViewPage webview = new WebViewPage();
                        // The page title reuses whatever text the FAQ button currently displays.
                        webview.PageTitle = btnFaq.Text;
                        await Navigation.PushAsync(webview);
                    }
                    else
                    {
                        // Android gets a non-blocking toast, while other platforms await a modal
                        // alert with a single OK button.
                        if (Device.RuntimePlatform == Device.Android)
                        {
                            Helpers.Toast.LongMessage(AppResources.msgNoInternet);
                        }
                        else
                        {
                            await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                        }
                    }
                }
                catch { }

            };
            btnChat.Clicked += async (s, e) =>
            {
                try
                {
                    if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                    {
                        // The event is tracked only on the online path.
                        Analytics.TrackEvent("Support Page - Chat Button Clicked");
                        WebViewPage webview = new WebViewPage();
                        webview.PageTitle = AppResources.chatTitle;
                        await Navigation.PushAsync(webview);
                    }
                    else
                    {
                        if (Device.RuntimePlatform == Device.Android)
                        {
                            Helpers.Toast.LongMessage(AppResources.msgNoInternet);
                        }
                        else
                        {
                            await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                        }
                    }
                }
                catch { }
            };
        }
    }
}
