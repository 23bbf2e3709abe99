/*
 * Quick re-login screen that signs a returning user back in with the email and password saved on
 * the device, once a 4-digit PIN or a biometric check succeeds. The constructor sends "Logout",
 * reads the stored credentials and wires up the PIN entry. Each time the page appears,
 * InitializeData asks the fingerprint plugin which authentication type the device offers, picks
 * the PIN or biometric UI, and may start the biometric prompt at once. Both paths lead into
 * GetLogin, which posts the credentials with device details to the server, handles its response
 * codes, and re-enables the controls that were disabled while the attempt ran. The back button
 * needs two presses within two seconds to exit.
 */
using ValdaVex.Client;
using ValdaVex.Helpers;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Plugin.FirebasePushNotification;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuickLoginPage : ContentPage
    {
        /// <summary>
        /// Set by the first back press and cleared by CheckDoubleBackPress after 2 seconds; a
        /// second press while it is true exits the app.
        /// </summary>
        bool backPressed;

        /// <summary>
        /// Read once in the constructor; GetLogin trims both, so a null stored value throws there
        /// and ends in GetLogin's generic error message.
        /// </summary>
        string Email;
        string Password;

        /// <summary>
        /// When false, InitializeData only sets up the UI: it neither focuses the PIN box nor opens
        /// the biometric prompt.
        /// </summary>
        public bool ShowDialog { get; set; } = true;
        /// <summary>
        /// When true, the biometric prompt opened on appearing waits an extra 300 ms.
        /// </summary>
        public bool IsSleep { get; set; } = false;

        public QuickLoginPage()
        {
            InitializeComponent();

            // Announces a logout to App subscribers as soon as this page is built, before any
            // quick login is tried.
            MessagingCenter.Send(App.Current as App, "Logout");

            Email = Utils.GetStorage("email");
            Password = Utils.GetStorage("password");

            // A stored PIN shows the PIN entry first; InitializeData may switch the UI again once
            // the authentication type is known.
            if (!string.IsNullOrWhiteSpace(Utils.GetStorage("pinCode")))
            {
                loginWithIdsGrid.IsVisible = false;
                txtPin.IsVisible = true;
            }

            txtPin.OnCompleted += async (s, e) =>
            {
                try
                {
                    // Both controls are locked while the entered PIN is checked.
                    loginWithIdsGrid.IsEnabled = txtPin.IsEnabled = false;

                    // Any length other than 4, e.g. "123", refocuses the box and unlocks the
                    // controls without an alert.
                    if (txtPin.Text.Length != 4)
                    {
                        txtPin.IsTextFocused = true;
                        loginWithIdsGrid.IsEnabled = txtPin.IsEnabled = true;
                        return;
                    }

                    // On a match the handler returns with the controls still locked, because
                    // GetLogin unlocks them when it finishes; a mismatch shows an alert and falls
                    // through to unlock.
                    if (txtPin.Text.Equals(Utils.GetStorage("pinCode")))
                    {
                        AppServices.HideKeyboard();
                        Analytics.TrackEvent("Quick Login - Pin Code", new System.Collections.Generic.Dictionary<string, string>() { { "Email", Email } });
                        GetLogin();
                        return;
                    }
                    else
                        await DisplayAlert(AppResources.error, AppResources.pinCodeError, AppResources.ok);
                }
                catch
                {
                }

                // Reached after a wrong PIN or an exception, so the user can try again.
                loginWithIdsGrid.IsEnabled = txtPin.IsEnabled = true;
            };
        }

        protected override void OnAppearing()
        {
            Analytics.TrackEvent("Quick Login Page Appeared");

            base.OnAppearing();

            // Runs on every appearance, so coming back from LoginPage checks the authentication
            // type again and may reopen the biometric prompt.
            InitializeData();
        }

        async void InitializeData()
        {
            try
            {
                AuthenticationType authenticationType = await CrossFingerprint.Current.GetAuthenticationTypeAsync();

                // With no biometric type the page is PIN-only; without a stored PIN the user is
                // sent to the full LoginPage instead.
                if (authenticationType == AuthenticationType.None)
                {
                    loginWithIdsGrid.IsVisible = false;
                    txtPin.IsVisible = true;

                    if (string.IsNullOrWhiteSpace(Utils.GetStorage("pinCode")))
                    {
                        await Navigation.PushAsync(new LoginPage());
                    }
                    else if (ShowDialog)
                    {
                        // Waits 300 ms, then sets focus on the main thread so the PIN box takes
                        // input.
                        await Task.Delay(300);
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            txtPin.IsTextFocused = true;
                        });
                    }
                }
                else
                {
                    loginWithIdsGrid.IsVisible = true;
                    txtPin.IsVisible = false;

                    // Fingerprint and face get their own icon and method name in lblInfo, which
                    // QuickAccess_Tapped reuses as the prompt text; other types keep the defaults.
                    if (authenticationType == AuthenticationType.Fingerprint)
                    {
                        img.Source = "fingerprintUncheck.png";
                        lblInfo.Text = AppResources.quickLoginWith.Replace("{method}", AppResources.touchId);
                    }
                    else if (authenticationType == AuthenticationType.Face)
                    {
                        img.Source = "faceIdUncheck.png";
                        lblInfo.Text = AppResources.quickLoginWith.Replace("{method}", AppResources.faceId);
                    }

                    if (ShowDialog)
                    {
                        if (IsSleep) await Task.Delay(300);
                        // Opens the biometric prompt directly; the handler ignores its null sender
                        // and arguments.
                        QuickAccess_Tapped(null, null);
                    }
                }
            }
            catch
            {
            }
        }

        async void QuickAccess_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Passes false so only biometrics count; if biometrics are unavailable, or the
                // prompt fails or is cancelled, nothing happens and the controls stay enabled.
                if (await CrossFingerprint.Current.IsAvailableAsync(false))
                {
                    FingerprintAuthenticationResult authenticationResult = await CrossFingerprint.Current.AuthenticateAsync(
                            new AuthenticationRequestConfiguration(AppResources.authenticate, lblInfo.Text)
                            {
                                AllowAlternativeAuthentication = false,
                                CancelTitle = AppResources.cancel,
                                ConfirmationRequired = false
                            });

                    if (authenticationResult.Authenticated)
                    {
                        // Locks the controls before GetLogin, which unlocks them at its end.
                        loginWithIdsGrid.IsEnabled = txtPin.IsEnabled = false;
                        Analytics.TrackEvent("Quick Login", new System.Collections.Generic.Dictionary<string, string>() { { "Email", Email } });
                        GetLogin();
                    }
                }
            }
            catch
            {
            }
        }

        public async void GetLogin()
        {
            try
            {
                // Only full internet access counts; any other state shows the no-internet message.
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    loader.IsVisible = true;

                    RestClient r = new RestClient();

                    string url = "user/login";

                    Models.LoginReq req = new Models.LoginReq()
                    {
                        email = Email.Trim(),
                        password = Password.Trim(),
                        app_token = Utils.GetDeviceToken(),
                        device_info = new Models.DeviceData()
                        {
                            device_id = Utils.DeviceId,
                            app_version = AppInfo.VersionString,
                            app_version_code = AppInfo.BuildString,
                            idiom = DeviceInfo.Idiom.ToString(),
                            manufacturer = DeviceInfo.Manufacturer,
                            model = DeviceInfo.Model,
                            platform = DeviceInfo.Platform.ToString(),
                            version = DeviceInfo.VersionString
                        }
                    };

                    // A stored social-login flag adds the provider fields and switches to the
                    // social endpoint.
                    if (Preferences.Get("soicalLogin", false))
                    {
                        req.provider_id = Utils.GetStorage("providerId");
                        req.provider = Utils.GetStorage("provider");
                        url = "v2/user/login/social";
                    }

                    // The numeric code in the response chooses the branch below.
                    Models.Response results = JsonConvert.DeserializeObject<Models.Response>(await r.PostAsync(url, req));

                    // Code 1000 counts as success only with data present; null data shows no
                    // message and just unlocks the controls.
                    if (results.code == 1000)
                    {
                        if (results.data != null)
                        {
                            Utils.User = JsonConvert.DeserializeObject<Models.UserData>(results.data.ToString());

                            if (Preferences.Get("notifyConsent", true) && !string.IsNullOrWhiteSpace(Utils.User?.country))
                            {
                                // The topic is the user's country in lower case with spaces
                                // removed, e.g. "United Kingdom" becomes "unitedkingdom". It is
                                // subscribed only if not already present, and only when the
                                // consent preference, which defaults to true, allows it.
                                if (!CrossFirebasePushNotification.Current.SubscribedTopics.Contains(Utils.User?.country.ToLower().Replace(" ", "")))
                                {
                                    CrossFirebasePushNotification.Current.Subscribe(Utils.User?.country.ToLower().Replace(" ", ""));
                                }
                            }

                            // Counterpart of the "Logout" sent in the constructor.
                            MessagingCenter.Send(App.Current as App, "Login");

                            Utils.CheckQualification();

                            // Closes the top modal page only if the modal stack is not empty.
                            if (Navigation.ModalStack.Count > 0)
                                await Navigation.PopModalAsync();
                        }
                    }
                    else if (results.code == 1002)
                    {
                        // Code 1002 shows an alert with an empty cancel text and an update button;
                        // the returned button text decides whether the store page for the platform
                        // is opened.
                        string msg = await alert.Display(AppResources.newVersion, Utils.HtmlToPlainText(results.message), "", AppResources.updateApp);

                        if (msg.Equals(AppResources.updateApp))
                        {
                            Analytics.TrackEvent("Quick Login - Update App Button Clicked");

                            if (Device.RuntimePlatform == "Android")
                                await Launcher.OpenAsync("https://play.google.com/store/apps/details?id=com.example.transferapp");
                            else
                                await Launcher.OpenAsync("https://itunes.apple.com/gb/app/transfer-app/id0000000000?mt=8");
                        }
                    }
                    else
                    {
                        // For other codes, a non-empty errors dictionary replaces the message with
                        // the first string of its first entry, e.g. {"email": ["Invalid"]} gives
                        // "Invalid".
                        if (results.errors != null)
                        {
                            if (results.errors.Count() > 0)
                                results.message = results.errors.Values.First()[0];
                        }

                        await DisplayAlert(AppResources.error, results.message, AppResources.ok);
                    }
                }
                else
                {
                    // Android shows a toast; other platforms show an alert.
                    if (Device.RuntimePlatform == "Android")
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                }
            }
            catch
            {
                if (Device.RuntimePlatform == "Android")
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }

            // Runs after every branch, including the catch, so the controls unlock and the loader
            // hides even after a successful login.
            loginWithIdsGrid.IsEnabled = txtPin.IsEnabled = true;
            loader.IsVisible = false;
        }

        protected override bool OnBackButtonPressed()
        {
            try
            {
                // An open custom alert is closed first; only with no alert does the press count
                // toward exiting.
                if (alert.IsVisible)
                {
                    alert.Close();
                }
                else if (backPressed)
                {
                    AppServices.ExitApp();
                }
                else
                {
                    if (Device.RuntimePlatform == Device.Android)
                        Toast.ShortMessage(AppResources.msgExitApp);

                    backPressed = true;
                    CheckDoubleBackPress();
                }
            }
            catch
            {
            }

            // Always returns true, so the system's default back navigation never runs from this
            // page.
            return true;
        }

        async void CheckDoubleBackPress()
        {
            // Length of the double-press window.
            await Task.Delay(2000);

            backPressed = false;
        }

        void BtnBack_Clicked(object sender, EventArgs e)
        {
            // The on-screen back button reuses the same back-press logic.
            OnBackButtonPressed();
        }

        async void LoginWithCredentials_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Controls stay locked until the push finishes or fails.
                loginWithIdsGrid.IsEnabled = txtPin.IsEnabled = false;
                Analytics.TrackEvent("Quick Login - Login With Credentials Button Clicked");
                await Navigation.PushAsync(new LoginPage());
            }
            catch
            {
            }

            loginWithIdsGrid.IsEnabled = txtPin.IsEnabled = true;
        }
    }
}
