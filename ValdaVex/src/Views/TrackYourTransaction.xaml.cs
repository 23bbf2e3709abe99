/*
 * A page where the user enters a payment code, posts it to the "payment/track" endpoint and sees
 * the returned status in a grid. The track button toggles between two states. With a valid code
 * and no status showing, it calls GetDetails. Otherwise it clears the form so another code can be
 * entered. GetDetails fills the status labels and colours or reports errors, then re-enables
 * scrolling and hides the loader, a step the button handler leaves to it on that path.
 */
using ValdaVex.Client;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrackYourTransaction : ContentPage
    {
        public TrackYourTransaction()
        {
            InitializeComponent();
            btnTrack.Clicked += (s, e) =>
            {
                try
                {
                    // Scrolling is turned off here and turned back on by GetDetails, because the
                    // early return below skips the re-enable at the end of this handler.
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("Track transaction - Track Button Clicked");

                    // An invalid code, or a status already on screen, falls to the reset branch,
                    // which clears the entry and restores the original button text.
                    if (txtTrxCode.IsValid() && !statusGrid.IsVisible)
                    {
                        GetDetails();
                        return;
                    }
                    else
                    {
                        statusGrid.IsVisible = false;
                        txtTrxCode.Text = "";
                        btnTrack.Text = AppResources.trackTransaction;
                        trackStack.IsVisible = true;
                        txtTrxCode.IsTextFocused = true;
                    }
                }
                catch { }
                // Reached only after the reset branch or after an exception swallowed above.
                scroll.IsEnabled = true;
            };
        }

        protected override void OnAppearing()
        {
            Analytics.TrackEvent("Track your transactions Page Appeared");

            // Focus moves to the code entry only while it is empty or whitespace.
            if (string.IsNullOrWhiteSpace(txtTrxCode.Text))
            {
                txtTrxCode.IsTextFocused = true;
            }
        }

        private async void GetDetails()
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    loader.IsVisible = true;
                    RestClient _restclient = new RestClient();
                    object param = new { payment_code = txtTrxCode.Text.Trim() };
                    // The server reply is parsed into a Response. Only a code of 1000 counts as
                    // success.
                    var _response = JsonConvert.DeserializeObject<Response>(await _restclient.PostAsync("payment/track", param));
                    if (_response.code == 1000)
                    {
                        // The payload in data is turned back into JSON text and parsed again into
                        // the status model.
                        TrxStatusResponse _result = JsonConvert.DeserializeObject<TrxStatusResponse>(_response.data.ToString());
                        trackStack.IsVisible = false;
                        lblTrxCode.Text = txtTrxCode.Text;
                        lblMessage.Text = _result.description;
                        lblStatus.Text = _result.name;
                        // Colours change only when the server sends color details, so otherwise
                        // the frames keep whatever colours they last had.
                        if (_result.color_details != null)
                        {
                            borderFrame.BorderColor = headingFrame.BorderColor = Color.FromHex(_result.color_details.border_color);
                            headingFrame.BackgroundColor = Color.FromHex(_result.color_details.bg_color);
                            lblHeading.TextColor = Color.FromHex(_result.color_details.color);
                        }
                        btnTrack.Text = AppResources.trackAnotherTransaction;
                        statusGrid.IsVisible = true;
                    }
                    else
                    {
                        // The flag records whether a payment_code error was shown inline. Only
                        // when it was not does the first message of the first error entry replace
                        // the general message in the alert.
                        bool _flag = false;
                        if (_response.errors != null && _response.errors.ContainsKey("payment_code"))
                        {
                            txtTrxCode.ErrorText = _response.errors["payment_code"][0];
                            txtTrxCode.IsErrorVisible = true;
                            _flag = true;
                        }
                        if (!_flag)
                        {
                            if (_response.errors != null && _response.errors.Count() > 0)
                            {
                                _response.message = _response.errors.Values.First()[0];
                            }
                            await DisplayAlert(AppResources.error, _response.message, AppResources.ok);
                        }
                    }
                }
                else
                {
                    // The loader is not shown on this path. Android gets a toast and other
                    // platforms get an alert.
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
                // Any exception from the request, parsing or UI updates ends up here, including a
                // null response or missing data.
                if (Device.RuntimePlatform == "Android")
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            // This runs after success, error or exception, so it undoes the scroll lock set by the
            // button handler.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }
    }
}
