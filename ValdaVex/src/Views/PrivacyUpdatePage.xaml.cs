/*
 * Shows a privacy policy in a web view and, when the user agrees, sends their notification choice
 * as a user preference before leaving the page. The constructor builds the page address, hides the
 * loader once the page has loaded, and wires the agree handler. The hardware back button is
 * consumed, so within this page the exit path is a successful agreement.
 */
using ValdaVex.Client;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivacyUpdatePage : ContentPage
    {
        public PrivacyUpdatePage(string url)
        {
            InitializeComponent();

            // An empty or whitespace url falls back to the default policy page for the user's
            // country; if Utils.User is null, the country value is left empty.
            if(string.IsNullOrWhiteSpace(url))
                url = "https://moneyservice.example/privacy-policy?country=" + Utils.User?.iso2_code;

            // The separator follows the existing query: "…?country=GB" gets "&app=true&locale=…",
            // while a url with no "?" gets "?app=true&locale=…".
            browser.Source = url + (url.Contains("?") ? "&" : "?") + $"app=true&locale=" + Utils.Locale;

            browser.Navigated += (s, e) =>
            {
                loader.IsVisible = false;
            };

            btnAgree.Clicked += async (s, e) => 
            {
                try
                {
                    Analytics.TrackEvent("Agree Updated Privacy Button Clicked");

                    // Disabling the page blocks repeat taps while the request runs; it is
                    // re-enabled at the end whatever the outcome.
                    IsEnabled = false;
                    loader.IsVisible = true;

                    if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                    {
                        var client = new RestClient();

                        var result = await client.PostAsync("user/preferences", new
                        {
                            key = 1,
                            value = Convert.ToInt32(cbNotify.IsChecked)
                        });

                        var response = JsonConvert.DeserializeObject<Response>(result);

                        // The local flag is updated only when the server replies with code 1000;
                        // any other code shows the server's message.
                        if (response.code == 1000)
                        {
                            Utils.PromotionFlag = cbNotify.IsChecked;

                            await Navigation.PopAsync();
                        }
                        else
                        {
                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                        }
                    }
                    else if (Device.RuntimePlatform == Device.Android)
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                }
                catch
                {
                    // Any exception, including a failed request or unreadable reply, ends here.
                    if (Device.RuntimePlatform == Device.Android)
                        Toast.LongMessage(AppResources.msgSomethingWrong);
                    else
                        await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }

                IsEnabled = true;
                loader.IsVisible = false;
            };
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press.
            return true;
        }

        protected override void OnAppearing()
        {
            Analytics.TrackEvent("Updated Privacy Page Appeared");

            base.OnAppearing();
        }
    }
}
