/*
 * Runs the submit step when a past transaction is reused. The calculate handler checks the form
 * and applies a pending coupon or credit first. It then copies the quoted rate into SendPacket and
 * may offer a wallet credit. Finally it either opens the attachment page or starts the payment.
 * SubmitForm fetches gateway details for a transaction code and opens the bank transfer page, the
 * card list or the gateway page. Both methods share the HandlerAlreadyRunning counter and the
 * scroll lock to damp repeated taps, and they clear both when they finish.
 */
using System;
using System.Linq;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ValdaVex.Views;

public partial class ReuseTrxPage : ContentPage
{
	private async void BtnGetCalculation_Clicked(object sender, EventArgs e)
    {
        try
        {
            // Each tap raises the counter. If the count passes 1, the early return skips the reset
            // at the end. For example, two quick taps give a count of 2: the second tap returns,
            // and the first run's reset sets the count back to 0.
            HandlerAlreadyRunning++;

            if (HandlerAlreadyRunning > 1) return;
            // All four fields must be valid. When one is not, only invalid reasons or SOI fields
            // get scrolled into view. Invalid amount fields just fall through to the reset.
            if (txtSendAmount.IsValid() && txtRecAmount.IsValid() && txtReasons.IsValid() && txtSOI.IsValid())
            {
                // This branch runs when no rate has been quoted yet, or when credit or coupon text
                // is entered while btnApply still shows the apply label. ApplyDiscount runs and
                // the handler stops, so the user taps again to go on.
                if (rate == null || ((!string.IsNullOrWhiteSpace(txtCredit.Text) || !string.IsNullOrWhiteSpace(txtCoupen.Text)) && btnApply.Text.Equals(AppResources.apply)))
                {
                    ApplyDiscount();
                    HandlerAlreadyRunning = 0;
                    scroll.IsEnabled = true;
                    return;
                }

                scroll.IsEnabled = false;
                // From here on SendPacket holds the quoted figures from rate rather than the text
                // typed into the fields.
                SendPacket.SendAmount = rate.src_amount;
                SendPacket.RecAmount = rate.dest_amount;
                SendPacket.ExchangeRate = rate.exchange_rate;
                SendPacket.TransferFee = rate.transfer_fee;
                SendPacket.GatewayFee = rate.payment_gateway_fee;
                SendPacket.TotalDue = rate.total_due;
                SendPacket.CalculationMode = calcMode;
                SendPacket.PromotionID = rate.promotion_id;
                SendPacket.CouponCode = txtCoupen.Text;
                SendPacket.WallletAmount = txtCredit.Text;

                // The wallet offer is shown only when the quote carries a message and
                // Utils.IsReadCompNote is false.
                if (!string.IsNullOrWhiteSpace(rate.wallet_packet?.wallet_message) && !Utils.IsReadCompNote)
                {
                    // Apply credit re-quotes with the offered amount. Skip goes on with the
                    // current quote. Any other result resets the guard and stops.
                    var result = await alert.Display(AppResources.congratulation, rate.wallet_packet?.wallet_message, AppResources.applyCredit, AppResources.skip);
                    if (result.Equals(AppResources.applyCredit))
                    {
                        // If anything in this block throws, the exception is swallowed and the
                        // handler carries on as if the offer was skipped.
                        try
                        {
                            BalanceData = new()
                            {
                                description = "",
                                total_balance = rate.wallet_packet.wallet_applied_amount,
                                wallet_promotion = false
                            };

                            // A null offered amount shows as 0.
                            txtCredit.Total = (BalanceData.total_balance ?? 0).ToString();
                            txtCoupen.Text = "";
                            // The page switches to credit entry and the coupon is cleared, so only
                            // the credit goes into the next quote.
                            lblCoupon.IsVisible = txtCredit.IsVisible = true;
                            lblCredit.IsVisible = txtCoupen.IsVisible = false;
                            discountStack.IsVisible = true;
                            txtCredit.Text = rate.wallet_packet.wallet_applied_amount.ToString();
                            // The handler stops after the new quote, so a further tap is needed to
                            // submit.
                            ApplyDiscount();
                            HandlerAlreadyRunning = 0;
                            scroll.IsEnabled = true;
                            return;
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                    else if (result.Equals(AppResources.skip))
                    {
                        // skipped
                    }
                    else
                    {
                        scroll.IsEnabled = true;
                        HandlerAlreadyRunning = 0;
                        return;
                    }
                }
                
                SendPacket.ConsumerNo = null;
                // When the rules status is not 1000 and the note is unread, the server message is
                // shown as plain text on AttachDocuments, and its buttons are hidden if restrict
                // is set. When status is 1000 or the note is read and restrict is true, neither
                // branch runs and only the reset happens.
                if (rate.rules.status != 1000 && !Utils.IsReadCompNote)
                {
                    await Navigation.PushAsync(new AttachDocuments(Utils.HtmlToPlainText(rate.rules.message))
                    {
                        NextPage = null,
                        ShowBtns = !rate.rules.restrict
                    });
                }
                else if (rate?.rules?.restrict != true)
                {
                    // Returns without the reset below. The counter and scroll lock stay set for
                    // the payment request, and SendMoney resets them when it ends.
                    SendMoney();
                    return;
                }
            }
            else if (!txtReasons.IsValid())
            {
                // Reasons is checked before SOI, so only the first invalid one of the two is
                // scrolled to.
                await scroll.ScrollToAsync(txtReasons, ScrollToPosition.MakeVisible, true);
            }
            else if (!txtSOI.IsValid())
            {
                await scroll.ScrollToAsync(txtSOI, ScrollToPosition.MakeVisible, true);
            }
        }
        catch
        {
            
        }

        // This reset runs after the attachment page is pushed, after an invalid form, and after
        // any swallowed exception.
        HandlerAlreadyRunning = 0;
        scroll.IsEnabled = true;
    }
    
    private async void SubmitForm(string transactionCode)
    {
        try
        {
            if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
            {
                // The pay-again request puts the transaction code and SendPacket.PayinMethodId
                // into the path.
                var response = JsonConvert.DeserializeObject<Response>(await new Client.RestClient().GetAsync($"payment/gateway/pay-again/{transactionCode}/{SendPacket.PayinMethodId}"));
                // Only code 1000 counts as success. A success with no data pushes no page and just
                // resets.
                if (response.code == 1000)
                {
                    if (response.data != null && response.data.Value != null)
                    {
                        // The data token is turned into text and parsed again as PaymentResponse.
                        var pay = JsonConvert.DeserializeObject<PaymentResponse>($"{response.data}");

                        // The online-bank gateway gets the bank transfer page, filled with the
                        // total due and transaction code from form_data and the user's currency.
                        if (pay.gateway.Equals("online-bank"))
                        {
                            BankTransferDetailsPage page = new BankTransferDetailsPage();
                            page.IsFinal = true;
                            var form = JsonConvert.DeserializeObject<FormData>($"{pay.form_data}");
                            if (form != null)
                            {
                                page.Amount = form.total_due;
                                page.Currency = Utils.User?.currency;
                                page.TransCode = form.transaction_code;
                            }
                            
                            await Navigation.PushAsync(page);
                        }
                        else
                        {
                            Analytics.TrackEvent("Reuse Transaction Page - Redirect to Gateway Page - " + pay.gateway);

                            PayTransferPage payForm = new PayTransferPage();
                            payForm.IsFinal = true;
                            var form = JsonConvert.DeserializeObject<FormData>($"{pay.form_data}");
                            if (form != null)
                            {
                                payForm.TransferCode = form.transaction_code;
                            }

                            payForm.ExternalBrowser = form.external_browser;
                            payForm.Message = SendPacket.MessageToShare;
                            JObject json = (JObject) JsonConvert.DeserializeObject($"{pay.form_data}");
                            // Each form_data property becomes name=value with the value
                            // URL-encoded and the name left as is. For example, {"a":"1
                            // 2","b":"x"} gives a=1+2&b=x.
                            string formData = String.Join("&",json.Children().Cast<JProperty>()
                                .Select(jp => jp.Name + "=" + System.Net.WebUtility.UrlEncode(jp.Value.ToString()))
                                .ToArray());
                            // The query is joined with & when the redirect already has a ?. For
                            // example, .../pay?id=7 becomes .../pay?id=7&a=1+2&b=x.
                            payForm.RedirectURL = pay.redirect + (pay.redirect.Contains("?") ? "&" : "?") + formData;
                            payForm.FetchDetails = pay.fetch_details_on_success;
                            payForm.RecMethod = SendPacket.RecMethod;
                            payForm.InfoMsg = pay.payment_processing_message;
                            // The card list is shown only when card_decision is true and card_data
                            // holds at least one card. It then leads on to the same payForm and
                            // redirect URL.
                            var isCard = pay.card_decision && pay.card_data is {Count: > 0};
                            Page pg = isCard ? new CardsPage(SendPacket.SendAmount, SendPacket.RecAmount, SendPacket.RecCurrency)
                                {
                                    IsFinal = true,
                                    NextPage = payForm,
                                    ItemsList = pay.card_data,
                                    SendingMethod = SendPacket.PayinMethodId,
                                    RedirectUrl = payForm.RedirectURL
                                } : payForm;

                            await Navigation.PushAsync(pg);
                        }
                    }
                }
                else
                {
                    if (response.errors != null && response.errors.Count > 0)
                    {
                        // The first message of the first error entry replaces the general message.
                        response.message = response.errors.Values.First()[0];
                    }
                    
                    await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                }
            }
            else
            {
                if (Device.RuntimePlatform == Device.Android) Toast.LongMessage(AppResources.msgNoInternet);
                else await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
            }
        }
        catch
        {
            // Parse failures and request errors both end here with one generic message.
            if(Device.RuntimePlatform == Device.Android) Toast.LongMessage(AppResources.msgSomethingWrong);
            else await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
        }

        // This runs after every outcome, including no network, so the guard, scroll lock and
        // loader are always cleared.
        HandlerAlreadyRunning = 0;
        scroll.IsEnabled = true;
        loader.IsVisible = false;
    }
}
