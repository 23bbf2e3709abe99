/*
 * Fetches a transfer quote for the reuse-transaction page and maps it onto the amount, fee, rate
 * and discount controls, alongside small handlers for the legal links and the agreement checkbox.
 * GetRate builds a request from either the send or the receive amount, the optional coupon or
 * wallet credit and the device location, posts it, and then shows a discounted view, a promotional
 * view or plain figures. On a rejected request it either redirects to the transfer calculator,
 * shows the server's first error, or hands control to ApplyDiscount. GetRate shares the page
 * fields rate, calcMode and SendPacket with the rest of the class, and re-enables scroll when it
 * ends unless it returns early.
 */
using ValdaVex.Client;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    public partial class ReuseTrxPage : ContentPage
    {
        /// <summary>
        /// Async void, so callers cannot await it or see its errors; every exception inside the
        /// try, such as a null or malformed response or a failed UI update, ends in the generic
        /// something-went-wrong message instead.
        /// </summary>
        private async void GetRate()
        {
            try
            {
                Utils.IsReadCompNote = false;

                // A discount is requested when either the coupon box or the wallet credit box has
                // non-blank text; the same flag later decides whether the apply button switches to
                // its cancel state.
                bool applyDiscount = !string.IsNullOrWhiteSpace(txtCoupen.Text) || !string.IsNullOrWhiteSpace(txtCredit.Text);

                // Cleared first so that a failed, rejected or offline attempt leaves no earlier
                // quote in rate for the rest of the page to use.
                rate = null;

                rateCard.IsVisible = true;
                // BindingContext stays true for the whole call and is set back to false only on a
                // 1000 response; other server codes hide rateCard instead.
                rateCard.BindingContext = true;

                message.IsVisible = false;
                lblAmountDesc.IsVisible = false;

                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    RestClient client = new RestClient();
                    RateRequest rateRequest = new RateRequest
                    {
                        payer_id = SendPacket.PayerId,
                        sending_method = "66",
                        calculation_mode = calcMode,
                        latitude = Utils.location?.Latitude,
                        longitude = Utils.location?.Longitude
                    };

                    // Coupon and credit are sent together as whatever the boxes hold, so one of
                    // them may be empty.
                    if (applyDiscount)
                    {
                        rateRequest.wallet_amount = txtCredit.Text;
                        rateRequest.coupon_code = txtCoupen.Text;
                    }

                    // Mode 'S' sends only the source amount and any other mode sends only the
                    // destination amount; the reply supplies both amounts, which overwrite both
                    // boxes further down.
                    if(calcMode.Equals('S'))
                    {
                        rateRequest.src_amount = txtSendAmount.Text;
                    }
                    else
                    {
                        rateRequest.dest_amount = txtRecAmount.Text;
                    }

                    string resp = await client.PostAsync("rate/calculate", rateRequest);

                    Response response = JsonConvert.DeserializeObject<Response>(resp);
                    // Code 1000 is the only success code handled; data may still be null, in which
                    // case the figures on screen are left as they were.
                    if (response.code == 1000)
                    {
                        rateCard.BindingContext = false;

                        // After a successful discount quote the coupon and credit boxes are locked
                        // and the apply button becomes a cancel button, so the user must cancel
                        // before editing them.
                        if (applyDiscount)
                        {
                            btnApply.Text = AppResources.cancel;
                            btnApply.BackgroundColor = (Color)App.Current.Resources["sybefenRed"];
                            txtCoupen.Enabled = txtCredit.Enabled = false;
                            stackDiscoutButtons.IsVisible = false;
                        }

                        if (response.data != null)
                        {
                            rate = JsonConvert.DeserializeObject<RateResponse>(response.data.ToString());

                            // The SOI picker is shown and filled for the current payer when the
                            // server asks for source of funds; nothing here hides it again if a
                            // later quote drops the flag.
                            if (rate.source_of_funds)
                            {
                                txtSOI.IsVisible = true;
                                txtSOI.ItemsList = await Utils.GetSOIList(SendPacket.PayerId);
                            }

                            // Old-value labels and OldAmount are reset on every quote so values
                            // from an earlier discount or promotion do not carry over to a quote
                            // without one.
                            lblOldFee.Text = lblOldTotalDue.Text = lblOldRate.Text = "";
                            lblOldFee.IsVisible = lblOldTotalDue.IsVisible = lblOldRate.IsVisible = false;
                            txtSendAmount.OldAmount = txtRecAmount.OldAmount = "";

                            discountFrame.IsVisible = false;

                            lblAmountDesc.Text = rate.description;

                            if (!string.IsNullOrWhiteSpace(lblAmountDesc.Text))
                            {
                                lblAmountDesc.IsVisible = true;
                            }
                            else
                            {
                                lblAmountDesc.IsVisible = false;
                            }

                            // A discount takes precedence over a promotion: when discount_applied
                            // is set, the promotion block is skipped. A base figure appears as an
                            // old value only when it differs from the discounted one, e.g.
                            // transfer_fee "5.00" against discount.transfer_fee "0.00" shows
                            // "5.00" as the old fee and "0.00" as the fee; the comparison is by
                            // string, so "5" and "5.00" count as different.
                            if (rate.discount_applied)
                            {
                                //Show Old Transfer Fee and Total Due on UI if coupon is available
                                if (!rate.transfer_fee.Equals(rate.discount.transfer_fee))
                                {
                                    lblOldFee.Text = rate.transfer_fee;
                                    lblOldFee.IsVisible = true;
                                }

                                if (!rate.total_due.Equals(rate.discount.total_due))
                                {
                                    lblOldTotalDue.Text = rate.total_due;
                                    lblOldTotalDue.IsVisible = true;
                                }

                                if (!rate.exchange_rate.Equals(rate.discount.exchange_rate))
                                {
                                    lblOldRate.Text = rate.exchange_rate;
                                    lblOldRate.IsVisible = true;
                                }

                                if (!rate.src_amount.Equals(rate.discount.src_amount))
                                {
                                    txtSendAmount.OldAmount = rate.src_amount;
                                }

                                if (!rate.dest_amount.Equals(rate.discount.dest_amount))
                                {
                                    txtRecAmount.OldAmount = rate.dest_amount;
                                }


                                //Update New Transfer Fee, Total Due, Discount Applied
                                discountFrame.IsVisible = true;

                                // The label depends only on the coupon box, so a coupon wins over
                                // credit when both were entered.
                                if (!string.IsNullOrWhiteSpace(txtCoupen.Text))
                                {
                                    lblDiscount.Text = AppResources.couponApplied;
                                }
                                else
                                {
                                    lblDiscount.Text = AppResources.creditApplied;
                                }

                                // Unlike the promotion branch, rate keeps its undiscounted figures
                                // and only the controls show the discounted ones, so code reading
                                // rate afterwards sees the original amounts.
                                lblTotalDue.Text = rate.discount.total_due;
                                lblRate.Text = rate.discount.exchange_rate;
                                txtSendAmount.Text = rate.discount.src_amount;
                                lblFee.Text = rate.discount.transfer_fee;
                                txtRecAmount.Text = rate.discount.dest_amount;
                            }
                            else
                            {
                                // Same old-versus-new comparison as the discount branch, but
                                // against rate.promotions.
                                if (rate.promotion_applied)
                                {
                                    //Show Old Transfer Fee and Total Due on UI if promotion is applied
                                    if (!rate.transfer_fee.Equals(rate.promotions.transfer_fee))
                                    {
                                        lblOldFee.Text = rate.transfer_fee;
                                        lblOldFee.IsVisible = true;
                                    }

                                    if (!rate.total_due.Equals(rate.promotions.total_due))
                                    {
                                        lblOldTotalDue.Text = rate.total_due;
                                        lblOldTotalDue.IsVisible = true;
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

                                    // The promotional figures overwrite rate itself and
                                    // promotion_id is copied from the promotion detail (null when
                                    // there is none), so later use of rate carries the promoted
                                    // amounts and the display lines below serve both promoted and
                                    // plain quotes.
                                    rate.src_amount = rate.promotions.src_amount;
                                    rate.dest_amount = rate.promotions.dest_amount;
                                    rate.exchange_rate = rate.promotions.exchange_rate;
                                    rate.transfer_fee = rate.promotions.transfer_fee;
                                    rate.total_due = rate.promotions.total_due;
                                    rate.promotion_id = rate.promotions.promotion_detail?.promotion_id;
                                }

                                lblTotalDue.Text = rate.total_due;
                                lblRate.Text = rate.exchange_rate;
                                txtSendAmount.Text = rate.src_amount;
                                lblFee.Text = rate.transfer_fee;
                                txtRecAmount.Text = rate.dest_amount;
                            }

                            // The receive currency comes from SendPacket, not from the response,
                            // and is set on every quote that has data.
                            txtRecAmount.Currency = lblRecCcy.Text = SendPacket.RecCurrency;

                            // The promotion description is shown only when no discount overrides
                            // it; it is converted from HTML to plain text, and the message panel,
                            // hidden at the start of the call, stays hidden when the result is
                            // blank.
                            if(rate.promotion_applied && !rate.discount_applied)
                            {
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

                            // The server can offer a coupon when the request carried no non-blank
                            // coupon; if the user accepts, the coupon panel is opened, the code
                            // filled in and ApplyDiscount takes over. This return also bypasses
                            // the scroll assignment at the end of the method.
                            if (!string.IsNullOrWhiteSpace(rate.coupon_code) && string.IsNullOrWhiteSpace(rateRequest.coupon_code))
                            {
                                bool ans = await DisplayAlert(AppResources.error, rate.coupon_message, AppResources.apply, AppResources.cancel);

                                if (ans)
                                {
                                    HaveCoupon_Tapped(null, null);
                                    txtCoupen.Text = rate.coupon_code;
                                    ApplyDiscount();
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Any code other than 1000 hides the rate card before the error is
                        // reported.
                        rateCard.IsVisible = false;

                        if(response.errors != null && response.errors.Count() > 0)
                        {
                            // An error keyed payer_id pushes TransferCalculatorPage with the same
                            // SendPacket and the consumer id as wallet number, then removes this
                            // page from the stack so Back does not return to it; no alert is shown
                            // on this path.
                            if (response.errors.ContainsKey("payer_id"))
                            {
                                await Navigation.PushAsync(new TransferCalculatorPage
                                {
                                    SendPacket = SendPacket,
                                    WalletNo = ReusePacket.ConsumerId
                                });
                                Navigation.RemovePage(this);
                                return;
                            }
                            else
                            {
                                // Otherwise the alert text becomes the first message of the first
                                // error entry, replacing the server's general message.
                                response.message = response.errors.Values.First()[0];
                            }
                        }

                        await DisplayAlert(AppResources.error, response.message, AppResources.ok);

                        // Code 1006 is handled after the alert: old amounts are cleared and the
                        // apply button gets the same cancel text a successful discount leaves,
                        // before ApplyDiscount is called; this path also returns before scroll is
                        // re-enabled.
                        if (response.code == 1006)
                        {
                            txtSendAmount.OldAmount = txtRecAmount.OldAmount = "";
                            btnApply.Text = AppResources.cancel;
                            ApplyDiscount();
                            return;
                        }
                    }
                }
                else
                {
                    // Offline, no request is made: Android gets a toast and other platforms a
                    // modal alert, while rate stays null.
                    if (Device.RuntimePlatform == Device.Android)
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
                // Same platform split as the offline case, with the generic error text.
                if (Device.RuntimePlatform == Device.Android)
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }

            // Reached after success, ordinary server errors, the offline case and caught
            // exceptions, but not after the three early returns above.
            scroll.IsEnabled = true;
        }

        /// <summary>
        /// The whole page is disabled while the web view page is pushed, so further taps are
        /// ignored until the push finishes or fails, and it is re-enabled afterwards; exceptions
        /// are swallowed without a message. The WebViewPage is given only a title here.
        /// </summary>
        private async void Privacy_Tapped(object sender, EventArgs e)
        {
            try
            {
                Analytics.TrackEvent("Reuse Trx - Privacy Policy Button Clicked");
                IsEnabled = false;
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    await Navigation.PushAsync(new WebViewPage { PageTitle = AppResources.privacyPolicy });
                }
                else
                {
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        Toast.LongMessage(AppResources.msgNoInternet);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                    }
                }
            }
            catch { }

            IsEnabled = true;
        }

        /// <summary>
        /// Same flow as Privacy_Tapped, with its own analytics event and the terms title.
        /// </summary>
        private async void TermsandConditions_Tapped(object sender, EventArgs e)
        {
            try
            {
                Analytics.TrackEvent("Reuse Trx - Terms and Conditions Button Clicked");
                IsEnabled = false;
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    await Navigation.PushAsync(new WebViewPage { PageTitle = AppResources.termsandConditions });
                }
                else
                {
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        Toast.LongMessage(AppResources.msgNoInternet);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                    }
                }
            }
            catch { }

            IsEnabled = true;
        }

        /// <summary>
        /// Next is enabled only while the agreement box is checked; the state is read from cbAgree
        /// rather than from the event arguments.
        /// </summary>
        private void cbAgree_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            btnNext.IsEnabled = cbAgree.IsChecked;
        }
    }
}
