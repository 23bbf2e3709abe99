/*
 * Wraps an inner entry named txt in a grid so that an address is picked through a web lookup page.
 * The button pushes that page, which receives the entry itself. The entry's text-change callback
 * forwards changes to the host's OnTextChanged only once a place is selected. The selected place
 * is static, so all instances share it, and each new instance resets it to null. IsValid sets or
 * clears a required-field error from that shared selection alone.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ValdaVex.Models;
using Helpers = ValdaVex.Helpers;
using Xamarin.Essentials;
using Microsoft.AppCenter.Analytics;
using PhoneNumbers;
using ValdaVex.Views;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FetchifyEntry : Grid
    {
        public delegate void OnTextChangedDelegate(object sender, TextChangedEventArgs e);
        public OnTextChangedDelegate OnTextChanged { get; set; }
        /// <summary>
        /// Shared across all instances, so a selection made through one control is seen by every
        /// other one.
        /// </summary>
        public static FetchifyPlace SelectedPlace { get; set; }
        public string CountryISO { get; set; }

        public FetchifyEntry()
        {
            InitializeComponent();
            // Constructing another control discards a selection made earlier in any existing one.
            SelectedPlace = null;

            this.txt.OnTextChanged = (s, e) =>
            {
                // Changes made with no selection, or with blank text, stop here and never reach
                // OnTextChanged.
                if (null != FetchifyEntry.SelectedPlace && !string.IsNullOrWhiteSpace(this.txt.Text))
                {
                    // For a manual place the typed text is cleared, but the change is still
                    // forwarded below.
                    if (FetchifyEntry.SelectedPlace.IsManual)
                    {
                        this.txt.Text = "";
                    }
                    if (OnTextChanged != null)
                        OnTextChanged(s, e);
                }
            };
        }

        async void Button_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Only full internet access opens the lookup. Any other state shows a no-internet
                // message, as a toast on Android and as an alert elsewhere.
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    Analytics.TrackEvent("Google Address - Chat Button Clicked");
                    // The page is handed the inner entry itself, so it can write the chosen
                    // address straight into it. The country code is appended to the query as is.
                    // The lookup is on the site the setting VALDAVEX_WEB_URL names (as WebViewPage's
                    // pages are); unset, on the constant's.
                    var webView = new WebViewPage
                    {
                        WebURL = (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("VALDAVEX_WEB_URL")) ? "https://remittance.example" : Environment.GetEnvironmentVariable("VALDAVEX_WEB_URL")) + "/app/fetchify?country_code=" + CountryISO,
                        txt = txt,
                        PageTitle = AppResources.enterAddress
                    };
                    await Navigation.PushAsync(webView);
                }
                else
                {
                    if (Device.RuntimePlatform == "Android")
                    {
                        Helpers.Toast.LongMessage(AppResources.msgNoInternet);
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                    }
                }
            }
            catch
            {

            }
        }

        public bool IsErrorVisible
        {
            set
            {
                txt.IsErrorVisible = value;
            }

            get
            {
                return txt.IsErrorVisible;
            }
        }

        public string Text
        {
            set
            {
                try
                {
                    txt.Text = value;
                }
                catch { }
            }

            get
            {
                return txt.Text;
            }
        }

        public bool Enabled
        {
            set
            {
                txt.Enabled = value;
            }

            get
            {
                // Reads the grid's own IsEnabled, not the inner entry's Enabled that the setter
                // writes.
                return this.IsEnabled;
            }
        }

        public bool IsValid()
        {
            var isValid = false;
            // The text is never checked, so any text without a selected place fails, and a
            // selection passes even with blank text.
            if (FetchifyEntry.SelectedPlace == null)
            {
                txt.ErrorText = AppResources.fieldRequired;
                txt.IsErrorVisible = true;
            }
            else
            { 
                txt.IsErrorVisible = false;
                isValid = true;
            }

            return isValid;
        }
    }
}
