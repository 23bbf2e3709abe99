/*
 * Lets the user confirm or replace their phone number by requesting a one-time code. When the page
 * first appears it splits Utils.User.phone into a dialing code and a local part. The buttons then
 * call RequestOtp with "sms" or "email". RequestOtp posts the full number to
 * "user/send/otp/{type}" and, on success, pushes a VerifyOTPPage that carries this page's flags
 * and NextPage. Callers set IsNewNumber, NextPage, IsFinal and IsClose before the page appears,
 * because OnAppearing and RequestOtp read them.
 */
using ValdaVex.Client;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using PhoneNumbers;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Essentials;
using Xamarin.Forms;
namespace ValdaVex.Views
{
    public partial class ChangeNumberPage : ContentPage
    {
        public bool IsNewNumber { get; set; } = false;
        public bool IsInitailized { get; set; } = false;
        public Page NextPage { get; set; } = null;
        public bool IsFinal { get; set; } = false;
        public bool IsClose { get; set; } = false;
        /// <summary>
        /// Matches every non-digit, so Replace(text, "") turns "7700 900-123" into "7700900123".
        /// </summary>
        Regex rgx = new Regex("[^0-9]");
        public ChangeNumberPage()
        {
            InitializeComponent();

            // A valid number requests an SMS code. An invalid number on the existing-number screen
            // shows an alert, then falls back to an email code once the alert is closed. An
            // invalid new number sends nothing.
            btnVerify.Clicked += async (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("Verify Number Button Clicked");
                    if (txtNumber.IsValid())
                    {
                        RequestOtp("sms");
                    }
                    else
                    {
                        if(IsNewNumber == false) { 
                        txtNumber.IsErrorVisible = false;
                        await this.DisplayAlert(AppResources.error, AppResources.invalidNum, AppResources.ok);
                       RequestOtp("email");
                    }
                }
                }
                catch
                { }
            };


            // Always requests an email code, whether or not the number field is valid.
            btnChangeNumber.Clicked += (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("Chnage Number Button Clicked");
                    RequestOtp("email");
                }
                catch
                { }
            };

        }

        /// <summary>
        /// Runs each time the page becomes visible, including on return from VerifyOTPPage.
        /// IsInitailized limits the prefill to the first showing, so later edits survive.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                if (IsNewNumber)
                {
                    txtNumber.Enabled = true;
                    if (NextPage == null)
                    {
                        txtPageTitle.Text = txtNumber.Placeholder = AppResources.newNumber;
                    }
                    btnChangeNumber.IsVisible = false;
                    
                }
                else
                {   
                    // A null user or null otp counts as unverified, so the verify button stays
                    // visible.
                    btnVerify.IsVisible = !(Utils.User?.otp?.isVerifed).GetValueOrDefault();
                }
                if (string.IsNullOrWhiteSpace(txtNumber.Text) && !IsInitailized)
                {
                    IsInitailized = true;
                    if (!string.IsNullOrWhiteSpace(Utils.User?.phone))
                    {
                        // Prepends "+" and writes it back to Utils.User.phone, so the stored value
                        // changes too. For example, "4412345" becomes "+4412345" before the
                        // dialing code lookup.
                        if (!Utils.User.phone.Contains("+"))
                        {
                            Utils.User.phone = "+" + Utils.User?.phone;
                        }
                        var code = await Utils.GetDailingCode(Utils.User.phone, Utils.User?.country, "");
                        // If no code is found, both fields stay empty. Otherwise Text is the phone
                        // with the code text removed, e.g. code "+44" and phone "+4412345" give
                        // "12345".
                        if (!string.IsNullOrWhiteSpace(code))
                        {
                            txtNumber.Code = code;
                            txtNumber.Text = Utils.User.phone.Replace(txtNumber.Code, "");
                        }
                    }
                }
               
            }
            catch
            { }
        }
        /// <summary>
        /// async void, so every failure is caught here and shown as a generic error rather than
        /// reaching the caller.
        /// </summary>
        private async void RequestOtp(string type)
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    // Blocks input and shows the loader during the request. Both are undone at the
                    // end of the method on every path, including after navigation, errors and the
                    // catch.
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    RestClient restClient = new RestClient();

                    // The posted number is the trimmed code followed by only the digits of Text,
                    // e.g. "+44 " and "7700 900123" give "+447700900123". The VerifyOTPPage
                    // display keeps a space between code and text.
                    CV<string> model = new CV<string>(txtNumber.Code.Trim() + rgx.Replace(txtNumber.Text, ""));
                    VerifyOTPPage p = new VerifyOTPPage { Number = txtNumber.Code + " " + txtNumber.Text, Type = type,PreviousPage = this, NextPage = NextPage, CanChangeNumber = !IsNewNumber, IsFinal = IsFinal, IsClose = IsClose };
                    // On Android the OTP subscription and SMS receiver start before the request is
                    // sent, so an SMS that arrives quickly can still reach p.UpdateOTP.
                    if (type == "sms" && Device.RuntimePlatform == "Android")
                    {
                        MessagingCenter.Subscribe<string>(p, "OTPReceived", p.UpdateOTP);
                        AppServices.StartSmsReciever();
                    }
                    Response Response = JsonConvert.DeserializeObject<Response>(await restClient.PostAsync("user/send/otp/" + type, model));
                    // Only code 1000 moves on to the verification page; any other code shows an
                    // error alert.
                    if (Response.code == 1000)
                    {
                        await Navigation.PushAsync(p);
                    }
                    else
                    {
                        // When the response lists field errors, the first message of the first
                        // entry replaces the general message.
                        if (Response.errors != null && Response.errors.Count() > 0)
                        {
                            Response.message = Response.errors.Values.First()[0];
                        }
                        await this.DisplayAlert(AppResources.error, Response.message, AppResources.ok);
                    }
                }
                else
                {
                    // With no internet, Android shows a toast and other platforms show an alert
                    // dialog.
                    if (Device.RuntimePlatform == "Android")
                    {
                        Toast.LongMessage(AppResources.msgNoInternet);
                    }
                    else
                    {
                        await this.DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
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
                    await this.DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }

            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }
    }
}
