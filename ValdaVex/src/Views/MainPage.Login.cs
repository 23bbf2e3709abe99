/*
 * Refreshes the main page after login by calling NotificationRedirect, then handles a pending
 * CalcRate. It either refreshes the visible dashboard with the user's name and client code or
 * switches to the dashboard. The send-money handler opens the transfer calculator only for an
 * account whose status is true.
 */
using System;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Plugin.FirebasePushNotification;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    public partial class MainPage : ContentPage
    {
        private void OnLogin(App page)
        {
            try
            {
                NotificationRedirect();

                // A pending CalcRate reopens the send-money flow only for an account whose status
                // is true; otherwise it is discarded.
                if (Helpers.Utils.CalcRate != null)
                {
                    if (Helpers.Utils.User != null && Helpers.Utils.User?.account?.status == true)
                        BtnSendMoney_Clicked(null, null);
                    else
                        Helpers.Utils.CalcRate = null;
                }

                if (dashboardView.IsVisible)
                {
                    // For client code 123 this yields " [123]"; a blank code gives an empty label.
                    lblClientCode.Text = string.IsNullOrWhiteSpace(Helpers.Utils.User?.client_code) ? "" : $" [{Helpers.Utils.User?.client_code}]";
                    if (string.IsNullOrWhiteSpace(Helpers.Utils.User?.name))
                        pageTitle.Text = AppResources.dashboard;
                    else
                    {
                        lblGreetings.Text = AppResources.hello + "\n";
                        pageTitle.Text = Helpers.Utils.User?.name;
                    }
                    dashboardView.InitializeData();
                }
                else
                    BtnDashboard_Clicked(null, null);
            }
            catch { }
        }

        private async void BtnSendMoney_Clicked(object sender, EventArgs e)
        {
            Analytics.TrackEvent("Main Page - Send Money Button Clicked");
            // The button stays disabled while the navigation or alert is awaited, so repeated taps
            // can't start it twice.
            btnSendMoney.IsEnabled = false;
            try
            {
                // With no user, or a user with no account, nothing is shown.
                if (Helpers.Utils.User != null && Helpers.Utils.User?.account?.status == true)
                    await Navigation.PushAsync(new TransferCalculatorPage());
                else if (Helpers.Utils.User != null && Helpers.Utils.User?.account != null)
                    await DisplayAlert(AppResources.error, Helpers.Utils.User?.account?.message, AppResources.ok);
            }
            catch { }
            btnSendMoney.IsEnabled = true;
        }
    }
}
