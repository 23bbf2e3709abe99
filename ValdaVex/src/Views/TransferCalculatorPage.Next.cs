/*
 * Holds the transfer calculator's tap handlers: the Next button, the icon that swaps focus between
 * the two amount boxes, and the links that switch between a promo code and wallet credit. Next
 * first makes sure a quote exists and any typed discount has been applied, then copies the quote
 * and the chosen payer into SendPacket. It then picks the follow-on page from the payout method,
 * from NewFlow and from the user's qualification. The handlers share the HandlerAlreadyRunning
 * counter, which blocks overlapping taps, and they disable scroll and show the loader while work
 * runs, restoring both before they end.
 */
using System;
using System.Linq;
using ValdaVex.Helpers;
using ValdaVex.Models;
using ValdaVex.ViewModels;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using PhoneNumbers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    public partial class TransferCalculatorPage : ContentPage
    {
        async void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Post-increment: the first tap reads 0, leaves the counter at 1 and carries on,
                // while a tap during the animations reads 1 or more and returns. That early return
                // skips the reset at the end, so only the handler that took the guard releases it.
                if (HandlerAlreadyRunning++ > 0)
                {
                    return;
                }
                // Scrolling stays off until one of the exits below turns it back on.
                scroll.IsEnabled = false;
                await btnNext.ScaleTo(1.02, 250, Easing.SinIn);
                await btnNext.ScaleTo(1, 250, Easing.SinIn);

                // Both amount boxes must be valid before anything else is checked; if either
                // fails, the handler goes straight to the reset at the end.
                if (txtSendAmount.IsValid() && txtRecAmount.IsValid())
                {
                    // With no quote yet, or with a credit or coupon typed while the button still
                    // reads apply, this tap only runs ApplyDiscount. For example, a user who types
                    // a coupon and taps Next without applying it must tap Next again to move on.
                    if (rate == null || ((!string.IsNullOrWhiteSpace(txtCredit.Text) || !string.IsNullOrWhiteSpace(txtCoupen.Text)) && btnApply.Text.Equals(AppResources.apply)))
                    {
                        scroll.IsEnabled = true;
                        ApplyDiscount();
                    }
                    else
                    {
                        // The beneficiary, bank, pay-in method, reason and source-of-funds fields
                        // must all be valid; otherwise nothing happens beyond the final reset.
                        if (txtBene.IsValid() && txtBank.IsValid() && txtPayinMethod.IsValid() && txtReasons.IsValid() && txtSOI.IsValid())
                        {
                            loader.IsVisible = true;

                            // The wallet offer is shown only when the quote carries a non-blank
                            // message and the compliance note flag is not set.
                            if (!string.IsNullOrWhiteSpace(rate.wallet_packet?.wallet_message) && !Utils.IsReadCompNote)
                            {
                                // The dialog returns the text of the chosen button, which is
                                // compared with the resource strings below.
                                var btn = await alert.Display(AppResources.congratulation, rate.wallet_packet?.wallet_message, AppResources.applyCredit, AppResources.skip);
                                if (btn.Equals(AppResources.applyCredit))
                                {
                                    // If any step in this block throws, the empty catch lets the
                                    // flow go on to the payer lookup, just as if Skip had been
                                    // chosen.
                                    try
                                    {
                                        // The offered amount becomes the available balance, so the
                                        // credit entry starts out limited to what the quote
                                        // granted.
                                        BalanceData = new WalletBalance
                                        {
                                            description = "",
                                            total_balance = rate.wallet_packet.wallet_applied_amount,
                                            wallet_promotion = false
                                        };

                                        // A null balance shows as "0".
                                        txtCredit.Total = (BalanceData.total_balance ?? 0).ToString();
                                        txtCoupen.Text = "";
                                        txtCredit.IsVisible = true;
                                        txtCoupen.IsVisible = false;
                                        txtCredit.Text = rate.wallet_packet.wallet_applied_amount.ToString();
                                        // After the credit is applied the handler resets itself
                                        // and returns, so the user sees the updated figures and
                                        // must tap Next again to go on.
                                        ApplyDiscount();
                                        HandlerAlreadyRunning = 0;
                                        scroll.IsEnabled = true;
                                        loader.IsVisible = false;
                                        return;
                                    }
                                    catch
                                    {

                                    }
                                }
                                else if (!btn.Equals(AppResources.skip))
                                {
                                    scroll.IsEnabled = true;
                                    loader.IsVisible = false;
                                    HandlerAlreadyRunning = 0;
                                    return;
                                }
                            }


                            // The payer box shows the name followed by " (rate)", so that suffix
                            // is removed before comparing names. For example, "X (3.5)" matches a
                            // payer named "X" whose rate is 3.5.
                            var payer = payersList.Where(p => p.payer_name == txtPayer.Text
                            .Replace(" (" + p.rate.ToString() + ")", ""))?.FirstOrDefault();

                            // Cash and home-delivery payers with no station take the station
                            // picked in the branch box. This changes the payersList entry itself,
                            // so the station stays on it for later taps.
                            if (new string[] { "cash", "home delivery" }.Contains(txtPayoutMethod.Text.ToLower()) && payer.station_id == null)
                            {
                                var station = stationsList.Where(p => p.station_name == txtBranch.Text)?.FirstOrDefault();
                                payer.station_id = station.station_id;
                                payer.station_name = station.station_name;
                                payer.station_address = station.station_address;
                            }

                            // Amounts, fees and rate come from the server quote in rate rather
                            // than from the text boxes, so the packet matches the figures that
                            // were quoted.
                            SendPacket.SendAmount = rate.src_amount;
                            SendPacket.RecAmount = rate.dest_amount;
                            SendPacket.RecCurrency = payer.payer_currency;
                            SendPacket.RecCountry = txtCountry.Text;
                            SendPacket.RecCountryCode = txtCountry.SelectedValue;
                            SendPacket.ReqSOI = rate.source_of_funds;
                            SendPacket.RecMethod = payer.payer_method;
                            SendPacket.PayerId = payer.payer_id;
                            SendPacket.IsValidate = payer.account_verification.verification;
                            SendPacket.ValidationURL = payer.account_verification.verification_endpoint;
                            SendPacket.ExchangeRate = rate.exchange_rate;
                            SendPacket.StationId = payer.station_id;
                            SendPacket.StationAddress = payer.station_address;
                            SendPacket.TransferFee = rate.transfer_fee;
                            SendPacket.GatewayFee = rate.payment_gateway_fee;
                            SendPacket.TotalDue = rate.total_due;
                            SendPacket.CalculationMode = calcMode;
                            SendPacket.PromotionID = rate.promotion_id;
                            SendPacket.CouponCode = txtCoupen.Text;
                            SendPacket.WallletAmount = txtCredit.Text;
                            // Stays null unless the old-flow branches below assign a page.
                            Page next = null;

                            // Bill payment, mobile topup and wallet payouts go to a consumer
                            // account rather than to a beneficiary. For these, StationAddress is
                            // replaced with the payer text and the shared-message id starts from
                            // ConsumerNo.
                            if (new[] { "bill payment", "mobile topup", "au wallet" }.Contains(SendPacket.RecMethod.ToLower()))
                            {
                                SendPacket.ConsumerNick = txtNick.Text;
                                SendPacket.StationAddress = txtPayer.Text;
                                string type = "", id = SendPacket.ConsumerNo;

                                if (new[] { "mobile topup" }.Contains(SendPacket.RecMethod.ToLower()))
                                {
                                    // The carrier is found by the id selected in the city box.
                                    var carrier = topupData.Carriers
                                        .Where(c => c.CarrierId == txtCity.SelectedValue)?.FirstOrDefault();

                                    // With ProductType 1 the first product is used. Otherwise the
                                    // branch value is matched against ProductId joined with
                                    // MinAmount as text, so product "P1" with MinAmount 10 matches
                                    // "P110".
                                    if (carrier.ProductType == 1)
                                    {
                                        SendPacket.PartnerRefrenceCode = topupData.Products[0].ProductId;
                                    }
                                    else
                                    {
                                        SendPacket.PartnerRefrenceCode = topupData.Products
                                        .Where(p => p.ProductId + p.MinAmount.ToString() == txtBranch.SelectedValue)
                                        .Select(p => p.ProductId)?.FirstOrDefault();
                                    }
                                    SendPacket.CarrierName = txtCity.Text;
                                }
                                else if (new[] { "au wallet" }.Contains(SendPacket.RecMethod.ToLower()))
                                {
                                    // The chained assignment sets both the wallet id and the local
                                    // id used in the shared message.
                                    SendPacket.WallletId = id = txtConsumerNo.Text;
                                }
                                else
                                {
                                    // For bill payments the type is the name of the selected
                                    // payer, or "" when no payer id matches.
                                    type = payersList.Where(p => p.payer_id == txtPayer.SelectedValue)
                                        .Select(p => p.payer_name)?.FirstOrDefault() ?? "";
                                }

                                // Old flow: the three checks cover every mix of profile, address
                                // and document results, so next is always set here. A missing
                                // document sends the user through AddNewDocumentPage, followed by
                                // either payment or sender details.
                                if (!NewFlow)
                                {
                                    var response = await Utils.GetUserQualification();
                                    if (response.valid_profile && response.valid_address && response.valid_document)
                                    {
                                        next = new PaymentMethodPage { SendPacket = SendPacket };
                                    }
                                    else if (!response.valid_document)
                                    {
                                        if (response.valid_profile && response.valid_address)
                                        {
                                            next = new AddNewDocumentPage { OnlyPrimary = true, NextPage = new PaymentMethodPage { SendPacket = SendPacket }, SendPacket = SendPacket };
                                        }
                                        else
                                        {
                                            next = new AddNewDocumentPage { OnlyPrimary = true, NextPage = new SenderInformationPage { SendPacket = SendPacket }, SendPacket = SendPacket };
                                        }
                                    }
                                    else if (!response.valid_profile || !response.valid_address)
                                    {
                                        next = new SenderInformationPage { SendPacket = SendPacket };
                                    }
                                }

                                // The phone part is the trimmed dialling code followed by the
                                // number with rgx matches removed.
                                SendPacket.MessageToShare = Utils.GetMessage(SendPacket.RecMethod, lblConsumerName.Text, SendPacket.RecAmount, SendPacket.RecCurrency, "", "", "", this.txtNumber.Code.Trim() + rgx.Replace(this.txtNumber.Text, ""), type, this.txtCity.Text, id);
                            }
                            else
                            {
                                // Non-consumer methods send no consumer number.
                                SendPacket.ConsumerNo = null;
                                if (!NewFlow)
                                {
                                    // Old flow: receiver details are collected on the next page.
                                    var receiverInformation = new ReceiverInformation { SendPacket = SendPacket };
                                    next = receiverInformation;
                                }
                                else
                                {
                                    // New flow: the ids and share message come straight from the
                                    // beneficiary and bank chosen on this page.
                                    SendPacket.BeneId = txtBene.SelectedId;
                                    SendPacket.BankId = txtBank.SelectedId;
                                    var selectedBen = (Beneficiary)txtBene.SelectedItem;
                                    string bank = "";
                                    string id = "";

                                    // For bank payouts the account number is used, falling back to
                                    // the IBAN when the account is blank. For other methods the
                                    // bank and id stay "".
                                    if (this.SendPacket.RecMethod.Equals("bank", StringComparison.OrdinalIgnoreCase))
                                    {
                                        var selectedBank = (Bank)txtBank.SelectedItem;

                                        bank = selectedBank.name;

                                        if (!string.IsNullOrWhiteSpace(selectedBank.account))
                                        {
                                            id = selectedBank.account;
                                        }
                                        else
                                        {
                                            id = selectedBank.iban;
                                        }
                                    }
                                    SendPacket.MessageToShare = Utils.GetMessage(SendPacket.RecMethod, txtBene.Text, SendPacket.RecAmount, SendPacket.RecCurrency,
                            bank, id, selectedBen.mno_name, selectedBen.phone, "", "", "", SendPacket.StationAddress);
                                }
                            }

                            // Navigation happens only when the nickname box is valid; otherwise
                            // the handler just resets.
                            if (txtNick.IsValid())
                            {
                                if (!NewFlow)
                                {
                                    // Any rules status other than 1000 routes through
                                    // AttachDocuments with next as its follow-on page, and its
                                    // buttons are hidden when rules.restrict is set.
                                    if (rate.rules.status != 1000)
                                    {
                                        await Navigation.PushAsync(new AttachDocuments(rate.rules.message.HtmlToPlainText())
                                        {
                                            PageTitle = rate.rules.compliance_error_title,
                                            Logo = rate.rules.compliance_error_logo,
                                            NextPage = next,
                                            ShowBtns = !rate.rules.restrict
                                        });
                                    }
                                    else
                                    {
                                        await Navigation.PushAsync(next);
                                    }
                                }
                                else
                                {
                                    // The new flow also needs phone verification and re-checks
                                    // qualification even after the earlier check in the consumer
                                    // branch.
                                    var response = await Utils.GetUserQualification();
                                    if (response.valid_profile && response.valid_address && response.valid_document && response.phone_verification_decision)
                                    {
                                        // With the compliance note unread, the compliance page
                                        // opens with no follow-on page.
                                        if (rate.rules.status != 1000 && !Utils.IsReadCompNote)
                                        {
                                            await Navigation.PushAsync(new AttachDocuments(rate.rules.message.HtmlToPlainText())
                                            {
                                                PageTitle = rate.rules.compliance_error_title,
                                                Logo = rate.rules.compliance_error_logo,
                                                NextPage = null,
                                                ShowBtns = !rate.rules.restrict
                                            });
                                        }
                                        else if(rate?.rules?.restrict == true)
                                        {

                                        }
                                        else
                                        {
                                            // The return skips the reset at the end of the
                                            // handler.
                                            SendPayment();
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        // The first failing check picks the page: document, then
                                        // profile or address, then phone.
                                        if (!response.valid_document)
                                        {
                                            if (!response.valid_profile || !response.valid_address)
                                            {
                                                await Navigation.PushAsync(new AddNewDocumentPage
                                                {
                                                    OnlyPrimary = true,
                                                    NextPage = new SenderInformationPage
                                                    {
                                                        SendPacket = SendPacket,
                                                        IsClose = true
                                                    },
                                                    SendPacket = SendPacket
                                                });
                                            }
                                            else
                                            {
                                                // When only the phone is unverified, the document
                                                // page leads on to ChangeNumberPage.
                                                if (!response.phone_verification_decision)
                                                {
                                                    await Navigation.PushAsync(new AddNewDocumentPage
                                                    {
                                                        OnlyPrimary = true,
                                                        NextPage = new ChangeNumberPage
                                                        {
                                                            IsNewNumber = true,
                                                            NextPage = new Page(),
                                                            IsClose = true
                                                        }
                                                    });
                                                }
                                                else
                                                {
                                                    await Navigation.PushAsync(new AddNewDocumentPage
                                                    {
                                                        OnlyPrimary = true
                                                    });
                                                }
                                            }
                                        }
                                        else if (!response.valid_profile || !response.valid_address)
                                        {
                                            await Navigation.PushAsync(new SenderInformationPage
                                            {
                                                SendPacket = SendPacket,
                                                IsClose = true
                                            });
                                        }
                                        else if (!response.phone_verification_decision)
                                        {
                                            // Profile, address and document are all valid here, so
                                            // only the phone number is left to verify.
                                            await Navigation.PushAsync(new ChangeNumberPage
                                            {
                                                IsNewNumber = true,
                                                NextPage = new Page(),
                                                IsClose = true
                                            });
                                        }

                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch
            {

            }
            // Reached after normal completion and after any exception caught above, so the guard,
            // scrolling and loader are restored in both cases.
            HandlerAlreadyRunning = 0;
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        /// <summary>
        /// Moves focus between the send and receive boxes. The guard blocks overlapping taps during
        /// the scale animation; a tap that takes it releases it in finally.
        /// </summary>
        async void NextIcon_Clicked(System.Object sender, System.EventArgs e)
        {
            // This only checks the counter without taking it, and it returns outside the try, so
            // the finally block does not clear a guard held by another handler.
            if (HandlerAlreadyRunning > 0)
            {
                return;
            }
            try
            {
                HandlerAlreadyRunning++;
                // A sender that is not an SvgCachedImage throws here; the catch handles it and
                // finally still releases the guard.
                var img = (SvgCachedImage)sender;
                await img.ScaleTo(1.2, 250, Easing.SinIn);
                await img.ScaleTo(1, 250, Easing.SinIn);

                // Focus is read after the animation, so it reflects whichever box is focused at
                // that moment.
                var isSend = txtSendAmount.IsFocused;

                if (isSend)
                    txtRecAmount.Focus();
                else
                    txtSendAmount.Focus();
            }
            catch
            {

            }
            finally
            {
                HandlerAlreadyRunning = 0;
            }
        }

        /// <summary>
        /// Toggles the promo code entry. Hiding it clears the code, so a hidden code is never sent.
        /// Both branches hide the credit entry, so only one of the two entries is shown at a time;
        /// showing the code clears the credit amount, which is then hidden.
        /// </summary>
        async void CouponLink_Tapped(System.Object sender, System.EventArgs e)
        {
            try
            {
                // A sender that is not a Label throws here, and the tap then does nothing.
                var img = (Label)sender;
                await img.ScaleTo(1.2, 250, Easing.SinIn);
                await img.ScaleTo(1, 250, Easing.SinIn);

                if (txtCoupen.IsVisible)
                {
                    txtCoupen.Text = "";
                    txtCredit.IsVisible = false;
                    txtCoupen.IsVisible = false;
                    // Both branches set the label to the promo prompt.
                    lblCreditAmount.Text = AppResources.applyPromoCode;
                }
                else
                {
                    txtCredit.Text = "";
                    txtCredit.IsVisible = false;
                    txtCoupen.IsVisible = true;
                    lblCreditAmount.Text = AppResources.applyPromoCode;
                }

                // The apply button is shown after either toggle, so a newly typed code or amount
                // can be applied.
                lblCreditAmount.FontSize = 14;
                btnApply.IsVisible = true;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Toggles the wallet credit entry. Hiding it clears the amount, and the promo entry is
        /// always hidden, so credit and promo code are never shown together; showing the credit
        /// clears the promo code, which is then hidden.
        /// </summary>
        async void CreditLink_Tapped(System.Object sender, System.EventArgs e)
        {
            try
            {
                // As in the coupon handler, the cast needs a Label sender, or the catch ends the
                // tap.
                var img = (Label)sender;
                await img.ScaleTo(1.2, 250, Easing.SinIn);
                await img.ScaleTo(1, 250, Easing.SinIn);

                if (txtCredit.IsVisible)
                {
                    txtCredit.Text = "";
                    txtCredit.IsVisible = false;
                    txtCoupen.IsVisible = false;
                    // Hiding the credit entry resets the label to the promo prompt.
                    lblCreditAmount.Text = AppResources.applyPromoCode;
                }
                else
                {
                    txtCoupen.Text = "";
                    txtCredit.IsVisible = true;
                    txtCoupen.IsVisible = false;
                    // The label now names the credit, matching the entry that is visible.
                    lblCreditAmount.Text = AppResources.applyCredit;
                }

                lblCreditAmount.FontSize = 14;
                // The apply button is shown in both branches.
                btnApply.IsVisible = true;
            }
            catch
            {

            }
        }
    }
}
