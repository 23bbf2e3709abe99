/*
 * Drives the top-up and bill-payment part of the transfer calculator page. GetTopupDetails posts
 * the entered number to "topup/validate" and stores the reply in topupData, calcMode and
 * SendPacket.BeneId. GetTopupProducts posts to "topup/get/products" when a different carrier is
 * picked, and it reads topupData, so GetTopupDetails has to have run first. Both methods then set
 * up the send and receive amount fields: a range product gets bounds and a starting amount, and
 * any other product list goes into txtBranch as fixed amounts. The other handlers reset the
 * utility form, handle the back button, open a bill sample page and fill the reasons and
 * source-of-income pickers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using ValdaVex.Client;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace ValdaVex.Views
{
    public partial class TransferCalculatorPage : ContentPage
    {
        /// <summary>
        /// Clears the beneficiary entry fields and puts the form back into entry mode so a new
        /// utility beneficiary can be entered and validated.
        /// </summary>
        private void ClrUtilityAddNew_Tapped(object sender, EventArgs e)
        {
            // If any step throws, for example when txtPayoutMethod.Text is null, the handler stops
            // quietly and keeps only the resets already made.
            try
            {
                // For bill payments the payer picker is cleared too, so a biller has to be chosen
                // again. Other payout methods keep the selected payer.
                if (txtPayoutMethod.Text.ToLower() == "bill payment")
                {
                    txtPayer.Text = "";
                }
                // This chained assignment gives the empty string to every field in the chain,
                // right to left.
                txtUtility.SelectedValue = txtNick.Text = txtConsumerNo.Text = txtNumber.Text = txtFirstName.Text = txtLastName.Text = "";
                // Hides the saved-utility label, the rate display and the carrier and product
                // pickers, which only matter after a validation succeeds.
                lblClrUtility.IsVisible = rateStack.IsVisible = txtBranch.IsVisible = txtCity.IsVisible = false;
                stackNewOrAdd.IsVisible = btnValidate.IsVisible = true;
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// async void, so callers cannot await it and exceptions stay in its own catch. txtCity,
        /// the carrier picker, shows a busy state while the request runs.
        /// </summary>
        private async void GetTopupDetails()
        {
            try
            {
                txtCity.Text = "";
                txtCity.IsVisible = true;
                txtCity.IsBusy = true;
                // FirstOrDefault gives null when no payer matches the selected id. The request
                // body below reads it with ?. so a missing payer sends a null paying agent.
                Payer payer = payersList.Where(p => p.payer_id == txtPayer.SelectedValue).FirstOrDefault();
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    var restClient = new RestClient();
                    // The consumer number is the trimmed dialling code followed by the typed
                    // number with every match of rgx removed.
                    string mno = txtNumber.Code.Trim() + rgx.Replace(txtNumber.Text, "");
                    var validBody = new { first_name = txtFirstName.Text.Trim(), last_name = txtLastName.Text.Trim(), payingagent = payer?.payer_id, consumer_number = mno };
                    // The raw reply is parsed into the shared Response shape. A code of 1000
                    // counts as success, and any other code is treated as an error.
                    var response = JsonConvert.DeserializeObject<Response>(await restClient.PostAsync("topup/validate", validBody));
                    txtCity.IsBusy = false;
                    if (response.code == 1000)
                    {
                        if (response.data != null)
                        {
                            // The validation data is kept in topupData for GetTopupProducts and
                            // later steps. Its beneficiary id and calculation mode are also copied
                            // into SendPacket and calcMode.
                            this.topupData = JsonConvert.DeserializeObject<CarrierData>(response.data.ToString());
                            txtSendAmount.Currency = this.topupData.BuyerCurrency;
                            SendPacket.BeneId = this.topupData.beneficiary_id;
                            calcMode = this.topupData.CalcBy;

                            btnValidate.IsVisible = false;
                            // Fills the carrier picker from the returned carriers and preselects
                            // the carrier the server chose for this number.
                            txtCity.ItemsList = this.topupData.Carriers.Select(t => { return new DataItem() { id = t.CarrierId, name = t.CarrierName, icon = t.CarrierUrl }; }).ToList();
                            txtCity.Text = this.topupData.CarrierName;
                            txtRecAmount.IsVisible = true;
                            txtSendAmount.Info = "";
                            txtRecAmount.Info = "";

                            // A ProductType of 1, on the reply or on its first product, takes the
                            // range path: the user types an amount within bounds. Otherwise the
                            // products are offered as a fixed list in txtBranch.
                            if (this.topupData.ProductType == 1 || this.topupData.Products[0].ProductType == 1)
                            {
                                if (this.topupData.Products.Count > 0)
                                {
                                    // Puts the field that matches CalcBy on top before the bounds
                                    // are set.
                                    SwitchAmount(this.topupData.CalcBy);
                                    txtRecAmount.Currency = this.topupData.CurrencyCode;
                                    // 'R' means the amount is entered in the receiving currency.
                                    // The send-side bounds come from dividing by the rate:
                                    // MinAmount 500 at ExchangeRate 250 gives 2.00.
                                    if (this.topupData.CalcBy == 'R')
                                    {
                                        txtRecAmount.Text = this.topupData.Products[0].MinAmount.ToString();
                                        txtRecAmount.IsVisible = true;
                                        txtRecAmount.NoDecimal = !this.topupData.Products[0].IsDecimalAllowed;
                                        // The send field is both shown and editable only when the
                                        // product allows decimal amounts. Otherwise only the
                                        // receive amount is visible.
                                        txtSendAmount.IsVisible = txtSendAmount.Enabled = this.topupData.Products[0].IsDecimalAllowed;
                                        txtRecAmount.MinAmount = Math.Round(this.topupData.Products[0].MinAmount, 2);
                                        txtRecAmount.MaxAmount = Math.Round(this.topupData.Products[0].MaxAmount, 2);
                                        // Shows the allowed range as "min currency - max currency"
                                        // under the receive field.
                                        txtRecAmount.Info = string.Format("{0} {1} - {2} {3}", txtRecAmount.MinAmount, txtRecAmount.Currency, txtRecAmount.MaxAmount, txtRecAmount.Currency);
                                        txtRecAmount.HasExchangeIcon = this.topupData.Products[0].IsDecimalAllowed;
                                        txtSendAmount.MinAmount = Math.Round(this.topupData.Products[0].MinAmount / this.topupData.Products[0].ExchangeRate, 2);
                                        txtSendAmount.MaxAmount = Math.Round(this.topupData.Products[0].MaxAmount / this.topupData.Products[0].ExchangeRate, 2);
                                        txtSendAmount.Info = string.Format("{0} {1} - {2} {3}", txtSendAmount.MinAmount, this.topupData.BuyerCurrency, txtSendAmount.MaxAmount, this.topupData.BuyerCurrency);
                                    }
                                    else
                                    {
                                        // Send mode: the user enters the sender's currency and the
                                        // receive bounds are the send bounds times the rate.
                                        // MinAmount 10 at rate 83.5 gives 835.
                                        txtSendAmount.Text = this.topupData.Products[0].MinAmount.ToString();
                                        txtSendAmount.IsVisible = true;
                                        txtSendAmount.NoDecimal = !this.topupData.Products[0].IsDecimalAllowed;
                                        txtRecAmount.Enabled = this.topupData.Products[0].IsDecimalAllowed;
                                        txtSendAmount.MinAmount = this.topupData.Products[0].MinAmount;
                                        txtSendAmount.MaxAmount = this.topupData.Products[0].MaxAmount;
                                        txtSendAmount.Info = string.Format("{0} {1} - {2} {3}", txtSendAmount.MinAmount, txtSendAmount.Currency, txtSendAmount.MaxAmount, txtSendAmount.Currency);
                                        // These receive bounds are not rounded, unlike the send
                                        // bounds in the 'R' branch.
                                        txtRecAmount.MinAmount = this.topupData.Products[0].MinAmount * this.topupData.Products[0].ExchangeRate;
                                        txtRecAmount.MaxAmount = this.topupData.Products[0].MaxAmount * this.topupData.Products[0].ExchangeRate;
                                        // The receive range hint is shown only when the receive
                                        // field can be edited, and it uses the payer's currency.
                                        if(txtRecAmount.Enabled)
                                        {
                                            txtRecAmount.Info = string.Format("{0} {1} - {2} {3}", txtRecAmount.MinAmount, payer.payer_currency, txtRecAmount.MaxAmount, payer.payer_currency);
                                        }
                                    }
                                    // Returning here skips the shared cleanup after the catch
                                    // block. scroll is therefore not re-enabled on this path, and
                                    // txtCity.IsBusy was already cleared above.
                                    ShowRate();
                                    return;
                                }
                            }
                            // Fixed-amount products: the field limits are lifted and the send
                            // field is hidden. The amount then comes from picking an entry in
                            // txtBranch.
                            txtSendAmount.NoDecimal = false;
                            txtSendAmount.MinAmount = 0;
                            txtSendAmount.MaxAmount = double.MaxValue;
                            txtRecAmount.MinAmount = 0;
                            txtRecAmount.MaxAmount = double.MaxValue;
                            txtSendAmount.IsVisible = false;
                            txtRecAmount.Enabled = false;
                            // In receive mode the receive field is hidden as well, so only the
                            // product list is left for choosing an amount.
                            if (this.topupData.CalcBy == 'R')
                            {
                                txtRecAmount.IsVisible = false;
                            }
                            txtBranch.IsVisible = true;
                            // Products are listed from the smallest amount up. Each label is the
                            // minimum amount plus the receiving currency code in 'R' mode or the
                            // buyer currency otherwise. Each id is built from ProductId and
                            // MinAmount together.
                            txtBranch.ItemsList = this.topupData.Products.OrderBy(p => p.MinAmount).Select(c => new DataItem() { id = c.ProductId + c.MinAmount, name = c.MinAmount + " " + (this.topupData.CalcBy == 'R' ? this.topupData.CurrencyCode : this.topupData.BuyerCurrency) }).ToList();
                        }
                    }
                    else
                    {
                        txtCity.IsVisible = false;
                        bool showAlert = false;
                        // A mobile_number error appears inline under the number field, and no
                        // alert is shown for it.
                        if (response.errors != null && response.errors.ContainsKey("mobile_number"))
                        {
                            txtNumber.ErrorText = response.errors["mobile_number"][0];
                            txtNumber.IsErrorVisible = true;
                            showAlert = true;
                        }
                        if (!showAlert)
                        {
                            // For any other error, the first message of the first error key
                            // replaces the general message in the alert.
                            if (response.errors != null && response.errors.Count() > 0)
                            {
                                response.message = response.errors.Values.First()[0];
                            }
                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                        }
                    }
                }
                else
                {
                    // Android gets a toast for the missing connection and other platforms get a
                    // modal alert. The catch block below follows the same split.
                    if (Device.RuntimePlatform == "Android")
                    {
                        Helpers.Toast.LongMessage(AppResources.msgNoInternet);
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
                    Helpers.Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            // Runs after errors, the no-connection branch and the fixed-amount path. It re-enables
            // scrolling and clears the carrier busy state.
            scroll.IsEnabled = true;
            txtCity.IsBusy = false;
        }

        /// <summary>
        /// Swaps which amount field is primary. The field that gets the exchange icon moves to grid
        /// row 0, aligned to the start, and takes focus; the other moves to row 2.
        /// </summary>
        void SwitchAmount(char CalcType)
        {
            // Each branch runs only when the icon is on the other field, so calling it again with
            // the same mode changes nothing. Characters other than 'R' and 'S' are ignored.
            if(CalcType == 'R' && txtSendAmount.HasExchangeIcon)
            {
                txtSendAmount.FlowDirection = FlowDirection.RightToLeft;
                txtSendAmount.HorizontalTextAlignment = TextAlignment.End;
                txtRecAmount.FlowDirection = FlowDirection.LeftToRight;
                txtRecAmount.HorizontalTextAlignment = TextAlignment.Start;
                txtSendAmount.HasExchangeIcon = false;
                txtRecAmount.HasExchangeIcon = true;
                txtRecAmount.SetValue(Grid.RowProperty, 0);
                txtSendAmount.SetValue(Grid.RowProperty, 2);
                txtRecAmount.SetFocus();
            }
            else if (CalcType == 'S' && txtRecAmount.HasExchangeIcon)
            {
                txtRecAmount.FlowDirection = FlowDirection.RightToLeft;
                txtRecAmount.HorizontalTextAlignment = TextAlignment.End;
                txtSendAmount.FlowDirection = FlowDirection.LeftToRight;
                txtSendAmount.HorizontalTextAlignment = TextAlignment.Start;
                txtRecAmount.HasExchangeIcon = false;
                txtSendAmount.HasExchangeIcon = true;
                txtSendAmount.SetValue(Grid.RowProperty, 0);
                txtRecAmount.SetValue(Grid.RowProperty, 2);
                txtSendAmount.SetFocus();
            }
        }

        /// <summary>
        /// Reloads the product list when the user picks another carrier. It relies on topupData and
        /// its Carriers list from a successful GetTopupDetails.
        /// </summary>
        private async Task GetTopupProducts()
        {
            try
            {
                // Nothing happens when the selected carrier is already the loaded one, so picking
                // the same carrier again sends no request.
                if (txtCity.SelectedValue != topupData.CarrierId)
                {
                    // CarrierId is set to "0" before the request. If the request fails, the stored
                    // id no longer matches any selection, so choosing the same carrier again
                    // retries.
                    topupData.CarrierId = "0";
                    Payer payer = payersList.Where(p => p.payer_id == txtPayer.SelectedValue).FirstOrDefault();
                    // Looks up the chosen carrier to get its id and name, and its ProductType for
                    // the range check below.
                    var carrier = topupData.Carriers.Where(p => p.CarrierId == txtCity.SelectedValue).FirstOrDefault();
                    if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                    {
                        var restClient = new RestClient();
                        // The body sends the payer id with pay_id and the carrier id with
                        // carrier_id.
                        var productBody = new { pay_id = payer.payer_id, carrier_id = carrier.CarrierId };
                        var response = JsonConvert.DeserializeObject<Response>(await restClient.PostAsync("topup/get/products", productBody));
                        if (response.code == 1000)
                        {
                            if (response.data != null)
                            {
                                // calcMode is reset from the mode stored at validation, since the
                                // product reply holds only the product list.
                                calcMode = this.topupData.CalcBy;
                                this.topupData.CarrierId = carrier.CarrierId;
                                this.topupData.CarrierName = carrier.CarrierName;
                                // The carrier id and name are committed only after a successful
                                // reply, and the reply replaces the whole product list.
                                this.topupData.Products = JsonConvert.DeserializeObject<List<TopupProduct>>(response.data.ToString());
                                if (this.topupData.Products != null)
                                {
                                    txtRecAmount.IsVisible = true;
                                    txtSendAmount.Info = "";
                                    txtRecAmount.Info = "";
                                    // Checks the carrier's own ProductType here, not the
                                    // validation-level ProductType, then follows the same range
                                    // logic as GetTopupDetails.
                                    if (carrier.ProductType == 1 || this.topupData.Products[0].ProductType == 1)
                                    {
                                        if (this.topupData.Products.Count > 0)
                                        {
                                            // Puts the field that matches CalcBy on top before the
                                            // bounds are set.
                                            SwitchAmount(this.topupData.CalcBy);
                                            txtRecAmount.Currency = this.topupData.CurrencyCode;
                                            // 'R' mode gets the same range setup as in
                                            // GetTopupDetails: receive bounds rounded to 2 places,
                                            // and send bounds found by dividing by the exchange
                                            // rate.
                                            if (this.topupData.CalcBy == 'R')
                                            {
                                                txtRecAmount.Text = this.topupData.Products[0].MinAmount.ToString();
                                                txtRecAmount.IsVisible = true;
                                                txtRecAmount.NoDecimal = !this.topupData.Products[0].IsDecimalAllowed;
                                                txtSendAmount.IsVisible = txtSendAmount.Enabled = this.topupData.Products[0].IsDecimalAllowed;
                                                txtRecAmount.MinAmount = Math.Round(this.topupData.Products[0].MinAmount, 2);
                                                txtRecAmount.MaxAmount = Math.Round(this.topupData.Products[0].MaxAmount, 2);
                                                txtRecAmount.Info = string.Format("{0} {1} - {2} {3}", txtRecAmount.MinAmount, txtRecAmount.Currency, txtRecAmount.MaxAmount, txtRecAmount.Currency);
                                                txtRecAmount.HasExchangeIcon = this.topupData.Products[0].IsDecimalAllowed;
                                                txtSendAmount.MinAmount = Math.Round(this.topupData.Products[0].MinAmount / this.topupData.Products[0].ExchangeRate, 2);
                                                txtSendAmount.MaxAmount = Math.Round(this.topupData.Products[0].MaxAmount / this.topupData.Products[0].ExchangeRate, 2);
                                                txtSendAmount.Info = string.Format("{0} {1} - {2} {3}", txtSendAmount.MinAmount, this.topupData.BuyerCurrency, txtSendAmount.MaxAmount, this.topupData.BuyerCurrency);
                                            }
                                            else
                                            {
                                                // Send mode: the receive range is the send range
                                                // multiplied by the exchange rate.
                                                txtSendAmount.Text = this.topupData.Products[0].MinAmount.ToString();
                                                txtSendAmount.IsVisible = true;
                                                txtSendAmount.NoDecimal = !this.topupData.Products[0].IsDecimalAllowed;
                                                txtRecAmount.Enabled = this.topupData.Products[0].IsDecimalAllowed;
                                                txtSendAmount.MinAmount = this.topupData.Products[0].MinAmount;
                                                txtSendAmount.MaxAmount = this.topupData.Products[0].MaxAmount;
                                                txtSendAmount.Info = string.Format("{0} {1} - {2} {3}", txtSendAmount.MinAmount, txtSendAmount.Currency, txtSendAmount.MaxAmount, txtSendAmount.Currency);
                                                txtRecAmount.MinAmount = this.topupData.Products[0].MinAmount * this.topupData.Products[0].ExchangeRate;
                                                txtRecAmount.MaxAmount = this.topupData.Products[0].MaxAmount * this.topupData.Products[0].ExchangeRate;
                                                if(txtRecAmount.Enabled)
                                                {
                                                    txtRecAmount.Info = string.Format("{0} {1} - {2} {3}", txtRecAmount.MinAmount, payer.payer_currency, txtRecAmount.MaxAmount, payer.payer_currency);
                                                }
                                            }
                                            // Returning here skips the final scroll re-enable, as
                                            // on the matching path in GetTopupDetails.
                                            ShowRate();
                                            return;
                                        }
                                    }
                                    // Same fixed-amount setup as in GetTopupDetails: limits are
                                    // lifted and the sorted products go into txtBranch.
                                    txtSendAmount.NoDecimal = false;
                                    txtSendAmount.MinAmount = 0;
                                    txtSendAmount.MaxAmount = double.MaxValue;
                                    txtRecAmount.MinAmount = 0;
                                    txtRecAmount.MaxAmount = double.MaxValue;
                                    txtSendAmount.IsVisible = false;
                                    txtRecAmount.Enabled = false;
                                    if (this.topupData.CalcBy == 'R')
                                    {
                                        txtRecAmount.IsVisible = false;
                                    }
                                    txtBranch.IsVisible = true;
                                    txtBranch.ItemsList = this.topupData.Products.OrderBy(p => p.MinAmount).Select(c => new DataItem() { id = c.ProductId+c.MinAmount, name = c.MinAmount + " " + (this.topupData.CalcBy == 'R' ? this.topupData.CurrencyCode : this.topupData.BuyerCurrency) }).ToList();
                                }
                            }
                        }
                        else
                        {
                            // On an error code the carrier text is cleared and the server message
                            // is shown. CarrierId stays "0".
                            txtCity.Text = "";
                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                        }
                        // Shows the carrier picker again after a success or an error reply.
                        txtCity.IsVisible = true;
                    }
                    else
                    {
                        if (Device.RuntimePlatform == "Android")
                        {
                            Helpers.Toast.LongMessage(AppResources.msgNoInternet);
                        }
                        else
                        {
                            await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                        }
                    }
                }
            }
            catch (Exception)
            {
                if (Device.RuntimePlatform == "Android")
                {
                    Helpers.Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            // Re-enables scrolling after errors, unchanged carriers and the fixed-amount path.
            scroll.IsEnabled = true;
        }

        /// <summary>
        /// Returning true consumes the hardware back press and keeps the page open. Returning the
        /// base result lets the normal navigation happen.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                // Scrolling is turned off while the press is handled and turned back on before
                // every return.
                scroll.IsEnabled = false;
                // While the alert overlay is visible, the back press is swallowed and the alert
                // stays open.
                if (alert.IsVisible)
                {
                    scroll.IsEnabled = true;
                    return true;
                }
                // An open discount dialog is closed, and the page itself stays open.
                if (discountDailog.IsVisible)
                {
                    discountDailog.CloseDialog();
                    scroll.IsEnabled = true;
                    return true;
                }
            }
            catch { }
            scroll.IsEnabled = true;
            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// Opens a modal page with the sample bill of the selected biller. The title comes from the
        /// biller name and the text mentions the consumer-number field.
        /// </summary>
        private async void BillExample_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Finds the payer whose name equals the picker text without its " (rate)" suffix.
                // "Water Board (1.5)" with rate 1.5 becomes "Water Board".
                var payer = payersList.Where(p => p.payer_name == txtPayer.Text.Replace(" ("+p.rate.ToString()+")", "")).FirstOrDefault();
                // The title is the text before the first '(' plus the bill-example label. The
                // "{0}" in billInfo is replaced with the consumer-number placeholder.
                await Navigation.PushModalAsync(new BillExamplePage(txtPayer.Text.Split(new char[] { '(' })[0].Trim() + " " + AppResources.billExample, AppResources.billInfo.Replace("{0}", txtConsumerNo.Placeholder), payer.bill_sample_url));
            }
            catch { }
        }

        /// <summary>
        /// async void, so it returns at the first await. The caller cannot wait for the lists to
        /// load.
        /// </summary>
        public async void InitializeReasons()
        {
            // The reasons list is fetched only once per page, while the picker has no items.
            if(txtReasons.ItemsList == null)
                txtReasons.ItemsList = await Utils.GetReasonsList();
            // A null rate or a false flag skips the source-of-income list. When the flag is true,
            // the list is fetched again on every call for the selected payer.
            if (rate?.source_of_funds ?? false)
                txtSOI.ItemsList = await Utils.GetSOIList(txtPayer.SelectedValue);
        }
    }
}
