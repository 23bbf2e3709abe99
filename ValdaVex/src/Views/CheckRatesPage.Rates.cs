/*
 * Gets a transfer quote from the "rate/calculator" endpoint and shows it on the rate card. It
 * sends the send and receive countries, one of the two amounts, and an optional payer. If no payer
 * was given, it rebuilds the payout method and payer pickers from the returned payers and
 * preselects the one that matches high_rates.payer_id. When a promotion applies, the promoted
 * values replace the base ones, and any base value that differs is shown as an old figure. After a
 * response is handled, the receive country is added to the recent list.
 */
using System;
using System.Linq;
using ValdaVex.Client;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    public partial class CheckRatesPage : ContentPage
    {
        private async void GetRate()
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    rateCard.IsVisible = false;
                    message.IsVisible = false;

                    AllPayer payer = null;
                    if (!string.IsNullOrWhiteSpace(txtPayer.Text))
                    {
                        // The payer field holds text in the form "name (rate)", the same form that
                        // the payer list below builds. Each candidate strips its own " (rate)"
                        // suffix before comparing, so "X (1.25)" matches the payer named X whose
                        // rate is 1.25.
                        payer = allPayers.Where(p => p.company_name == txtPayer.Text.Replace($" ({p.company_rate})", "")).FirstOrDefault();
                    }

                    // The shared rate stays null unless a successful response that carries data is
                    // parsed below.
                    rate = null;

                    string fromsum = txtSendAmount.Text;
                    string tosum = txtRecAmount.Text;
                    // Only the amount that drives the calculation is sent. With calcMode 'S' the
                    // receive amount is blanked; in any other mode the send amount is blanked.
                    if (calcMode.Equals('S'))
                    {
                        tosum = "";
                    }
                    else
                    {
                        fromsum = "";
                    }

                    RestClient rest = new RestClient();
                    // Country names are mapped to iso_numeric_code through the shared country
                    // lists. payerId is null when no payer was matched.
                    var result = JsonConvert.DeserializeObject<Response>(await rest.PostAsync("rate/calculator", new
                    {
                        fromCtry = Utils.SendingCountries.Where(m => m.name == txtSendCountry.Text).Select(m => m.iso_numeric_code).FirstOrDefault(),
                        fromsum = fromsum,
                        toCtry = Utils.ReceivingCountries.countries.Where(m => m.name == txtRecCountry.Text).Select(m => m.iso_numeric_code).FirstOrDefault(),
                        tosum = tosum,
                        payerId = payer?.company_id,
                        calcMode = calcMode
                    }));
                    // Code 1000 is the only response code treated as success. Any other code shows
                    // an alert.
                    if (result.code == 1000)
                    {
                        rateCard.IsVisible = true;

                        if (result.data != null)
                        {
                            // Old-value labels and amounts are cleared first, so figures from an
                            // earlier promotional quote are not left on screen.
                            lblOldFee.Text = string.Empty;
                            lblOldRate.Text = string.Empty;
                            txtSendAmount.OldAmount = txtRecAmount.OldAmount = string.Empty;
                            lblOldRate.IsVisible = lblOldFee.IsVisible = false;

                            rate = JsonConvert.DeserializeObject<RateDataResponse>(result.data.ToString());
                            // allPayers is replaced with the new payers, highest company_rate
                            // first. Later payer lookups and both picker lists use this order.
                            allPayers = rate.all_payer.OrderByDescending(p => p.company_rate).ToList();

                            if (payer == null)
                            {
                                isLoaded = false;

                                // Gives one entry per company_method. Because of the sort above,
                                // the payer kept for each method is the one with the highest rate
                                // in that group.
                                var payouts = allPayers.GroupBy(pm => pm.company_method).Select(pm => pm.FirstOrDefault()).Select(pm => new DataItem() { id = pm.company_method, name = pm.method_masking }).ToList();
                                txtPayoutMethod.ItemsList = payouts;

                                var bestPayer = allPayers.Where(pm => pm.company_id == rate.high_rates.payer_id).FirstOrDefault();
                                txtPayoutMethod.SelectedItem = bestPayer?.company_method ?? "";
                                txtPayoutMethod.IsVisible = true;

                                // Only payers that share the best payer's method are listed. Their
                                // display text uses the "name (rate)" form that the payer lookup
                                // parses.
                                var payers = allPayers.Where(p => p.company_method == bestPayer.company_method).Select(p => new DataItem() { id = p.company_id, name = $"{p.company_name} ({p.company_rate})" }).ToList();
                                txtPayer.ItemsList = payers;

                                txtPayer.Text = $"{bestPayer.company_name} ({bestPayer.company_rate})";
                                txtPayer.IsVisible = true;
                            }

                            // Each field is compared on its own, and the base value is shown as
                            // old only when the promotion changes it. The promoted values then
                            // overwrite the rate fields, so the display code below shows them.
                            if (rate.promotion_applied)
                            {
                                if (!rate.transfer_fee.Equals(rate.promotions.transfer_fee))
                                {
                                    lblOldFee.Text = rate.transfer_fee;
                                    lblOldFee.IsVisible = true;
                                }

                                if (!rate.exchange_rate.Equals(rate.promotions.exchange_rate))
                                {
                                    lblOldRate.Text = rate.exchange_rate;
                                    lblOldRate.IsVisible = true;
                                }

                                if (!rate.src_amount.Equals(rate.promotions.src_amount))
                                {
                                    txtSendAmount.OldAmount = rate.src_amount;
                                }

                                if (!rate.dest_amount.Equals(rate.promotions.dest_amount))
                                {
                                    txtRecAmount.OldAmount = rate.dest_amount;
                                }

                                rate.src_amount = rate.promotions.src_amount;
                                rate.dest_amount = rate.promotions.dest_amount;
                                rate.exchange_rate = rate.promotions.exchange_rate;
                                rate.transfer_fee = rate.promotions.transfer_fee;

                                if (rate.promotion_applied)
                                {
                                    // The promotion description is converted from HTML to plain
                                    // text. The message banner is shown only when the result is
                                    // not blank.
                                    lblMessage.Text = Utils.HtmlToPlainText(rate.promotions.promotion_detail?.promotion_description);

                                    if (string.IsNullOrWhiteSpace(lblMessage.Text))
                                    {
                                        message.IsVisible = false;
                                    }
                                    else
                                    {
                                        message.IsVisible = true;
                                    }
                                }
                            }

                            // These values come from the rate object, which now holds the promoted
                            // figures if a promotion applied.
                            lblRate.Text = rate.exchange_rate;

                            txtSendAmount.Text = rate.src_amount;
                            lblFee.Text = rate.transfer_fee;
                            lblFeeCcy.Text = txtSendAmount.Currency = rate.src_currency;

                            txtRecAmount.Text = rate.dest_amount;
                            lblRecCcy.Text = txtRecAmount.Currency = rate.dest_currency;

                            rateStack.IsVisible = true;
                        }
                    }
                    else
                    {
                        // Show individual form errors
                        if (result.errors != null && result.errors.Count() > 0)
                        {
                            // When field errors are returned, the first message of the first error
                            // entry replaces the general message.
                            result.message = result.errors.Values.First()[0];
                        }

                        await DisplayAlert(AppResources.error, result.message, AppResources.ok);
                    }

                    UpdateRecentCounties();
                }
                else
                {
                    // On Android a toast is shown; on other platforms an alert dialog is shown.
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
            catch (Exception)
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

            // Both lines run after the success, error and exception paths alike, so scrolling is
            // re-enabled and the loader is hidden whatever the outcome.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        /// <summary>
        /// Adds the selected receive country to the recent list if its iso_numeric_code is not
        /// already there, then rebuilds the picker's RecentList from that list. Nothing changes
        /// when the country list is null or no country matches, and any exception is swallowed.
        /// </summary>
        private void UpdateRecentCounties()
        {
            try
            {
                if (Utils.ReceivingCountries != null)
                {
                    if (!Utils.ReceivingCountries.recent.Select(c => c.iso_numeric_code).Contains(txtRecCountry.SelectedValue))
                    {
                        var country = Utils.ReceivingCountries.countries.Where(c => c.iso_numeric_code == txtRecCountry.SelectedValue).FirstOrDefault();
                        if (country != null)
                        {
                            Utils.ReceivingCountries.recent.Add(country);
                            txtRecCountry.RecentList = Utils.ReceivingCountries.recent.Select(c => new DataItem() { id = c.iso_numeric_code, name = c.name }).ToList();
                        }
                    }
                }
            }
            catch { }
        }
    }
}
