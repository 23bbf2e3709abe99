/*
 * Talks to the backend for the transfer calculator page. GetRate posts the chosen payer, amount,
 * mobile top-up details and any coupon or wallet credit to rate/calculate and writes the returned
 * figures into the page. GetWalletDetails and GetBillDetails post to the payer's own verification
 * endpoint and, when it returns data, fill in the account holder and call ShowRate.
 * GetPreviousList loads earlier bill or top-up entries for the first payer's country into the
 * txtUtility picker. Each method checks for internet access first, treats response code 1000 as
 * success, and shows failures as an Android toast or as an alert on other platforms. They share
 * page state such as payersList, calcMode, rate, utilityData and SendPacket.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using ValdaVex.Models;
using ValdaVex.Helpers;
using ValdaVex.Client;
using Newtonsoft.Json;
using ValdaVex.Controls;
using Plugin.Multilingual;
using Xamarin.Essentials;

namespace ValdaVex.Views
{
    public partial class TransferCalculatorPage : ContentPage
    {
        /// <summary>
        /// Requests a price for the current form and shows it on the page. It is async void, so
        /// callers cannot await it, and errors inside are handled only by the catch below. Most
        /// early UI changes happen before the network check, so the rate card is shown even when
        /// there is no connection.
        /// </summary>
        async void GetRate()
        {
            try
            {
                Utils.IsReadCompNote = false;
                if (NewFlow)
                {
                    lblPay.IsVisible = false;
                    lblBtn.IsVisible = true;
                }
                rateStack.IsVisible = true;
                // A discount is sent when either the coupon box or the credit box has text. When
                // only one has text, both values are still copied into the request below.
                bool applyDiscount = !string.IsNullOrWhiteSpace(txtCoupen.Text) || !string.IsNullOrWhiteSpace(txtCredit.Text);
                // Clearing rate means that any path that does not reach the deserialization below
                // leaves rate null. This includes an error response, a 1000 response without data,
                // no network, or an exception.
                rate = null;
                rateCard.IsVisible = true;
                // The card's binding context is set to true while the request runs and to false
                // only on a 1000 response. On an error response it stays true, but the card is
                // hidden.
                rateCard.BindingContext = true;
                stackSendAmt.IsVisible = false;
                message.IsVisible = false;
                lblAmountDesc.IsVisible = false;

                var current = Xamarin.Essentials.Connectivity.NetworkAccess;

                if (current.Equals(NetworkAccess.Internet))
                {
                    // The payer is found by comparing its name with the picker text after removing
                    // that payer's own " (rate)" suffix. For example, the text "Alpha (3.5)"
                    // matches a payer named "Alpha" whose rate is "3.5". If no payer matches,
                    // selectedPayer is null and reading payer_id throws, which lands in the catch.
                    var selectedPayer = payersList.Where(p => p.payer_name == txtPayer.Text.Replace(" (" + p.rate + ")", "")).FirstOrDefault();
                    var client = new RestClient();

                    var rateRequest = new RateRequest
                    {
                        payer_id = selectedPayer.payer_id,
                        sending_method = "66",
                        calculation_mode = calcMode,
                        latitude = Utils.location?.Latitude,
                        longitude = Utils.location?.Longitude
                    };
                    // Mobile top-up requests also carry the buyer currency and a top-up exchange
                    // rate taken from topupData. The carrier is looked up by the id selected in
                    // txtCity.
                    if (new string[] { "mobile topup" }.Contains(txtPayoutMethod.Text.ToLower()))
                    {
                        var selectedCarrier = topupData.Carriers.Where(c => c.CarrierId == txtCity.SelectedValue).FirstOrDefault();
                        rateRequest.buyer_currency = topupData.BuyerCurrency;
                        // For product type 1, the first product's exchange rate is used. For any
                        // other type, the product is matched by its ProductId joined with its
                        // MinAmount text. For example, id "P7" with minimum 10 forms "P710", and
                        // this must equal txtBranch.SelectedValue.
                        if (selectedCarrier.ProductType == 1)
                        {
                            rateRequest.mobile_topup_exchange_rate = topupData.Products[0].ExchangeRate.ToString();
                        }
                        else
                        {
                            rateRequest.mobile_topup_exchange_rate = topupData.Products.Where(p => p.ProductId + p.MinAmount.ToString() == txtBranch.SelectedValue).Select(p => p.ExchangeRate).FirstOrDefault().ToString();
                        }
                    }
                    if (applyDiscount)
                    {
                        rateRequest.wallet_amount = txtCredit.Text;
                        rateRequest.coupon_code = txtCoupen.Text;
                    }
                    // In calcMode 'S' the send amount is priced. In any other mode the receive
                    // amount is sent instead, so only one of src_amount or dest_amount is set.
                    if (calcMode.Equals('S'))
                        rateRequest.src_amount = txtSendAmount.Text;
                    else
                        rateRequest.dest_amount = txtRecAmount.Text;

                    var json = await client.PostAsync("rate/calculate", rateRequest);
                    var response = JsonConvert.DeserializeObject<Response>(json);

                    // Only code 1000 is treated as success. Every other code goes to the error
                    // branch further down.
                    if (response.code == 1000)
                    {
                        if (NewFlow)
                            txtPayinMethod.Param2 = rateRequest.coupon_code;
                        rateCard.BindingContext = false;
                        // On a successful discounted request, the dialog is closed, the apply
                        // button turns into a remove button, and both inputs are locked. The badge
                        // that turns green depends on which box held text. An empty coupon box
                        // means the credit badge changes; otherwise the coupon badge changes.
                        if (applyDiscount)
                        {
                            discountDailog.CloseDialog();
                            btnApply.Text = AppResources.remove;
                            btnApply.BackgroundColor = (Color)Application.Current.Resources["sybefenRed"];
                            txtCoupen.Enabled = txtCredit.Enabled = false;
                            if (string.IsNullOrWhiteSpace(txtCoupen.Text))
                            {
                                lblCredit.Text = AppResources.creditApplied1;
                                lblCredit.BackgroundColor = Color.FromHex("#D7F3DE");
                                lblCredit.TextColor = (Color)Application.Current.Resources["sybefenGreen"];
                                lblCredit.BorderColor = (Color)Application.Current.Resources["sybefenGreen"];
                                lblCredit.ImageSource = "tick.png";
                            }
                            else
                            {
                                lblCoupon.Text = AppResources.couponApplied1;
                                lblCoupon.BackgroundColor = Color.FromHex("#D7F3DE");
                                lblCoupon.TextColor = (Color)Application.Current.Resources["sybefenGreen"];
                                lblCoupon.BorderColor = (Color)Application.Current.Resources["sybefenGreen"];
                                lblCoupon.ImageSource = "tick.png";
                            }
                        }
                        // A 1000 response with null data skips all figure updates but still runs
                        // the NewFlow button swap below.
                        if (response.data != null)
                        {
                            // Before the new figures are written, every old-value label and
                            // current-value label is reset. This keeps struck-out values from an
                            // earlier request from lingering.
                            rate = JsonConvert.DeserializeObject<Models.RateResponse>(response.data.ToString());
                            if (NewFlow)
                                txtSOI.IsVisible = rate.source_of_funds;
                            lblOldFee.Text = "";
                            lblOldTotalDue.Text = "";
                            lblOldRate.Text = "";
                            lblTotalDue.Text = lblRate.Text = lblFee.Text = "";
                            lblOldSendAmt.IsVisible = false;
                            txtSendAmount.OldAmount = lblOldSendAmt.Text = "";
                            txtRecAmount.OldAmount = "";
                            lblAmountDesc.Text = rate.description;
                            if (!string.IsNullOrWhiteSpace(lblAmountDesc.Text))
                                lblAmountDesc.IsVisible = true;
                            else
                                lblAmountDesc.IsVisible = false;
                            // The server returns base figures together with discount or promotion
                            // figures. For each field where the base value differs, the base value
                            // goes to an old-value label and the current label is seeded with a
                            // space. A discount takes precedence over a promotion.
                            if (rate.discount_applied)
                            {
                                if (!rate.transfer_fee.Equals(rate.discount.transfer_fee))
                                {
                                    lblOldFee.Text = rate.transfer_fee;
                                    lblFee.Text = " ";
                                }
                                if (!rate.total_due.Equals(rate.discount.total_due))
                                {
                                    lblOldTotalDue.Text = rate.total_due;
                                    lblTotalDue.Text = " ";
                                }
                                if (!rate.exchange_rate.Equals(rate.discount.exchange_rate))
                                {
                                    lblOldRate.Text = rate.exchange_rate;
                                    lblRate.Text = " ";
                                }
                                if (!rate.src_amount.Equals(rate.discount.src_amount))
                                {
                                    txtSendAmount.OldAmount = lblOldSendAmt.Text = rate.src_amount;
                                    lblOldSendAmt.IsVisible = true;
                                }
                                if (!rate.dest_amount.Equals(rate.discount.dest_amount))
                                {
                                    txtRecAmount.OldAmount = rate.dest_amount;
                                }
                                // The new value is placed in front of any seed. For example, a fee
                                // of "5.00" with a discounted fee of "3.00" gives lblOldFee "5.00"
                                // and lblFee "3.00 ". An unchanged fee gives just "3.00".
                                lblTotalDue.Text = rate.discount.total_due + lblTotalDue.Text;
                                lblRate.Text = rate.discount.exchange_rate + lblRate.Text;
                                txtSendAmount.Text = lblSendAmt.Text = rate.discount.src_amount;
                                lblFee.Text = rate.discount.transfer_fee + lblFee.Text;
                                txtRecAmount.Text = rate.discount.dest_amount;
                            }
                            else
                            {
                                // Unlike the discount branch, a promotion overwrites the fields of
                                // rate itself, including promotion_id. Later code that reads rate
                                // therefore sees the promoted figures, while after a discount rate
                                // keeps the base ones.
                                if (rate.promotion_applied)
                                {
                                    if (!rate.transfer_fee.Equals(rate.promotions.transfer_fee))
                                    {
                                        lblOldFee.Text = rate.transfer_fee;
                                        lblFee.Text = " ";
                                    }
                                    if (!rate.total_due.Equals(rate.promotions.total_due))
                                    {
                                        lblOldTotalDue.Text = rate.total_due;
                                        lblTotalDue.Text = " ";
                                    }
                                    if (!rate.exchange_rate.Equals(rate.promotions.exchange_rate))
                                    {
                                        lblOldRate.Text = rate.exchange_rate;
                                        lblRate.Text = " ";
                                    }
                                    if (!rate.src_amount.Equals(rate.promotions.src_amount))
                                    {
                                        txtSendAmount.OldAmount = lblOldSendAmt.Text = rate.src_amount;
                                        lblOldSendAmt.IsVisible = true;
                                    }
                                    if (!rate.dest_amount.Equals(rate.promotions.dest_amount))
                                    {
                                        txtRecAmount.OldAmount = rate.dest_amount;
                                    }
                                    rate.src_amount = rate.promotions.src_amount;
                                    rate.dest_amount = rate.promotions.dest_amount;
                                    rate.exchange_rate = rate.promotions.exchange_rate;
                                    rate.transfer_fee = rate.promotions.transfer_fee;
                                    rate.total_due = rate.promotions.total_due;
                                    rate.promotion_id = rate.promotions.promotion_detail?.promotion_id;
                                }
                                // Without a discount, these lines show the figures from rate.
                                // These are either the base values or the promotion values copied
                                // in above.
                                lblTotalDue.Text = rate.total_due + lblTotalDue.Text;
                                lblRate.Text = rate.exchange_rate + lblRate.Text;
                                txtSendAmount.Text = lblSendAmt.Text = rate.src_amount;
                                lblFee.Text = rate.transfer_fee + lblFee.Text;
                                txtRecAmount.Text = rate.dest_amount;
                            }
                            // When the send field's currency differs from the send currency label,
                            // the send field's old amount is cleared. If the field is visible it
                            // takes the mobile top-up source amount, and the extra send-amount
                            // stack is shown.
                            if (txtSendAmount.Currency != lblSendAmtCcy.Text)
                            {
                                txtSendAmount.OldAmount = "";
                                if (txtSendAmount.IsVisible) txtSendAmount.Text = rate.mobile_topup?.src_amount;
                                stackSendAmt.IsVisible = true;
                            }
                            // The receive currency always comes from the payer matched by name at
                            // the start of the method, not from the server response.
                            txtRecAmount.Currency = lblRecCcy.Text = selectedPayer.payer_currency;
                            // The promotion message shows only for a promotion without a discount.
                            // HTML in the description is turned into plain text, and the message
                            // is hidden when the result is blank.
                            if (rate.promotion_applied && !rate.discount_applied)
                            {
                                lblMessage.Text = Utils.HtmlToPlainText(rate.promotions.promotion_detail?.promotion_description);
                                if (string.IsNullOrWhiteSpace(lblMessage.Text))
                                    message.IsVisible = false;
                                else
                                    message.IsVisible = true;
                            }
                            // If the server suggests a coupon that the request did not carry, the
                            // user is asked to apply it. On acceptance, the credit is cleared, the
                            // coupon is filled in, and ApplyDiscount runs. The return then skips
                            // the NewFlow button swap and the re-enabling lines at the end of this
                            // method.
                            if (!string.IsNullOrWhiteSpace(rate.coupon_code) && string.IsNullOrWhiteSpace(rateRequest.coupon_code))
                            {
                                if (await DisplayAlert(rate.coupon_title ?? AppResources.error, rate.coupon_message, AppResources.apply, AppResources.cancel))
                                {
                                    txtCredit.Text = "";
                                    txtCoupen.IsVisible = true;
                                    txtCredit.IsVisible = false;
                                    discountDailog.Caption = btnApply.Text == AppResources.apply ? AppResources.applyCoupon : AppResources.removeCoupon;
                                    discountDailog.AvailableCredit = "";
                                    txtCoupen.Text = rate.coupon_code;
                                    ApplyDiscount();
                                    return;
                                }
                            }
                        }
                        // After success, the NewFlow layout swaps the button label back to the pay
                        // label and calls InitializeReasons. On the error path the labels stay as
                        // they were set at the top.
                        if (NewFlow)
                        {
                            lblBtn.IsVisible = false;
                            lblPay.IsVisible = true;
                            InitializeReasons();
                        }
                    }
                    else
                    {
                        rateCard.IsVisible = false;
                        // When the server sends an errors dictionary, the first message of its
                        // first entry replaces the general message.
                        if (response.errors != null && response.errors.Count() > 0)
                            response.message = response.errors.Values.First()[0];
                        await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                        // For code 1006, after the alert, the old amounts are cleared and
                        // ApplyDiscount runs with the button text set to cancel. The return then
                        // skips the final re-enabling lines.
                        if (response.code == 1006)
                        {
                            txtRecAmount.OldAmount = txtSendAmount.OldAmount = "";
                            btnApply.Text = AppResources.cancel;
                            ApplyDiscount();
                            return;
                        }
                    }
                }
                else
                {
                    // Android shows a long toast without blocking. Other platforms show an alert
                    // that is awaited.
                    if (Device.RuntimePlatform == "Android")
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                }
            }
            catch
            {
                // Any exception in the request, in parsing, or in a null lookup ends here with the
                // generic message. The UI is left in whatever state it reached.
                if (Device.RuntimePlatform == "Android")
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }
            // These lines run after success, an error response, no network, or an exception. They
            // do not run after the two early returns above.
            scroll.IsEnabled = discountDailog.IsEnabled = true;
            txtCoupen.IsBusy = txtCredit.IsBusy = false;
        }

        /// <summary>
        /// Verifies a wallet number with the selected payer and, on success, stores the beneficiary
        /// id in SendPacket and calls ShowRate.
        /// </summary>
        async void GetWalletDetails()
        {
            try
            {
                var current = Xamarin.Essentials.Connectivity.NetworkAccess;

                if (current.Equals(NetworkAccess.Internet))
                {
                    // The payer is found here by the picker's selected id rather than by the
                    // display text that GetRate uses.
                    var selectedPayer = payersList.Where(p => p.payer_id == txtPayer.SelectedValue).FirstOrDefault();
                    var client = new RestClient();
                    var walletRequest = new
                    {
                        payer_id = selectedPayer.payer_id,
                        wallet_id = txtConsumerNo.Text,
                        payer_currency = selectedPayer.payer_currency
                    };

                    // The URL comes from the payer's account_verification settings, and the body
                    // carries the wallet number and the payer currency.
                    var json = await client.PostAsync(selectedPayer.account_verification?.verification_endpoint, walletRequest);
                    var response = JsonConvert.DeserializeObject<Response>(json);

                    // Only a 1000 response with data hides the validate button and calls ShowRate.
                    // Its return skips the scroll re-enable at the end. A 1000 response with null
                    // data changes nothing on the page.
                    if (response.code == 1000)
                    {
                        if (response.data != null)
                        {
                            var owner = JsonConvert.DeserializeObject<WalletTitle>(response.data.ToString());
                            lblConsumerName.Text = owner.name;
                            SendPacket.BeneId = owner.beneficiary_id;
                            btnValidate.IsVisible = false;
                            ShowRate();
                            return;
                        }
                    }
                    else
                    {
                        bool hasError = false;
                        // A wallet_id error is shown inline under the payer picker. Only when no
                        // such field error exists is a general alert shown.
                        if (response.errors != null && response.errors.ContainsKey("wallet_id"))
                        {
                            txtPayer.ErrorText = response.errors["wallet_id"][0];
                            txtPayer.IsErrorVisible = true;
                            hasError = true;
                        }
                        if (!hasError)
                        {
                            if (response.errors != null && response.errors.Count() > 0)
                                response.message = response.errors.Values.First()[0];
                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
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
            // This runs on every path except the successful early return above.
            scroll.IsEnabled = true;
        }

        /// <summary>
        /// Looks up a bill for the consumer number and name. On success it shows the bill holder,
        /// amount and due date, stores the beneficiary and consumer in SendPacket, and calls
        /// ShowRate.
        /// </summary>
        async void GetBillDetails()
        {
            try
            {
                rateStack.IsVisible = true;
                rateCard.BindingContext = true;
                // Only this lookup is null-guarded. The endpoint read below dereferences
                // selectedPayer directly, so a missing payer throws into the catch.
                var selectedPayer = payersList.Where(p => p.payer_id == txtPayer.SelectedValue).FirstOrDefault();
                var current = Xamarin.Essentials.Connectivity.NetworkAccess;

                if (current.Equals(NetworkAccess.Internet))
                {
                    var client = new RestClient();
                    // The first and last names are trimmed before sending. A null name box throws
                    // at Trim and ends in the catch.
                    var billRequest = new
                    {
                        first_name = txtFirstName.Text.Trim(),
                        last_name = txtLastName.Text.Trim(),
                        payer_id = selectedPayer?.payer_id,
                        company_code = selectedPayer?.company_code,
                        consumer_id = txtConsumerNo.Text
                    };

                    var json = await client.PostAsync(selectedPayer.account_verification?.verification_endpoint, billRequest);
                    var response = JsonConvert.DeserializeObject<Response>(json);

                    if (response.code == 1000)
                    {
                        if (response.data != null)
                        {
                            // The holder-name grid is shown only when the bill has a non-blank
                            // beneficiary name. The due date is formatted as two-digit day,
                            // two-digit month and four-digit year, separated by dashes.
                            var bill = JsonConvert.DeserializeObject<BillDetails>(response.data.ToString());
                            lblConsumerName.Text = bill.BeneficaryName;
                            titleGrid.IsVisible = !string.IsNullOrWhiteSpace(bill.BeneficaryName);
                            lblBillAmount.Text = bill.Amount;
                            lblDueDate.Text = bill.DueDate.ToString("dd-MM-yyyy");
                            SendPacket.BeneId = bill.beneficiary_id;
                            SendPacket.ConsumerNo = billRequest.consumer_id;
                            // This switches to receive mode and puts the bill amount in the
                            // receive box. Any rate request that reads calcMode then sends
                            // dest_amount, so the bill amount is what gets priced.
                            calcMode = 'R';
                            txtRecAmount.Text = bill.Amount;
                            btnValidate.IsVisible = false;
                            ShowRate();
                            // This return skips the scroll re-enable and the hiding of rateStack
                            // at the end of the method.
                            return;
                        }
                    }
                    else
                    {
                        bool hasError = false;
                        // Each known error key is mapped to its own field. Any match suppresses
                        // the general alert below, and more than one field can be flagged at once.
                        if (response.errors != null)
                        {
                            if (response.errors.ContainsKey("company_code"))
                            {
                                txtPayer.ErrorText = response.errors["company_code"][0];
                                txtPayer.IsErrorVisible = true;
                                hasError = true;
                            }
                            if (response.errors.ContainsKey("consumer_id"))
                            {
                                txtConsumerNo.ErrorText = response.errors["consumer_id"][0];
                                txtConsumerNo.IsErrorVisible = true;
                                hasError = true;
                            }
                            if (response.errors.ContainsKey("first_name"))
                            {
                                txtFirstName.ErrorText = response.errors["first_name"][0];
                                // The chained assignment sets the error flag, visibility, required
                                // state and hasError to true together. A first-name error
                                // therefore reveals the field and makes it required. The last-name
                                // branch does the same.
                                txtFirstName.IsErrorVisible = txtFirstName.IsVisible = hasError = txtFirstName.Required = true;
                            }
                            if (response.errors.ContainsKey("last_name"))
                            {
                                txtLastName.ErrorText = response.errors["last_name"][0];
                                txtLastName.IsErrorVisible = txtLastName.IsVisible = hasError = txtLastName.Required = true;
                            }
                        }
                        // The general alert is shown only when none of the four known fields
                        // received an error.
                        if (!hasError)
                        {
                            if (response.errors != null && response.errors.Count() > 0)
                                response.message = response.errors.Values.First()[0];
                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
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
            // Hiding rateStack here undoes the stack shown at the start of the method on every
            // path that does not return early.
            scroll.IsEnabled = true;
            rateStack.IsVisible = false;
        }

        /// <summary>
        /// Fetches earlier payments of the given type and, for bill payment or mobile top-up, lists
        /// them in txtUtility. It always returns true, whether the request succeeds, fails, finds
        /// no network, or throws.
        /// </summary>
        public async Task<bool> GetPreviousList(string type)
        {
            try
            {
                var current = Xamarin.Essentials.Connectivity.NetworkAccess;

                if (current.Equals(NetworkAccess.Internet))
                {
                    // Only the first payer's country is used, and an empty payersList makes payer
                    // null, which throws into the catch.
                    var payer = payersList.FirstOrDefault();
                    var client = new RestClient();
                    // The path is built as the type, then "/payment/reuse/", then the country id.
                    var json = await client.GetAsync($"{type}/payment/reuse/" + payer.country_id);
                    var response = JsonConvert.DeserializeObject<Response>(json);
                    if (response.code == 1000)
                    {
                        if (response.data != null)
                        {
                            utilityData = JsonConvert.DeserializeObject<List<BillData>>(response.data.ToString());
                            // The picker and its stack are shown only when some entries came back
                            // and the payout method text is bill payment or mobile topup, in any
                            // letter case. Otherwise, the picker, its clear label and the stack
                            // are hidden.
                            if (utilityData?.Count() > 0 && new string[] { "bill payment", "mobile topup" }.Contains(txtPayoutMethod.Text.ToLower()))
                            {
                                txtUtility.IsVisible =
                                stackNewOrAdd.IsVisible = true;
                                // Bill payments list each entry's BillName, and top-ups list its
                                // TopupName. In both cases the entry id is kept as the item id.
                                if (new string[] { "bill payment" }.Contains(txtPayoutMethod.Text.ToLower()))
                                {
                                    txtUtility.ItemsList = utilityData?.Select(b => new DataItem { id = b.id, name = b.BillName })?.ToList();
                                }
                                else
                                {
                                    txtUtility.ItemsList = utilityData?.Select(b => new DataItem { id = b.id, name = b.TopupName })?.ToList();
                                }
                            }
                            else
                                txtUtility.IsVisible = lblClrUtility.IsVisible = stackNewOrAdd.IsVisible = false;
                        }
                    }
                    else
                    {
                        if (response.errors != null && response.errors.Count() > 0)
                            response.message = response.errors.Values.First()[0];
                        await DisplayAlert(AppResources.error, response.message, AppResources.ok);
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
            // Returning true on every path means callers cannot use the result to tell success
            // from failure. Any failure has already been shown to the user.
            return true;
        }
    }
}
