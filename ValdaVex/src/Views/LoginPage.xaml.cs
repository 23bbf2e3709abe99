/*
 * Drives the login screen: it signs a user in with email and password or through an Apple,
 * Facebook, Google or Twitter account, and it can also activate an account from a token. Each path
 * ends in GetLogin, which posts the credentials and device details to the server and acts on the
 * response code. The result may be storing the user, showing an update prompt, opening signup or
 * showing field errors. The page keeps state between calls: the four social account fields, where
 * the tap handlers clear all four before filling one, and the detected biometric type in authType.
 * OnAppearing reruns InitializeData, which sets up the quick-login controls on every appearance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ValdaVex.Models;
using ValdaVex.Client;
using Newtonsoft.Json;
using ValdaVex.Interfaces;
using Plugin.GoogleClient;
using Plugin.GoogleClient.Shared;
using Plugin.FacebookClient;
using Xamarin.Essentials;
using ValdaVex.Helpers;
using ValdaVex.Controls;
using Microsoft.AppCenter.Analytics;
using Plugin.Fingerprint.Abstractions;
using Plugin.Fingerprint;
using Plugin.FirebasePushNotification;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// When true, each appearance of the page also sends ActivateToken to the server through
        /// ActivateUser.
        /// </summary>
        public bool IsActivate { get; set; }
        public string ActivateToken { get; set; }
        /// <summary>
        /// Reads and writes the flag on the title control. OnBackButtonPressed uses it to choose
        /// between popping this page and pushing StartPage.
        /// </summary>
        public bool IsFinal
        {
            get => txtTitle.IsFinal;
            set => txtTitle.IsFinal = value;
        }
        public AppleAccount apple { get; set; }
        public TwitterUser twitter { get; set; }
        public FaceBook fb { get; set; }
        public GoogleUser google { get; set; }
        /// <summary>
        /// Holds the biometric type found by InitializeData. GetLogin reads it to decide whether a
        /// PIN must be set after a successful login.
        /// </summary>
        private AuthenticationType authType;
        public LoginPage()
        {
            InitializeComponent();
            // Announces a logout to the app as soon as the login page is built.
            MessagingCenter.Send((App)Application.Current, "Logout");
            // Subscriptions are keyed by the App instance, not by this page. Removing the earlier
            // one first means a second LoginPage replaces the previous page's handler instead of
            // adding another one.
            MessagingCenter.Unsubscribe<App, TwitterUser>((App)Application.Current, "TwitterLogin");
            MessagingCenter.Subscribe<App, TwitterUser>((App)Application.Current, "TwitterLogin", (page, user) => {
                // Ignores a message that carries the same token as the account already held. This
                // stops a repeated Twitter result from starting a second login.
                if (twitter?.token != user.token)
                {
                    twitter = user;
                    GetLogin(true);
                }
            });
            if (Utils.CanQuickLogin())
            {
                stackQuickAccess.IsVisible = false;
                btnQuickLogin.IsVisible = true;
            }
            txtEmail.Completed = (s,e)=>
            {
                txtPassword.IsTextFocused = true;
            };
            // If validation passes, GetLogin runs and the handler returns without re-enabling
            // scrolling; GetLogin turns it back on when it finishes. A failed check or an
            // exception falls through and re-enables scrolling here.
            btnLogin.Clicked += (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("Login Button Clicked", new Dictionary<string, string> { { "Email", txtEmail.Text } });
                    if (txtEmail.IsValid() && txtPassword.IsFilled())
                    {
                        GetLogin();
                        return;
                    }
                }
                catch { }
                scroll.IsEnabled = true;
            };
            btnQuickLogin.Clicked += async (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("Quick Login Button Clicked");
                    await Navigation.PushAsync(new QuickLoginPage());
                }
                catch { }
                scroll.IsEnabled = true;
            };
        }
        protected override void OnAppearing()
        {
            Analytics.TrackEvent("Login Page Appeared");
            base.OnAppearing();
            InitializeData();
        }
        /// <summary>
        /// Runs on every appearance. It chooses labels and icons for fingerprint, face or PIN,
        /// decides whether the quick-login button or the quick-access checkbox is shown, and starts
        /// activation when IsActivate is set. Any exception is swallowed.
        /// </summary>
        async void InitializeData()
        {
            try
            {
                var service = DependencyService.Get<IAppleSignInService>();
                // Apple sign-in is offered only when a platform service is registered and reports
                // itself available.
                btnApple.IsVisible = service == null ? false : service.IsAvailable;
                bool quickLogin = Utils.CanQuickLogin();
                authType = await CrossFingerprint.Current.GetAuthenticationTypeAsync();
                if (authType == AuthenticationType.Fingerprint)
                {
                    btnQuickLogin.Text = AppResources.quickLoginWith.Replace("{method}", AppResources.touchId);
                    quickAccess.Text = AppResources.touchId;
                    quickAccess.Image = "fingerprint";
                    btnQuickLogin.ImageSource = "fingerprint_white.png";
                }
                else if (authType == AuthenticationType.Face)
                {
                    btnQuickLogin.Text = AppResources.quickLoginWith.Replace("{method}", AppResources.faceId);
                    quickAccess.Text = AppResources.faceId;
                    quickAccess.Image = "faceId";
                    btnQuickLogin.ImageSource = "faceid_white.png";
                }
                else
                {
                    // Without biometrics, quick login needs a stored PIN. When none is stored,
                    // quick login is turned off and the checkbox comes back so the user can opt in
                    // again.
                    if(quickLogin && string.IsNullOrWhiteSpace(Utils.GetStorage("pinCode")))
                    {
                        quickLogin = false;
                        stackQuickAccess.IsVisible = true;
                        btnQuickLogin.IsVisible = false;
                    }
                    btnQuickLogin.Text = AppResources.quickLoginWith.Replace("{method}", AppResources.pinCode);
                    quickAccess.Text = AppResources.pinCode;
                    quickAccess.Image = "pinCode";
                    btnQuickLogin.ImageSource = "pincode_white.png";
                }
                // Quick login is still true only for biometric devices, or for PIN devices with a
                // stored PIN.
                if (quickLogin)
                {
                    stackQuickAccess.IsVisible = false;
                    btnQuickLogin.IsVisible = true;
                    quickAccess.IsChecked = true;
                }
                // Activation overrides the quick-login setup. The checkbox is shown unticked and
                // the button is hidden before the token is sent.
                if (IsActivate)
                {
                    btnQuickLogin.IsVisible = false;
                    quickAccess.IsChecked = false;
                    stackQuickAccess.IsVisible = true;
                    ActivateUser();
                }
            }
            catch { }
        }
        /// <summary>
        /// The email field must have text; null text throws inside the try, and the page is not
        /// opened.
        /// </summary>
        async void ForgotPassword_Tapped(object sender, EventArgs e)
        {
            try
            {
                Analytics.TrackEvent("Login - Forget password Button Clicked");
                scroll.IsEnabled = false;
                var page = new ForgotPasswordPage
                {
                    Email = txtEmail.Text.Trim()
                };
                await Navigation.PushAsync(page);
            }
            catch { }
            scroll.IsEnabled = true;
        }
        /// <summary>
        /// Returning true stops the platform's default back action. The page then does its own
        /// navigation: it pops normally, or pushes StartPage when IsFinal is set, and closes any
        /// open alert first.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                scroll.IsEnabled = false;
                if(alert.IsVisible)
                {
                    alert.Close();
                }
                if (!IsFinal)
                {
                    Navigation.PopAsync();
                }
                else
                {
                    Navigation.PushAsync(new StartPage());
                }
                scroll.IsEnabled = true;
            }
            catch
            {
            }
            return true;
        }
        /// <summary>
        /// Posts a login request and handles the reply. It is called from the login button, from
        /// each social handler and from the Twitter message. Because it is async void, callers do
        /// not wait for it, so it switches scrolling and the loader off itself at the end, whatever
        /// the outcome.
        /// </summary>
        public async void GetLogin(bool socialLogin = false)
        {
            try
            {
                scroll.IsEnabled = false;
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    if (socialLogin)
                    {
                        // A social login sends empty email and password, so the server identifies
                        // the user only by provider and provider id.
                        txtEmail.Text = txtPassword.Text = "";
                    }
                    loader.IsVisible = true;
                    RestClient client = new RestClient();
                    var url = "user/login";
                    LoginReq customer = new LoginReq {
                        email = txtEmail.Text.Trim(),
                        password = txtPassword.Text.Trim(),
                        app_token = Utils.GetDeviceToken(),
                        device_info = new DeviceData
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
                    // The tap handlers clear all four accounts before filling one, so on those
                    // paths only one provider is set. The Twitter message path sets twitter
                    // without clearing the others.
                    if(socialLogin)
                    {
                        if (apple != null)
                        {
                            customer.provider_id = apple.UserId;
                            customer.provider = "apple";
                        }
                        if (fb != null)
                        {
                            customer.provider_id = fb.id;
                            customer.provider = "facebook";
                        }
                        else if (google != null)
                        {
                            customer.provider_id = google.Id;
                            customer.provider = "google";
                        }
                        else if (twitter != null)
                        {
                            customer.provider_id = twitter.id;
                            customer.provider = "twitter";
                        }
                        url = "v2/user/login/social";
                    }
                    // The server's reply is read by its numeric code: 1000 is success, 1002 is an
                    // update prompt, 1004 means the account is unknown and signup opens, and any
                    // other code is treated as an error.
                    Response response = JsonConvert.DeserializeObject<Response>(await client.PostAsync(url, customer));
                    if (response.code == 1000)
                    {
                        if (response.data != null)
                        {
                            Utils.User = JsonConvert.DeserializeObject<UserData>(response.data.ToString());
                            MessagingCenter.Send((App)Application.Current, "Login");
                            Utils.CheckQualification();
                            // When notifications are allowed (the default is true), the user's
                            // country becomes a push topic. It is lowercased with spaces removed,
                            // so "United Kingdom" becomes "unitedkingdom". The topic is subscribed
                            // only if it is not already subscribed.
                            if (Preferences.Get("notifyConsent", true) && !string.IsNullOrWhiteSpace(Utils.User?.country))
                            {
                                if (!CrossFirebasePushNotification.Current.SubscribedTopics.Contains(Utils.User?.country.ToLower().Replace(" ", "")))
                                {
                                    CrossFirebasePushNotification.Current.Subscribe(Utils.User?.country.ToLower().Replace(" ", ""));
                                }
                            }
                            // These stored values let a later quick login repeat the same request.
                            // For social logins the stored password is the empty string, and
                            // provider and providerId are null for an email login.
                            Utils.SetStorage("email", Utils.User.email ?? "");
                            Utils.SetStorage("password", customer.password);
                            Preferences.Set("soicalLogin", socialLogin);
                            Utils.SetStorage("provider", customer.provider);
                            Utils.SetStorage("providerId", customer.provider_id);
                            // A device with no biometrics needs a PIN before quick access works,
                            // so a ticked checkbox leads to SetPinPage. On that path the
                            // quickAccess preference is not written here.
                            if (authType == AuthenticationType.None && quickAccess.IsChecked)
                            {
                                await Navigation.PushAsync(new SetPinPage(""));
                            }
                            else
                            {
                                Preferences.Set("quickAccess", quickAccess.IsChecked);
                                // Closes the modal stack that holds the login flow, if any, so the
                                // user returns to the app.
                                if (Navigation.ModalStack.Count != 0)
                                {
                                    await Navigation.PopModalAsync();
                                }
                            }
                        }
                    }
                    else if (response.code == 1002)
                    {
                        // The alert returns the label of the button pressed. Only the update
                        // button opens the platform's store page.
                        if ((await alert.Display(AppResources.newVersion, Utils.HtmlToPlainText(response.message), "", AppResources.updateApp)).Equals(AppResources.updateApp))
                        {
                            Analytics.TrackEvent("Login - Update App Button Clicked");
                            if (Device.RuntimePlatform == "Android")
                            {
                                await Launcher.OpenAsync("https://play.google.com/store/apps/details?id=com.example.remitapp");
                            }
                            else
                            {
                                await Launcher.OpenAsync("https://itunes.apple.com/gb/app/remit-app/id0000000000?mt=8");
                            }
                        }
                    }
                    else if (response.code == 1004)
                    {
                        Analytics.TrackEvent("Login - Register App Button Clicked");
                        // The social accounts just used are passed on, so signup can prefill from
                        // the same provider.
                        var page = new SignupPage
                        {
                            fb = fb,
                            google = google,
                            twitter = twitter,
                            apple = apple
                        };
                        page.InitializeData();
                        await Navigation.PushAsync(page);
                    }
                    else
                    {
                        // Server validation errors are keyed by field name, and each key holds a
                        // list of messages. The first message for email or password is shown under
                        // that field.
                        var errorHandler = false;
                        if (response.errors != null)
                        {
                            if (response.errors.ContainsKey("email"))
                            {
                                txtEmail.ErrorText = response.errors["email"][0];
                                txtEmail.IsErrorVisible = true;
                                errorHandler = true;
                            }
                            if (response.errors.ContainsKey("password"))
                            {
                                txtPassword.ErrorText = response.errors["password"][0];
                                txtPassword.IsErrorVisible = true;
                                errorHandler = true;
                            }
                        }
                        if (!errorHandler)
                        {
                            // Without a field match, the first message of the first error key
                            // replaces the general message before it is shown in an alert.
                            if (response.errors != null && response.errors.Count() > 0)
                            {
                                response.message = response.errors.Values.First()[0];
                            }
                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                        }
                    }
                    // The password field is cleared after any server reply, successful or not.
                    txtPassword.Text = "";
                }
                else
                {
                    // Android shows a toast, while other platforms show a modal alert. The same
                    // split is repeated in every handler below.
                    if (Device.RuntimePlatform == "Android")
                    {
                        Toast.LongMessage(AppResources.msgNoInternet);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                    }
                }
            }
            catch
            {
                if (Device.RuntimePlatform == "Android")
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }
        /// <summary>
        /// Clears all social accounts and asks the platform service to sign in. On success it hands
        /// over to GetLogin and returns early, so GetLogin, not this handler, re-enables scrolling.
        /// A null result, from a cancelled sign-in, falls through silently.
        /// </summary>
        async void Apple_Tapped(object sender, EventArgs e)
        {
            try
            {
                scroll.IsEnabled = false;
                google = null;
                apple = null;
                fb = null;
                twitter = null;
                Analytics.TrackEvent("Signin with Apple Button Clicked");
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    var service = DependencyService.Get<IAppleSignInService>();
                    if (service != null && service.IsAvailable)
                    {
                        apple = await service.SignInAsync();
                        if (apple != null)
                        {
                            GetLogin(true);
                            return;
                        }
                    }
                }
                else
                {
                    if (Device.RuntimePlatform == "Android")
                    {
                        Toast.LongMessage(AppResources.msgNoInternet);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                    }
                }
            }
            catch
            {
                if (Device.RuntimePlatform == "Android")
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            scroll.IsEnabled = true;
        }
        /// <summary>
        /// Asks for the email permission, then requests the listed profile fields. The JSON
        /// returned is deserialized into fb. Any status other than Completed ends quietly with
        /// scrolling re-enabled.
        /// </summary>
        async void FB_Tapped(object sender, EventArgs e)
        {
            try
            {
                scroll.IsEnabled = false;
                google = null;
                apple = null;
                fb = null;
                twitter = null;
                Analytics.TrackEvent("Signup with Facebook Button Clicked");
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    // Only the Completed status continues; other statuses show no message.
                    FacebookResponse<bool> response = await CrossFacebookClient.Current.LoginAsync(new string[] { "email" });
                    var Status = response.Status;
                    if (Status == FacebookActionStatus.Completed)
                    {
                        string[] fields = new string[] { "id", "name", "email", "first_name", "last_name" };
                        var data = await CrossFacebookClient.Current.RequestUserDataAsync(fields, new string[] { });
                        if (data.Status == FacebookActionStatus.Completed)
                        {
                            fb = JsonConvert.DeserializeObject<FaceBook>(data.Data);
                            GetLogin(true);
                            return;
                        }
                    }
                }
                else
                {
                    if (Device.RuntimePlatform == "Android")
                    {
                        Toast.LongMessage(AppResources.msgNoInternet);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                    }
                }
            }
            catch
            {
                if (Device.RuntimePlatform == "Android")
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            scroll.IsEnabled = true;
        }

        /// <summary>
        /// Clears all social accounts and starts Google sign-in. A successful result goes to
        /// GetLogin, as with the other providers.
        /// </summary>
        async void Google_Tapped(object sender, EventArgs e)
        {
            try
            {
                scroll.IsEnabled = false;
                google = null;
                fb = null;
                apple = null;
                twitter = null;
                Analytics.TrackEvent("Login with Google Button Clicked");
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    // The inner catch swallows Google sign-in failures, so they end without the
                    // "something went wrong" message that the outer catch would show.
                    try
                    {
                        var response = await CrossGoogleClient.Current.LoginAsync();
                        if (response.Status == GoogleActionStatus.Completed)
                        {
                            google = response.Data;
                            GetLogin(true);
                            return;
                        }
                    }
                    catch { }
                }
                else
                {
                    if (Device.RuntimePlatform == "Android")
                    {
                        Toast.LongMessage(AppResources.msgNoInternet);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                    }
                }
            }
            catch
            {
                if (Device.RuntimePlatform == "Android")
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            scroll.IsEnabled = true;
        }
        /// <summary>
        /// Opens the Twitter page in login mode. The resulting account does not come back here; it
        /// arrives through the "TwitterLogin" message subscribed in the constructor, which then
        /// calls GetLogin.
        /// </summary>
        async void Twitter_Tapped(object sender, EventArgs e)
        {
            try
            {
                scroll.IsEnabled = false;
                loader.IsVisible = true;
                google = null;
                apple = null;
                fb = null;
                twitter = null;
                Analytics.TrackEvent("Register with Twitter Button Clicked");
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    var twitterPage = new TwitterPage
                    {
                        IsLogin = true,
                        PageTitle = AppResources.login
                    };
                    await Navigation.PushAsync(twitterPage);
                }
                else
                {
                    if (Device.RuntimePlatform == "Android")
                    {
                        Toast.LongMessage(AppResources.msgNoInternet);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                    }
                }
            }
            catch
            {
                if (Device.RuntimePlatform == "Android")
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }
        /// <summary>
        /// Disables the whole page, not just the scroll view, while signup is prepared and pushed.
        /// </summary>
        async void Signup_Tapped(object sender, EventArgs e)
        {
            try
            {
                Analytics.TrackEvent("Login Page - Signup Button Clicked");
                IsEnabled = false;
                var page = new SignupPage();
                page.InitializeData();
                await Navigation.PushAsync(page);
            }
            catch { }
            IsEnabled = true;
        }
        /// <summary>
        /// Sends the activation token as part of the request path, with a query asking for JSON.
        /// The server's message is shown in a success or error alert. On success the alert's only
        /// button is labelled with the login text, so the user stays on this page to sign in.
        /// </summary>
        async void ActivateUser()
        {
            try
            {
                scroll.IsEnabled = false;
                loader.IsVisible = true;
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    RestClient client = new RestClient();
                    // A null ActivateToken simply joins as an empty segment in the path.
                    Response response = JsonConvert.DeserializeObject<Response>(await client.GetAsync("user/activate/" + ActivateToken + "?format=json"));
                    if (response.code == 1000)
                    {
                        await DisplayAlert(AppResources.success, response.message, AppResources.login);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                    }
                }
                else
                {
                    if (Device.RuntimePlatform == "Android")
                    {
                        Toast.LongMessage(AppResources.msgNoInternet);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                    }
                }
            }
            catch
            {
                if (Device.RuntimePlatform == "Android")
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            // Scrolling and the loader are reset after every outcome, including a network failure
            // or an exception.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }
    }
}
