/*
 * Lets the user pick a date range and optionally some names, posts them to the server, and opens
 * the returned link in an in-app browser. The constructor defaults the range to today and the six
 * days before it, and links the two date fields so From can't pass To. The names list is fetched
 * by GetBeneList, cached in beneList, and loaded on appearing or when the names field is clicked.
 * The Generate button disables scrolling, and GenerateCertificate turns it back on and hides the
 * loader when it finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValdaVex.Client;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RemittanceCertificatePage : ContentPage
    {
        /// <summary>
        /// Cached names list: null until a response with code 1000 arrives, then a list that may be
        /// empty.
        /// </summary>
        List<DataItem> beneList = null;

        public RemittanceCertificatePage()
        {
            InitializeComponent();
            try
            {
                txtFrom.MaximumDate = txtTo.MaximumDate = DateTime.Now;
                // Starts To's lower bound at the default From day. The From handler below moves it
                // later.
                txtTo.MinimumDate = DateTime.Now.AddDays(-6);
                txtTo.Text = DateTime.Now.ToString("yyyy-MM-dd");
                txtFrom.Text = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd");

                txtNames.OnClicked = (sender, e) =>
                {
                    InitializaData();
                };
                txtFrom.OnTextChanged = (s, e) =>
                {
                    try
                    {
                        if (txtFrom.IsValid())
                        {
                            // Keeps To on or after From. For example, picking a From three days
                            // ago makes that day the earliest To allows.
                            txtTo.MinimumDate = txtFrom.SelectedDate;
                        }
                    }
                    catch { }
                };
                txtTo.OnTextChanged = (s, e) =>
                {
                    try
                    {
                        if (txtTo.IsValid())
                        {
                            // Mirrors the From handler, so From can't be set after the chosen To.
                            txtFrom.MaximumDate = txtTo.SelectedDate;
                        }
                    }
                    catch { }
                };

                btnSave.Clicked += (s, e) =>
                {
                    try
                    {
                        // Scrolling stays off while a request runs and is turned back on at the
                        // end of GenerateCertificate.
                        scroll.IsEnabled = false;
                        Analytics.TrackEvent("Certificate page - Generate Button Clicked");
                        if (txtFrom.IsValid() && txtTo.IsValid())
                        {
                            GenerateCertificate();
                            return;
                        }
                    }
                    catch { }
                    scroll.IsEnabled = true;
                };
            }
            catch { }
        }

        private async void GenerateCertificate()
        {
            try
            {
                Analytics.TrackEvent("Generate Certificate page - Generate Button Clicked");
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    loader.IsVisible = true;
                    RestClient client = new RestClient();
                    // Sends the date fields' text, in yyyy-MM-dd form unless the user changed it,
                    // together with the selected names.
                    var request = new
                    {
                        from = txtFrom.Text,
                        to = txtTo.Text,
                        names = txtNames.SelectedItems
                    };
                    Response response = JsonConvert.DeserializeObject<Response>(await client.PostAsync("v2/sender/certificate", request));
                    // Code 1000 is the only code treated as success. Any other code goes to the
                    // error handling below.
                    if (response.code == 1000)
                    {
                        if (response.data != null)
                        {
                            // The data payload is read again as a string map, and only its "link"
                            // entry is used. Without that entry the call ends silently.
                            var _response = JsonConvert.DeserializeObject<Dictionary<string, string>>(response.data.ToString());
                            if (_response.ContainsKey("link"))
                            {
                                ShareColor color = new ShareColor()
                                {
                                    A = (byte)1,
                                    R = (byte)196, // Red, hex - c4
                                    G = (byte)22, // Green, hex - 16
                                    B = (byte)28 // Blue, hex - 1c
                                };

                                // Opens the link inside the app with a tinted toolbar rather than
                                // handing it to an external browser.
                                await CrossShare.Current.OpenBrowser(_response["link"], new BrowserOptions
                                {
                                    SafariBarTintColor = color,
                                    ChromeToolbarColor = color,
                                    UseSafariReaderMode = false,
                                    UseSafariWebViewController = true
                                });
                            }
                        }
                    }
                    else
                    {
                        // Something went wrong
                        bool isFieldErrorPresent = false;
                        // Field errors for from and to show their first message under the matching
                        // date field.
                        if (response.errors != null)
                        {
                            if (response.errors.ContainsKey("from"))
                            {
                                txtFrom.ErrorText = response.errors["from"][0];
                                txtFrom.IsErrorVisible = true;
                                isFieldErrorPresent = true;
                            }

                            if (response.errors.ContainsKey("to"))
                            {
                                txtTo.ErrorText = response.errors["to"][0];
                                txtTo.IsErrorVisible = true;
                                isFieldErrorPresent = true;
                            }
                        }

                        // With no field error, the first message of the first error entry replaces
                        // the server message in the alert. For example, errors holding only a
                        // "names" entry show that entry's first message.
                        if (!isFieldErrorPresent)
                        {
                            if (response.errors != null && response.errors.Count() > 0)
                            {
                                response.message = response.errors.Values.First()[0];
                            }
                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                        }
                    }
                }
                else
                {
                    // Offline feedback is a toast on Android and an alert on other platforms.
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
                // Reached on any exception, including a response that fails to deserialize or is
                // missing an expected value.
                if (Device.RuntimePlatform == "Android")
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            // Runs on every path, restoring the scroll state the Generate handler turned off.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        protected override void OnAppearing()
        {
            Analytics.TrackEvent("Generate Certificate Page Appeared");
            base.OnAppearing();
            // ItemsList stays null until a load succeeds, so later appearances skip the network
            // call.
            if (txtNames.ItemsList == null)
            {
                InitializaData();
            }
        }

        /// <summary>
        /// The local beneList shadows the field. A null result or an exception leaves ItemsList as
        /// it was.
        /// </summary>
        private async void InitializaData()
        {
            try
            {
                loader.IsVisible = true;
                var beneList = await GetBeneList();
                if (beneList != null)
                {
                    txtNames.ItemsList = beneList;
                }
            }
            catch { }
            loader.IsVisible = false;
        }

        public async System.Threading.Tasks.Task<List<DataItem>> GetBeneList()
        {
            try
            {
                // Fetches only once. Later calls return the cached list.
                if (beneList == null)
                {
                    RestClient client = new RestClient();
                    Response response = JsonConvert.DeserializeObject<Response>(await client.GetAsync("v2/get/user/beneficiaries"));
                    if (response.code == 1000)
                    {
                        if (response.data != null)
                        {
                            beneList = JsonConvert.DeserializeObject<List<DataItem>>(response.data.ToString());
                        }

                        // Empty or null data hides the names field and caches an empty list, so no
                        // further requests are made. A code other than 1000 leaves the cache null,
                        // so the next call tries again.
                        if (beneList == null)
                        {
                            txtNames.IsVisible = false;
                            beneList = new List<DataItem>();
                        }
                    }
                }
            }
            catch { }

            // Returns null when the first fetch failed or the server gave a code other than 1000.
            return beneList;
        }

    }
}
