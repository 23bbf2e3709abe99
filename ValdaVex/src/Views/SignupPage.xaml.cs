/*
 * Handles the signup page's social sign-in buttons and its link to the login page. Each provider
 * handler disables the page, clears all four provider result fields so no earlier identity
 * survives, checks for internet, then runs that provider's flow. On success the provider's email
 * fills the email box, and the password entry and social buttons are hidden, so signup continues
 * with that identity instead of a password. Missing connectivity or an exception shows a toast on
 * Android and an alert elsewhere, and afterwards the page is re-enabled and the loader hidden.
 * Twitter instead opens a separate page in create-account mode.
 */
using System;
using ValdaVex.Helpers;
using ValdaVex.Interfaces;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using Plugin.FacebookClient;
using Plugin.GoogleClient;
using Plugin.GoogleClient.Shared;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    public partial class SignupPage : ContentPage
    {
        private async void Apple_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Disabling the whole page blocks repeat taps while sign-in is awaited; it is
                // restored after the try/catch whatever the outcome.
                IsEnabled = false;
                // Clearing every provider field means later code sees only the identity from this
                // attempt, not one left over from a different provider.
                google = null;
                apple = null;
                fb = null;
                twitter = null;
                Analytics.TrackEvent("Signup with Facebook Button Clicked");
                // Only full internet access proceeds; any other access state goes to the
                // no-connection message.
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    IAppleSignInService service = DependencyService.Get<IAppleSignInService>();
                    // The service comes from DependencyService, so a platform with no registered
                    // implementation yields null and the tap does nothing.
                    if (service != null && service.IsAvailable)
                    {
                        // A null result leaves the form unchanged.
                        apple = await service.SignInAsync();
                        if (apple != null)
                        {
                            txtEmail.Text = apple?.Email;
                            // Emptying and hiding the password switches the form to social signup,
                            // where the provider supplies the email and no password is collected.
                            txtPassword.Text = "";
                            txtPassword.IsVisible = false;
                            stackSocialLogin.IsVisible = false;
                        }
                    }
                }
                else
                {
                    // Android gets a non-blocking toast; other platforms await a modal alert
                    // before the handler continues.
                    if (Device.RuntimePlatform == Device.Android)
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                }
            }
            catch
            {
                // Any exception from the sign-in call or UI updates lands here, and control still
                // reaches the re-enable step below.
                if (Device.RuntimePlatform == Device.Android)
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }
            IsEnabled = true;
            loader.IsVisible = false;
        }
        private async void FB_Tapped(object sender, EventArgs e)
        {
            try
            {
                IsEnabled = false;
                google = null;
                fb = null;
                apple = null;
                twitter = null;
                Analytics.TrackEvent("Signup with Facebook Button Clicked");
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    // Only the email permission is requested; any status other than Completed
                    // skips the profile request.
                    var loginResponse = await CrossFacebookClient.Current.LoginAsync(new string[] { "email" });
                    if (loginResponse.Status == FacebookActionStatus.Completed)
                    {
                        // Data comes back as a JSON string holding the requested fields.
                        var userDataResponse = await CrossFacebookClient.Current.RequestUserDataAsync(new string[] { "id", "name", "email", "first_name", "last_name" }, new string[] { });
                        if (userDataResponse.Status == FacebookActionStatus.Completed)
                        {
                            // The JSON is mapped onto the FaceBook model, whose email property
                            // feeds the email box.
                            fb = JsonConvert.DeserializeObject<FaceBook>(userDataResponse.Data);
                            txtEmail.Text = fb.email;
                            txtPassword.Text = "";
                            txtPassword.IsVisible = false;
                            stackSocialLogin.IsVisible = false;
                        }
                    }
                }
                else
                {
                    if (Device.RuntimePlatform == Device.Android)
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                }
            }
            catch
            {
                if (Device.RuntimePlatform == Device.Android)
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }

            IsEnabled = true;
            loader.IsVisible = false;
        }
        private async void Google_Tapped(object sender, EventArgs e)
        {
            try
            {
                IsEnabled = false;
                google = null;
                apple = null;
                fb = null;
                twitter = null;
                Analytics.TrackEvent("Signup with Google Button Clicked");
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    // This inner catch swallows Google login exceptions, so they never reach the
                    // outer error message.
                    try
                    {
                        GoogleResponse<GoogleUser> response = await CrossGoogleClient.Current.LoginAsync();
                        // Any status other than Completed leaves the form untouched.
                        if (response.Status == GoogleActionStatus.Completed)
                        {
                            google = response.Data;
                            txtEmail.Text = response.Data.Email;
                            txtPassword.Text = "";
                            txtPassword.IsVisible = false;
                            stackSocialLogin.IsVisible = false;
                        }
                    }
                    catch { }
                }
                else
                {
                    if (Device.RuntimePlatform == Device.Android)
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                }
            }
            catch
            {
                if (Device.RuntimePlatform == Device.Android)
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }
            IsEnabled = true;
            loader.IsVisible = false;
        }
        private async void Twitter_Tapped(object sender, EventArgs e)
        {
            try
            {
                IsEnabled = false;
                // Only this handler shows the loader, and it stays visible while the Twitter page
                // is pushed.
                loader.IsVisible = true;
                google = null;
                apple = null;
                fb = null;
                twitter = null;
                Analytics.TrackEvent("Login with Twitter Button Clicked");
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    // IsLogin false with the create-account title opens the Twitter page in signup
                    // mode; this handler fills no form fields itself.
                    await Navigation.PushAsync(new Views.TwitterPage { IsLogin = false, PageTitle = AppResources.createAccount });
                }
                else
                {
                    if (Device.RuntimePlatform == Device.Android)
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                }
            }
            catch
            {
                if (Device.RuntimePlatform == Device.Android)
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }
            // This runs once the push completes, not when the pushed page is closed.
            IsEnabled = true;
            loader.IsVisible = false;
        }

        private async void Login_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Navigation errors are ignored here, and the page is re-enabled either way.
                Analytics.TrackEvent("Signup Page - Login Button Clicked");
                IsEnabled = false;
                var nextPage = new LoginPage();
                await Navigation.PushAsync(nextPage);
            }
            catch { }
            IsEnabled = true;
        }
    }
}
