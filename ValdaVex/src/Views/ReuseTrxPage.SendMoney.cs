/*
 * Submits the reused transfer and routes the user by the server's reply. It checks for internet,
 * locks the page and builds the share message. It posts payment/create unless a transaction
 * already exists, and keeps the reply in the response field. A success opens the bank-details,
 * card or gateway page. A rate change asks the user and calls the method again with the new
 * amounts. An existing transaction offers to pay it or to view history, and any other code shows
 * field or general errors. State is shared through SendPacket, ReusePacket, response and
 * TransactionCreated, and the page is unlocked at the end.
 */
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Net;
using ValdaVex.Client;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ValdaVex.Views
{
    public partial class ReuseTrxPage : ContentPage
    {
        async void SendMoney()
        {
            try
            {
                // Only full Internet access counts; any other NetworkAccess value goes to the
                // no-internet branch without sending anything.
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    // The page stays locked while the request and navigation run, and the trailing
                    // lines after the catch unlock it.
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    // The share message is built before the request so it is ready for the gateway
                    // page's Message property.
                    SendPacket.MessageToShare = Utils.GetMessage(SendPacket.RecMethod, ReusePacket.BeneName, SendPacket.RecAmount, SendPacket.RecCurrency, ReusePacket.BankName, ReusePacket.AccountNumber, ReusePacket.WalletMNO, ReusePacket.WalletNumber, "", ReusePacket.BeneName, ReusePacket.ConsumerId, SendPacket.StationAddress, "Account Number");
                    // Once a transaction has been created (code 1000 or 1005), a repeat call skips
                    // the post and handles the stored response again instead of creating a second
                    // payment.
                    if (!TransactionCreated)
                    {
                        var client = new RestClient();
                        // source_of_funds is sent only while txtSOI is visible, and null
                        // otherwise. Latitude and longitude are null when Utils.location is null.
                        var response = await client.PostAsync("payment/create", new
                        {
                            payer_id = SendPacket.PayerId,
                            station_id = SendPacket.StationId,
                            src_amount = SendPacket.SendAmount,
                            calculation_mode = SendPacket.CalculationMode,
                            dest_amount = SendPacket.RecAmount,
                            transfer_fee = SendPacket.TransferFee,
                            gateway_fee = SendPacket.GatewayFee,
                            total_due = SendPacket.TotalDue,
                            payin_method = SendPacket.PayinMethodId,
                            sending_reason = txtReasons.Text,
                            bene_id = SendPacket.BeneId,
                            bank_id = SendPacket.BankId,
                            exchange_rate = SendPacket.ExchangeRate,
                            reference = SendPacket.PartnerRefrenceCode,
                            promotion_id = SendPacket.PromotionID,
                            coupon_code = SendPacket.CouponCode,
                            wallet_amount = SendPacket.WallletAmount,
                            consumer_id = SendPacket.ConsumerNo,
                            wallet_id = SendPacket.WallletId,
                            consumer_name = SendPacket.ConsumerNick,
                            telco_name = SendPacket.CarrierName,
                            latitude = Utils.location?.Latitude,
                            longitude = Utils.location?.Longitude,
                            source_of_funds = txtSOI.IsVisible ? txtSOI.SelectedValue : null
                        });
                        // The reply is kept in the field so that a later call, with
                        // TransactionCreated set, can reuse it without posting.
                        this.response = JsonConvert.DeserializeObject<Response>(response);
                    }
                    if (this.response.code == 1000)
                    {
                        // On success Utils.Profile is reset to null, and TransactionCreated blocks
                        // any re-post before the transaction list is refreshed.
                        Helpers.Utils.Profile = null;
                        TransactionCreated = true;
                        TransactionView.RefreshList();
                        // Navigation happens only when the reply carries a data payload. Otherwise
                        // the method just falls through to the unlock steps.
                        if(this.response.data != null && this.response.data.Value != null){
                            var paymentResponse = JsonConvert.DeserializeObject<PaymentResponse>(this.response.data.ToString());
                            // An "online-bank" gateway shows bank transfer details. Every other
                            // gateway value goes to the pay page flow.
                            if (paymentResponse.gateway.Equals("online-bank"))
                            {
                                var bankDetailsPage = new BankTransferDetailsPage();
                                var formData = JsonConvert.DeserializeObject<FormData>(paymentResponse.form_data.ToString());
                                if (formData != null)
                                {
                                    bankDetailsPage.Amount = formData.total_due;
                                    bankDetailsPage.Currency = Utils.User?.currency;
                                    bankDetailsPage.TransCode = formData.transaction_code;
                                    AppServices.PerformFraudCheck(Utils.User.user_id, formData.transaction_code);
                                    
                                }
                                // The details page is pushed even when form_data deserialises to
                                // null, and then its amount and code are left unset.
                                await Navigation.PushAsync(bankDetailsPage);
                            }
                            else
                            {
                                Analytics.TrackEvent("Reuse Transaction Page - Redirect to Gateway Page - " + paymentResponse.gateway);
                            
                                var payPage = new PayTransferPage{IsFinal = true};
                            
                                var transData = JsonConvert.DeserializeObject<FormData>(paymentResponse.form_data.ToString());
                                if (transData != null)
                                {
                                    payPage.TransferCode = transData.transaction_code;
                                    AppServices.PerformFraudCheck(Utils.User.user_id, transData.transaction_code);
                                }

                                payPage.ExternalBrowser = transData.external_browser;
                                    payPage.Message = SendPacket.MessageToShare;

                                    // Each top-level property of form_data becomes a name=value
                                    // pair, with the value URL-encoded. For example, {"a":"1
                                    // 2","b":"x"} gives a=1+2&b=x.
                                    var jObject = (JObject)JsonConvert.DeserializeObject(paymentResponse.form_data.ToString());

                                    var body = string.Join("&", jObject.Children().Cast<JProperty>()
                                        .Select(jp => jp.Name + "=" + WebUtility.UrlEncode(jp.Value.ToString())));

                                    // The separator depends on the redirect. For "pay/x?s=1" the
                                    // result is "pay/x?s=1&a=1+2&b=x", while for "pay/x" it is
                                    // "pay/x?a=1+2&b=x".
                                    payPage.RedirectURL = paymentResponse.redirect +
                                                          (paymentResponse.redirect.Contains("?")
                                                              ? "&"
                                                              : "?") + body;

                                    payPage.FetchDetails = paymentResponse.fetch_details_on_success;
                                    payPage.RecMethod = SendPacket.RecMethod;
                                    payPage.InfoMsg = paymentResponse.payment_processing_message;

                                    

                                    // The card picker is shown only when card_decision is true and
                                    // card_data has items. A null card_data makes the count null,
                                    // the comparison false, and the pay page opens directly.
                                    if ((paymentResponse.card_decision &&
                                        paymentResponse.card_data?.Count() > 0))
                                    {
                                        // The cards page receives the prepared pay page as
                                        // NextPage and the same redirect URL, so the gateway step
                                        // follows card selection.
                                        var cardsPage = new CardsPage(SendPacket.SendAmount, SendPacket.RecAmount,
                                            SendPacket.RecCurrency)
                                        {
                                            IsFinal = true,
                                            NextPage = payPage,
                                            ItemsList = paymentResponse.card_data,
                                            SendingMethod = SendPacket.PayinMethodId,
                                            RedirectUrl = payPage.RedirectURL
                                        };
                                        await Navigation.PushAsync(cardsPage);
                                    }
                                    else
                                    {
                                        await Navigation.PushAsync(payPage);
                                    }
                            }
                        }
                        
                    }
                    else if (this.response.code == 1004)
                    {
                        // Code 1004 means the rate changed. Without a data payload nothing is
                        // shown and the method just unlocks the page.
                        if (this.response.data != null && this.response.data.Value != null)
                        {
                            var rate = JsonConvert.DeserializeObject<RateResponse>(this.response.data.ToString());
                            // The prompt shows the server message, the old rate from SendPacket,
                            // and the new rate with its send and receive amounts.
                            var msg = this.response.message + AppResources.txtOldRate + SendPacket.ExchangeRate + AppResources.txtNewRate + rate.exchange_rate + ", " + AppResources.amountSend + ": " + rate.src_amount + ", " + AppResources.amountRec + ": " + rate.dest_amount;
                            if (await DisplayAlert(AppResources.error, msg, AppResources.txtcontinue, AppResources.cancel))
                            {
                                // Continuing overwrites the packet's amounts, rate, fee and total
                                // with the server's new quote, so the next post uses them.
                                SendPacket.SendAmount = rate.src_amount;
                                SendPacket.RecAmount = rate.dest_amount;
                                SendPacket.ExchangeRate = rate.exchange_rate;
                                SendPacket.TransferFee = rate.transfer_fee;
                                SendPacket.TotalDue = rate.total_due;
                                SendPacket.SendAmount = rate.src_amount;
                                // The nested call is not awaited. TransactionCreated is still
                                // false, so it posts again with the new quote. The return skips
                                // the unlock steps below, leaving the nested call to unlock the
                                // page.
                                SendMoney();
                                return;
                            }
                            else
                            {
                                // Declining drops the quote and falls through to unlock the page,
                                // with the packet unchanged.
                                rate = null;
                            }
                        }
                    }
                    else if (this.response.code == 1005)
                    {
                        // Code 1005 also marks the transaction as created, so a retry reuses this
                        // reply instead of posting.
                        TransactionCreated = true;
                        TransactionView.RefreshList();
                        if (this.response.data != null && this.response.data.Value != null)
                        {
                            var paymentResponse = JsonConvert.DeserializeObject<PaymentResponse>(this.response.data.ToString());
                            // The first button pays the existing transfer and the second shows
                            // transfer history.
                            if (await DisplayAlert(AppResources.error, this.response.message, AppResources.payTransfer, AppResources.viewTransfer))
                            {
                                var formData = JsonConvert.DeserializeObject<FormData>(paymentResponse.form_data.ToString());
                                if (formData != null)
                                {
                                    // The return skips the unlock steps at the end of the method.
                                    SubmitForm(formData.transaction_code);
                                    return;
                                }
                            }
                            else
                            {
                                TransactionView.RefreshList();
                                // The "Show" message carries the history title and is sent before
                                // popping to the root page.
                                MessagingCenter.Send<App, string>((App)Application.Current, "Show", AppResources.history);
                                await Navigation.PopToRootAsync();
                            }
                            paymentResponse = null;
                        }
                        else
                            await DisplayAlert(AppResources.error, this.response.message, AppResources.ok);
                    }
                    else
                    {
                        // Any other code is treated as a failure. The errors map is keyed by field
                        // name, and only the first message of each list is used.
                        bool errorOnFields = false;
                        if (this.response.errors != null)
                        {
                            if (this.response.errors.ContainsKey("sending_reason"))
                            {
                                txtReasons.ErrorText = this.response.errors["sending_reason"][0];
                                txtReasons.IsErrorVisible = true;
                                errorOnFields = true;
                                await scroll.ScrollToAsync(txtReasons, ScrollToPosition.MakeVisible, true);
                            }

                            if (this.response.errors.ContainsKey("source_of_funds"))
                            {
                                txtSOI.ErrorText = this.response.errors["source_of_funds"][0];
                                // A source-of-funds error also makes txtSOI visible, so the next
                                // submit includes its value.
                                txtSOI.IsVisible = txtSOI.IsErrorVisible = true;
                                // Only the first field with an error is scrolled to, with reasons
                                // checked before source of funds.
                                if (!errorOnFields)
                                    await scroll.ScrollToAsync(txtSOI, ScrollToPosition.MakeVisible, true);
                                errorOnFields = true;
                            }

                            // When errors exist but none match these two fields, the first message
                            // of the first entry replaces the general message.
                            if (!errorOnFields && this.response.errors.Count() > 0)
                                this.response.message = this.response.errors.Values.First()[0];
                        }

                        // The alert appears only when no error was shown inline on a field.
                        if (!errorOnFields)
                            await DisplayAlert(AppResources.error, this.response.message, AppResources.ok);
                    }
                }
                else
                {
                    // Android gets a toast, and other platforms get a modal alert.
                    if (Device.RuntimePlatform == Device.Android)
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                }
            }
            catch
            {
                // Any exception thrown inside the try, including failed deserialisation or a null
                // value, ends here with a generic message. The unlock steps still run afterwards.
                if (Device.RuntimePlatform == Device.Android)
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }
            // These steps run after success, error or exception, but not after the early returns
            // in the rate-change and pay-existing paths.
            HandlerAlreadyRunning = 0;
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }
    }
}
