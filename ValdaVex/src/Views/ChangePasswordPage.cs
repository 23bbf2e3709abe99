/*
 * Handles a password change form: the button handler shows a loader and disables the scroll view,
 * validates the three entries locally, and hands off to RequestChangePassword only if every check
 * passes. That method is async void and is not awaited, so the handler returns at once. The loader
 * and scroll lock are released either in the handler's failure branches or at the end of
 * RequestChangePassword. Server-side field errors are shown on the matching entry controls, and
 * other failures appear as an alert or, on Android, a toast.
 */
using System;
using System.Linq;
using ValdaVex.Client;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPage : ContentPage
    {
        public ChangePasswordPage()
        {
            InitializeComponent();

            // Pressing return in one field moves focus to the next, so the fields are filled in
            // order.
            txtCurrentPassword.Completed = (sender, e) => { txtNewPassword.IsTextFocused = true; };
            txtNewPassword.Completed = (sender, e) => { txtConfirmPassword.IsTextFocused = true; };

            btnChangePass.Clicked += (sender, e) =>
            {
                try
                {
                    // The busy state is set before validation, so every path that does not reach
                    // RequestChangePassword must undo it, as the else and catch branches do.
                    loader.IsVisible = true;
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("Change Password Button Clicked");
                    // The current password only has to be non-empty, while the new ones must pass
                    // IsValid. Because && short-circuits, MatchPassword, and so the mismatch
                    // error, runs only after the other checks pass.
                    if (txtCurrentPassword.IsFilled() && txtNewPassword.IsValid() && txtConfirmPassword.IsValid() && MatchPassword())
                    {
                        // The busy state stays on here because RequestChangePassword resets it
                        // when it finishes.
                        RequestChangePassword();
                    }
                    else
                    {
                        scroll.IsEnabled = true;
                        loader.IsVisible = false;
                    }
                }
                catch
                {
                    scroll.IsEnabled = true;
                    loader.IsVisible = false;
                }
            };
        }

        protected override void OnAppearing()
        {
            try
            {
                Analytics.TrackEvent("Change Password Page Appeared");
                // Focus is forced only when the field is empty, so text already typed is not
                // disturbed when the page reappears.
                if (string.IsNullOrWhiteSpace(txtCurrentPassword.Text))
                {
                    txtCurrentPassword.IsTextFocused = true;
                }
            }
            catch
            {
                //ignored
            }
        }

        private bool MatchPassword()
        {
            // string.Equals is an ordinal, case-sensitive comparison; a match also clears any
            // earlier mismatch error.
            if (txtNewPassword.Text.Equals(txtConfirmPassword.Text))
            {
                txtConfirmPassword.IsErrorVisible = false;
                return true;
            }

            txtConfirmPassword.ErrorText = AppResources.mismatchPass;
            txtConfirmPassword.IsErrorVisible = true;
            return false;
        }

        private async void RequestChangePassword()
        {
            try
            {
                // Only full Internet access counts; any other NetworkAccess value gets the
                // no-internet message instead.
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    RestClient restClient = new RestClient();
                    var customer = new
                    {
                        old_password = txtCurrentPassword.Text,
                        password = txtNewPassword.Text,
                        password_confirmation = txtConfirmPassword.Text
                    };
                    string response = await restClient.PostAsync("user/password/change", customer);
                    Response responseObject = JsonConvert.DeserializeObject<Response>(response);
                    // Code 1000 is treated as success: the stored "password" value is replaced
                    // with the new one, the server's message is shown, and the page is popped.
                    if (responseObject.code == 1000)
                    {
                        Utils.SetStorage("password", customer.password);
                        await DisplayAlert(AppResources.success, responseObject.message, AppResources.ok);
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        // showError records whether any message was placed on a field; if so, no
                        // alert is shown.
                        bool showError = false;
                        if (responseObject.errors != null)
                        {
                            if (responseObject.errors.ContainsKey("old_password"))
                            {
                                // Only the first message for each field is displayed.
                                txtCurrentPassword.ErrorText = responseObject.errors["old_password"][0];
                                txtCurrentPassword.IsErrorVisible = true;
                                showError = true;
                            }

                            if (responseObject.errors.ContainsKey("password"))
                            {
                                txtNewPassword.ErrorText = responseObject.errors["password"][0];
                                txtNewPassword.IsErrorVisible = true;
                                showError = true;
                            }

                            if (responseObject.errors.ContainsKey("password_confirmation"))
                            {
                                txtConfirmPassword.ErrorText = responseObject.errors["password_confirmation"][0];
                                txtConfirmPassword.IsErrorVisible = true;
                                showError = true;
                            }
                        }

                        if (!showError)
                        {
                            // When errors exist but none belongs to these three fields, the first
                            // message of the first entry replaces the generic message. For
                            // example, errors {"email": ["taken"]} produce an alert reading
                            // "taken".
                            if (responseObject.errors != null &&
                                responseObject.errors.Count() > 0)
                            {
                                responseObject.message = responseObject.errors.Values.First()[0];
                            }

                            await DisplayAlert(AppResources.error, responseObject.message, AppResources.ok);
                        }
                    }
                }
                else
                {
                    if (Device.RuntimePlatform == Device.Android)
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
                // Any exception, such as a failed request or unreadable JSON, ends in the same
                // generic message.
                if (Device.RuntimePlatform == Device.Android)
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }

            // This runs after the try/catch, so the busy state is cleared after success, a server
            // error or the offline path.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }
    }
}
