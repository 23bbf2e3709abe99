/*
 * Lets the user choose a pay-in method, a sending reason and a source of income for a prepared
 * SendDataPacket, then submits it and opens the gateway page that the server picks. InitializeData
 * fills the pickers from Utils the first time the page appears. The send button's handler
 * validates the input, then calls SendPayment for a new transfer, or PayAgain when IsPayAgain is
 * set. SendPayment posts to payment/create and branches on the response code, while PayAgain asks
 * payment/gateway/pay-again for an existing transaction code. Both of these async methods, not the
 * click handler, release the HandlerAlreadyRunning guard and restore scroll and loader when they
 * finish.
 */
using System;
using System.Linq;
using System.Net;
using ValdaVex.Client;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentMethodPage : ContentPage
    {
        /// <summary>
        /// Re-entry guard for the send button, nonzero while a submission is in flight. The click
        /// handler resets it to 0 when validation fails or throws; otherwise SendPayment or
        /// PayAgain reset it when they end.
        /// </summary>
        int HandlerAlreadyRunning = 0;
        public bool IsInitialized { get; set; }
        public SendDataPacket SendPacket { get; set; }
        /// <summary>
        /// Set once the server reports the transaction as created (codes 1000 and 1005). After
        /// that, SendPayment skips the POST and handles the stored response again.
        /// </summary>
        public bool TransactionCreated { get; set; }
        public string TransactionCode { get; set; }
        /// <summary>
        /// Makes the click handler call PayAgain instead of SendPayment. It also hides the reasons
        /// picker and gives IsFinal false to the pages PayAgain pushes.
        /// </summary>
        public bool IsPayAgain { get; set; }
        /// <summary>
        /// A field rather than a local because SendPayment only assigns it while no transaction has
        /// been created, so a later press reuses the earlier reply.
        /// </summary>
        Response response;

        public PaymentMethodPage()
        {
            InitializeComponent();
            // Tapping the reasons picker reruns all of InitializeData, which reloads pay-in
            // methods and the SOI list as well as the reasons.
            txtReasons.OnClicked = delegate (object sender, EventArgs e)
            {
                InitializeData();
            };
            txtSOI.OnClicked = async delegate (object sender, EventArgs e)
            {
                // The SOI list is fetched again for the payer on every tap.
                txtSOI.ItemsList = await Utils.GetSOIList(SendPacket.PayerId);
            };
            btnPaymentMethod.Clicked += (s, e) =>
            {
                try
                {
                    // Post-increment: the first press sees 0 and goes on, and any press while the
                    // value is nonzero returns at once, raising the counter further until a reset.
                    if (HandlerAlreadyRunning++ > 0) return;
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("Trx Summary - Send Money Button Clicked");
                    if (txtReasons.IsValid() && txtSOI.IsValid() && !string.IsNullOrEmpty(txtPayinMethod.Text))
                    {
                        loader.IsVisible = true;
                        // PayAgain and SendPayment are async void, so they return at their first
                        // await. The return below skips the reset, which keeps the guard, the
                        // disabled scroll and the loader in place until those methods clear them.
                        if (IsPayAgain)
                            PayAgain(TransactionCode);
                        else
                            SendPayment();
                        return;
                    }
                    else if (txtReasons.IsValid() && txtSOI.IsValid() && string.IsNullOrEmpty(txtPayinMethod.Text))
                    {
                        DisplayAlert(AppResources.error, AppResources.payinMethodReq, AppResources.ok);
                    }
                }
                catch { }
                // Reached after failed validation or an exception, so the page is usable again for
                // another try.
                HandlerAlreadyRunning = 0;
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // IsInitialized only becomes true when InitializeData finishes without an exception,
            // so a failed load is retried the next time the page appears.
            if (!IsInitialized)
                InitializeData();
        }

        private async void InitializeData()
        {
            try
            {
                // The receive method is lower-cased before comparing, so "Bill Payment" also
                // matches. The same test at 103 skips loading reasons for these methods and for
                // pay-again flows.
                if (IsPayAgain || new[] { "bill payment", "mobile topup" }.Contains(SendPacket.RecMethod.ToLower()))
                    txtReasons.IsVisible = false;

                scroll.IsEnabled = false;
                loader.IsVisible = true;
                // AU users see the agreement row, and the button stays disabled until
                // cbAgree_CheckedChanged enables it. Other users get an enabled button and no
                // agreement.
                agreeStack.IsVisible = Utils.User.iso2_code == "AU";
                btnPaymentMethod.IsEnabled = Utils.User.iso2_code != "AU";
                txtSOI.IsVisible = SendPacket.ReqSOI;
                txtData.SendAmount = SendPacket.SendAmount;
                txtData.RecAmount = SendPacket.RecAmount;
                txtData.RecCcy = SendPacket.RecCurrency;

                // If the list is null, reasons and SOI are not loaded either, yet IsInitialized
                // still becomes true.
                var list = await Utils.GetPayinMethods(SendPacket.RecMethod, SendPacket.CouponCode);
                if (list != null)
                {
                    txtPayinMethod.ItemsList = list;
                    // A single method is preselected. Otherwise PayinMethodId is matched against
                    // id or payment_method, so it may hold either one. For example, an item {id
                    // "7", payment_method "card"} with PayinMethodId "card" selects "7". No match
                    // yields "", and nothing is chosen.
                    if (list.Count == 1)
                    {
                        txtPayinMethod.SelectedItem = list[0].id;
                    }
                    else if (!string.IsNullOrWhiteSpace(SendPacket.PayinMethodId))
                    {
                        txtPayinMethod.SelectedItem = list
                            .Where(m => m.id == SendPacket.PayinMethodId || m.payment_method == SendPacket.PayinMethodId)
                            .Select(m => m.id).FirstOrDefault() ?? "";
                    }
                    if (!IsPayAgain && !new[] { "bill payment", "mobile topup" }.Contains(SendPacket.RecMethod.ToLower()))
                    {
                        txtReasons.ItemsList = await Utils.GetReasonsList();
                        txtReasons.Text = SendPacket.Reason;
                    }
                    if (SendPacket.ReqSOI)
                    {
                        txtSOI.ItemsList = await Utils.GetSOIList(SendPacket.PayerId);
                    }
                }
                IsInitialized = true;
            }
            catch { }
            // Runs after an exception too, so a failed load never leaves the page locked.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        async void SendPayment()
        {
            try
            {
                // Only NetworkAccess.Internet counts as online; any other access level shows the
                // no-internet message below.
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    // The selected pay-in id, sent as SendPayinMethod and passed again to
                    // CardsPage as SendingMethod.
                    var packet = txtPayinMethod.SelectedId;
                    if (!TransactionCreated)
                    {
                        RestClient restClient = new RestClient();
                        // The request body takes its property names from the members used
                        // (PayerId, Text and so on), except SendPayinMethod, Latitude, Longitude
                        // and Soi. If Utils.location is null, both coordinates are sent as null.
                        // Soi is only sent while the SOI picker is visible, which follows ReqSOI.
                        var result = await restClient.PostAsync("payment/create", new
                        {
                            SendPacket.PayerId,
                            SendPacket.StationId,
                            SendPacket.SendAmount,
                            SendPacket.CalculationMode,
                            SendPacket.RecAmount,
                            SendPacket.TransferFee,
                            SendPacket.GatewayFee,
                            SendPacket.TotalDue,
                            SendPayinMethod = packet,
                            txtReasons.Text,
                            SendPacket.BeneId,
                            SendPacket.BankId,
                            SendPacket.ExchangeRate,
                            SendPacket.PartnerRefrenceCode,
                            SendPacket.PromotionID,
                            SendPacket.CouponCode,
                            SendPacket.WallletAmount,
                            SendPacket.ConsumerNo,
                            SendPacket.WallletId,
                            SendPacket.ConsumerNick,
                            SendPacket.CarrierName,
                            Latitude = Utils.location?.Latitude,
                            Longitude = Utils.location?.Longitude,
                            Soi = txtSOI.IsVisible ? txtSOI.SelectedValue : null
                        });

                        response = JsonConvert.DeserializeObject<Response>(result);
                    }
                    // Code 1000 means created, 1004 carries new rate figures, and 1005 marks the
                    // transaction created and offers to pay or view it. Any other code goes to the
                    // error display at the end.
                    if (response.code == 1000)
                    {
                        // On success, Utils.Profile is reset to null and the transaction list is
                        // refreshed before navigating.
                        Utils.Profile = null;
                        TransactionCreated = true;
                        TransactionView.RefreshList();

                        // Without data the page pushes nothing, although the transaction is
                        // already marked as created.
                        if (response.data != null && response.data.Value != null)
                        {
                            PaymentResponse paymentResponse = JsonConvert.DeserializeObject<PaymentResponse>(response.data.ToString());

                            // The "online-bank" gateway opens the bank transfer details with
                            // amount, user currency and code. Any other gateway goes to
                            // PayTransferPage.
                            if (paymentResponse.gateway.Equals("online-bank"))
                            {
                                BankTransferDetailsPage bankTransferDetailsPage = new BankTransferDetailsPage();
                                var formData = JsonConvert.DeserializeObject<FormData>(paymentResponse.form_data.ToString());
                                if (formData != null)
                                {
                                    bankTransferDetailsPage.Amount = formData.total_due;
                                    bankTransferDetailsPage.Currency = Utils.User?.currency;
                                    bankTransferDetailsPage.TransCode = formData.transaction_code;
                                    // The fraud check runs on this create path only; PayAgain does
                                    // not call it.
                                    AppServices.PerformFraudCheck(Utils.User.user_id, formData.transaction_code);
                                }
                                await Navigation.PushAsync(bankTransferDetailsPage);
                            }
                            else
                            {
                                Analytics.TrackEvent("Payment Method Page - Redirect to Gateway Page - " + paymentResponse.gateway);
                                var payTransferPage = new PayTransferPage();
                                var tranData = JsonConvert.DeserializeObject<FormData>(paymentResponse.form_data.ToString());
                                if (tranData != null)
                                {
                                    payTransferPage.TransferCode = tranData.transaction_code;
                                    AppServices.PerformFraudCheck(Utils.User.user_id, tranData.transaction_code);
                                }
                                payTransferPage.ExternalBrowser = tranData.external_browser;
                                payTransferPage.Message = SendPacket.MessageToShare;
                                payTransferPage.Gateway = paymentResponse.gateway;
                                // Each form_data property becomes a URL-encoded query pair. For
                                // example, redirect "/pay" with {"a":"1 2","b":"c"} gives
                                // "/pay?a=1+2&b=c", and redirect "/pay?x=1" gives
                                // "/pay?x=1&a=1+2&b=c".
                                var jObject = (Newtonsoft.Json.Linq.JObject)JsonConvert.DeserializeObject(paymentResponse.form_data.ToString());
                                var json = String.Join("&", jObject.Children().Cast<Newtonsoft.Json.Linq.JProperty>().Select(jp => jp.Name + "=" + System.Net.WebUtility.UrlEncode(jp.Value.ToString())));
                                payTransferPage.RedirectURL = paymentResponse.redirect + (paymentResponse.redirect.Contains("?") ? "&" : "?") + json;
                                payTransferPage.FetchDetails = paymentResponse.fetch_details_on_success;
                                payTransferPage.RecMethod = SendPacket.RecMethod;
                                payTransferPage.InfoMsg = paymentResponse.payment_processing_message;
                                // When the server asks for a card choice and sends cards,
                                // CardsPage comes first and holds the prepared payTransferPage as
                                // NextPage.
                                if (paymentResponse.card_decision && paymentResponse.card_data?.Count() > 0)
                                    await Navigation.PushAsync(new CardsPage(SendPacket.SendAmount, SendPacket.RecAmount, SendPacket.RecCurrency)
                                    {
                                        IsFinal = !IsPayAgain,
                                        NextPage = payTransferPage,
                                        ItemsList = paymentResponse.card_data,
                                        SendingMethod = packet,
                                        RedirectUrl = payTransferPage.RedirectURL
                                    });
                                else
                                    await Navigation.PushAsync(payTransferPage);
                            }

                        }
                    }
                    else if (response.code == 1004)
                    {
                        if (response.data != null && response.data.Value != null)
                        {
                            RateResponse rateResponse = JsonConvert.DeserializeObject<RateResponse>(response.data.ToString());
                            // The alert shows the old rate from the packet next to the new rate
                            // and the new send and receive amounts, so the user can accept or
                            // cancel.
                            string message = response.message + AppResources.txtOldRate + SendPacket.ExchangeRate +
                                AppResources.txtNewRate + rateResponse.exchange_rate + ", " + AppResources.amountSend +
                                ": " + rateResponse.src_amount + ", " + AppResources.amountRec + ": " + rateResponse.dest_amount;
                            var result = await DisplayAlert(AppResources.error, message, AppResources.txtcontinue, AppResources.cancel);
                            // Continue copies the new figures into the packet and calls
                            // SendPayment again. TransactionCreated is still false, so it posts
                            // again with the new amounts. The return leaves the reset to that
                            // inner call; Cancel falls through to the reset and the user stays on
                            // the page.
                            if (result)
                            {
                                SendPacket.SendAmount = rateResponse.src_amount;
                                SendPacket.RecAmount = rateResponse.dest_amount;
                                SendPacket.ExchangeRate = rateResponse.exchange_rate;
                                SendPacket.TransferFee = rateResponse.transfer_fee;
                                SendPacket.TotalDue = rateResponse.total_due;
                                SendPacket.SendAmount = rateResponse.src_amount;
                                SendPayment();
                                return;
                            }
                        }
                    }
                    else if (response.code == 1005)
                    {
                        // Code 1005 marks the transaction as created before asking the user, so a
                        // later press skips the POST.
                        TransactionCreated = true;
                        TransactionView.RefreshList();
                        if (response.data != null && response.data.Value != null)
                        {
                            PaymentResponse paymentResponse = JsonConvert.DeserializeObject<PaymentResponse>(response.data.ToString());
                            var result = await DisplayAlert(AppResources.error, response.message, AppResources.payTransfer, AppResources.viewTransfer);
                            // Paying continues through PayAgain with the code from form_data,
                            // which also handles the reset. Viewing refreshes the list, sends
                            // "Show" with the history resource to the app and pops to the root
                            // page.
                            if (result)
                            {
                                var formData = JsonConvert.DeserializeObject<FormData>(paymentResponse.form_data.ToString());
                                if (formData != null)
                                {
                                    PayAgain(formData.transaction_code);
                                    return;
                                }
                            }
                            else
                            {
                                TransactionView.RefreshList();
                                MessagingCenter.Send((App)Application.Current, "Show", AppResources.history);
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
                        var errMessage = false;
                        // A sending_reason error appears inline under the reasons picker.
                        // Otherwise the first message of the first error entry replaces the
                        // general message in the alert.
                        if (response.errors != null && response.errors.ContainsKey("sending_reason"))
                        {
                            txtReasons.ErrorText = response.errors["sending_reason"][0];
                            txtReasons.IsErrorVisible = true;
                            errMessage = true;
                        }
                        if (!errMessage)
                        {
                            if (response.errors != null && response.errors.Count() > 0)
                                response.message = response.errors.Values.First()[0];
                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                        }
                    }
                }
                else
                {
                    // Android gets a toast and other platforms a modal alert, both here and in the
                    // catch below.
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
            catch
            {
                // Any exception from the request, the JSON parsing or navigation ends here with a
                // generic message.
                if (Device.RuntimePlatform == "Android")
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            // Shared exit for every branch except the ones that returned after handing off to
            // another call.
            HandlerAlreadyRunning = 0;
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        /// <summary>
        /// Reuses an existing transaction instead of creating one. The path combines the code with
        /// the selected pay-in id, e.g. "T1" and "5" give payment/gateway/pay-again/T1/5. The
        /// response is a local here, unlike SendPayment's field.
        /// </summary>
        async void PayAgain(string transactionCode)
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    RestClient restClient = new RestClient();
                    var packet = txtPayinMethod.SelectedId;

                    var result = await restClient.GetAsync($"payment/gateway/pay-again/{transactionCode}/{packet}");
                    var response = JsonConvert.DeserializeObject<Response>(result);
                    if (response.code == 1000)
                    {
                        if (response.data != null && response.data.Value != null)
                        {
                            PaymentResponse paymentResponse = JsonConvert.DeserializeObject<PaymentResponse>(response.data.ToString());

                            if (paymentResponse.gateway.Equals("online-bank"))
                            {
                                BankTransferDetailsPage bankTransferDetailsPage = new BankTransferDetailsPage();
                                // IsFinal is false when the page was opened for pay-again. When
                                // SendPayment calls this after code 1005, it is true.
                                bankTransferDetailsPage.IsFinal = !IsPayAgain;
                                var formData = JsonConvert.DeserializeObject<FormData>(paymentResponse.form_data.ToString());
                                if (formData != null)
                                {
                                    bankTransferDetailsPage.Amount = formData.total_due;
                                    bankTransferDetailsPage.Currency = Utils.User?.currency;
                                    bankTransferDetailsPage.TransCode = formData.transaction_code;
                                }
                                await Navigation.PushAsync(bankTransferDetailsPage);
                            }
                            else
                            {
                                Analytics.TrackEvent("Payment Method Page - Redirect to Gateway Page - " + paymentResponse.gateway);
                                var payTransferPage = new PayTransferPage();
                                payTransferPage.IsFinal = !IsPayAgain;
                                var tranData = JsonConvert.DeserializeObject<FormData>(paymentResponse.form_data.ToString());
                                // ExternalBrowser is only copied when form_data parses to an
                                // object.
                                if (tranData != null)
                                {
                                    payTransferPage.TransferCode = tranData.transaction_code;
                                    payTransferPage.ExternalBrowser = tranData.external_browser;
                                }
                                payTransferPage.Message = SendPacket.MessageToShare;
                                payTransferPage.Gateway = paymentResponse.gateway;
                                var jObject = (Newtonsoft.Json.Linq.JObject)JsonConvert.DeserializeObject(paymentResponse.form_data.ToString());
                                var json = String.Join("&", jObject.Children().Cast<Newtonsoft.Json.Linq.JProperty>().Select(jp => jp.Name + "=" + System.Net.WebUtility.UrlEncode(jp.Value.ToString())));
                                payTransferPage.RedirectURL = paymentResponse.redirect + (paymentResponse.redirect.Contains("?") ? "&" : "?") + json;
                                payTransferPage.FetchDetails = paymentResponse.fetch_details_on_success;
                                payTransferPage.InfoMsg = paymentResponse.payment_processing_message;
                                payTransferPage.RecMethod = SendPacket.RecMethod;
                                if (paymentResponse.card_decision && paymentResponse.card_data?.Count() > 0)
                                    await Navigation.PushAsync(new CardsPage(SendPacket.SendAmount, SendPacket.RecAmount, SendPacket.RecCurrency)
                                    {
                                        IsFinal = !IsPayAgain,
                                        NextPage = payTransferPage,
                                        ItemsList = paymentResponse.card_data,
                                        SendingMethod = packet,
                                        RedirectUrl = payTransferPage.RedirectURL
                                    });
                                else
                                    await Navigation.PushAsync(payTransferPage);
                            }
                        }
                    }
                    else
                    {
                        // Same error rule as SendPayment, without the inline sending_reason case:
                        // the first message of the first error entry is shown.
                        if (response.errors != null && response.errors.Count() > 0)
                            response.message = response.errors.Values.First()[0];
                        await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                    }
                }
                else
                {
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
            catch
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
            // Clears the guard that the click handler left set when it handed off to this method.
            HandlerAlreadyRunning = 0;
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }
        private async void Privacy_Tapped(object sender, EventArgs e)
        {
            try
            {
                Analytics.TrackEvent("PaymentMethod - Privacy Policy Button Clicked");
                // Disabling the whole page blocks a second tap while the web view is being pushed;
                // it is enabled again once the push returns or fails.
                this.IsEnabled = false;
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    await Navigation.PushAsync(new WebViewPage { PageTitle = AppResources.privacyPolicy });
                }
                else
                {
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
            catch { }

            this.IsEnabled = true;
        }

        private async void TermsandConditions_Tapped(object sender, EventArgs e)
        {
            try
            {
                Analytics.TrackEvent("PaymentMethod - Terms and Conditions Button Clicked");
                // Same pattern as Privacy_Tapped, only with the terms title.
                this.IsEnabled = false;
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    await Navigation.PushAsync(new WebViewPage { PageTitle = AppResources.termsandConditions });
                }
                else
                {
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
            catch { }

            this.IsEnabled = true;
        }

        private void cbAgree_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // Tied to the AU agreement row: the send button is enabled only while the box is
            // checked.
            btnPaymentMethod.IsEnabled = cbAgree.IsChecked;
        }
    }
}
