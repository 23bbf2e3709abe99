using System;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;

namespace ValdaVex.Views
{
    public partial class SuccessPage : ContentPage
    {
        /// <summary>
        /// Write-only; the text is matched exactly against the localized resource strings, so other
        /// titles keep the body text and image from the XAML, and a null value throws.
        /// </summary>
        public string PageTitle
        {
            set
            {
                this.txtTitle.Text = value;

                if (value.Equals(AppResources.congratulation))
                {
                    txt1.Text = AppResources.emailConfirmYourRegistration;
                    txt2.Text = AppResources.checkSpamforEmailnotReceived;
                }
                else if (value.Equals(AppResources.passwordResetSuccessfully))
                {
                    img.Source = "resetSuccess.svg";
                    txt1.Text = AppResources.loginUsingNewPassword;
                }
            }
        }

        public SuccessPage()
        {
            InitializeComponent();

            btnLogin.Clicked += async (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("Success - Login Button Clicked");
                    // Disabling the page while LoginPage is pushed stops repeated taps from
                    // stacking pages; any failure is swallowed and the page is re-enabled either
                    // way.
                    IsEnabled = false;
                    await Navigation.PushAsync(new LoginPage());
                }
                catch { }
                IsEnabled = true;
            };
        }

        protected override void OnAppearing()
        {
            // Runs on every showing of the page, so the event count tracks appearances.
            Analytics.TrackEvent("Success Page Appeared");
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, leaving the login button as the way on.
            return true;
        }
    }
}
