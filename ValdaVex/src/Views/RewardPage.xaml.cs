/*
 * Shows a wallet reward ledger for a chosen date range, along with available credit and an
 * invitation count. The constructor sets a default range, wires the two date fields to reload the
 * ledger, and wires the invitations button. Each time the page appears, InitializeData loads
 * balance and invite data once, then calls GetData. GetData posts the range to the ledger endpoint
 * and rebuilds the list of entries. Every async step disables scrolling and shows the loader, then
 * restores both when it finishes.
 */
using ValdaVex.Client;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Newtonsoft.Json;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardPage : ContentPage
    {
        /// <summary>
        /// Filled from the invite data in InitializeData and passed on to InvitationPage; it stays
        /// null until that load succeeds.
        /// </summary>
        public string PromoCode;

        public bool Initialized { get; set; }

        /// <summary>
        /// Write-only; it only toggles the visibility of lblEarn.
        /// </summary>
        public bool IsPromotion { set { lblEarn.IsVisible = value; } }

        /// <summary>
        /// When a caller sets this before the page appears, InitializeData skips the wallet balance
        /// request.
        /// </summary>
        public double? Balance { get; set; }

        public RewardPage()
        {
            InitializeComponent();
            // Neither date field can go past today.
            txtTo.MaximumDate = txtFrom.MaximumDate = DateTime.Now;
            txtTo.Text = DateTime.Now.ToString("yyyy-MM-dd");
            // Six days back plus today gives a seven-day inclusive range. The handlers are
            // attached after these assignments, so setting the text here does not start a load.
            txtFrom.Text = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd");

            // Reloads only when both fields are valid, then raises To's minimum so To can never
            // fall before From. Any exception is swallowed.
            txtFrom.OnTextChanged = (s, e) =>
            {
                try
                {
                    if (txtTo.IsValid() && txtFrom.IsValid())
                    {
                        GetData();
                        txtTo.MinimumDate = txtFrom.SelectedDate;
                    }
                }
                catch
                { }
            };

            txtTo.OnTextChanged = (s, e) =>
            {
                try
                {
                    if (txtTo.IsValid() && txtFrom.IsValid())
                    {
                        GetData();
                        // Mirrors the From handler: From's maximum follows To so the range cannot
                        // invert.
                        txtFrom.MaximumDate = txtTo.SelectedDate;
                    }
                }
                catch
                { }
            };
            btnInivitations.Clicked += async (s, e) =>
            {
                try { 
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Reward Page - Invitation Button Clicked");
                    await Navigation.PushAsync(new InvitationPage { PromoCode = this.PromoCode, PageTitle = AppResources.invitations });
                }
                catch { }
                // Runs whether the push succeeded or failed, so the page becomes usable again.
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };
        }

        protected override void OnAppearing()
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Reward Page Appeared");
            InitializeData();
        }

        private async void InitializeData()
        {
            try
            {
                // Stays false if anything below throws, so the next OnAppearing tries the whole
                // load again.
                if (!Initialized)
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    if (Balance is null)
                    {
                        var balance = await Utils.GetWalletBalance();
                        if (balance is object)
                        {

                            // A missing total becomes 0 and a missing promotion flag becomes
                            // false.
                            Balance = balance.total_balance ?? default(double);
                            IsPromotion = balance.wallet_promotion ?? default(bool);
                        }
                    }
                    // Reads the shared Utils flag, not the balance response. The third column
                    // stretches when the flag is true and sizes to its content otherwise.
                    if (Utils.WalletPromotion == true)
                    {
                        grid.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
                    }
                    else
                    {
                        grid.ColumnDefinitions[2].Width = GridLength.Auto;
                    }

                    var inviteData = await Utils.GetInviteData(true);
                    PromoCode = inviteData.code;
                    // Both counts arrive as strings, and null counts as "0"; for example "3" and
                    // "2" display "5". A non-numeric value throws and ends up in the catch below.
                    txtInvitations.Text = (Convert.ToInt32(inviteData.status.accepted ?? "0")
                        + Convert.ToInt32(inviteData.status.pending ?? "0")).ToString();
                    // A null Balance shows as an empty string.
                    lblAvailCredit.Text = Balance.ToString();
                    // Set before GetData, which shows and hides the loader itself.
                    Initialized = true;
                    GetData();
                }
            }
            catch
            {
                // Only the failure path resets the loader here; on success GetData resets it when
                // it finishes.
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            }
        }

        public async void GetData()
        {
            try
            {
                // Without internet, no request is made and the existing list is left as it is.
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    // Cleared before the request, so stale entries disappear even when the new
                    // range has no entries.
                    list.Children.Clear();
                    RestClient c = new RestClient();
                    var request = new { from_date = txtFrom.Text, to_date = txtTo.Text };
                    var result = await c.PostAsync("wallet/ledger", request);
                    Response response = JsonConvert.DeserializeObject<Response>(result);
                    // Only code 1000 is treated as success; any other code shows an alert.
                    if (response.code == 1000)
                    {
                        // The data payload is turned back into a string and parsed as
                        // WalletLedger; a null or empty ledger leaves the list empty.
                        var WalletHistory = JsonConvert.DeserializeObject<WalletLedger>(response.data.ToString());
                        if (WalletHistory.walletLedger != null && WalletHistory.walletLedger.Count > 0)
                        {
                            foreach (var entry in WalletHistory.walletLedger)
                            {
                                // One RewardControl per entry, in response order. The frame colour
                                // comes from the entry's hex string, and a malformed value throws
                                // into the catch below.
                                list.Children.Add(new RewardControl
                                {
                                    Amount = entry.Amount,
                                    Currency = entry.Currency,
                                    Naration = entry.narration,
                                    ValueDate = entry.ValueDate,
                                    Wallet = entry.WalletText,
                                    FrameColor = Color.FromHex(entry.AmountColor)
                                });
                            }
                        }
                    }
                    else
                    {
                        if (response.errors != null && response.errors.Count() > 0)
                        {
                            // When errors are present, the first message of the first error entry
                            // replaces the general message.
                            response.message = response.errors.Values.First()[0];
                        }
                        await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                    }
                }
                else
                {
                    // Android shows a toast; other platforms show a modal alert.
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
                if (Device.RuntimePlatform == "Android")
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            // Reached after success and after both handled failure paths, because the catch does
            // not rethrow.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        private async void HowToEarn_Tapped(object sender, EventArgs e)
        {
            try
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Reward Page - How To Earn Tapped");
                loader.IsVisible = true;
                scroll.IsEnabled = false;
                // If the push fails, the catch shows a generic error message. In both cases the
                // lines after the try restore scrolling and hide the loader.
                await Navigation.PushAsync(new InviteaFriend());
            }
            catch
            {
                if (Device.RuntimePlatform == "Android")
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
    }
}
