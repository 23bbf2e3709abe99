/*
 * Runs the signup screen, which collects an email, a password, a sending country, a phone number,
 * a receiving country and an optional referral code, and submits them as a new account. A caller
 * may set one of the social account properties before calling InitializeData; that hides the
 * password field, prefills the email, and makes GetSignUp send the provider details.
 * InitializeData also reads a stored deep link through GetLinkData, whose UTM fields and referral
 * code GetSignUp later adds to the request. The signup button validates every field and then calls
 * GetSignUp, which posts to "user/create" and then either navigates onward or shows the server's
 * errors.
 */
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using ValdaVex.Client;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Interfaces;
using ValdaVex.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DeviceInfo = Xamarin.Essentials.DeviceInfo;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignupPage : ContentPage
    {
        /// <summary>
        /// Social accounts from an earlier sign-in step. When any one is non-null, the password
        /// field is hidden and GetSignUp sends that provider's name, id and payload instead of
        /// relying on a password.
        /// </summary>
        public FaceBook fb { get; set; }
        public TwitterUser twitter { get; set; }
        public Plugin.GoogleClient.Shared.GoogleUser google { get; set; }
        public AppleAccount apple { get; set; }
        /// <summary>
        /// Filled by GetLinkData from the stored "deep_link" value. When it is non-null, GetSignUp
        /// adds the UTM fields and the link itself to the request.
        /// </summary>
        public Uri DeepLink { get; set; }
        /// <summary>
        /// Query values parsed by GetLinkData from the deep link. A missing key is stored as ""
        /// rather than null.
        /// </summary>
        string utmCampaign, utmContent, utmMedium, utmSource, utmTerm;
        public SignupPage()
        {
            InitializeComponent();
            // Reloads the sending countries each time the field is tapped, with the page disabled
            // and the loader shown. The field text is reset to the country whose iso2_code equals
            // Utils.IpCountryCode, which overwrites any earlier choice. Failures are swallowed and
            // the page is re-enabled either way.
            txtCountry.OnClicked = async (s, e) =>
            {
                try
                {
                    IsEnabled = false;
                    loader.IsVisible = true;
                    var res = await Utils.GetSendingCountries();
                    if (res != null)
                    {
                        txtCountry.ItemsList = res.Select(c => c.name).ToList();
                        // FirstOrDefault yields null when no country matches the IP country code,
                        // and the ?? turns that into an empty selection.
                        txtCountry.Text = (res.Where(c => c.iso2_code.Equals(Utils.IpCountryCode))
                                                   .Select(c => c.name)).FirstOrDefault() ?? "";
                    }
                }
                catch { }
                IsEnabled = true;
                loader.IsVisible = false;
            };
            // Unlike the sending list, this fills both the full list and the recent list, and
            // leaves the current text untouched.
            txtRecCountry.OnClicked = async (s, e) =>
            {
                try
                {
                    IsEnabled = false;
                    loader.IsVisible = true;
                    var res = await Utils.GetRecCountries();
                    if (res != null)
                    {
                        txtRecCountry.ItemsList = res.countries.Select(c => c.name).ToList();
                        txtRecCountry.RecentList = res.recent.Select(c => c.name).ToList();
                    }
                }
                catch { }
                IsEnabled = true;
                loader.IsVisible = false;
            };
            //To Receive Twitter User
            MessagingCenter.Unsubscribe<App, TwitterUser>(Application.Current, "TwitterRegister");
            // The Unsubscribe just above keeps a single handler registered on Application.Current
            // even if the page is built again. A message whose token equals the current user's
            // token is ignored, so a repeated delivery does not wipe fields. When twitter is still
            // null, twitter?.token is null and any user with a non-null token is accepted.
            MessagingCenter.Subscribe<App, TwitterUser>(Application.Current, "TwitterRegister", (page, user) =>
            {
                if (twitter?.token != user.token)
                {
                    twitter = user;
                    txtEmail.Text = user?.email;
                    txtPassword.Text = "";
                    txtPassword.IsVisible = false;
                    stackSocialLogin.IsVisible = false;
                }
            });
            // Skips the password step when the field is hidden for a social signup.
            txtEmail.Completed = (s, e) =>
            {
                if (txtPassword.IsVisible)
                    txtPassword.IsTextFocused = true;
            };
            // Moves focus to the phone field only when txtCountry.IsValid() returns true.
            txtPassword.Completed = (s, e) =>
            {
                if (txtCountry.IsValid())
                    txtPhone.IsTextFocused = true;
            };
            // Fills the dial code from the chosen country only while the phone field is empty, so
            // a number already typed keeps its code. If Utils.SendingCountries is null, Where
            // throws and the catch ignores it.
            txtCountry.OnSelectionChanged = (s, e) =>
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(txtPhone.Text))
                        txtPhone.Code = Utils.SendingCountries.Where(c => c.name == txtCountry.Text)
                                                             .Select(c => c.dial_code).FirstOrDefault();
                }
                catch { }
            };

            // This is the reverse of the handler above. A changed dial code fills in an empty
            // country with the first country in Utils.SendingCountries using that code, so when
            // several countries share a code the earlier one wins; with no match the field is set
            // to "".
            txtPhone.OnCodeChanged = (s, e) =>
            {
                if (string.IsNullOrWhiteSpace(txtCountry.Text))
                    txtCountry.Text = Utils.SendingCountries.Where(c => c.dial_code == txtPhone.Code)
                                                            .Select(c => c.name).FirstOrDefault() ?? "";
            };
            // Shows the referral field and focuses it when checked. Any text it holds stays, but
            // GetSignUp sends it only while the box is checked.
            refferalCheckBox.CheckedChanged += (s, e) =>
            {
                if (refferalCheckBox.IsChecked)
                {
                    txtRefferalCode.IsVisible = true;
                    txtRefferalCode.IsTextFocused = true;
                }
                else
                    txtRefferalCode.IsVisible = false;
            };
            // The page stays disabled while the request runs; GetSignUp is async void, is not
            // awaited here, and re-enables the page itself. The && chain stops at the first false,
            // so IsValid is not called on the fields after it. The referral code is not checked
            // here.
            btnSignup.Clicked += (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("Signup Button Clicked", new Dictionary<string, string> { { "Email", txtEmail.Text } });
                    IsEnabled = false;
                    if (txtEmail.IsValid() && txtPassword.IsValid() && txtCountry.IsValid() && txtPhone.IsValid() && txtRecCountry.IsValid())
                        GetSignUp();
                    else
                        IsEnabled = true;
                }
                catch { IsEnabled = true; }
            };
            // Toggles the checkbox and colours both the box and its label black when on, or the
            // sybefenGray resource when off. GetSignUp turns the checked state into promotion_flag
            // 1 or 0.
            btnNotify.Clicked += (s, e) =>
            {
                cbNotify.IsChecked = !cbNotify.IsChecked;
                if (cbNotify.IsChecked)
                    cbNotify.Color = lblNotify.TextColor = Color.Black;
                else
                    cbNotify.Color = lblNotify.TextColor = (Color)Application.Current.Resources["sybefenGray"];
            };
            // Flipping IsChecked here also fires the CheckedChanged handler above, which shows or
            // hides the referral field.
            btnReferral.Clicked += (s, e) =>
            {
                refferalCheckBox.IsChecked = !refferalCheckBox.IsChecked;
                if (refferalCheckBox.IsChecked)
                    refferalCheckBox.Color = lblRefferal.TextColor = Color.Black;
                else
                    refferalCheckBox.Color = lblRefferal.TextColor = (Color)Application.Current.Resources["sybefenGray"];
            };
        }
        /// <summary>
        /// Only records an analytics event.
        /// </summary>
        protected override void OnAppearing()
        {
            Analytics.TrackEvent("Signup Page Appeared");
        }
        /// <summary>
        /// async void, so callers cannot await it or see its exceptions; every failure is caught
        /// and the loader is hidden afterwards. The Apple button stays hidden when no
        /// IAppleSignInService is registered. If loading the sending countries throws, the
        /// receiving countries are not loaded either, because one catch covers both.
        /// </summary>
        public async void InitializeData()
        {
            try
            {
                loader.IsVisible = true;
                var service = DependencyService.Get<IAppleSignInService>();
                btnApple.IsVisible = service?.IsAvailable ?? false;
                GetLinkData();
                if (apple != null || fb != null || google != null || twitter != null)
                {
                    // Only the first non-null account in this order supplies the email: Facebook,
                    // then Apple, then Google, then Twitter.
                    if (fb != null)
                        txtEmail.Text = fb?.email;
                    else if (apple != null)
                        txtEmail.Text = apple?.Email;
                    else if (google != null)
                        txtEmail.Text = google?.Email;
                    else if (twitter != null)
                        txtEmail.Text = twitter?.email;
                    txtPassword.Text = "";
                    txtPassword.IsVisible = false;
                    stackSocialLogin.IsVisible = false;
                }
                var res = await Utils.GetSendingCountries();
                if (res != null)
                {
                    txtCountry.ItemsList = res.Select(c => c.name).ToList();
                    txtCountry.Text = (res.Where(c => c.iso2_code.Equals(Utils.IpCountryCode))
                                               .Select(c => c.name)).FirstOrDefault() ?? "";
                    // When no country matches the IP country code, the country text becomes "" and
                    // the dial code falls back to "+44".
                    txtPhone.Code = (res.Where(c => c.iso2_code.Equals(Utils.IpCountryCode))
                                               .Select(c => c.dial_code)).FirstOrDefault() ?? "+44";
                }
                var res1 = await Utils.GetRecCountries();
                if (res1 != null)
                {
                    txtRecCountry.ItemsList = res1.countries.Select(c => c.name).ToList();
                    txtRecCountry.RecentList = res1.recent.Select(c => c.name).ToList();
                }
            }
            catch { }
            loader.IsVisible = false;
        }
        /// <summary>
        /// A blank or relative stored value makes the Uri constructor throw, and the catch absorbs
        /// it. In that case DeepLink keeps its previous value, which is null on a fresh page, and
        /// no UTM fields are sent.
        /// </summary>
        void GetLinkData()
        {
            try
            {
                DeepLink = new Uri(Utils.GetStorage("deep_link"));
                if (DeepLink != null)
                {
                    // Example: a query of "?utm_source=mail&referral_code=AB12" gives utmSource
                    // "mail" and a referral code of "AB12", and leaves the other four UTM fields
                    // "".
                    var queryString = HttpUtility.ParseQueryString(DeepLink.Query?.TrimStart(new char[] { '?' }));
                    utmCampaign = queryString.Get("utm_campaign") ?? "";
                    utmContent = queryString.Get("utm_content") ?? "";
                    utmMedium = queryString.Get("utm_medium") ?? "";
                    utmSource = queryString.Get("utm_source") ?? "";
                    utmTerm = queryString.Get("utm_term") ?? "";
                    var refCode = queryString.Get("referral_code") ?? "";
                    // Mirrors the checked state that btnReferral sets. Setting IsChecked also
                    // fires the CheckedChanged handler, which reveals the prefilled field.
                    if (!string.IsNullOrWhiteSpace(refCode))
                    {
                        txtRefferalCode.Text = refCode;
                        refferalCheckBox.IsChecked = true;
                        refferalCheckBox.Color = lblRefferal.TextColor = Color.Black;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Opens the policy page only with internet access; offline, Android gets a toast and other
        /// platforms get an alert. The page is re-enabled after the push finishes or fails.
        /// </summary>
        async void Privacy_Tapped(object sender, EventArgs e)
        {
            try
            {
                Analytics.TrackEvent("Signup - Privacy Policy Button Clicked");
                IsEnabled = false;
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                    await Navigation.PushAsync(new WebViewPage { PageTitle = AppResources.privacyPolicy });
                else if (Device.RuntimePlatform == "Android")
                    Toast.LongMessage(AppResources.msgNoInternet);
                else
                    await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
            }
            catch { }
            IsEnabled = true;
        }
        /// <summary>
        /// Follows the same online check and re-enabling as Privacy_Tapped, but opens the terms
        /// page.
        /// </summary>
        async void TermsandConditions_Tapped(object sender, EventArgs e)
        {
            try
            {
                Analytics.TrackEvent("Signup - Terms and Conditions Button Clicked");
                IsEnabled = false;
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                    await Navigation.PushAsync(new WebViewPage { PageTitle = AppResources.termsandConditions });
                else if (Device.RuntimePlatform == "Android")
                    Toast.LongMessage(AppResources.msgNoInternet);
                else
                    await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
            }
            catch { }
            IsEnabled = true;
        }
        /// <summary>
        /// Expects the page to be disabled by the signup button, and re-enables it at the end on
        /// every path, including offline and on exceptions.
        /// </summary>
        async void GetSignUp()
        {
            try
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    loader.IsVisible = true;
                    var client = new RestClient();
                    // Removes every non-digit from the typed number before the trimmed dial code
                    // is prefixed. Example: code "+44 " and text "07 700-900" become "+44" +
                    // "07700900" = "+4407700900".
                    var regex = new Regex("[^0-9]");
                    // The country fields are looked up by display name. FirstOrDefault gives the
                    // default value when a name matches nothing, and the server's send_to and
                    // country_iso_code errors are then shown on those fields.
                    // password_confirmation repeats the password because the page has only one
                    // password field.
                    SignupReq signupReq = new SignupReq
                    {
                        email = txtEmail.Text.Trim(),
                        phone = txtPhone.Code.Trim() + regex.Replace(txtPhone.Text, ""),
                        country_iso_code = (Utils.SendingCountries.Where(c => c.name == txtCountry.Text)
                                                             .Select(c => c.iso_numeric_code)).FirstOrDefault(),
                        password = txtPassword.Text,
                        password_confirmation = txtPassword.Text,
                        send_to = (Utils.ReceivingCountries.countries.Where(c => c.name == txtRecCountry.Text)
                                                                     .Select(c => c.iso_numeric_code)).FirstOrDefault(),
                        promotion_flag = Convert.ToInt32(cbNotify.IsChecked),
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
                            version = DeviceInfo.VersionString,
                        }
                    };
                    var data = signupReq;
                    // A referral code typed and then unchecked is not sent.
                    if (refferalCheckBox.IsChecked)
                        data.referral_code = txtRefferalCode.Text;
                    // referral_url is the link up to its first '?', so the query values are sent
                    // only through the separate UTM fields.
                    if (DeepLink != null)
                    {
                        data.utm_campaign = utmCampaign;
                        data.utm_content = utmContent;
                        data.utm_medium = utmMedium;
                        data.utm_source = utmSource;
                        data.utm_term = utmTerm;
                        data.referrer_domain = "deep_link";
                        data.referral_url = DeepLink?.AbsoluteUri?.Split(new char[] { '?' })[0];
                    }
                    if (apple != null)
                    {
                        // The trailing space makes Split with a limit of 2 always return two
                        // parts. Example: "Ada Lovelace" becomes "Ada Lovelace ", giving "Ada" and
                        // "Lovelace"; "Ada" becomes "Ada ", giving "Ada" and "".
                        var name = apple.Name.Trim() + " ";
                        var splits = name.Split(new char[] { ' ' }, 2);
                        data.first_name = splits[0];
                        data.last_name = splits[1].Trim();
                        data.provider_id = apple.UserId;
                        data.provider = "apple";
                        data.payload = apple;
                    }
                    // This chain is separate from the Apple block, so if Apple and another
                    // provider are both set, the values from this chain overwrite the Apple ones.
                    if (fb != null)
                    {
                        data.first_name = fb.first_name;
                        data.last_name = fb.last_name;
                        data.provider_id = fb.id;
                        data.provider = "facebook";
                        data.payload = fb;
                    }
                    else if (google != null)
                    {
                        data.first_name = google.GivenName;
                        data.last_name = google.FamilyName;
                        data.provider_id = google.Id;
                        data.provider = "google";
                        data.payload = google;
                    }
                    else if (twitter != null)
                    {
                        data.first_name = twitter.FirstName;
                        data.last_name = twitter.LastName;
                        data.provider_id = twitter.id;
                        data.provider = "twitter";
                        data.payload = twitter;
                    }
                    // The reply is deserialized into Response and branched on res.code. On 1000,
                    // the stored deep link is cleared so a later signup does not reuse its
                    // campaign data, and SuccessPage is pushed.
                    var result = await client.PostAsync("user/create", data);
                    var res = JsonConvert.DeserializeObject<Response>(result);
                    if (res.code == 1000)
                    {
                        Utils.SetStorage("deep_link", "");
                        var page = new SuccessPage();
                        page.PageTitle = AppResources.congratulation;
                        await Navigation.PushAsync(page);
                    }
                    else if (res.code == 1004)
                    {
                        // On 1004, the server message is shown with login and cancel buttons.
                        // Choosing login hands the same social accounts to a new LoginPage and
                        // calls GetLogin(true) on it before pushing it.
                        if (await DisplayAlert(AppResources.error, res.message, AppResources.login, AppResources.cancel))
                        {
                            Analytics.TrackEvent("Signup - Login App Button Clicked");
                            var page = new LoginPage();
                            page.apple = apple;
                            page.fb = fb;
                            page.google = google;
                            page.twitter = twitter;
                            page.GetLogin(true);
                            await Navigation.PushAsync(page);
                        }
                    }
                    else
                    {
                        // Despite its name, valid becomes true once at least one server error has
                        // been attached to a field. Each matched key shows only the first message
                        // in its list.
                        var valid = false;
                        if (res.errors != null)
                        {
                            if (res.errors.ContainsKey("email"))
                            {
                                txtEmail.ErrorText = res.errors["email"][0];
                                txtEmail.IsErrorVisible = true;
                                valid = true;
                            }
                            if (res.errors.ContainsKey("password"))
                            {
                                txtPassword.ErrorText = res.errors["password"][0];
                                txtPassword.IsErrorVisible = true;
                                valid = true;
                            }
                            if (res.errors.ContainsKey("country_iso_code"))
                            {
                                txtCountry.ErrorText = res.errors["country_iso_code"][0];
                                txtCountry.IsErrorVisible = true;
                                valid = true;
                            }
                            if (res.errors.ContainsKey("phone"))
                            {
                                txtPhone.ErrorText = res.errors["phone"][0];
                                txtPhone.IsErrorVisible = true;
                                valid = true;
                            }
                            if (res.errors.ContainsKey("send_to"))
                            {
                                txtRecCountry.ErrorText = res.errors["send_to"][0];
                                txtRecCountry.IsErrorVisible = true;
                                valid = true;
                            }
                            if (res.errors.ContainsKey("referral_code"))
                            {
                                txtRefferalCode.ErrorText = res.errors["referral_code"][0];
                                txtRefferalCode.IsErrorVisible = true;
                                valid = true;
                            }
                        }
                        // Falls back to an alert when no known key matched. Example: errors of
                        // {"name": ["Required"]} show "Required"; with no errors, the server's
                        // message is shown.
                        if (!valid)
                        {
                            if (res.errors != null && res.errors.Count() > 0)
                                res.message = res.errors.Values.First()[0];
                            await DisplayAlert(AppResources.error, res.message, AppResources.ok);
                        }
                    }
                }
                else if (Device.RuntimePlatform == "Android")
                    Toast.LongMessage(AppResources.msgNoInternet);
                else
                    await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
            }
            catch
            {
                // Any exception in the request, the parsing or the handling above, such as a null
                // res, ends here with a generic message.
                if (Device.RuntimePlatform == "Android")
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }
            // Runs after every path so the page never stays disabled behind a hidden loader.
            IsEnabled = true;
            loader.IsVisible = false;
        }
    }
}
