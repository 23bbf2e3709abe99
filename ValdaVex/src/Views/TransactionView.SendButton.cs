/*
 * Handles the send-money tap: it opens the transfer calculator when the user's account status is
 * true, or shows the account's message as an error alert.
 */
using System;
using Xamarin.Forms;
using ValdaVex.ViewModels;
using ValdaVex.Helpers;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms.Internals;
using System.Collections.Generic;

namespace ValdaVex.Views
{
    public partial class TransactionView : Grid
    {
        async void SendBtn_ClickedAsync(object sender, EventArgs e)
        {
            try
            {
                Analytics.TrackEvent("Transaction List - Send Money Button Clicked");
                // Disabling the whole view blocks repeat taps while the navigation or alert is
                // awaited.
                this.IsEnabled = false;
                // If there is no user or no account, neither branch runs.
                if (Utils.User != null && Utils.User?.account?.status == true)
                    await Navigation.PushAsync(new TransferCalculatorPage());
                else if (Utils.User != null && Utils.User?.account != null)
                    await Application.Current.MainPage.DisplayAlert(AppResources.error, Utils.User?.account?.message, AppResources.ok);
            }
            catch { }
            // Reached after success or any caught exception, so the view is always re-enabled.
            this.IsEnabled = true;
        }
    }
}
