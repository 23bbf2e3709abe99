/*
 * Creates a transfer payment on the server and sends the user to the next step based on the
 * numeric response code. Code 1000 opens either a bank-details page or a gateway page, which may
 * be reached through a card chooser. Code 1004 asks the user to accept a new rate and then
 * resends. Code 1005 offers to pay an existing transfer again or to view history. `SendPayment`
 * keeps the last server reply in the `response` field and uses the `TransactionCreated` flag to
 * decide whether to post again. `PayAgain` asks for a fresh gateway for an existing transaction
 * code. Both methods finish by clearing `HandlerAlreadyRunning`, re-enabling the scroll view and
 * hiding the loader.
 */
using ValdaVex.Client;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Net;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ValdaVex.Views
{
    public partial class TransferCalculatorPage : ContentPage
    {
        /// <summary>
        /// Reset to 0 at the end of `SendPayment` and of `PayAgain`, on both the normal and the
        /// failure paths shown here.
        /// </summary>
        private int HandlerAlreadyRunning = 0;

        /// <summary>
        /// Runs as async void, so callers cannot await it. Exceptions thrown inside the try block
        /// are turned into a generic error message, not passed up to the caller.
        /// </summary>
        private async void SendPayment()
        {
            bool isError = false;
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    // When a transaction already exists, no new request is posted. The branch
                    // below is then chosen from the `response` value kept from the earlier call.
                    if (TransactionCreated == false)
                    {
                        // The anonymous object's property names become the JSON field names of the
                        // request, so they must stay spelled as they are. `gps_lat` and `gps_lng`
                        // are null when no location is known. `senderOccupation` is sent only
                        // while its picker is visible.
                        var param = new
                        {
                            payer_id = SendPacket.PayerId,
                            station_id = SendPacket.StationId,
                            src_amount = SendPacket.SendAmount,
                            calc_mode = SendPacket.CalculationMode,
                            dest_amount = SendPacket.RecAmount,
                            transfer_fee = SendPacket.TransferFee,
                            gateway_fee = SendPacket.GatewayFee,
                            total_due = SendPacket.TotalDue,
                            payin_method = txtPayinMethod.SelectedId,
                            sending_reason = txtReasons.Text,
                            beneficiary_id = SendPacket.BeneId,
                            bank_id = SendPacket.BankId,
                            exchange_rate = SendPacket.ExchangeRate,
                            partner_refrence_code = SendPacket.PartnerRefrenceCode,
                            promotion_id = SendPacket.PromotionID,
                            coupon_code = SendPacket.CouponCode,
                            wallet_amount = SendPacket.WallletAmount,
                            consumer_no = SendPacket.ConsumerNo,
                            wallet_id = SendPacket.WallletId,
                            consumer_nick = SendPacket.ConsumerNick,
                            carrier_name = SendPacket.CarrierName,
                            gps_lat = Utils.location?.Latitude,
                            gps_lng = Utils.location?.Longitude,
                            senderOccupation = txtSOI.IsVisible ? txtSOI.SelectedValue : null
                        };

                        // The parsed reply is stored in the page field, not in a local, so a later
                        // call with `TransactionCreated` set can reuse it.
                        var result = await new RestClient().PostAsync("payment/create", param);
                        response = JsonConvert.DeserializeObject<Response>(result);
                    }

                    // Code 1000 means the transfer was created.
                    if (response.code == 1000)
                    {
                        Utils.Profile = null;
                        // Locks the form and the country picker so the created transfer cannot be
                        // edited. Setting `TransactionCreated` makes any repeat call skip the
                        // POST.
                        fieldstack.IsEnabled = false;
                        txtCountry.PermanentDisable = true;
                        TransactionCreated = true;
                        TransactionView.RefreshList();

                        // If there is no data payload, no page is pushed and the method falls
                        // through to the reset at the end.
                        if (response.data != null && response.data.Value != null)
                        {
                            var pr = JsonConvert.DeserializeObject<PaymentResponse>(response.data.ToString());
                            // The comparison is exact, so only the literal "online-bank" picks the
                            // bank-details page. A null gateway throws, which is handled by the
                            // catch block below.
                            if (pr.gateway.Equals("online-bank"))
                            {
                                var page = new BankTransferDetailsPage();
                                var fd = JsonConvert.DeserializeObject<FormData>(pr.form_data.ToString());
                                if (fd != null)
                                {
                                    page.Amount = fd.total_due;
                                    page.Currency = Utils.User?.currency;
                                    page.TransCode = fd.transaction_code;

                                    // The fraud check runs only when the form data parses to a
                                    // non-null object.
                                    AppServices.PerformFraudCheck(Utils.User.user_id, fd.transaction_code);
                                }
                                await Navigation.PushAsync(page);
                            }
                            else
                            {
                                Analytics.TrackEvent($"Transfer Calculator Page - Redirect to Gateway Page - {pr.gateway}");

                                var nextPage = new PayTransferPage();
                                var fd = JsonConvert.DeserializeObject<FormData>(pr.form_data.ToString());
                                if (fd != null)
                                {
                                    nextPage.TransferCode = fd.transaction_code;
                                    AppServices.PerformFraudCheck(Utils.User.user_id, fd.transaction_code);
                                }

                                nextPage.ExternalBrowser = fd.external_browser;
                                nextPage.Message = SendPacket.MessageToShare;
                                nextPage.Gateway = pr.gateway;
                                // Turns every top-level property of `form_data` into a URL-encoded
                                // query pair. For example, {"a":"1","b":"x y"} becomes
                                // "a=1&b=x+y".
                                var joFd = (JObject)JsonConvert.DeserializeObject(pr.form_data.ToString());
                                string transformedPostData = string.Join("&",
                                  joFd.Children().Cast<JProperty>()
                                  .Select(jp => jp.Name + "=" + WebUtility.UrlEncode(jp.Value.ToString())));
                                // Uses "&" when the redirect already contains a query string and
                                // "?" otherwise. For example, "/pay" becomes "/pay?a=1", while
                                // "/pay?t=2" becomes "/pay?t=2&a=1".
                                nextPage.RedirectURL = pr.redirect + (pr.redirect.Contains("?") ? "&" : "?") + transformedPostData;
                                nextPage.FetchDetails = pr.fetch_details_on_success;
                                nextPage.RecMethod = SendPacket.RecMethod;
                                nextPage.InfoMsg = pr.payment_processing_message;

                                // The card chooser is shown only when the server asks for a card
                                // decision and the card list is non-empty. A null list gives null
                                // > 0, which is false. Otherwise the gateway page is pushed
                                // directly. `CardsPage` receives that page as `NextPage` to
                                // continue to.
                                var page = (pr.card_decision && pr.card_data?.Count() > 0) ? new CardsPage(SendPacket.SendAmount, SendPacket.RecAmount, SendPacket.RecCurrency)
                                {
                                    IsFinal = true,
                                    NextPage = nextPage,
                                    ItemsList = pr.card_data,
                                    SendingMethod = txtPayinMethod.SelectedId,
                                    RedirectUrl = nextPage.RedirectURL
                                } as Page : nextPage;

                                await Navigation.PushAsync(page);
                            }
                        }
                    }
                    else if (response.code == 1004)
                    {
                        if (response.data != null && response.data.Value != null)
                        {
                            var rateObj = JsonConvert.DeserializeObject<RateResponse>(response.data.ToString());
                            // The message shows the old rate next to the new rate and the new send
                            // and receive amounts, so the user can compare before accepting.
                            var rateMsg = response.message + AppResources.txtOldRate + SendPacket.ExchangeRate + AppResources.txtNewRate + rateObj.exchange_rate + ", " + AppResources.amountSend + ": " + rateObj.src_amount + ", " + AppResources.amountRec + ": " + rateObj.dest_amount;
                            var confirm = await DisplayAlert(AppResources.error, rateMsg, AppResources.txtcontinue, AppResources.cancel);
                            // On acceptance the new figures replace the packet values and the
                            // method calls itself. `TransactionCreated` is still false, so the
                            // recursive call posts again with the updated amounts. The return
                            // skips the reset here because the recursive call does it. On cancel,
                            // control falls through to the reset.
                            if (confirm)
                            {
                                SendPacket.SendAmount = rateObj.src_amount;
                                SendPacket.RecAmount = rateObj.dest_amount;
                                SendPacket.ExchangeRate = rateObj.exchange_rate;
                                SendPacket.TransferFee = rateObj.transfer_fee;
                                SendPacket.TotalDue = rateObj.total_due;
                                SendPacket.SendAmount = rateObj.src_amount;
                                SendPayment();
                                return;
                            }
                        }
                    }
                    else if (response.code == 1005)
                    {
                        fieldstack.IsEnabled = false;
                        txtCountry.PermanentDisable = true;
                        TransactionCreated = true;
                        TransactionView.RefreshList();

                        if (response.data != null && response.data.Value != null)
                        {
                            var prObj = JsonConvert.DeserializeObject<PaymentResponse>(response.data.ToString());
                            // The accept button leads to paying the transfer again. The cancel
                            // button leads to the transfer history.
                            var confirm = await DisplayAlert(AppResources.error, response.message, AppResources.payTransfer, AppResources.viewTransfer);
                            if (confirm)
                            {
                                var fd = JsonConvert.DeserializeObject<FormData>(prObj.form_data.ToString());
                                if (fd != null)
                                {
                                    // Returns early because `PayAgain` does its own reset of the
                                    // loader, the scroll view and the flag. If the form data is
                                    // null, control falls through to the reset below.
                                    PayAgain(fd.transaction_code);
                                    return;
                                }
                            }
                            else
                            {
                                TransactionView.RefreshList();
                                // Sends a "Show" message carrying the history label to the App
                                // instance, then returns to the root page.
                                MessagingCenter.Send(Application.Current as App, "Show", AppResources.history);
                                await Navigation.PopToRootAsync();
                            }
                        }
                        else
                        {
                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                        }
                    }
                    else
                    {
                        // For any other code, an error on `sending_reason` is shown inline on the
                        // reasons field instead of in an alert.
                        var isShown = false;
                        if (response.errors != null && response.errors.ContainsKey("sending_reason"))
                        {
                            txtReasons.ErrorText = response.errors["sending_reason"][0];
                            txtReasons.IsErrorVisible = true;
                            isShown = true;
                        }

                        if (!isShown)
                        {
                            // Replaces the general message with the first message of the first
                            // error entry. For example, errors {"coupon_code":["Invalid"]} shows
                            // "Invalid".
                            if (response.errors != null && response.errors.Count() > 0)
                                response.message = response.errors.Values.First()[0];

                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                        }
                    }
                }
                else
                {
                    // Without internet access, Android gets a toast and other platforms get an
                    // alert. No request is made.
                    if (Device.RuntimePlatform == "Android")
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                }
            }
            catch
            {
                // Any exception in the try block, including a failed parse or a null member, only
                // sets this flag. The error is reported after the try/catch.
                isError = true;
            }

            if (isError)
            {
                if (Device.RuntimePlatform == "Android")
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);

                // If the transfer was already created before the failure, the user is taken to the
                // history at the root page instead of staying on the form.
                if (TransactionCreated)
                {
                    TransactionView.RefreshList();
                    MessagingCenter.Send(Application.Current as App, "Show", AppResources.history);
                    await Navigation.PopToRootAsync();
                }

                loader.IsVisible = false;
            }

            // Reached on every path that does not return early, so the page is usable again after
            // each attempt.
            HandlerAlreadyRunning = 0;
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        /// <summary>
        /// Starts a new payment for a transfer that already exists, using the pay-in method chosen
        /// now. Both resulting pages are marked final. A failed request or parse of the response
        /// is reported and the page is reset.
        /// </summary>
        public async void PayAgain(string transactionCode)
        {
            string response;
            Response obj;
            try
            {
                // Builds the path from the transaction code and the selected pay-in method. For
                // example, code "T1" with method 3 gives "payment/gateway/pay-again/T1/3".
                response = await new RestClient().GetAsync("payment/gateway/pay-again/" + transactionCode + "/" + txtPayinMethod.SelectedId);
                obj = JsonConvert.DeserializeObject<Response>(response);
            }
            catch
            {
                if (Device.RuntimePlatform == "Android")
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);

                HandlerAlreadyRunning = 0;
                scroll.IsEnabled = true;
                loader.IsVisible = false;
                return;
            }

            // Only code 1000 opens a payment page. Any other code shows an error alert.
            if (obj.code == 1000)
            {
                // If there is no data payload, nothing is pushed and only the reset at the end
                // runs.
                if (obj.data != null && obj.data.Value != null)
                {
                    var pr = JsonConvert.DeserializeObject<PaymentResponse>(obj.data.ToString());
                    if (pr.gateway.Equals("online-bank"))
                    {
                        var page = new BankTransferDetailsPage();
                        // Marked final, which the first-payment path in `SendPayment` does not do.
                        // No fraud check runs on this path.
                        page.IsFinal = true;
                        var fd = JsonConvert.DeserializeObject<FormData>(pr.form_data.ToString());
                        if (fd != null)
                        {
                            page.Amount = fd.total_due;
                            page.Currency = Utils.User?.currency;
                            page.TransCode = fd.transaction_code;
                        }
                        await Navigation.PushAsync(page);
                    }
                    else
                    {
                        Analytics.TrackEvent($"Transfer Calculator Page - Redirect to Gateway Page - {pr.gateway}");

                        var nextPage = new PayTransferPage();
                        nextPage.IsFinal = true;
                        var fd = JsonConvert.DeserializeObject<FormData>(pr.form_data.ToString());
                        if (fd != null)
                        {
                            nextPage.TransferCode = fd.transaction_code;
                            // Here `external_browser` is read only when the form data parsed.
                            // Otherwise the page keeps its default.
                            nextPage.ExternalBrowser = fd.external_browser;
                        }
                        nextPage.Message = SendPacket.MessageToShare;
                        nextPage.Gateway = pr.gateway;
                        // Builds the same URL-encoded query as `SendPayment`. For example,
                        // {"a":"1"} with redirect "/pay" gives "/pay?a=1".
                        var joFd = (JObject)JsonConvert.DeserializeObject(pr.form_data.ToString());
                        string transformedPostData = string.Join("&",
                          joFd.Children().Cast<JProperty>()
                          .Select(jp => jp.Name + "=" + WebUtility.UrlEncode(jp.Value.ToString())));
                        nextPage.RedirectURL = pr.redirect + (pr.redirect.Contains("?") ? "&" : "?") + transformedPostData;
                        nextPage.FetchDetails = pr.fetch_details_on_success;
                        nextPage.RecMethod = SendPacket.RecMethod;
                        nextPage.InfoMsg = pr.payment_processing_message;

                        // The card chooser is used only when a card decision is requested and
                        // cards are listed. Otherwise the gateway page opens directly.
                        var page = (pr.card_decision && pr.card_data?.Count() > 0) ? new CardsPage(SendPacket.SendAmount, SendPacket.RecAmount, SendPacket.RecCurrency)
                        {
                            IsFinal = true,
                            NextPage = nextPage,
                            ItemsList = pr.card_data,
                            SendingMethod = txtPayinMethod.SelectedId,
                            RedirectUrl = nextPage.RedirectURL
                        } as Page : nextPage;

                        await Navigation.PushAsync(page);
                    }
                }
            }
            else
            {
                // Shows the first message of the first error entry when there are errors.
                // Otherwise it shows the server's general message.
                if (obj.errors != null && obj.errors.Count() > 0)
                    obj.message = obj.errors.Values.First()[0];

                await DisplayAlert(AppResources.error, obj.message, AppResources.ok);
            }

            // Clears the flag, re-enables scrolling and hides the loader after every non-failing
            // path, as `SendPayment` does.
            HandlerAlreadyRunning = 0;
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }
    }
}
