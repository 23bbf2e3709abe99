/*
 * Lets the user pick sending and receiving countries, an amount, a payout method and a payer, and
 * shows a rate quote before moving on to login. Each picker handler disables scrolling and shows
 * the loader, clears the choices that depend on it, and then calls ShowRate or GetRate. ShowRate
 * only calls GetRate once both countries have text. The calcMode field records which amount box
 * was edited last, and the Next button uses it to copy either the source or the destination amount
 * into Utils.CalcRate.
 */
using Loader = ValdaVex.Controls.Loader;
using Analytics = Microsoft.AppCenter.Analytics.Analytics;
using ValdaVex.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ValdaVex.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ValdaVex.Controls;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckRatesPage : ContentPage
    {
        /// <summary>
        /// Stays false until the first sending-country selection. Only later selections may open
        /// the receiving-country popup automatically.
        /// </summary>
        public bool IsIntialized { get; set; }
        /// <summary>
        /// Holds the last rate response; it stays null until a rate is stored. Next reads its payer
        /// id and amounts from it.
        /// </summary>
        RateDataResponse rate;
        /// <summary>
        /// 'S' when the send amount was edited last, 'R' when the receive amount was. Next copies
        /// src_amount for 'S' and dest_amount for any other value.
        /// </summary>
        private char calcMode = 'S';
        /// <summary>
        /// Lets the first payer selection change through without loading a rate. Every later change
        /// calls ShowRate.
        /// </summary>
        bool isLoaded;
        /// <summary>
        /// Set to null whenever either country changes, so payers from an earlier country pair are
        /// never offered.
        /// </summary>
        List<AllPayer> allPayers;
        public CheckRatesPage()
        {
            InitializeComponent();
            // Editing either amount box sets the mode before GetRate runs, so the quote is worked
            // out from that side.
            this.txtSendAmount.OnTextChanged += (s, e) =>
            {
                scroll.IsEnabled = false;
                loader.IsVisible = true;
                calcMode = 'S';
                GetRate();
            };
            this.txtRecAmount.OnTextChanged += (s, e) =>
            {
                scroll.IsEnabled = false;
                loader.IsVisible = true;
                calcMode = 'R';
                GetRate();
            };
            // Reloads the sending list on every tap and preselects the country whose iso2_code
            // equals Utils.IpCountryCode. If none matches, the text becomes empty.
            this.txtSendCountry.OnClicked = async (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    var data = await Utils.GetSendingCountries();
                    if (data != null)
                    {
                        this.txtSendCountry.ItemsList = data.Select(c => new DataItem() { id = c.iso_numeric_code, name = c.name }).ToList();
                        this.txtSendCountry.Text = data.Where(c => c.iso2_code.Equals(Utils.IpCountryCode)).Select(c => c.name)?.FirstOrDefault() ?? "";
                    }
                }
                catch { }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };
            this.txtRecCountry.OnClicked = async (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    var data = await Utils.GetRecCountries();
                    if (data != null)
                    {
                        // The receiving picker gets the full list and a separate recent list, both
                        // mapped to id and name.
                        this.txtRecCountry.ItemsList = data.countries.Select(c => new DataItem() { id = c.iso_numeric_code, name = c.name }).ToList();
                        this.txtRecCountry.RecentList = data.recent.Select(c => new DataItem() { id = c.iso_numeric_code, name = c.name }).ToList();
                    }
                }
                catch { }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };
            this.txtSendCountry.OnSelectionChanged = async (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    allPayers = null;

                    // Finds the country by its display name. If no name matches, country is null
                    // and the amount falls through to 100.
                    var country = Utils.SendingCountries.Where(c => c.name.Equals(this.txtSendCountry.Text))?.FirstOrDefault();
                    // The default send amount depends on the country: NO, SE or DK give 1000, AU
                    // gives 200, and any other country gives 100.
                    if (new[] { "NO", "SE", "DK" }.Contains(country?.iso2_code))
                    {
                        this.txtSendAmount.Text = "1000";
                    }
                    else if (country?.iso2_code == "AU")
                    {
                        this.txtSendAmount.Text = "200";
                    }
                    else
                    {
                        this.txtSendAmount.Text = "100";
                    }

                    // Hides and clears the payout method, the payer and the rate panel, because
                    // they belonged to the old country.
                    this.txtPayoutMethod.IsVisible = false;
                    this.txtPayoutMethod.ItemsList = null;
                    this.txtPayer.IsVisible = false;
                    this.txtPayer.Text = "";
                    this.rateStack.IsVisible = false;
                    this.txtPayer.ItemsList = null;
                    // With a receiving country already chosen, the handler returns here and leaves
                    // the loader visible. ShowRate or GetRate decides when to hide it.
                    if (!string.IsNullOrWhiteSpace(this.txtRecCountry.Text))
                    {
                        ShowRate();
                        return;
                    }
                    else
                    {
                        // After the first selection, waits 500 ms and then opens the receiving
                        // popup, but only when the modal stack holds exactly one page.
                        if (IsIntialized)
                        {
                            await Task.Delay(500);
                            if (this.Navigation.ModalStack.Count == 1)
                            {
                                this.txtRecCountry.ShowPopup();
                            }

                        }
                        else
                        {
                            IsIntialized = true;
                        }
                    }
                }
                catch { }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };
            // Unlike the sending handler, this one does not hide the loader after a normal run; it
            // is reset only in the catch block or through ShowRate.
            this.txtRecCountry.OnSelectionChanged = (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    allPayers = null;
                    this.txtPayoutMethod.IsVisible = false;
                    this.txtPayoutMethod.ItemsList = null;
                    this.txtPayer.IsVisible = false;
                    this.txtPayer.Text = "";
                    this.rateStack.IsVisible = false;
                    this.txtPayer.ItemsList = null;
                    ShowRate();
                }
                catch
                {
                    scroll.IsEnabled = true;
                    loader.IsVisible = false;
                }
            };

            this.txtPayoutMethod.OnSelectionChanged = (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    this.txtPayer.IsVisible = false;
                    this.txtPayer.Text = "";
                    this.rateStack.IsVisible = false;
                    // Keeps the payers whose company_method equals the chosen method text and
                    // labels each as name plus rate, for example "X (10.5)". If allPayers is null,
                    // Where throws, the empty catch swallows it and the list is left as it was.
                    this.txtPayer.ItemsList = allPayers.Where(p => p.company_method == this.txtPayoutMethod.Text).Select(p => new DataItem() { id = p.company_id, name = p.company_name + " (" + p.company_rate + ")" }).ToList();
                    this.txtPayer.IsVisible = true;
                }
                catch
                {

                }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };
            this.txtPayer.OnSelectionChanged = (s, e) =>
            {
                try
                {
                    // The first change is only recorded, so it does not trigger a rate load.
                    if (isLoaded)
                    {
                        scroll.IsEnabled = false;
                        loader.IsVisible = true;
                        ShowRate();
                    }
                    else
                    {
                        isLoaded = true;
                    }
                }
                catch
                {
                    scroll.IsEnabled = true;
                    loader.IsVisible = false;
                }
            };

            btnCancel.Clicked += (s, e) =>
            {
                message.IsVisible = false;
            };

            btnNext.Clicked += async (s, e) =>
            {
                try
                {
                    // When no rate is loaded yet, Next fetches one instead of moving on, so the
                    // user has to tap again.
                    if (rate == null)
                    {
                        scroll.IsEnabled = false;
                        loader.IsVisible = true;
                        ShowRate();
                        return;
                    }
                    // PayerId always comes from the high_rates entry of the current rate.
                    var calcRate = new RateData()
                    {
                        CalcMode = this.calcMode,
                        RecCountry = this.txtRecCountry.Text,
                        PayerId = rate.high_rates.payer_id,
                    };
                    if (this.calcMode.Equals('S'))
                    {
                        calcRate.Amount = rate.src_amount;
                    }
                    else
                    {
                        calcRate.Amount = rate.dest_amount;
                    }
                    // Stores the request in the shared Utils.CalcRate, then opens LoginPage with
                    // IsFinal set to false.
                    Utils.CalcRate = calcRate;
                    await this.Navigation.PushAsync(new LoginPage() { IsFinal = false });
                }
                catch { }
            };
        }



        private void ShowRate()
        {
            // If either country is blank, it turns the loader off here because no request will
            // run. Otherwise GetRate handles it.
            if (string.IsNullOrWhiteSpace(this.txtSendCountry.Text) || string.IsNullOrWhiteSpace(this.txtRecCountry.Text))
            {
                scroll.IsEnabled = true;
                loader.IsVisible = false;
                return;
            }

            GetRate();
        }
        protected override void OnAppearing()
        {
            Analytics.TrackEvent("Check Rate Page Appeared");
            base.OnAppearing();
            // Data is loaded only while the receiving list is null, so returning to the page keeps
            // what was already loaded.
            if (this.txtRecCountry.ItemsList == null)
            {
                this.InitializeData();
            }
        }
        /// <summary>
        /// Declared async void because OnAppearing cannot await it. Any exception is swallowed, and
        /// the loader is turned off at the end.
        /// </summary>
        private async void InitializeData()
        {
            try
            {
                scroll.IsEnabled = false;
                loader.IsVisible = true;
                // Loads receiving countries before sending countries. Setting the sending text
                // afterwards may raise its selection handler, which needs both lists.
                var data = await Utils.GetRecCountries();
                if (data != null)
                {
                    this.txtRecCountry.ItemsList = data.countries.Select(c => new DataItem() { id = c.iso_numeric_code, name = c.name }).ToList();
                    this.txtRecCountry.RecentList = data.recent.Select(c => new DataItem() { id = c.iso_numeric_code, name = c.name }).ToList();
                }
                var data2 = await Utils.GetSendingCountries();
                if (data2 != null)
                {
                    this.txtSendCountry.ItemsList = data2.Select(c => new DataItem() { id = c.iso_numeric_code, name = c.name }).ToList();
                    this.txtSendCountry.Text = data2.Where(c => c.iso2_code.Equals(Utils.IpCountryCode)).Select(c => c.name)?.FirstOrDefault() ?? "";
                }
                // This default uses the IP country code directly, not the chosen country, but
                // follows the same rule: 1000, 200 or 100.
                if (new[] { "NO", "SE", "DK" }.Contains(Utils.IpCountryCode))
                {
                    this.txtSendAmount.Text = "1000";
                }
                else if (Utils.IpCountryCode == "AU")
                {
                    this.txtSendAmount.Text = "200";
                }
                else
                {
                    this.txtSendAmount.Text = "100";
                }
            }
            catch { }
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }
    }
}
