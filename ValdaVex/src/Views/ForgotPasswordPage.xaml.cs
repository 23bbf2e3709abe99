/*
 * Asks the server to send a password-reset link for the entered email. The Continue handler
 * disables the whole page and passes control to SendForgetRequest only when the email field
 * validates. SendForgetRequest re-enables the page and hides the loader itself when it finishes.
 * The server reply is parsed into a Response: code 1000 shows a success alert and closes the page,
 * and any other code shows the server's error.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using ValdaVex.Views;
using Newtonsoft.Json;
using ValdaVex.Client;
using ValdaVex.Models;
using ValdaVex.Helpers;
using Xamarin.Essentials;
using System.Linq;
using Microsoft.AppCenter.Analytics;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPasswordPage : ContentPage
    {
        /// <summary>
        /// Write-only, so a caller can prefill the field before showing the page, which also keeps
        /// OnAppearing from moving focus to it.
        /// </summary>
        public string Email { set => txtEmail.Text = value; }
        public ForgotPasswordPage()
        {
            InitializeComponent();
            btnContinue.Clicked += (s, e) =>
              {
                  try
                  {
                      IsEnabled = false;
                      Analytics.TrackEvent("Forget Pass - Continue Button Clicked");
                      if (txtEmail.IsValid())
                      {
                          // SendForgetRequest is async void and is not awaited, so the page stays
                          // disabled until it re-enables itself; returning here skips the
                          // re-enable below and blocks a second submission.
                          SendForgetRequest();
                          return;
                      }
                  }
                  catch { }
                  // Reached when validation fails or an exception is thrown, so the user can
                  // correct the email and retry.
                  IsEnabled = true;
              };
        }

        protected override void OnAppearing()
        {
            Analytics.TrackEvent("Forget Passeord Page Appeared");
            if (String.IsNullOrWhiteSpace(txtEmail.Text))
                txtEmail.IsTextFocused = true;
        }

        private async void SendForgetRequest()
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    loader.IsVisible = true;
                    RestClient rest = new RestClient();
                    var json_data = new { email = txtEmail.Text.Trim() };
                    string JSON_Response = await rest.PostAsync("user/password/forgot/link", json_data);

                    Response response = JsonConvert.DeserializeObject<Response>(JSON_Response);

                    if (response.code == 1000) // Success
                    {
                        await DisplayAlert(AppResources.success, response.message, AppResources.ok); // Link was sent to the Email (successfully)
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        bool hasEmailError = false;
                        // An email error is shown inline as the field's first message for that
                        // key, and no popup appears.
                        if (response.errors != null && response.errors.ContainsKey("email"))
                        {
                            txtEmail.ErrorText = response.errors["email"][0];
                            txtEmail.IsErrorVisible = true;
                            hasEmailError = true;
                        }
                        if (!hasEmailError)
                        {
                            // For other errors the first message of the first error entry replaces
                            // the general message; for example, errors {"token": ["expired"]}
                            // shows "expired".
                            if (response.errors != null && response.errors.Count() > 0)
                                response.message = response.errors.Values.First()[0];
                            await DisplayAlert(AppResources.error, response.message, AppResources.ok); // a popup appears with the message whatever it is
                        }
                    }
                }
                else
                {
                    // When offline, Android shows a toast and other platforms show an alert.
                    if (Device.RuntimePlatform == "Android")
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                }
            }
            catch
            {
                // Covers failures in the request, the JSON parsing, or reading fields of a null
                // response.
                if (Device.RuntimePlatform == "Android")
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }
            // Runs after every path, including after a successful pop.
            IsEnabled = true;
            loader.IsVisible = false;
        }
    }
}
