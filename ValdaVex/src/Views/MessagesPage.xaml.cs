/*
 * Shows a list of messages fetched through Utils.GetMessageList, with a loader while loading, an
 * empty-state view for an empty result, and a web view for tapped messages that have a link. The
 * constructor wires the tap handler, and OnAppearing starts the load each time the page shows.
 */
using System;
using System.Collections.Generic;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessagesPage : ContentPage
    {
        public MessagesPage()
        {
            InitializeComponent();
            list.ItemSelected += async (sender, e) =>
            {

                if (this.list.SelectedItem != null || e.SelectedItem != null)
                {
                    try
                    {
                        // Reading the item, then clearing the selection, lets the same row be
                        // tapped again; the handler call raised by clearing sees null in both
                        // checks and does nothing.
                        Message item = (Message)this.list.SelectedItem;
                        ((ListView)sender).SelectedItem = null;
                        if (!string.IsNullOrWhiteSpace(item.link))
                        {
                            Analytics.TrackEvent("Notifications Page - List Item Clicked");
                            // When offline, Android gets a toast and other platforms an alert, and
                            // no page is opened.
                            if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                            {
                                loader.IsVisible = true;
                                WebViewPage page = new WebViewPage();
                                page.WebURL = item.link;
                                page.PageTitle = AppResources.message;
                                await Navigation.PushAsync(page);
                            }
                            else
                            {
                                if (Device.RuntimePlatform == "Android")
                                    Helpers.Toast.LongMessage(AppResources.msgNoInternet);
                                else
                                    await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                            }
                        }

                    }
                    catch { }
                }
            };
        }

        protected override void OnAppearing()
        {
            Analytics.TrackEvent("Messages Page Appeared");
            base.OnAppearing();
            this.InitializeData();
        }

        private async void InitializeData()
        {
            try
            {
                // The fetch runs only while ItemsSource is unset, so returning from a web page
                // doesn't reload; a null or empty result leaves it unset, so the next appearance
                // retries.
                if (this.list.ItemsSource == null)
                {
                    loader.IsVisible = true;
                    List<Message> messages = await Utils.GetMessageList();
                    if (messages != null)
                    {
                        if (messages.Count == 0)
                        {
                            notFound.IsVisible = true;
                            list.IsVisible = false;
                        }
                        else
                            this.list.ItemsSource = messages;
                    }
                }
            }
            catch { }
            // This runs whether the fetch succeeds, fails or is skipped, so the loader shown by a
            // tap hides when the page reappears.
            loader.IsVisible = false;
        }
    }
}
