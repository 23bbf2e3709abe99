/*
 * Loads the payout choices for a money transfer calculator in three steps. It fetches the payers
 * for a country, then the cities for the chosen payer, then the stations for that payer and city.
 * Each step POSTs to the REST client, reads a Response whose code 1000 marks success, and fills a
 * picker from the data. GetPayers fills payersList and hands off to PaymentMethodChanged.
 * GetPayoutCities reads payersList and fills citiesList, and GetPayoutBranchies needs both lists.
 * Two tap handlers open one shared discount dialog for a coupon or for wallet credit, and each
 * asks before replacing a discount of the other kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ValdaVex.Client;
using ValdaVex.Helpers;
using ValdaVex.Models;
using ValdaVex.ViewModels;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ValdaVex.Views
{
    public partial class TransferCalculatorPage : ContentPage
    {
        #region Actions

        #region Get

        /// <summary>
        /// The method is async void, so callers cannot await it, and every failure ends in the
        /// catch below. It picks a payout method in this order: the only method, the payer in
        /// rateData.PayerId, rateData.RecMethod, then the highest-rate payer. Each successful pick
        /// calls PaymentMethodChanged and returns. Those returns also skip the two lines after the
        /// catch.
        /// </summary>
        private async void GetPayers(string countryCode)
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    var _Rest = new RestClient();
                    var payout = new CountryCode(countryCode);

                    var response1 = await _Rest.PostAsync("rate/payers", payout);
                    Response result = JsonConvert.DeserializeObject<Response>(response1);

                    if (result.code == 1000)
                    {
                        if (result.data != null)
                        {
                            // Sorting by rate, highest first, makes the first payer the best-rate
                            // one for the default text and the grouping below.
                            payersList = JsonConvert.DeserializeObject<List<Payer>>(result.data.ToString()).OrderByDescending(p => p.rate).ToList();

                            if (payersList != null)
                            {

                                // GroupBy keeps each method's first payer in sorted order, which
                                // is its best-rate payer. Example: A(bank, 3.5), B(cash, 3.4),
                                // C(bank, 3.3) gives bank then cash, labelled with method_masking.
                                var methods = payersList.GroupBy(pm => pm.payer_method).Select(pm => pm.FirstOrDefault()).Select(pm => new DataItem { id = pm.payer_method, name = pm.method_masking }).ToList();

                                if (methods.Count > 0)
                                {
                                    // The guideline comes from the highest-rate payer, and the
                                    // label is hidden when that text is blank.
                                    lblMethod.Text = payersList.First().guideline.payout_option_default;
                                    lblMethod.TextColor = (Color)App.Current.Resources["sybefenGray"];

                                    if (!string.IsNullOrWhiteSpace(lblMethod.Text))
                                        lblMethod.IsVisible = true;
                                    else
                                        lblMethod.IsVisible = false;

                                    txtPayoutMethod.ItemsList = methods;

                                    // With just one method there is nothing to choose, so it is
                                    // selected before rateData is consulted.
                                    if (methods.Count == 1)
                                    {
                                        txtPayoutMethod.SelectedItem = methods[0].id;
                                        PaymentMethodChanged(null, null);
                                        return;
                                    }
                                }

                                Payer payer = null;
                                // rateData carries an earlier choice. A non-blank PayerId takes
                                // priority, and RecMethod is used only when PayerId is blank. If
                                // PayerId matches no payer, neither is used and the highest-rate
                                // fallback below applies.
                                if (rateData != null)
                                {
                                    if (!string.IsNullOrWhiteSpace(rateData.PayerId))
                                    {
                                        payer = payersList.Where(p => p.payer_id == rateData.PayerId).FirstOrDefault();
                                        if (payer != null)
                                        {
                                            txtPayoutMethod.SelectedItem = payer?.payer_method ?? "";
                                            PaymentMethodChanged(null, null);
                                            return;
                                        }
                                    }
                                    else if (!string.IsNullOrWhiteSpace(rateData.RecMethod))
                                    {
                                        txtPayoutMethod.SelectedItem = rateData.RecMethod;
                                        PaymentMethodChanged(null, null);
                                        return;
                                    }
                                }

                                // payersList is already sorted by rate, so this picks the same
                                // payer as First() above.
                                payer = payersList.OrderByDescending(p => p.rate).FirstOrDefault();
                                if (payer != null)
                                {
                                    txtPayoutMethod.SelectedItem = payer?.payer_method ?? "";
                                    PaymentMethodChanged(null, null);
                                    return;
                                }
                            }
                        }
                    }
                    else
                        await DisplayAlert(AppResources.error, result.message, AppResources.ok);
                }
                else
                {
                    if (Device.RuntimePlatform == "Android")
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                }
            }
            catch
            {
                if (Device.RuntimePlatform == "Android")
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }
            // Runs after an error, an alert or an empty result. If the payout picker ended up with
            // no items, the country field is cleared, and the scroll view is enabled again.
            if (!txtPayoutMethod.HasItems) txtCountry.Text = "";
            scroll.IsEnabled = true;
        }

        /// <summary>
        /// If btnApply no longer shows the apply text and the coupon box is empty, the active
        /// discount is the other kind, and the alert asks to remove the credit. Cancel leaves
        /// everything unchanged and skips the dialog. Confirming calls ApplyDiscount and then opens
        /// the coupon dialog.
        /// </summary>
        private async void HaveCoupon_Tapped(object sender, EventArgs e)
        {
            try
            {
                scroll.IsEnabled = false;

                bool doApply = true;
                if (btnApply.Text != AppResources.apply && string.IsNullOrWhiteSpace(txtCoupen.Text))
                {
                    doApply = await DisplayAlert(AppResources.error, AppResources.appliedCreditMsg, AppResources.removeCredit, AppResources.cancel);
                    if (doApply) ApplyDiscount();
                }

                if (doApply)
                {
                    txtCredit.Text = "";
                    txtCoupen.IsVisible = true;
                    txtCredit.IsVisible = false;
                    // The caption follows btnApply: apply text offers to apply a coupon, otherwise
                    // to remove one.
                    discountDailog.Caption = btnApply.Text == AppResources.apply ? AppResources.applyCoupon : AppResources.removeCoupon;
                    discountDailog.AvailableCredit = "";
                    discountDailog.ShowDialog();
                }
            }
            catch { }
            // Runs after success and after a swallowed exception, so scrolling is always restored.
            scroll.IsEnabled = true;
        }

        /// <summary>
        /// Mirrors HaveCoupon_Tapped for wallet credit, with the checks swapped. An active discount
        /// with an empty credit box means a coupon is applied, and that must be removed first.
        /// </summary>
        private async void UseCredit_Tapped(object sender, EventArgs e)
        {
            try
            {
                scroll.IsEnabled = false;

                bool doApply = true;
                if (btnApply.Text != AppResources.apply && string.IsNullOrWhiteSpace(txtCredit.Text))
                {
                    doApply = await DisplayAlert(AppResources.error, AppResources.appliedCouponMsg, AppResources.removeCoupon, AppResources.cancel);
                    if (doApply) ApplyDiscount();
                }

                if (doApply)
                {
                    // The wallet balance is fetched once and cached in BalanceData.
                    // rateCard.BindingContext is true only while the request is pending.
                    if (BalanceData == null)
                    {
                        rateCard.BindingContext = true;
                        BalanceData = await Utils.GetWalletBalance();
                        rateCard.BindingContext = false;
                    }

                    // Still null after the fetch means the balance could not be loaded.
                    if (BalanceData == null)
                    {
                        if (Device.RuntimePlatform == "Android")
                            Toast.LongMessage(AppResources.msgSomethingWrong);
                        else
                            await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                    }
                    else if (BalanceData.total_balance > 0)
                    {
                        // The credit dialog opens only for a positive balance, and the coupon text
                        // is cleared because only one discount kind is shown.
                        txtCredit.Total = BalanceData.total_balance.ToString();
                        txtCredit.IsVisible = true;
                        txtCoupen.IsVisible = false;
                        txtCoupen.Text = "";
                        discountDailog.Caption = btnApply.Text == AppResources.apply ? AppResources.applyCredit : AppResources.removeCredit;
                        // Example: currency "USD" and balance 25 give "USD 25". With no user the
                        // text starts with a space.
                        discountDailog.AvailableCredit = Utils.User?.currency + " " + BalanceData.total_balance;
                        discountDailog.ShowDialog();
                    }
                    else if (BalanceData.wallet_promotion == true)
                    {
                        // With no positive balance, a promotion flag offers the invite page, and
                        // otherwise the server description is shown.
                        if (await DisplayAlert(AppResources.error, BalanceData.description, AppResources.inviteFriend, AppResources.cancel))
                            await Navigation.PushAsync(new InviteaFriend());
                    }
                    else
                        await DisplayAlert(AppResources.error, BalanceData.description, AppResources.ok);
                }
            }
            catch { }
            scroll.IsEnabled = true;
        }

        /// <summary>
        /// The city picker depends on the payer picked in txtPayer.
        /// </summary>
        private async Task GetPayoutCities()
        {
            try
            {
                // txtPayer shows "name (rate)", so each payer's " (rate)" is stripped before
                // comparing. Example: "Alpha (3.5)" with rate 3.5 becomes "Alpha". No match leaves
                // payer null, and the next line then throws into the catch.
                var payer = payersList.Where(p => p.payer_name == txtPayer.Text.Replace(" (" + p.rate + ")", "")).FirstOrDefault();

                // A payer with a station_id gets one fixed "Cash Anywhere" city with id "0", and
                // the city picker is hidden.
                if (payer.station_id != null)
                {
                    txtCity.ItemsList = new List<DataItem> { new DataItem { id = "0", name = "Cash Anywhere" } };
                    txtCity.Text = "Cash Anywhere";
                    txtCity.IsVisible = false;
                }
                else
                {
                    txtCity.IsVisible = true;
                    txtCity.IsBusy = true;

                    if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                    {
                        var _Rest = new RestClient();
                        var payout = new PayerId(payer.payer_id);

                        var response1 = await _Rest.PostAsync("payment/payer/cities", payout);
                        Response result = JsonConvert.DeserializeObject<Response>(response1);

                        if (result.code == 1000)
                        {
                            if (result.data != null)
                            {
                                // citiesList is kept so GetPayoutBranchies can map the displayed
                                // city name back to its id.
                                citiesList = JsonConvert.DeserializeObject<List<City>>(result.data.ToString());

                                if (citiesList != null)
                                    txtCity.ItemsList = citiesList.Select(c => new DataItem { id = c.id, name = c.name }).ToList();
                            }
                        }
                        // The busy flag is cleared here only after an online request, whether or
                        // not it succeeded.
                        txtCity.IsBusy = false;
                    }
                    else
                    {
                        if (Device.RuntimePlatform == "Android")
                            Toast.LongMessage(AppResources.msgNoInternet);
                        else
                            await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                    }
                }
            }
            catch
            {
                if (Device.RuntimePlatform == "Android")
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }
        }

        /// <summary>
        /// Needs payersList from GetPayers and citiesList from GetPayoutCities. A missing payer or
        /// city match ends in the catch alert.
        /// </summary>
        private async Task GetPayoutBranchies()
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    var _Rest = new RestClient();
                    var pname = payersList.Where(p => p.payer_name == txtPayer.Text.Replace(" (" + p.rate + ")", "")).FirstOrDefault();
                    // Cities are matched by displayed name, so the first city with that name
                    // supplies the id.
                    var city = citiesList.Where(c => c.name == txtCity.Text).FirstOrDefault();

                    var payout = new PayerStation(pname.payer_id, city.id);

                    var response1 = await _Rest.PostAsync("payment/payer/stations", payout);
                    Response result = JsonConvert.DeserializeObject<Response>(response1);

                    if (result.code == 1000)
                    {
                        if (result.data != null)
                        {
                            // Stations fill txtBranch, each with station_id as id and station_name
                            // as its label.
                            stationsList = JsonConvert.DeserializeObject<List<Station>>(result.data.ToString());

                            if (stationsList != null)
                                txtBranch.ItemsList = stationsList.Select(c => new DataItem { id = c.station_id, name = c.station_name }).ToList();
                        }
                    }
                }
                else
                {
                    if (Device.RuntimePlatform == "Android")
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                }
            }
            catch
            {
                if (Device.RuntimePlatform == "Android")
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }
        }
        #endregion

        #endregion
    }
}
