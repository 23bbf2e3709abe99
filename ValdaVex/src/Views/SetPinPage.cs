/*
 * A Xamarin.Forms page that sets, confirms or removes a four-digit quick-access PIN. Opened with
 * no argument, it takes a first entry and pushes a second instance carrying that entry as newOtp.
 * The second instance compares both entries, stores the PIN under "pinCode" and turns
 * "quickAccess" on. With Auth set, the page instead checks the entry against the stored PIN and
 * clears it; Auth must be set before the page appears, because InitializeData reads it then.
 */
using ValdaVex.Helpers;
using Microsoft.AppCenter.Analytics;
using Plugin.Fingerprint;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetPinPage : ContentPage
    {
        public bool Auth { get; set; } = false;
        public bool IsModel { set { txtTitle.IsModel = value; } }
        /// <summary>
        /// Holds the first entry; an empty value marks the first step.
        /// </summary>
        string Otp = "";

        public SetPinPage(string newOtp = "")
        {

            InitializeComponent();
            Otp = newOtp;

            if (!string.IsNullOrWhiteSpace(Otp))
            {
                txtPin.Placeholder = AppResources.confimPinPlaceHolder;
                btnSave.Text = AppResources.confirmPinCode;
            }

            btnSave.Clicked += async (s, e) =>
            {
                // Any length other than four only refocuses the field.
                if (txtPin.Text.Length == 4)
                {

                    if (Auth)
                    {
                        if (txtPin.Text.Equals(Utils.GetStorage("pinCode")))
                        {
                            Preferences.Set("quickAccess", false);
                            Utils.SetStorage("pinCode", "");
                            await Navigation.PopModalAsync();
                        }
                        else
                        {
                            await DisplayAlert(AppResources.error, AppResources.pinMatchError, AppResources.ok);
                        }
                    }
                    else if (string.IsNullOrWhiteSpace(Otp))
                    {
                        // The new instance asks for the same PIN again as confirmation.
                        await Navigation.PushAsync(new SetPinPage(txtPin.Text));
                    }
                    else
                    {
                        if (Otp.Equals(txtPin.Text))
                        {
                            Preferences.Set("quickAccess", true);
                            Utils.SetStorage("pinCode", Otp);
                            // The pop is skipped when no modal page is open.
                            if (Navigation.ModalStack.Count > 0) await Navigation.PopModalAsync();

                        }
                        else
                        {
                            await DisplayAlert(AppResources.error, AppResources.pinMatchError, AppResources.ok);
                        }
                    }
                }
                else
                {
                    txtPin.IsTextFocused = true;

                }

            };
        }

        protected override void OnAppearing()
        {
            Analytics.TrackEvent("Set Pin Code Page Appeared");
            base.OnAppearing();
            InitializeData();

        }

        private async void InitializeData()
        {
            if (Auth)
            {
                // Replaces the confirm-mode texts that the constructor may have set.
                txtTitle.Title = btnSave.Text = AppResources.disableQuickAccess;
                txtPin.Placeholder = AppResources.enterYourQuickPin;
            }
            await Task.Run(async () =>
            {
                // Focus is delayed 300 ms in modal mode and then set on the main thread, because
                // this code runs inside Task.Run.
                if (txtTitle.IsModel)    await Task.Delay(300);

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    txtPin.IsTextFocused = true;

                });
            });

        }


    }
}
