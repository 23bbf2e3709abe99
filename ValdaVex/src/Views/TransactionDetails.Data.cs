/*
 * Fills the transaction-details page from the shared Transaction object. Its status code,
 * receiving method and promotion flags decide which buttons, headings and previous-value labels
 * appear; the page then loads the timeline and notes. GetReuseTransaction and GetInvoiceURL follow
 * one pattern: check connectivity, GET an endpoint, require a Response code of 1000, then
 * deserialize its data into a model. With no network or on an exception they warn the user (a
 * toast on Android, an alert elsewhere) and return null. The remaining handlers copy the code,
 * show the status description, and make back return to the root page when IsFinal is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    public partial class TransactionDetails : ContentPage
    {
        /// <summary>
        /// Being async void, callers cannot await it. The outer try means a null field part-way
        /// through stops the filling, yet the scroll and loader reset at the end still runs.
        /// </summary>
        async void InitializeData()
        {
            try
            {
                txtPageTitle.Text = Transaction.sender_name;
                lblStatus.Text = Transaction.status_name;
                lblCode.Text = Transaction.transaction_details.description;
                txtCode.Text = Transaction.transaction_details.code;
                // The second code label is shown only when the details code differs from
                // transaction_code; a null details code throws into the outer catch.
                if (!Transaction.transaction_details.code.Equals(Transaction.transaction_code))
                {
                    lblSybefenCode.Text = Transaction.transaction_code;
                    lblSybefenCode.IsVisible = true;
                }
                // Status codes pick the buttons: T001 shows only funds transfer; T002, T003, T004
                // and T008 show the receipt and set HasItem; within those, T008 shows the info
                // icon instead of inquiry and cancel; T007 shows only the receipt; any other code
                // shows none of them.
                if (Transaction.status_code.Equals("T001"))
                {
                    btnFundsTransfer.IsVisible = true;
                }
                else if (new List<string>() { "T002", "T003", "T004", "T008" }.Contains(Transaction.status_code))
                {
                    if (Transaction.status_code.Equals("T008"))
                    {
                        imgInfo.IsVisible = true;
                    }
                    else
                    {
                        btnInquiry.Text = AppResources.inquiry + " / " + AppResources.amendment;
                        if (Transaction.can_edit_beneficiary)
                        {
                            btnAmendment.IsVisible = true;
                        }
                        else
                        {
                            // Without the amendment button, cancel moves to column 0 and spans
                            // both columns, taking the whole row.
                            btnCancel.Margin = new Thickness(0, 10, 0, 0);
                            btnCancel.SetValue(Grid.ColumnProperty, 0);
                            btnCancel.SetValue(Grid.ColumnSpanProperty, 2);
                        }
                        btnCancel.IsVisible = true;
                    }
                    txtPageTitle.HasItem = true;
                    btnReceipt.IsVisible = true;
                }
                else if (Transaction.status_code.Equals("T007"))
                {
                    btnReceipt.IsVisible = true;
                }

                // Colours are applied only when color_details is present; each value is parsed
                // with Color.FromHex.
                if (Transaction.color_details != null)
                {
                    headingFrame.BorderColor = Color.FromHex(Transaction.color_details.border_color);
                    headingFrame.BackgroundColor = Color.FromHex(Transaction.color_details.bg_color);
                    lblStatus.TextColor = Color.FromHex(Transaction.color_details.color);
                }
                // ToLower makes this match case-insensitive; these methods show BeneName, and
                // every other method shows name and phone on two lines.
                if (new string[] { "wallet", "bill payment", "mobile topup", "au wallet" }.Contains(Transaction.receiving_method.ToLower()))
                {
                    lblBene.Text = Transaction.BeneName;
                }
                else
                {
                    lblBene.Text = Transaction.beneficiary_name + "\n" + Transaction.beneficiary_phone;
                }
                lblDate.Text = Transaction.created_at.ToString("dd MMM, yyyy HH:mm:ss");
                lblPaymnetMethod.Text = Transaction.sending_method;
                // The masked method text is preferred; a blank one falls back to the raw receiving
                // method.
                if (!string.IsNullOrWhiteSpace(Transaction.method_masking))
                {
                    lblPaymentOption.Text = Transaction.method_masking;
                }
                else
                {
                    lblPaymentOption.Text = Transaction.receiving_method;
                }
                lblRecAmount.Text = Transaction.dest_amount;
                lblRecCcy.Text = Transaction.dest_currency;
                lblSendAmount.Text = Transaction.src_amount;
                // One chained assignment gives send, fee and total due the same source currency.
                lblSendCcy.Text = lblFeeCcy.Text = lblTotalDueCcy.Text = Transaction.src_currency;
                lblFee.Text = Transaction.fee.ToString();
                lblTotalDue.Text = Transaction.TotalDues;
                // The rate is split across two labels: source "AUD", destination "THB" and rate
                // "23.5" give "1 AUD" and "THB 23.5".
                lblSendRate.Text = $"1 { Transaction.src_currency }";
                lblRecRate.Text = $"{ Transaction.dest_currency } { Transaction.rate }";
                lblReason.Text = Transaction.sending_reason;
                // This inner try keeps a failure in the promotion block, such as null details in
                // the promotion branch, from stopping the rest of the page.
                try
                {
                    discountFrame.IsVisible = false;
                    // Every previous-value and spacer label is cleared first, so only the branch
                    // taken below fills any of them.
                    lblTotalDueOld.Text = lblRecAmountOld.Text = lblSendAmountOld.Text = lblFeeOld.Text = lblRecRateOld.Text =
                    lblRecAmtSp.Text = lblSendAmtSp.Text = lblFeeSp.Text = lblDueAmtSp.Text = lblRecRateSp.Text = "";
                    // Coupon or wallet credit wins; the promotion branch runs only when neither
                    // flag is true.
                    if ((Transaction.promotion?.coupon ?? false) || (Transaction.promotion?.wallet ?? false))
                    {
                        lblDiscount.Text = Transaction.promotion?.coupon ?? false ? AppResources.couponApplied : AppResources.creditApplied;
                        discountFrame.IsVisible = true;
                        lblTotalDueOld.Text = Transaction.total_due;
                        // Each previous-value label that gets filled has its paired spacer label
                        // set to a single space.
                        lblDueAmtSp.Text = " ";
                        if (Transaction.promotion.details?.is_fee ?? false)
                        {
                            lblFeeOld.Text = Transaction.fee.ToString();
                            lblFeeSp.Text = " ";
                            // The fee discount is subtracted for display: fee 5 with discount 2
                            // shows 5 as the previous value and 3 as the fee.
                            lblFee.Text = (Transaction.fee - Transaction.promotion.details.discount).ToString();
                        }
                    }
                    else if (Transaction.promotion?.promotion ?? false)
                    {
                        discountFrame.IsVisible = true; lblDiscount.Text = AppResources.PromoApplied;
                        // Each field is compared with its original price, and a previous value is
                        // filled only where they differ.
                        if (Transaction.dest_amount != Transaction.promotion.details.orginal_prices.dest_amount)
                        {
                            lblRecAmountOld.Text = Transaction.promotion.details.orginal_prices.dest_amount;
                            // Only the received-amount and rate previous-value labels are also
                            // made visible here; the others change only their text.
                            lblRecAmountOld.IsVisible = true;
                        }
                        if (Transaction.src_amount != Transaction.promotion.details.orginal_prices.src_amount)
                        {
                            lblSendAmountOld.Text = Transaction.promotion.details.orginal_prices.src_amount;
                            lblSendAmtSp.Text = " ";
                        }
                        // The fee is compared as its ToString text against the original string, so
                        // the comparison is textual, not numeric.
                        if (Transaction.fee.ToString() != Transaction.promotion.details.orginal_prices.transfer_fee)
                        {
                            lblFeeOld.Text = Transaction.promotion.details.orginal_prices.transfer_fee;
                            lblFeeSp.Text = " ";
                        }
                        if (Transaction.total_due != Transaction.promotion.details.orginal_prices.total_due)
                        {
                            lblTotalDueOld.Text = Transaction.promotion.details.orginal_prices.total_due;
                            lblDueAmtSp.Text = " ";
                        }
                        if (Transaction.rate != Transaction.promotion.details.orginal_prices.exchange_rate)
                        {
                            lblRecRateOld.Text = Transaction.promotion.details.orginal_prices.exchange_rate;
                            lblRecRateOld.IsVisible = true;
                        }
                    }
                }
                catch
                {

                }

                // The receiving method picks the payout heading and text, ignoring case. Unmatched
                // methods show station_address and keep the existing heading.
                if (Transaction.receiving_method.Equals("bank", StringComparison.OrdinalIgnoreCase))
                {
                    lblPayoutLocation.Heading = AppResources.bankDetails;
                    lblPayoutLocation.Text = Transaction.beneficiary_bank_name + "\n" + Transaction.beneficiary_bank_account;
                }
                else if (Transaction.receiving_method.Equals("Wallet", StringComparison.OrdinalIgnoreCase))
                {
                    lblPayoutLocation.Heading = AppResources.walletDetails;
                    lblPayoutLocation.Text = Transaction.mno_name + "\n" + Transaction.beneficiary_phone;
                }
                else if (Transaction.receiving_method.Equals("AU Wallet", StringComparison.OrdinalIgnoreCase))
                {
                    // The account title resource is reused with its ": " removed.
                    lblBene.Heading = AppResources.accTitle.Replace(": ", "");
                    lblPayoutLocation.Heading = AppResources.walletDetails;
                    lblPayoutLocation.Text = Transaction.payer_name + "\n" + Transaction.consumer_id;
                }
                else if (Transaction.receiving_method.Equals("bill payment", StringComparison.OrdinalIgnoreCase)) // บิล
                {
                    // Bill payment and mobile top-up hide the reason and relabel the beneficiary
                    // and amount headings.
                    lblReason.IsVisible = false;
                    lblBene.Heading = AppResources.nick;
                    lblAmountHeading.Text = AppResources.amount;
                    lblPayoutLocation.Heading = AppResources.billDetails;
                    lblPayoutLocation.Text = Transaction.payer_name + "\n" + Transaction.consumer_id;
                }
                else if (Transaction.receiving_method.Equals("mobile topup", StringComparison.OrdinalIgnoreCase)) // เติมเงิน
                {
                    lblReason.IsVisible = false;
                    lblBene.Heading = AppResources.nick;
                    lblAmountHeading.Text = AppResources.amount;
                    lblPayoutLocation.Heading = AppResources.topupDetails;
                    lblPayoutLocation.Text = Transaction.beneficiary_name + "\n" + Transaction.consumer_id;
                }
                else
                {
                    lblPayoutLocation.Text = Transaction.station_address;
                }


                // The notification frame appears only for non-blank text.
                if (!string.IsNullOrWhiteSpace(Transaction.notification))
                {
                    txtNotification.Text = Transaction.notification;
                    frameNotification.IsVisible = true;
                }

                // TimelineVal caches the timeline in a field, so a repeat call skips this fetch,
                // while notes are fetched again each time.
                if (TimelineVal == null)
                {
                    TimelineVal = await Helpers.Utils.GetTimeline(Transaction.id);
                    sybefenTimeLine.Items = TimelineVal.timeline;
                    sybefenTimeLine.IsVisible = true;
                }
                notesList = await Helpers.Utils.GetNotes(Transaction.id);
                // ShowNote runs only when the notes call returned a list.
                if (notesList != null)
                {
                    ShowNote();
                }


            }
            catch
            {
            }
            // This runs after the try whether or not it threw, so the page never stays locked
            // behind the loader.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        /// <summary>
        /// Scrolling is disabled while the alert is open. The status description is converted from
        /// HTML to plain text, and choosing the attach-document option pushes AddNewDocumentPage.
        /// </summary>
        async void InfoBtn_Tapped(object sender, EventArgs e)
        {
            try
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Trx Details - Info Button Clicked");
                scroll.IsEnabled = false;
                if (await DisplayAlert(AppResources.error, Helpers.Utils.HtmlToPlainText(Transaction.status_description), AppResources.txtAttachDoc, AppResources.cancel))
                    await Navigation.PushAsync(new AddNewDocumentPage());

            }
            catch
            {
            }
            scroll.IsEnabled = true;
        }

        /// <summary>
        /// Returns null on any failure. With no network or on an exception the user has already
        /// been told, but a code other than 1000 or null data returns null with no message.
        /// </summary>
        public async Task<Models.ReuseData> GetReuseTransaction(string transactionCode)
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    var api = new Client.RestClient();
                    var resp = Newtonsoft.Json.JsonConvert.DeserializeObject<Models.Response>(await api.GetAsync("v2/reuse/payment/" + transactionCode));
                    // Code 1000 is treated as success; data is turned back into JSON text with
                    // ToString and deserialized into the typed model.
                    if (resp.code == 1000 && resp.data != null)
                    {
                        var reuseData = Newtonsoft.Json.JsonConvert.DeserializeObject<Models.ReuseData>(resp.data.ToString());
                        return reuseData;
                    }
                }
                else
                {
                    if (Device.RuntimePlatform.Equals("Android"))
                    {
                        Helpers.Toast.LongMessage(AppResources.msgNoInternet);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                    }
                }
            }
            catch
            {
                if (Device.RuntimePlatform.Equals("Android"))
                {
                    Helpers.Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            return null;
        }

        /// <summary>
        /// Same flow as GetReuseTransaction against the receipt endpoint; it returns only the link
        /// field of the deserialized invoice data.
        /// </summary>
        public async Task<string> GetInvoiceURL(string transactionCode)
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    var api = new Client.RestClient();
                    var resp = Newtonsoft.Json.JsonConvert.DeserializeObject<Models.Response>(await api.GetAsync("v2/payment/receipt/" + transactionCode));
                    if (resp.code == 1000 && resp.data != null)
                    {
                        var invoice = Newtonsoft.Json.JsonConvert.DeserializeObject<Models.InvoiceData>(resp.data.ToString());
                        return invoice.link;
                    }
                }
                else
                {
                    if (Device.RuntimePlatform.Equals("Android"))
                    {
                        Helpers.Toast.LongMessage(AppResources.msgNoInternet);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                    }
                }
            }
            catch
            {
                if (Device.RuntimePlatform.Equals("Android"))
                {
                    Helpers.Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            return null;
        }

        async void TransactionCode_Tapped(object sender, EventArgs e)
        {
            try
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Transaction Details - Click to Copy Button Clicked");
                // This copies txtCode, which holds the details code, not transaction_code. Only
                // Android gets a confirmation toast.
                await Clipboard.SetTextAsync(txtCode.Text);
                if (Device.RuntimePlatform.Equals("Android"))
                {
                    Helpers.Toast.LongMessage(AppResources.copiedToClipboard);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// When IsFinal is set, back pops to the root and returns true to consume the event.
        /// PopToRootAsync is not awaited because this override is synchronous, so its try catches
        /// only exceptions thrown before the first await.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (IsFinal)
            {
                try
                {
                    this.Navigation.PopToRootAsync();
                }
                catch
                {
                    
                }
                return true;
            }
            return base.OnBackButtonPressed();
        }
    }
}
