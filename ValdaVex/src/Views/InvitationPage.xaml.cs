/*
 * Fetches invited customers for a date range and promo code from the server and shows them in a
 * list. The constructor seeds the range from the first of the current month to today. It also
 * wires both date fields so that each valid edit refetches and narrows the other field's bound.
 * OnAppearing logs an analytics event and calls GetData until one load has succeeded. PromoCode is
 * read on every fetch, so it should be set before the page appears.
 */
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using System;
using System.Net;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ValdaVex.Controls;
using ValdaVex.Client;
using ValdaVex.Helpers;
using ValdaVex.Models;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvitationPage : ContentPage
    {
        public InvitationPage()
        {
            InitializeComponent();
            // Clears each selection straight away so rows act as plain taps and the same row can
            // be picked again; setting null raises ItemSelected again, which the null checks then
            // skip.
            this.list.ItemSelected += delegate (object sender, SelectedItemChangedEventArgs e)
            {
                if (this.list.SelectedItem != null || e.SelectedItem != null)
                {
                    try
                    {
                        ((ListView)sender).SelectedItem = null;
                    }
                    catch { }
                }
            };

            // Neither date may pass today. On the 17th of a month the starting range is the 1st to
            // the 17th.
            txtTo.MaximumDate = txtFrom.MaximumDate = DateTime.Now;
            txtTo.Text = DateTime.Now.ToString("yyyy-MM-dd");
            txtFrom.Text = DateTime.Now.ToString("yyyy-MM-01");
            txtTo.MinimumDate = txtFrom.SelectedDate;

            // Refetches only when both fields are valid, then raises txtTo's minimum to the new
            // start so the range cannot be reversed; errors are swallowed.
            txtFrom.OnTextChanged = (s, e) =>
            {
                try
                {
                    if(txtTo.IsValid() && txtFrom.IsValid())
                    {
                        GetData();
                        txtTo.MinimumDate = txtFrom.SelectedDate;
                    }
                }
                catch { }
            };

            // Mirrors the handler above, lowering txtFrom's maximum to the new end date.
            txtTo.OnTextChanged = (s, e) =>
            {
                try
                {
                    if(txtTo.IsValid() && txtFrom.IsValid())
                    {
                        GetData();
                        txtFrom.MaximumDate = txtTo.SelectedDate;
                    }

                }
                catch { }
            };
        }

        public string PromoCode { get; set; }

        public string PageTitle
        {
            set
            {
                txtTitle.Text = value;
            }
        }

        /// <summary>
        /// Set only after a load whose response code is 1000, so failed or offline attempts are
        /// retried on the next appearance.
        /// </summary>
        bool isIntitialized = false;
        protected override void OnAppearing()
        {
            try
            {
                Analytics.TrackEvent(txtTitle.Text + " - Page Appeared");

                if (!isIntitialized)
                {
                    GetData();
                }
            }
            catch { }
            
        }
        public async void GetData()
        {

            try
            {
                // Without internet no request is sent and the loader is never shown; the notice is
                // a toast on Android and an alert elsewhere.
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    loader.IsVisible = true;

                    var client = new RestClient();
                    var request = new RequestParams<string, string, string>(txtFrom.Text, txtTo.Text, PromoCode);
                    var data = await client.PostAsync("get/invited/customers", request);
                    var result = JsonConvert.DeserializeObject<Response>(data);
                    if (result.code == 1000)
                    {
                        // The payload arrives nested in Response, so it is turned back into text
                        // and parsed again as InvitedList.
                        var response = JsonConvert.DeserializeObject<InvitedList>(result.data.ToString());

                        var list = response.invited_list;

                        // A null or empty list shows the notFound view instead of an empty list.
                        if (list != null && list.Count > 0)
                        {
                            notFound.IsVisible = false;
                            this.list.ItemsSource = list;
                            this.list.IsVisible = true;
                        }
                        else
                        {
                            this.list.IsVisible = false;
                            notFound.IsVisible = true;
                        }
                        isIntitialized = true;
                    }
                    else
                    {
                        // Any other code shows the server's message and leaves the current list
                        // untouched.
                        await DisplayAlert(AppResources.error, result.message, AppResources.ok);
                    }
                }
                else
                {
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
                // Any failure in the request, parsing or UI updates ends here with a generic
                // message.
                if (Device.RuntimePlatform == "Android")
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }

            // Reached after every branch above, so the loader is hidden once the fetch ends.
            loader.IsVisible = false;
        }
    }
}
