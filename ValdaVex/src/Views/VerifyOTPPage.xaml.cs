/*
 * A Xamarin.Forms page that checks a four-digit one-time code sent by SMS or email. Setting Type
 * switches the labels between the SMS and email wording. The first OnAppearing starts a two-minute
 * resend countdown and focuses the code entry. The Verify button or finishing the entry posts the
 * code to "user/verify/otp/{type}"; on response code 1000 it updates the shared Utils user,
 * profile and qualify data and moves on to another page. RequestOtp either resends a code on this
 * page or sends one for another channel and opens a new VerifyOTPPage for it.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Essentials;
using ValdaVex.Client;
using Newtonsoft.Json;
using ValdaVex.Models;
using System.Threading.Tasks;
using System.Net;
using ValdaVex.Helpers;
using Microsoft.AppCenter.Analytics;

namespace ValdaVex.Views
{
    public partial class VerifyOTPPage : ContentPage
    {
        /// <summary>
        /// Backing field for Type; the "sms" and "email" checks elsewhere read this field directly.
        /// </summary>
        string type;
        /// <summary>
        /// Makes OnAppearing start the timer and focus the entry only the first time, not again
        /// when the page reappears after a pushed page such as SupportPage is popped.
        /// </summary>
        public bool IsIntialized { get; set; } = false;
        public string Number { get; set; }
        /// <summary>
        /// After a successful SMS check, this page is pushed, unless IsClose is set; when null, a
        /// TransactionStatusPage is shown instead.
        /// </summary>
        public Page NextPage { get; set; }
        /// <summary>
        /// After a successful SMS check, this page is removed from the navigation stack, so going
        /// back skips it.
        /// </summary>
        public Page PreviousPage { get; set; }
        /// <summary>
        /// The setter writes to labels, so it must run after InitializeComponent. For SMS it shows
        /// Number, so Number must be set first, as the object initializer in RequestOtp does.
        /// </summary>
        public string Type
        {
            get { return type; }
            set
            {
                type = value;
                // Only "email" switches the texts; any other value, including "sms" or null, keeps
                // the SMS layout and shows Number.
                if (value == "email")
                {
                    lblNumber.Text = "";
                    txtPageTitle.Text = txtPin.Placeholder = AppResources.enterEmailCode;
                    lblChangeNum.Text = AppResources.openEmail;
                    lblMsg.Text = AppResources.emailOtpMsg;
                }
                else
                {
                    lblNumber.Text = Number;
                }
            }
        }
        /// <summary>
        /// When false on an SMS page, OnAppearing clears the change-number label and tapping it
        /// does nothing.
        /// </summary>
        public bool CanChangeNumber { get; set; } = false;
        /// <summary>
        /// Not used here except to pass on to every page this one pushes.
        /// </summary>
        public bool IsFinal { get; set; } = false;
        /// <summary>
        /// When NextPage is set, a successful SMS check pops this page instead of pushing NextPage.
        /// </summary>
        public bool IsClose { get; set; } = false;
        /// <summary>
        /// Removes every non-digit, so "+12 345 678" becomes "12345678"; VerifyOTP then adds one
        /// leading "+".
        /// </summary>
        Regex rgx = new Regex("[^0-9]");
        public VerifyOTPPage()
        {
            InitializeComponent();
            btnResendOTP.Clicked += (s, e) =>
            {
                // Resends on the current channel, so an email page asks for a new email code.
                RequestOtp(Type, "resend");
            };
            btnVerify.Clicked += (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("Verify OTP - Verify OTP Button Clicked");
                    // Only a four-character entry is sent; if Text is null, the exception is
                    // caught and nothing happens.
                    if (txtPin.Text.Length == 4)
                    {
                        VerifyOTP();
                    }
                    else
                    {
                        txtPin.IsTextFocused = true;
                    }
                }
                catch { }
            };
            // Same check as the Verify button, so completing the entry submits the code without a
            // tap.
            txtPin.OnCompleted += (s, e) =>
            {
                try
                {
                    Analytics.TrackEvent("Verify OTP - Verify OTP Button Clicked");
                    if (txtPin.Text.Length == 4)
                    {
                        VerifyOTP();
                    }
                    else
                    {
                        txtPin.IsTextFocused = true;
                    }
                }
                catch { }
            };
        }
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            if (CanChangeNumber == false && type == "sms")
            {
                lblChangeNum.Text = "";
            }
            if (IsIntialized == false)
            {
                IsIntialized = true;
                StartSMSTimer();
                // Posts the focus request to the main thread instead of setting it inline during
                // OnAppearing.
                await Task.Run(() =>
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        txtPin.IsTextFocused = true;
                    });
                });
            }
        }
        void StartSMSTimer()
        {
            try
            {
                // The countdown runs for 120 seconds and hides the resend controls until it ends.
                int seconds = 2 * 60;
                lblTime.Text = "02:00";
                stackResend.IsVisible = false;
                lblResendIn.IsVisible = true;
                // The first tick shows 01:59 and the 120th shows 00:00. The 121st tick sees zero,
                // shows the resend controls and returns false to stop the timer.
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    if (seconds == 0)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            stackResend.IsVisible = true;
                            lblResendIn.IsVisible = false;
                        });
                        return false;
                    }
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        TimeSpan time = TimeSpan.FromSeconds(--seconds);
                        // Pads minutes and seconds to two digits, so 65 seconds left shows as
                        // "01:05".
                        lblTime.Text = $"{time.Minutes.ToString().PadLeft(2, '0')}:{time.Seconds.ToString().PadLeft(2, '0')}";
                    });
                    return true;
                });
            }
            catch { }
        }
        void ChangeNumber_Tapped(object sender, EventArgs e)
        {
            try
            {
                // On an SMS page, the tap asks for an email code instead, and that opens a new
                // email VerifyOTPPage. On an email page, it opens the mail app.
                if (type == "sms")
                {
                    if (CanChangeNumber)
                    {
                        Analytics.TrackEvent("Verify OTP - Change Number Button Clicked");
                        RequestOtp("email", "send");
                    }
                }
                else
                {
                    Analytics.TrackEvent("Verify OTP - Open Email Button Clicked");
                    AppServices.OpenMail();
                }
            }
            catch { }
        }
        async void Support_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Blocks interaction while the push is awaited; the re-enable sits outside the
                // try, so it runs even if navigation throws.
                scroll.IsEnabled = false;
                Analytics.TrackEvent("Verify OTP - Support Button Clicked");
                await Navigation.PushAsync(new SupportPage());
            }
            catch { }
            scroll.IsEnabled = true;
        }
        async void VerifyOTP()
        {
            try
            {
                // Only full internet access goes on; any other state shows the no-internet
                // message.
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    var client = new RestClient();
                    // The phone is sent as "+" plus its digits only; the same value is later saved
                    // to the user and profile.
                    var body = new { otp = txtPin.Text, phone = "+" + rgx.Replace(Number, "") };
                    Response value = JsonConvert.DeserializeObject<Response>(await client.PostAsync("user/verify/otp/" + type, body));
                    if (value.code == 1000)
                    {
                        if (type == "sms")
                        {
                            Utils.User.phone = body.phone;
                            // Marks the phone as verified at the current local time and lets later
                            // checks be skipped and not forced.
                            Utils.User.otp = new OtpData { phone_verified_at = DateTime.Now.ToString(), can_skip = true, force = false };
                            if (Utils.Profile != null)
                            {
                                Utils.Profile.phone = body.phone;
                            }
                            if (Utils.qualify != null)
                            {
                                Utils.qualify.phone_verification_decision = true;
                            }
                            if (PreviousPage != null)
                            {
                                Navigation.RemovePage(PreviousPage);
                            }
                            // Three outcomes: pop when IsClose is set, push NextPage, or, with no
                            // NextPage, show a status page with Status 3.
                            if (NextPage != null)
                            {
                                if (IsClose)
                                {
                                    await Navigation.PopAsync();
                                }
                                else
                                {
                                    await Navigation.PushAsync(NextPage);
                                }

                            }
                            else
                            {
                                await Navigation.PushAsync(new TransactionStatusPage { IsFinal = IsFinal, Status = 3 });
                            }
                        }
                        else
                        {
                            // A verified email leads to ChangeNumberPage so a new number can be
                            // entered.
                            await Navigation.PushAsync(new ChangeNumberPage { IsNewNumber = true, IsFinal = IsFinal });
                        }
                        // Removes this page so back navigation skips it; the Contains check covers
                        // the IsClose path, where PopAsync has already taken it off.
                        if (Navigation.NavigationStack.Contains(this))
                            Navigation.RemovePage(this);
                    }
                    else
                    {
                        // Shows the first message of the first error entry instead of the general
                        // message when errors are present.
                        if (value.errors != null && value.errors.Count > 0)
                        {
                            value.message = value.errors.Values.First()[0];
                        }
                        await DisplayAlert(AppResources.error, value.message, AppResources.ok);
                        // Clears the entry so the next code is typed from scratch.
                        txtPin.Text = "";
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
                if (Device.RuntimePlatform == Device.Android)
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            // Runs on every path to undo the disabled scroll and the loader set before the
            // request.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }
        /// <summary>
        /// The type parameter hides the field, so "send" can target a different channel than this
        /// page's own.
        /// </summary>
        async void RequestOtp(string type, string method)
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    var client = new RestClient();
                    // Only spaces are removed here, unlike VerifyOTP, which strips every non-digit
                    // and adds "+".
                    var body = new { phone = Number.Replace(" ", "") };
                    // On a resend, the SMS receiver is started before the request so the incoming
                    // code can be caught.
                    if (method == "resend")
                    {
                        AppServices.StartSmsReciever();
                    }
                    // Builds the path from both arguments, for example "user/resend/otp/sms" or
                    // "user/send/otp/email".
                    Response value = JsonConvert.DeserializeObject<Response>(await client.PostAsync("user/" + method + "/otp/" + type, body));
                    if (value.code == 1000)
                    {
                        if (method == "send")
                        {
                            // Number is set before Type so the new page's Type setter can read it.
                            await Navigation.PushAsync(new VerifyOTPPage { Number = Number, Type = type, IsFinal = IsFinal });
                        }
                        else
                        {
                            // Restarts the two-minute countdown and hides the resend controls
                            // again before showing the server's message.
                            StartSMSTimer();
                            await DisplayAlert(AppResources.success, value.message, AppResources.ok);
                        }
                    }
                    else
                    {
                        if (value.errors != null && value.errors.Count > 0)
                        {
                            value.message = value.errors.Values.First()[0];
                        }
                        await DisplayAlert(AppResources.error, value.message, AppResources.ok);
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
                if (Device.RuntimePlatform == Device.Android)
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
        /// Fills the entry from a message's text. Splitting on an empty char array breaks on
        /// whitespace, and the first token that int.TryParse accepts wins, as typed. For example,
        /// "Code 4821 expires" sets "4821", but "4821." is skipped. No length is checked.
        /// </summary>
        public void UpdateOTP(string msg)
        {
            foreach (string str in msg.Split(new char[] { }))
            {
                int val;
                if (int.TryParse(str, out val))
                {
                    txtPin.Text = str;
                    break;
                }
            }
        }
    }
}
