/*
 * Hosts three panels (dashboard, receivers and history) on one page and switches between them by
 * toggling their IsVisible flags, updating the title, greeting, tab icons and tab text colors to
 * match. The constructor covers the page with a modal login flow when no user is set, then wires
 * App-level MessagingCenter messages and toolbar buttons to the same tab handlers and page pushes.
 * Each appearance refreshes whichever panel is visible, reveals the page after a short pause, may
 * ask for an app rating and then loads the country list. Shared state lives in static Utils
 * members, which LogoutUser clears.
 */
using ValdaVex.Client;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using ValdaVex.ViewModels;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using System;
using System.Collections.Specialized;
using System.Web;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Plugin.StoreReview;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XF = Xamarin.Forms;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Set by a first back press and cleared two seconds later by CheckDoubleBackPress; while
        /// it is true, a further press logs out and lets the platform handle back.
        /// </summary>
        bool backPressed;

        public MainPage()
        {
            InitializeComponent();

            // Without a signed-in user, a modal login flow is pushed without animation:
            // QuickLoginPage when Utils.CanQuickLogin allows it, otherwise StartPage.
            if (Utils.User == null)
            {
                if (Utils.CanQuickLogin())
                    Navigation.PushModalAsync(new NavigationPage(new QuickLoginPage()), false);
                else
                    Navigation.PushModalAsync(new NavigationPage(new StartPage()), false);
            }


            // Each Subscribe is preceded by an Unsubscribe for the same sender and message, so
            // building MainPage again does not leave an earlier instance's handler attached and
            // firing alongside the new one.
            MessagingCenter.Unsubscribe<App>(Xamarin.Forms.Application.Current, "SendMoney");
            MessagingCenter.Subscribe<App>(Xamarin.Forms.Application.Current, "SendMoney", (App page) =>
            {
                // Acts only when MainPage is the sole page on the navigation stack, so a
                // send-money message is ignored while another page is pushed on top.
                if (Navigation.NavigationStack.Count == 1)
                {
                    BtnSendMoney_Clicked(null, null);
                }
            });

            MessagingCenter.Unsubscribe<App, string>(Xamarin.Forms.Application.Current, "Show");
            MessagingCenter.Subscribe<App, string>(Xamarin.Forms.Application.Current, "Show", (App page, string name) =>
            {
                // The name is compared with the localized tab titles, so the sender must pass the
                // same AppResources strings; any other name is ignored.
                if (name.Equals(AppResources.dashboard))
                {
                    BtnDashboard_Clicked(null, null);
                }
                else if (name.Equals(AppResources.history))
                {
                    BtnHistory_Clicked(null, null);
                }
            });

            MessagingCenter.Unsubscribe<App>(Xamarin.Forms.Application.Current, "Login");
            MessagingCenter.Subscribe<App>(Xamarin.Forms.Application.Current, "Login", (App page) =>
            {
                // After a login: the pending redirect or notification, the forced phone check
                // and a saved calculation (MainPage.Login.cs).
                OnLogin(page);
            });

            MessagingCenter.Unsubscribe<App>(Xamarin.Forms.Application.Current, "Logout");
            MessagingCenter.Subscribe<App>(Xamarin.Forms.Application.Current, "Logout", (App page) =>
            {
                // Called with isKilled left false, so the three panels are reset along with the
                // cached data.
                LogoutUser();
            });

            this.btnNotification.Clicked += async (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("Main Page - Notification Button Clicked");
                    // The page is disabled while the push is awaited so repeated taps cannot push
                    // a second page; it is re-enabled after the try whether or not the push threw.
                    this.IsEnabled = false;
                    await this.Navigation.PushAsync(new MessagesPage());
                }
                catch
                {
                }
                this.IsEnabled = true;

            };

            this.btnBeneficiary.Clicked += (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("Beneficiary Button Clicked");
                    // The switch only happens when the receivers panel is hidden; the greeting and
                    // client code are cleared because only the dashboard header shows them.
                    if (!this.beneView.IsVisible)
                    {
                        try
                        {
                            this.dashboardView.IsVisible = this.transView.IsVisible = false;
                            this.beneView.IsVisible = true;
                            this.IsEnabled = false;
                            lblClientCode.Text = lblGreetings.Text = "";
                            pageTitle.Text = AppResources.receivers;
                            imgBeneficiary.Source = "beneficiarySelected.svg";
                            imgDashboard.Source = "dashboard.svg";
                            imgHistory.Source = "history.svg";
                            txtBeneficiary.TextColor = Color.Black;
                            txtDashboard.TextColor = txtHistory.TextColor = (Color)Xamarin.Forms.Application.Current.Resources["sybefenDarkGray"];
                            beneView.InitializeData();
                        }
                        catch
                        {
                        }

                        this.IsEnabled = true;
                    }
                    // dashboardView.Disappear is called on every tap, whether or not the panel was
                    // switched.
                    dashboardView.Disappear();

                }
                catch (Exception ex)
                {

                }
            };

            this.btnMore.Clicked += async (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("More Button Clicked");
                    this.IsEnabled = false;
                    await this.Navigation.PushAsync(new MorePage());
                }
                catch
                {
                }
                this.IsEnabled = true;

            };
        }

        /// <summary>
        /// Routes the user after a login: a stored Utils.RedirectPage takes precedence over a
        /// pending push notification, and each is cleared as it is used so it is not replayed on a
        /// later call. Afterwards, in a separate try, a forced unverified OTP pushes
        /// PhoneVerificationPage and a false privacy flag pushes PrivacyUpdatePage when internet is
        /// available; both can happen, stacking the privacy page above the phone page.
        /// </summary>
        async void NotificationRedirect()
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(Utils.RedirectPage))
                {
                    string PageName = Utils.RedirectPage;
                    // RedirectPage is cleared before the await, so a failure in mapping or pushing
                    // still drops the redirect; RedirectQuery is reset only after a successful
                    // push.
                    Utils.RedirectPage = null;
                    await XF.Application.Current.MainPage.Navigation.PushAsync
                        (Utils.GetMappedPage(PageName, HttpUtility.ParseQueryString(Utils.RedirectQuery)));
                    Utils.RedirectQuery = "";
                }
                else
                if (Utils.Notification != null && Utils.HasNotification && Utils.User != null)
                {
                    // HasNotification is cleared first, so a notification is handled at most once
                    // even if navigation below throws.
                    Utils.HasNotification = false;
                    // Payment opens TransactionDetails and Note opens InquiryPage, both keyed by
                    // TransactionCode; the other categories open fixed pages, and an unknown
                    // category pushes nothing.
                    var category = Utils.Notification.Data["Category"].ToString() ?? "";
                    if (category.Equals("Payment") || category.Equals("Note"))
                    {
                        var tranCode = Utils.Notification.Data["TransactionCode"].ToString() ?? "";
                        if (category.Equals("Note"))
                        {
                            await XF.Application.Current.MainPage.Navigation.
                                PushAsync(new InquiryPage { TransactionCode = tranCode });
                        }
                        else if (category.Equals("Payment"))
                        {
                            await XF.Application.Current.MainPage.Navigation.
                           PushAsync(new TransactionDetails { TransactionCode = tranCode });
                        }
                    }
                    else if (category.Equals("Document"))
                    {
                        await XF.Application.Current.MainPage.Navigation.PushAsync(new AddNewDocumentPage());
                    }
                    else if (category.Equals("Rates"))
                    {
                        await XF.Application.Current.MainPage.Navigation.PushAsync(new TransferCalculatorPage());
                    }
                    else if (category.Equals("General"))
                    {
                        await XF.Application.Current.MainPage.Navigation.PushAsync(new MessagesPage());
                    }
                    else if (category.Equals("Wallet"))
                    {
                        await XF.Application.Current.MainPage.Navigation.PushAsync(new RewardPage());
                    }

                    else if (category.Equals("Redirect"))
                    {
                        // The Page value is lower-cased; "webview" reads a JSON Payload that must
                        // hold both redirect_url and redirect_title, and any other name goes
                        // through Utils.GetMappedPage with empty query parameters, pushing only
                        // when a page is returned.
                        var pg = (Utils.Notification.Data["Page"].ToString() ?? "").ToLower();

                        if (pg == "webview")
                        {
                            var payload = JObject.Parse(Utils.Notification.Data["Payload"].ToString());
                            if (payload.ContainsKey("redirect_url") && payload.ContainsKey("redirect_title"))
                            {
                                string redirect_title = payload.GetValue("redirect_title").ToString();
                                string redirect_url = payload.GetValue("redirect_url").ToString();
                                await XF.Application.Current.MainPage.Navigation.PushAsync
                                    (new WebViewPage() { IsRedirect = true, WebURL = redirect_url, PageTitle = redirect_title });
                            }
                        }
                        else
                        {
                            var p = Utils.GetMappedPage(pg, new NameValueCollection());
                            if (p != null)
                                await XF.Application.Current.MainPage.Navigation.PushAsync(p);
                        }
                    }
                }
            }
            catch
            {
            }

            try
            {
                // The phone check requires otp to exist, force to be set and isVerifed to be
                // false.
                if (Utils.User.otp != null && Utils.User.otp.force && !Utils.User.otp.isVerifed)
                {
                    try
                    {
                        await XF.Application.Current.MainPage.Navigation.PushAsync(new PhoneVerificationPage());
                    }
                    catch
                    {
                    }
                }

                // A privacy_flag that converts to false, as null does, opens the privacy page;
                // without internet access the step is skipped.
                if (!Convert.ToBoolean(Utils.User.privacy_flag))
                {
                    try
                    {
                        if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                        {
                            await XF.Application.Current.MainPage.Navigation.PushAsync(new PrivacyUpdatePage(Utils.User?.privacy_url));
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Drops the cached user-specific values in Utils and sets TransactionViewModel.IsFirst
        /// back to "true". The back-button exit passes isKilled true, which skips resetting the
        /// panels and clears SplashPromoLoaded instead.
        /// </summary>
        private void LogoutUser(bool isKilled = false)
        {
            TransactionViewModel.IsFirst = "true";
            Utils.User = null;
            Utils.qualify = null;
            Utils.Profile = null;
            Utils.BeneList = null;
            Utils.Promos = null;
            Utils.MessageList = null;
            Utils.NotesList = null;
            Utils.PromotionFlag = null;
            Utils.InviteData = null;
            Utils.DepositBanks = null;
            Utils.IdDocs = null;
            Utils.IdTypes = null;
            Utils.PrimaryIdTypes = null;
            Utils.AccountTypes = null;
            Utils.PayinMethods = null;
            Utils.WalletPromotion = null;
            Utils.GAddressCount = 0;

            if (!isKilled)
            {
                dashboardView.ResetData();
                beneView.ResetData();
                transView.ResetData();
            }
            else
                Utils.SplashPromoLoaded = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Analytics.TrackEvent("Main Page Appeared");
            InitializeData();
        }

        /// <summary>
        /// Refreshes only the currently visible panel. For the dashboard it first rebuilds the
        /// header: a user named Ann with client code 42 gets the hello line in lblGreetings, title
        /// "Ann" and code label " [42]"; with no name the title falls back to the dashboard text.
        /// </summary>
        async void InitializeData()
        {
            try
            {
                if (dashboardView.IsVisible)
                {
                    lblClientCode.Text = string.IsNullOrWhiteSpace(Utils.User?.client_code) ? "" : " [" + Utils.User?.client_code + "]";
                    if (string.IsNullOrWhiteSpace(Utils.User?.name))
                    { pageTitle.Text = AppResources.dashboard; }
                    else
                    {
                        lblGreetings.Text = AppResources.hello + "\n";
                        pageTitle.Text = Utils.User?.name;
                    }


                    dashboardView.InitializeData();
                }
                else if (beneView.IsVisible)
                {
                    beneView.InitializeData();
                }
                else if (transView.IsVisible)
                {
                    transView.InitializeData();
                }

                // The page is made visible only after a 300 ms pause, with the change posted to
                // the main thread.
                await Task.Delay(300);

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    this.IsVisible = true;
                });

                // The rating prompt is one-shot: AskRateApp is cleared first, and the prompt is
                // skipped when rate_flag is already 1. On iOS a true result from
                // AppServices.RequestReview, or on Android a supported store-review plugin on OS
                // major version 5 or later, counts as handled; otherwise a dialog offers the store
                // page.
                if (Utils.AskRateApp && Utils.User.rate_flag != 1)
                {
                    Utils.AskRateApp = false;
                    bool iosRated = false;
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        if (ValdaVex.Helpers.AppServices.RequestReview())
                        {
                            iosRated = true;
                        }
                    }
                    else if (Device.RuntimePlatform == Device.Android)
                    {
                        if (CrossStoreReview.IsSupported && DeviceInfo.Version.Major >= 5)
                        {
                            await CrossStoreReview.Current.RequestReview(false);
                            // iosRated is set on Android too; it marks that the native review
                            // request was made, so the fallback dialog is skipped.
                            iosRated = true;
                        }
                    }

                    if (!iosRated)
                    {
                        var confirm = await DisplayAlert(AppResources.rateTheApp, AppResources.rateMsg, AppResources.rateApp, AppResources.remindLater);
                        // Accepting stores rate_flag 1 locally, posts 1 and opens the platform
                        // store page; declining posts 0 and leaves rate_flag unchanged, while
                        // AskRateApp stays cleared.
                        if (confirm)
                        {
                            Utils.User.rate_flag = 1;
                            AppRated(1);
                            Analytics.TrackEvent("Dashboard - Rate Us Popup");
                            if (Device.RuntimePlatform == Device.Android)
                            {
                                await Launcher.OpenAsync("https://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE_ID");
                            }
                            else if (Device.RuntimePlatform == Device.iOS)
                            {
                                await Launcher.OpenAsync("https://itunes.apple.com/gb/app/YOUR_APP_SLUG/idYOUR_APP_STORE_ID?mt=8&action=write-review");
                            }
                        }
                        else
                        {
                            AppRated(0);
                        }
                    }
                }

                // Runs after the rating flow, so loading countries waits until any open rating
                // dialog is answered.
                await Utils.GetAllCountries();
            }
            catch
            {
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                // Lets the dashboard panel react to the page leaving view; errors here are caught.
                dashboardView.Disappear();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Does nothing when the dashboard is already visible; otherwise the page is disabled
        /// during the switch and re-enabled after the try, even if a step throws.
        /// </summary>
        void BtnDashboard_Clicked(object sender, System.EventArgs e)
        {
            Analytics.TrackEvent("Dashboard Button Clicked");
            if (!dashboardView.IsVisible)
            {
                try
                {
                    IsEnabled = false;

                    beneView.IsVisible = transView.IsVisible = false;
                    dashboardView.IsVisible = true;

                    // When the name is empty, lblGreetings is left as is; it was cleared when
                    // another tab was chosen.
                    lblClientCode.Text = string.IsNullOrWhiteSpace(Utils.User?.client_code) ? "" : " [" + Utils.User?.client_code + "]";
                    if (string.IsNullOrWhiteSpace(Utils.User?.name))
                    { pageTitle.Text = AppResources.dashboard; }
                    else
                    {
                        lblGreetings.Text = AppResources.hello + "\n";
                        pageTitle.Text = Utils.User?.name;
                    }

                    imgDashboard.Source = "dashboardSelected.svg";
                    imgBeneficiary.Source = "beneficiary.svg";
                    imgHistory.Source = "history.svg";
                    txtDashboard.TextColor = Color.Black;
                    txtBeneficiary.TextColor = txtHistory.TextColor = (Color)Xamarin.Forms.Application.Current.Resources["sybefenDarkGray"];

                    dashboardView.InitializeData();
                }
                catch
                {
                }
                IsEnabled = true;
            }
        }

        void BtnHistory_Clicked(object sender, System.EventArgs e)
        {
            Analytics.TrackEvent("History Button Clicked");
            if (!transView.IsVisible)
            {
                try
                {
                    IsEnabled = false;

                    dashboardView.IsVisible = beneView.IsVisible = false;
                    transView.IsVisible = true;
                    lblClientCode.Text = lblGreetings.Text = "";
                    pageTitle.Text = AppResources.history;

                    imgHistory.Source = "historySelected.svg";
                    imgBeneficiary.Source = "beneficiary.svg";
                    imgDashboard.Source = "dashboard.svg";
                    txtHistory.TextColor = Color.Black;
                    txtBeneficiary.TextColor = txtDashboard.TextColor = (Color)Xamarin.Forms.Application.Current.Resources["sybefenDarkGray"];

                    // transView loads its own data once visible.
                    transView.InitializeData();
                }
                catch { }
                // Switching to history also calls dashboardView.Disappear, as OnDisappearing does.
                dashboardView.Disappear();
                IsEnabled = true;
            }
        }

        /// <summary>
        /// Back is consumed by returning true unless backPressed is already set. The first press
        /// shows an exit toast on Android and starts a two-second window; a second press inside it
        /// calls LogoutUser(true) and returns the base result. Example: presses at 0 s and 1.5 s
        /// exit, while presses at 0 s and 2.5 s only restart the window.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                if (backPressed)
                {
                    LogoutUser(true);
                    return base.OnBackButtonPressed();
                }
                if (Device.RuntimePlatform == Device.Android)
                {
                    Toast.ShortMessage(AppResources.msgExitApp);
                }
                backPressed = true;
                CheckDoubleBackPress();
            }
            catch
            {
            }
            return true;
        }

        private async void CheckDoubleBackPress()
        {
            // Each call clears backPressed 2000 ms after the press that started it.
            await Task.Delay(2000);
            backPressed = false;
        }

        /// <summary>
        /// Posts the choice (1 for accepted, 0 for declined) as a Rating to user/preferences. Any
        /// exception is caught here, so a failed post leaves the caller's local rate_flag change in
        /// place.
        /// </summary>
        async void AppRated(int rated)
        {
            try
            {
                RestClient client = new RestClient();
                Rating rt = new Rating(rated);
                var r = await client.PostAsync("user/preferences", rt);
                Response response = JsonConvert.DeserializeObject<Response>(r);
            }
            catch
            {
            }
        }
    }
}
