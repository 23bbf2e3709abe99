/*
 * Builds the settings screen, where each control's handler records an analytics event, changes a
 * stored preference or remote setting, and then restores the page. Most handlers disable the
 * scroll view and show the loader while they run, then re-enable them after a catch that swallows
 * every exception. Switch states come from Preferences in the constructor and from Utils in
 * InitializeData, which runs on every appearance. Changing the language rebuilds the whole main
 * page so that the new culture takes effect.
 */
using System;
using System.Linq;
using ValdaVex.Client;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using Plugin.FirebasePushNotification;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Plugin.Multilingual;
using Plugin.StoreReview;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            InitializeComponent();
            // The change-password controls become visible only when "soicalLogin" is false or has
            // never been stored.
            if (!Preferences.Get("soicalLogin", false))
            {
                lblChangePass.IsVisible = imgChangePass.IsVisible = btnChangePass.IsVisible = lineChangePass.IsVisible = true;
            }
            btnRateUs.Clicked += async (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("Settings - Rate Us Button Clicked");
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        // Android asks for an in-app review only when the plugin supports it and
                        // the OS major version is at least 5. Otherwise it opens the store listing
                        // through the Launcher.
                        if (CrossStoreReview.IsSupported && DeviceInfo.Version.Major >= 5)
                            await CrossStoreReview.Current.RequestReview(false);
                        else
                            await Launcher.OpenAsync("https://play.google.com/store/apps/details?id=com.example.remitapp");

                    }
                    else if (Device.RuntimePlatform == Device.iOS)
                    {
                        // The store review page is opened only when AppServices.RequestReview
                        // returns false.
                        if (!AppServices.RequestReview())
                        {
                            await Launcher.OpenAsync("https://itunes.apple.com/gb/app/remit-app/idAPP_STORE_ID?mt=8&action=write-review");
                        }
                    }
                }
                catch
                {
                }
                // The page is re-enabled outside the try, so it recovers even after the swallowed
                // exception.
                scroll.IsEnabled = true;
            };

            btnChangePass.Clicked += async (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    Analytics.TrackEvent("Settings - Change Password Button Clicked");
                    // The preference is checked again here, so the change-password page can't be
                    // opened when "soicalLogin" is true.
                    if (!Preferences.Get("soicalLogin", false))
                        await Navigation.PushAsync(new ChangePasswordPage());
                }
                catch
                {
                }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            // Defaults to on when "notifyConsent" has never been stored.
            switchNotify.IsToggled = Preferences.Get("notifyConsent", true);
            btnNotify.Clicked += (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    Analytics.TrackEvent("Settings - Notifications Button Clicked");
                    // The switch flips first. The new value is then both persisted and used to
                    // register or unregister push notifications.
                    switchNotify.IsToggled = !switchNotify.IsToggled;
                    Preferences.Set("notifyConsent", switchNotify.IsToggled);
                    if (switchNotify.IsToggled)
                    {
                        CrossFirebasePushNotification.Current.RegisterForPushNotifications();
                    }
                    else
                    {
                        CrossFirebasePushNotification.Current.UnregisterForPushNotifications();
                    }
                }
                catch
                {
                }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            btnQuickAccess.Clicked += async (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    Analytics.TrackEvent("Settings - Qucik Access Button Clicked");
                    // Without a fingerprint or face sensor, the handler leaves the switch alone
                    // and opens a modal SetPinPage instead. Auth is set only when quick access is
                    // currently on. On return, OnAppearing re-reads the state through
                    // Utils.CanQuickLogin.
                    if (await CrossFingerprint.Current.GetAuthenticationTypeAsync() == AuthenticationType.None)
                    {
                        if (switchQuickAccess.IsToggled)
                            await Navigation.PushModalAsync(new NavigationPage(new SetPinPage("") { IsModel = true, Auth = true }));
                        else
                            await Navigation.PushModalAsync(new NavigationPage(new SetPinPage("") { IsModel = true }));
                    }
                    else
                    {
                        // With a biometric sensor, the switch just flips and "quickAccess" stores
                        // the new value.
                        switchQuickAccess.IsToggled = !switchQuickAccess.IsToggled;
                        Preferences.Set("quickAccess", switchQuickAccess.IsToggled);
                    }
                }
                catch
                {
                }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            btnPromo.Clicked += (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    Analytics.TrackEvent("Settings - Prefrences Toggled");
                    // ChangePromoFlag is async void and is not awaited, so it resets scroll and
                    // loader itself when it finishes. The catch here only covers failures thrown
                    // before its first await.
                    ChangePromoFlag();
                }
                catch
                {
                    scroll.IsEnabled = true;
                    loader.IsVisible = false;
                }
            };

            txtLanguage.OnSelectionChanged += (sender, e) =>
            {
                try
                {
                    // Nothing happens when the selected value equals the current locale, so
                    // reselecting the same language doesn't rebuild the app.
                    if (!Utils.Locale.Equals(txtLanguage.SelectedValue))
                    {
                        scroll.IsEnabled = false;
                        loader.IsVisible = true;
                        Utils.Locale = txtLanguage.SelectedValue;
                        Preferences.Set("locale", Utils.Locale);
                        CrossMultilingual.Current.CurrentCultureInfo = new System.Globalization.CultureInfo(Utils.Locale);
                        AppResources.Culture = CrossMultilingual.Current.CurrentCultureInfo;
                        // The decimal separator is forced to "." whatever the chosen culture would
                        // use.
                        AppResources.Culture.NumberFormat.NumberDecimalSeparator = ".";
                        // Cached state in the transaction and beneficiary views is reset, so the
                        // rebuilt main page reloads them in the new language.
                        TransactionView.IsInitialized = false;
                        BeneficiariesView.UpdateList = true;
                        Application.Current.MainPage = new NavigationPage(new MainPage());
                    }
                }
                catch
                {
                }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            txtLanguage.ItemsList = Utils.LanguagesList;
            // Shows the display name of the current locale, or null when no entry's id matches it.
            txtLanguage.Text = Utils.LanguagesList.Where(s => s.id.Equals(Utils.Locale)).Select(s => s.name).FirstOrDefault();
        }

        protected override void OnAppearing()
        {
            Analytics.TrackEvent("Settings Page Appeared");
            // Runs on every appearance, not only once, so the switches reflect changes made on
            // pages pushed from here.
            InitializeData();
        }

        async void InitializeData()
        {
            try
            {
                scroll.IsEnabled = false;
                loader.IsVisible = true;
                // The quick-access switch reflects Utils.CanQuickLogin rather than the raw
                // "quickAccess" preference.
                switchQuickAccess.IsToggled = Utils.CanQuickLogin();
                lblVersion.Text = AppInfo.VersionString;
                promoSwitch.IsToggled = await Utils.GetPromotionalFlag();
            }
            catch
            {
            }
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        async void ChangePromoFlag()
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    var request = new RestClient();
                    // Sends the inverse of the current switch as 0 or 1. For example, a switch
                    // that is on sends notification = 0.
                    var pram = new { notification = Convert.ToInt32(!promoSwitch.IsToggled) };
                    var response = JsonConvert.DeserializeObject<Response>(await request.PostAsync("user/preferences", pram));
                    // Only code 1000 counts as success. Only then are Utils.PromotionFlag and the
                    // switch flipped to match the value that was sent. Any other code leaves them
                    // unchanged and shows the server message.
                    if (response.code == 1000)
                    {
                        Utils.PromotionFlag = !promoSwitch.IsToggled;
                        promoSwitch.IsToggled = !promoSwitch.IsToggled;
                    }
                    else
                    {
                        await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                    }
                }
                else
                {
                    // Without internet, Android shows a toast and other platforms show an alert.
                    // No request is made.
                    if (Device.RuntimePlatform == Device.Android)
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                }
            }
            catch
            {
                // Any exception, including a failed deserialization or a null response, shows the
                // generic error in the same platform-dependent way.
                if (Device.RuntimePlatform == Device.Android)
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }
    }
}
