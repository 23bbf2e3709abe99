/*
 * Sets up the transfer calculator form: reshapes its fields when the payout method changes, resets
 * the discount controls before recalculating, and loads countries and a starting amount the first
 * time the page appears. OnAppearing starts InitializeData only while IsInitialized is false, and
 * a failed or empty load clears the flag again so the next appearance retries. InitializeData
 * fills rateData and SendPacket from the earlier rate, an earlier packet or the server's recent
 * transaction. PaymentMethodChanged later reads rateData to pick a default payer, and ShowRate
 * clears it before calling GetRate. Several paths disable scroll and return before the line that
 * re-enables it.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;

using SkiaSharp;
using SkiaSharp.Views.Forms;

using Microsoft.AppCenter.Analytics;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransferCalculatorPage : ContentPage
    {
        /// <summary>
        /// Closes the beneficiary and bank pickers and reloads them with the given data and ids;
        /// the bank picker is touched only when the payout method reads "Bank" in any letter case.
        /// </summary>
        private void OnAddEditBankBene(string beneId, string bankId, BeneficiaryData beneData, BankData bankData)
        {
            try
            {
                // A null payout method text throws here, and the empty catch then skips both
                // dialog resets.
                if (txtPayoutMethod.Text.Equals("Bank", StringComparison.OrdinalIgnoreCase))
                {
                    txtBank.CloseDialog();
                    // The bank picker is shown only in the new flow, even though its dialog is
                    // reset either way.
                    txtBank.IsVisible = NewFlow;
                    // Param1 carries the currently selected payer and Param2 the beneficiary id,
                    // so the bank dialog is scoped to both.
                    txtBank.Param1 = txtPayer.SelectedValue;
                    txtBank.Param2 = beneId;
                    txtBank.ResetDialog(bankData, bankId);
                }

                txtBene.CloseDialog();
                txtBene.ResetDialog(beneData, beneId);
            }
            catch { }
        }
        /// <summary>
        /// Resets every method-specific field, configures the form for bill payment, mobile top-up,
        /// AU wallet or a plain payout, and then fills the payer list, choosing a default payer
        /// where one applies.
        /// </summary>
        private async void PaymentMethodChanged(object sender, EventArgs e)
        {
            try
            {
                // Scroll stays disabled until the last line, which is reached only when no default
                // payer gets set or an exception is swallowed.
                scroll.IsEnabled = false;
                txtPayer.IsVisible = true;
                frameBillExample.IsVisible = false;
                txtSendAmount.NoDecimal = false;

                if (NewFlow)
                {
                    txtBank.IsVisible = false;
                    txtPayinMethod.IsVisible = true;
                    txtPayinMethod.Param1 = txtPayoutMethod.Text;
                    // The method text is lower-cased first, so "Bill Payment" also hides the
                    // reasons picker.
                    txtReasons.IsVisible = !(new string[] { "bill payment", "mobile topup" }).Contains(txtPayoutMethod.Text.ToLower());
                }

                // Limits left over from an earlier method are cleared before the new method is
                // configured.
                txtSendAmount.MinAmount = 0;
                txtSendAmount.MaxAmount = double.MaxValue;
                txtRecAmount.MinAmount = 0;
                txtRecAmount.MaxAmount = double.MaxValue;
               
                // Chained assignment sets every one of these properties to false.
                txtUtility.IsVisible = lblClrUtility.IsVisible = stackNewOrAdd.IsVisible = txtNumber.IsVisible = txtNumber.Required = false;
                txtUtility.SelectedValue = txtSendAmount.Info = txtRecAmount.Info = "";
                txtSendAmount.Currency = Utils.User?.currency;
                txtSendAmount.Enabled = txtRecAmount.Enabled = true;
                // Bill payment shows the consumer-number and title grids and hides both amount
                // fields; mobile top-up instead asks for a phone number prefixed with the
                // destination country's dial code.
                if ((new string[] { "bill payment", "mobile topup" }).Contains(txtPayoutMethod.Text.ToLower()))
                {
                    if ((new string[] { "bill payment" }).Contains(txtPayoutMethod.Text.ToLower()))
                    {
                        txtConsumerNo.Placeholder = AppResources.consumerNo;
                        lblTitlePlaceHolder.Text = AppResources.cosumerName;
                        titleGrid.IsVisible = billGrid.IsVisible = true;
                        txtPayer.Type = 4;
                        txtSendAmount.IsVisible = txtRecAmount.IsVisible = false;
                        txtPayer.Placeholder = AppResources.company;
                        txtUtility.Placeholder = AppResources.selectBill;
                    }
                    else
                    {
                        titleGrid.IsVisible = billGrid.IsVisible = false;
                        // The dial code is looked up by matching the country name exactly, and it
                        // falls back to "" when nothing matches.
                        var countryCode = Utils.AllCountries.Where(n => n.name == txtCountry.Text).Select(n => n.dial_code).FirstOrDefault() ?? "";
                        txtUtility.Placeholder = AppResources.selectNumber;
                        txtNumber.Code = countryCode;
                        txtNumber.IsVisible = txtNumber.Required = true;
                        txtCity.Placeholder = AppResources.carrier;
                        txtBranch.Placeholder = AppResources.amount;
                        txtSendAmount.IsVisible = txtRecAmount.IsVisible = true;
                    }
                }
                else
                {
                    txtCity.Placeholder = AppResources.city;
                    txtBranch.Placeholder = AppResources.destination;
                    txtNick.IsVisible = false;
                    txtPayer.Type = 0;
                    titleGrid.IsVisible = billGrid.IsVisible = false;
                    txtSendAmount.IsVisible = txtRecAmount.IsVisible = true;
                    txtPayer.Placeholder = AppResources.payoutPartner;
                }
                // The validate button, consumer number, nickname and name fields start hidden and
                // not required for every method.
                btnValidate.IsVisible = txtConsumerNo.IsVisible = txtConsumerNo.Required = txtNick.IsVisible = txtNick.Required = txtFirstName.IsVisible = txtFirstName.Required = txtLastName.IsVisible = txtLastName.Required = false;
                txtPayer.Text = "";
                lblPayer.IsVisible = false;
                lblPayer.Text = "";
                txtCity.IsVisible = false;
                txtCity.Text = "";
                txtBranch.IsVisible = false;
                txtBranch.Text = "";
                txtNick.Text = "";
                txtConsumerNo.Text = "";
                txtNumber.Text = "";
                rateStack.IsVisible = false;
                // First() throws when payersList is empty; the catch then swallows it and the
                // remaining steps are skipped.
                lblPayer.Text = payersList.First().guideline.payout_location_default;
                lblPayer.TextColor = (Color)Application.Current.Resources["sybefenGray"];
                // The default payout location is shown in gray only when the first payer's
                // guideline has one.
                if (!string.IsNullOrWhiteSpace(lblPayer.Text))
                {
                    lblPayer.IsVisible = true;
                }
                else
                {
                    lblPayer.IsVisible = false;
                }

                // FirstOrDefault yields null when no payer has this method, and IsNullOrWhiteSpace
                // treats that as empty, so the label is hidden.
                lblMethod.Text = payersList.Where(p => p.payer_method == txtPayoutMethod.Text).Select(p => p.guideline.payout_option).FirstOrDefault();
                lblMethod.TextColor = (Color)Application.Current.Resources["sybefenBlue"];
                if (!string.IsNullOrWhiteSpace(lblMethod.Text))
                {
                    lblMethod.IsVisible = true;
                }
                else
                {
                    lblMethod.IsVisible = false;
                }

                // Bill and top-up load the user's earlier entries under the "bill" or "topup" key,
                // and top-up also hides the payer picker.
                if ((new string[] { "bill payment", "mobile topup" }).Contains(txtPayoutMethod.Text.ToLower()))
                {
                    txtBene.IsVisible = false;
                    if ((new string[] { "mobile topup" }).Contains(txtPayoutMethod.Text.ToLower()))
                    {
                        txtPayer.IsVisible = lblPayer.IsVisible = false;
                        await GetPreviousList("topup");
                    }
                    else
                    {
                        await GetPreviousList("bill");
                    }
                }
                else
                {
                    if ((new string[] { "au wallet" }).Contains(txtPayoutMethod.Text.ToLower()))
                    {
                        txtBene.IsVisible = false;
                        // The account-title resource has its ": " separator removed so it can
                        // serve as a placeholder.
                        lblTitlePlaceHolder.Text = AppResources.accTitle.Replace(": ", "");
                        txtConsumerNo.Placeholder = AppResources.walletNo;
                    }
                    else if (NewFlow)
                    {
                        txtBene.IsVisible = true;
                    }
                    txtPayer.IsBusy = false;
                }

                // Each payer of this method becomes an item named with its rate, e.g. a payer at
                // 1.5 becomes "name (1.5)", and a null group becomes "".
                txtPayer.ItemsList = payersList.Where(p => p.payer_method == txtPayoutMethod.Text)
                                             .Select(p => new DataItem
                                             {
                                                 id = p.payer_id,
                                                 name = p.payer_name + " (" + p.rate.ToString() + ")",
                                                 group = p.group ?? "",
                                                 icon = p.bill_url
                                             })
                                             .ToList();

                // Text was cleared above, so it is non-empty here only if something has set it
                // since; no default is then chosen.
                if (!string.IsNullOrWhiteSpace(txtPayer.Text)) { return; }

                var payerData = (Payer)null;

                // A payer carried in rateData wins over the best-rate choice below.
                if (rateData != null)
                {
                    payerData = payersList.Where(p => p.payer_id == rateData.PayerId).FirstOrDefault();
                }

                // Bill payment gets no default payer; other methods take the highest rate, so
                // rates 1.2 and 1.5 pick the 1.5 payer.
                if (payerData == null && txtPayoutMethod.Text.ToLower() != "bill payment")
                {
                    payerData = payersList.Where(p => p.payer_method == txtPayoutMethod.Text).OrderByDescending(p => p.rate).FirstOrDefault();
                }

                if (payerData != null)
                {
                    // The text always contains " (", so it is never blank, and the return below is
                    // always taken, leaving scroll disabled.
                    txtPayer.Text = payerData.payer_name + " (" + payerData.rate.ToString() + ")";

                    if (!string.IsNullOrWhiteSpace(txtPayer.Text)) { return; }
                }
            }
            catch { }

            scroll.IsEnabled = true;
        }
        /// <summary>
        /// Drops rateData, resets the coupon and credit controls to their unapplied state, gives an
        /// empty active amount a default, and recalculates.
        /// </summary>
        private void ShowRate()
        {
            // Clearing rateData stops PaymentMethodChanged from preferring the payer it carried.
            rateData = null;

            try
            {
                txtCoupen.Text = txtCredit.Text = "";
                lblCoupon.Text = AppResources.haveCoupon;
                lblCredit.Text = AppResources.useCredit;
                lblCredit.BackgroundColor = lblCoupon.BackgroundColor = Color.White;
                lblCredit.TextColor = lblCoupon.TextColor = (Color)Application.Current.Resources["sybefenBlue"];
                lblCredit.BorderColor = lblCoupon.BorderColor = (Color)Application.Current.Resources["sybefenBlue"];
                lblCredit.ImageSource = lblCoupon.ImageSource = "";
                btnApply.Text = AppResources.apply;
                btnApply.BackgroundColor = (Color)Application.Current.Resources["sybefenGreen"];
                txtCoupen.Enabled = txtCredit.Enabled = true;

                discountDailog.CloseDialog();
            }
            catch { }

            // The field checked follows calcMode; e.g. mode 'R' with an empty receive amount
            // switches to 'S' and fills the send amount.
            if ((calcMode.Equals('S') && string.IsNullOrWhiteSpace(txtSendAmount.Text)) || (calcMode.Equals('R') && string.IsNullOrWhiteSpace(txtRecAmount.Text)))
            {
                calcMode = 'S';

                // The default is 1000 for NO, SE and DK users, 200 for AU, and 100 for every other
                // country, including when there is no user.
                if ((new string[] { "NO", "SE", "DK" }).Contains(Utils.User?.iso2_code))
                {
                    txtSendAmount.Text = "1000";
                }
                else if (Utils.User?.iso2_code == "AU")
                {
                    txtSendAmount.Text = "200";
                }
                else
                {
                    txtSendAmount.Text = "100";
                }
            }

            GetRate();
        }

        /// <summary>
        /// The Apply button's text doubles as its state: when it reads apply, the visible coupon or
        /// credit field is validated; otherwise the applied discount is removed. Either way a
        /// stored amount is restored and the rate is recalculated.
        /// </summary>
        private void ApplyDiscount()
        {
            // The check compares localized text, so the button's label must equal the apply
            // resource exactly.
            if (btnApply.Text.Equals(AppResources.apply))
            {
                // The coupon is checked first, so if both fields are visible and empty, only the
                // coupon error shows.
                if (txtCoupen.IsVisible && string.IsNullOrWhiteSpace(txtCoupen.Text))
                {
                    txtCoupen.ErrorText = AppResources.coupenReq;
                    txtCoupen.IsBusy = txtCredit.IsBusy = false;
                    // The dialog is re-enabled so the user can correct the field, and the return
                    // skips GetRate.
                    txtCoupen.IsErrorVisible = discountDailog.IsEnabled = true;
                    return;
                }
                else if (txtCredit.IsVisible && string.IsNullOrWhiteSpace(txtCredit.Text))
                {
                    txtCredit.ErrorText = AppResources.creditReq;
                    txtCoupen.IsBusy = txtCredit.IsBusy = false;
                    txtCredit.IsErrorVisible = discountDailog.IsEnabled = true;
                    return;
                }
            }

            scroll.IsEnabled = false;

            // The send amount's stored value takes precedence; only one of the two is restored,
            // and it is cleared so it is not restored twice.
            if (!string.IsNullOrWhiteSpace(txtSendAmount.OldAmount))
            {
                txtSendAmount.Text = txtSendAmount.OldAmount;
                txtSendAmount.OldAmount = "";
            }
            else if (!string.IsNullOrWhiteSpace(txtRecAmount.OldAmount))
            {
                txtRecAmount.Text = txtRecAmount.OldAmount;
                txtRecAmount.OldAmount = "";
            }


            // A button that does not read apply means a discount was active, so its controls go
            // back to the same state ShowRate sets.
            if (!btnApply.Text.Equals(AppResources.apply))
            {
                txtCoupen.Text = txtCredit.Text = "";
                lblCoupon.Text = AppResources.haveCoupon;
                lblCredit.Text = AppResources.useCredit;
                lblCredit.BackgroundColor = lblCoupon.BackgroundColor = Color.White;
                lblCredit.TextColor = lblCoupon.TextColor = (Color)Application.Current.Resources["sybefenBlue"];
                lblCredit.BorderColor = lblCoupon.BorderColor = (Color)Application.Current.Resources["sybefenBlue"];
                lblCredit.ImageSource = lblCoupon.ImageSource = "";
                discountDailog.CloseDialog();
                btnApply.Text = AppResources.apply;
                btnApply.BackgroundColor = (Color)Application.Current.Resources["sybefenGreen"];
                txtCoupen.Enabled = txtCredit.Enabled = true;
            }

            GetRate();
        }

        protected override void OnAppearing()
        {
            // The analytics event fires on every appearance, but loading runs only until a load
            // succeeds.
            Analytics.TrackEvent("Transfer Calculator Page Appeared");

            base.OnAppearing();

            if (!IsInitialized)
            {
                // The number field is hidden before its opacity is set to 1.
                txtNumber.IsVisible = false;
                txtNumber.Opacity = 1;
                InitializeData();
            }
        }

        /// <summary>
        /// Loads location and payout countries, decides NewFlow, fills the country lists, seeds
        /// rateData, SendPacket and the starting amount, and then selects the receiving country.
        /// </summary>
        private async void InitializeData()
        {
            try
            {
                // The flag is set before the first await, so an appearance during loading does not
                // start a second load.
                IsInitialized = true;
                scroll.IsEnabled = false;


                await Utils.GetLocation();

                var response = await Utils.GetPayoutCountries();

                // A null response clears the flag so the next appearance retries, and the method
                // falls through to re-enable scroll.
                if (response == null)
                {
                    IsInitialized = false;
                }

                if (response != null)
                {
                    // The new flow needs both the server flag and a recent transaction.
                    NewFlow = response.transaction_flow;

                    if (response.recent_transaction == null)
                    {
                        NewFlow = false;
                    }

                    if (NewFlow)
                    {
                        // In the new flow, AU users see the agreement row, and Next starts
                        // disabled at 0.65 opacity; Utils.User is dereferenced without a null
                        // check here, and a throw would land in the catch.
                        agreeStack.IsVisible = Utils.User.iso2_code == "AU";
                        btnNext.IsEnabled = Utils.User.iso2_code != "AU";
                        btnNext.Opacity = Utils.User.iso2_code != "AU" ? 1 : 0.65;
                    }

                    // Both lists key each country by its ISO numeric code and display its name.
                    txtCountry.ItemsList = response
                                               .all
                                               .Select(c => new DataItem
                                               {
                                                   id = c.iso_numeric_code,
                                                   name = c.name
                                               })
                                               .ToList();
                    txtCountry.RecentList = response
                                               .recent
                                               .Select(c => new DataItem
                                               {
                                                   id = c.iso_numeric_code,
                                                   name = c.name
                                               })
                                               .ToList();

                    // There are three seeding sources, in order: an existing rateData, an existing
                    // SendPacket, or the server's recent transaction.
                    if (rateData != null)
                    {
                        // A fresh packet replaces any earlier one while rateData is kept.
                        SendPacket = new SendDataPacket();
                        if (!string.IsNullOrWhiteSpace(rateData.Amount))
                        {
                            // The stored amount goes into the send or receive field according to
                            // the rate's own mode.
                            if (rateData.CalcMode.Equals('S'))
                            {
                                txtSendAmount.Text = rateData.Amount;
                            }
                            else
                            {
                                txtRecAmount.Text = rateData.Amount;
                            }
                        }
                        else
                        {
                            if ((new string[] { "NO", "SE", "DK" }).Contains(Utils.User?.iso2_code))
                            {
                                txtSendAmount.Text = "1000";
                            }
                            else if (Utils.User?.iso2_code == "AU")
                            {
                                txtSendAmount.Text = "200";
                            }
                            else
                            {
                                txtSendAmount.Text = "100";
                            }
                        }
                    }
                    else if (SendPacket != null)
                    {
                        // rateData is rebuilt from the packet so later steps find its payer,
                        // method, country, station, city and utility.
                        rateData = new RateData
                        {
                            CalcMode = SendPacket.CalculationMode,
                            PayerId = SendPacket.PayerId,
                            RecMethod = SendPacket.RecMethod,
                            RecCountry = SendPacket.RecCountry,
                            StationId = SendPacket.StationId,
                            CityId = SendPacket.CityId,
                            UtilityId = SendPacket.UtilitiyId
                        };

                        // Which field is filled depends only on the packet's mode; e.g. mode 'R'
                        // with only SendAmount set writes the empty RecAmount.
                        if (!string.IsNullOrWhiteSpace(SendPacket.SendAmount) || !string.IsNullOrWhiteSpace(SendPacket.RecAmount))
                        {
                            if (rateData.CalcMode.Equals('S'))
                                txtSendAmount.Text = SendPacket.SendAmount;
                            else
                                txtRecAmount.Text = SendPacket.RecAmount;
                        }
                        else
                        {
                            if ((new string[] { "NO", "SE", "DK" }).Contains(Utils.User?.iso2_code))
                            {
                                txtSendAmount.Text = "1000";
                            }
                            else if (Utils.User?.iso2_code == "AU")
                            {
                                txtSendAmount.Text = "200";
                            }
                            else
                            {
                                txtSendAmount.Text = "100";
                            }
                        }
                        // The packet's mode becomes the page's mode after the amount is placed.
                        calcMode = SendPacket.CalculationMode;
                    }
                    else
                    {
                        // With no earlier state, the recent transaction seeds the rate; the
                        // null-conditional members leave each value null when there is none.
                        rateData = new RateData
                        {
                            CalcMode = calcMode,
                            PayerId = response.recent_transaction?.payer_id,
                            RecCountry = response.recent_transaction?.receiving_country,
                            StationId = response.recent_transaction?.station_id,
                            CityId = response.recent_transaction?.city_id,
                            UtilityId = response.recent_transaction?.utility_id
                        };

                        // Without a country from the transaction, the first recent country's name
                        // is used, if one exists.
                        if (string.IsNullOrWhiteSpace(rateData.RecCountry))
                        {
                            if (response.recent?.FirstOrDefault() != null)
                            {
                                rateData.RecCountry = response.recent.FirstOrDefault().name;
                            }
                        }

                        SendPacket = new SendDataPacket();
                        SendPacket.CalculationMode = calcMode;

                        if ((new string[] { "NO", "SE", "DK" }).Contains(Utils.User?.iso2_code))
                        {
                            txtSendAmount.Text = "1000";
                        }
                        else if (Utils.User?.iso2_code == "AU")
                        {
                            txtSendAmount.Text = "200";
                        }
                        else
                        {
                            txtSendAmount.Text = "100";
                        }
                    }

                    // The user's currency labels the send amount, fee and total fields in a single
                    // chained assignment.
                    txtSendAmount.Currency = lblSendAmtCcy.Text = lblSendCcy.Text = lblFeeCcy.Text = lblTotalDueCcy.Text = Utils.User?.currency;

                    if (rateData != null)
                    {
                        // RecCountry is compared with both the name and the ISO numeric code,
                        // since it may hold either.
                        var country = response.all.Where(c => c.name == rateData.RecCountry || c.iso_numeric_code == rateData.RecCountry)
                                                     .FirstOrDefault();
                        if (country != null)
                        {
                            txtCountry.Text = country.name;
                            // Once a country is selected, the method returns before re-enabling
                            // scroll; scroll is restored below only when no country matched, the
                            // response was null or an exception was caught.
                            return;
                        }
                    }
                }
            }
            catch { IsInitialized = false; }

            scroll.IsEnabled = true;
        }
    }
}
