/*
 * Lets the user set a new password with a reset token: both password fields are checked locally,
 * then posted with the token and device details to the server. The button handler disables the
 * page and hands off to SendResetRequest, which re-enables it when the request ends. On success a
 * success page is pushed; on failure server messages go to the matching field or into an alert.
 * Token is read only when the request is built, so it must be assigned before the user submits.
 */
using System;
using System.Linq;
using ValdaVex.Client;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NetworkAccess = Xamarin.Essentials.NetworkAccess;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResetPasswordPage : ContentPage
    {
        public string Token { get; set; }

        public ResetPasswordPage()
        {
            InitializeComponent();
            // Pressing return in the first field moves focus to the confirmation field.
            txtPassword.Completed = (s, e) =>
            {
                txtConfirmPassword.IsTextFocused = true;
            };

            btnResetPassword.Clicked += (s, e) =>
            {
                try
                {
                    // Disabling the page blocks double submissions while validation and the
                    // request run.
                    IsEnabled = false;
                    Analytics.TrackEvent("Reset Password Button Clicked");
                    // Because of short-circuiting, MatchPassword runs only when both fields pass
                    // their own checks, so the mismatch error never appears beside a field error.
                    if (txtPassword.IsValid() && txtConfirmPassword.IsValid() && MatchPassword())
                    {
                        SendResetRequest();
                        // Returning skips the re-enable below, since SendResetRequest is async
                        // void and re-enables the page itself once it finishes.
                        return;
                    }
                }
                catch
                {
                }
                IsEnabled = true;
            };
        }

        protected override void OnAppearing()
        {
            Analytics.TrackEvent("Reset Password Page Appeared");
            // Focus is set only when the field is empty, so coming back to the page does not move
            // the cursor away from text already entered.
            if (string.IsNullOrWhiteSpace(txtPassword.Text))
                txtPassword.IsTextFocused = true;
        }

        private bool MatchPassword()
        {
            try
            {
                // The comparison is exact and case-sensitive, so "Abc1" against "abc1" counts as a
                // mismatch; a null Text throws here and the catch reports false.
                if (txtPassword.Text.Equals(txtConfirmPassword.Text))
                {
                    txtConfirmPassword.IsErrorVisible = false;
                    return true;
                }

                txtConfirmPassword.ErrorText = AppResources.mismatchPass;
                txtConfirmPassword.IsErrorVisible = true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        private async void SendResetRequest()
        {
            try
            {
                // Only full internet access proceeds; any other access level falls to the
                // no-internet message.
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    loader.IsVisible = true;
                    var client = new RestClient();
                    var tokn = Token;
                    var pass = txtPassword.Text;
                    var confPass = txtConfirmPassword.Text;
                    var deviceData = new DeviceData
                    {
                        device_id = Utils.DeviceId,
                        app_version = AppInfo.VersionString,
                        app_version_code = AppInfo.BuildString
                    };
                    deviceData.idiom = DeviceInfo.Idiom.ToString();
                    deviceData.manufacturer = DeviceInfo.Manufacturer;
                    deviceData.model = DeviceInfo.Model;
                    deviceData.platform = DeviceInfo.Platform.ToString();
                    deviceData.version = DeviceInfo.VersionString;
                    var param = new {
                        token = tokn,
                        password = pass,
                        password_confirmation = confPass,
                        device_info = deviceData
                    };
                    var response = JsonConvert.DeserializeObject<Response>(await client.PostAsync("user/password/reset/link", param));
                    if (response.code == 1000)
                    {
                        var page = new SuccessPage();
                        page.PageTitle = AppResources.passwordResetSuccessfully;
                        await Navigation.PushAsync(page);
                    }
                    else
                    {
                        // Only the first message listed for each field is shown, and the flag
                        // records whether any field error was shown.
                        bool isErrorShown = false;
                        if (response.errors != null)
                        {
                            if (response.errors.ContainsKey("password"))
                            {
                                txtPassword.ErrorText = response.errors["password"][0];
                                txtPassword.IsErrorVisible = true;
                                isErrorShown = true;
                            }

                            if (response.errors.ContainsKey("password_confirmation"))
                            {
                                txtConfirmPassword.ErrorText = response.errors["password_confirmation"][0];
                                txtConfirmPassword.IsErrorVisible = true;
                                isErrorShown = true;
                            }
                        }

                        if (!isErrorShown)
                        {
                            // When errors exist only under other keys, such as a token error, the
                            // first message of the first entry replaces the response message in
                            // the alert.
                            if (response.errors != null && response.errors.Count > 0)
                                response.message = response.errors.Values.First()[0];
                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                        }
                    }
                }
                else
                {
                    // Android shows a toast, and every other platform shows a dialog.
                    if (Device.RuntimePlatform == "Android")
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                }
            }
            catch
            {
                // A failed request, a null response or an unexpected error message shape all land
                // here.
                if (Device.RuntimePlatform == "Android")
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }

            // This runs after every path, ending the disabled state that the button handler left
            // in place.
            IsEnabled = true;
            loader.IsVisible = false;
        }

        protected override bool OnBackButtonPressed()
        {
            try
            {
                Analytics.TrackEvent("Reset Password - Back Button Clicked");
                IsEnabled = false;
                var loginPage = new LoginPage();
                // A new login page is pushed instead of going back, and the push is not awaited,
                // so the page is re-enabled at once.
                Navigation.PushAsync(loginPage);
            }
            catch
            {
                //ignored
            }
            IsEnabled = true;
            // Returning true cancels the platform's default back navigation.
            return true;
        }
    }
}
