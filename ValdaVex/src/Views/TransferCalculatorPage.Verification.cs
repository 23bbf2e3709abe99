/*
 * Verifies the selected payout account before a transfer goes ahead, and handles the page's policy
 * links and agreement checkbox. Both verifiers find the payer by the text shown in the payer field
 * and post the account details to that payer's own verification endpoint. They deserialize the
 * reply into a Response and then into an AccountValidation, and ask the user through alerts how to
 * handle a name mismatch or a failed check. Each returns true when the transfer may continue and
 * false to stop it. Accepted warnings are logged through Utils.AddBeneLog, and the cached
 * beneficiary or bank record is updated so the same account is not checked again.
 */
using ValdaVex.Client;
using ValdaVex.Helpers;
using ValdaVex.Models;
using FFImageLoading;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using Plugin.FacebookClient;
using Plugin.FacebookClient.Abstractions;
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    public partial class TransferCalculatorPage : ContentPage
    {
        /// <summary>
        /// Returns true at once when the payer needs no verification or the beneficiary already has
        /// is_verify "t". Otherwise it calls the payer's endpoint. It returns true only after a
        /// successful check or a warning the user accepted. A non-1000 response code, no internet
        /// or any exception falls through to the final return false.
        /// </summary>
        private async Task<bool> VerifyWalletAccount(BeneficiaryData beneData, string beneId)
        {
            try
            {
                // Picks the selected beneficiary out of the cached list by id; FirstOrDefault
                // gives null when no entry matches.
                var bene = beneData.beneficiaries.Where(b => b.beneficiary_id == beneId).FirstOrDefault();
                // The payer field shows "name (rate)", so each candidate's own " (rate)" suffix is
                // stripped before comparing. For example, text "Alpha (1.25)" matches the payer
                // named "Alpha" whose rate is 1.25.
                var payer = payersList.Where(p => p.payer_name == txtPayer.Text.Replace(" (" + p.rate + ")", "")).FirstOrDefault();
                if (payer.account_verification.verification && bene.is_verify != "t")
                {
                    // Without internet access nothing is posted, the user gets a toast or an
                    // alert, and the method returns false.
                    if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                    {
                        loader.IsVisible = true;
                        RestClient client = new RestClient();
                        // The request body carries the payer, the amounts and exchange rate from
                        // the current quote in rate, the beneficiary's wallet details and the
                        // sender from Utils.User. The same object is kept so it can be attached to
                        // a warning log as post_data.
                        var validateReq = new
                        {
                            payer_Id = payer.payer_id,
                            dest_amount = rate?.dest_amount,
                            src_amount = rate?.src_amount,
                            mno = bene.mno,
                            phone = bene.phone,
                            beneficiary_name = bene.name,
                            beneficiary_id = bene?.beneficiary_id,
                            destination_country = txtCountry.Text,
                            sender_name = Utils.User?.name,
                            sender_phone = Utils.User?.phone,
                            exchange_rate = rate?.exchange_rate,
                        };
                        // Each payer supplies its own verification URL, so the endpoint comes from
                        // the payer record rather than a fixed address.
                        var resultB = await client.PostAsync(payer.account_verification.verification_endpoint, validateReq);
                        var restObjB = JsonConvert.DeserializeObject<Response>(resultB);
                        // Only code 1000 is treated as a usable answer; any other code shows the
                        // server's message and ends in false.
                        if (restObjB.code == 1000)
                        {
                            // The data payload is re-serialized with ToString and parsed a second
                            // time, because Response holds it untyped.
                            var accountData = JsonConvert.DeserializeObject<AccountValidation>(restObjB.data.ToString());
                            if (accountData.is_verified)
                            {
                                // The partner reference code from a verified account is kept in
                                // SendPacket for later use; only this wallet path sets it.
                                SendPacket.PartnerRefrenceCode = accountData.partner_reference_code;
                                // A verified account can still carry a different holder name, so
                                // the title is compared with the saved beneficiary name, ignoring
                                // case.
                                if (!accountData.account_title.Equals(validateReq.beneficiary_name, StringComparison.OrdinalIgnoreCase))
                                {
                                    // The accept button replaces the saved name with the account
                                    // title; the cancel button leads to the proceed-anyway flow.
                                    var replace = await DisplayAlert($"{accountData.message_title}", $"{accountData.message_description}", AppResources.replaceName,
                                            AppResources.proceedAnyway);
                                    if (replace)
                                    {
                                        if (bene != null)
                                        {
                                            // The new name is sent to the server first, and the
                                            // local record is changed only if that update
                                            // succeeds.
                                            var resp = await Utils.UpdateBeneName(bene.beneficiary_id, accountData.account_title, "");
                                            if (!resp)
                                            {
                                                await DisplayAlert(AppResources.error, restObjB.message, AppResources.ok);
                                                return false;
                                            }
                                        }
                                        if (bene != null)
                                        {
                                            // The local copy is rebuilt from the account title. A
                                            // one-word title becomes first_name, with last_name
                                            // "NA" and an empty middle name.
                                            bene.first_name = accountData.account_title ?? "";
                                            bene.last_name = "NA";
                                            bene.middle_name = "";

                                            // With spaces, the last word becomes last_name. "John
                                            // Paul Smith" gives last_name "Smith", then first
                                            // "John" and middle "Paul" if the form requires
                                            // middle_name, or first "John Paul" if it does not.
                                            if (accountData.account_title.Trim().Contains(" "))
                                            {
                                                var index = accountData.account_title.LastIndexOf(' ');
                                                bene.last_name = accountData.account_title.Substring(index + 1);
                                                // A middle name is split off only when the
                                                // beneficiary form marks middle_name as required and
                                                // the part before the last space still has a space.
                                                if (beneData.fields.Where(f => f.name == "middle_name").Select(f => f.is_required).FirstOrDefault() && accountData.account_title.Substring(0, index).Trim().Contains(" "))
                                                {
                                                    var name = accountData.account_title.Substring(0, index);
                                                    index = name.LastIndexOf(' ');
                                                    bene.first_name = name.Substring(0, index);
                                                    bene.middle_name = name.Substring(index + 1);
                                                }
                                                else
                                                {
                                                    bene.first_name = accountData.account_title.Substring(0, index);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Proceeding with a mismatched name needs a second
                                        // confirmation; choosing go back returns false.
                                        var agree = await DisplayAlert(AppResources.ackTxt, accountData.warning_message, AppResources.agree, AppResources.goBack);
                                        if (agree)
                                        {
                                            // The log records the alert text and the request that
                                            // was sent. Action code 2002 marks this
                                            // mismatch-accepted case.
                                            var log = new LogWarning
                                            {
                                                response = accountData.message_title + ", " + accountData.message_description,
                                                action_code = "2002",
                                                beneficiary_id = bene?.beneficiary_id,
                                                sender_name = Utils.User?.name,
                                                post_data = validateReq,
                                            };
                                            if (bene != null)
                                            {
                                                Utils.AddBeneLog(log);
                                            }

                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // result stays false when the service does not allow proceeding,
                                // so that branch always ends in false after the alert.
                                bool result = false;
                                // proceed_decision decides whether the failed check offers a
                                // proceed-anyway button or only a cancel button.
                                if (accountData.proceed_decision != false)
                                {
                                    result = await DisplayAlert($"{accountData.message_title}", $"{accountData.message_description}",
                                        AppResources.proceedAnyway, AppResources.cancel);
                                }
                                else
                                {
                                    // This single-button alert only informs the user; it returns
                                    // no choice.
                                    await DisplayAlert($"{accountData.message_title}", $"{accountData.message_description}", AppResources.cancel);
                                }
                                if (result)
                                {
                                    // Proceeding past a failed check also needs the
                                    // acknowledgement prompt, the same as the mismatch case.
                                    result = await DisplayAlert(AppResources.ackTxt, accountData.warning_message, AppResources.agree, AppResources.goBack);
                                    if (result)
                                    {
                                        var log = new LogWarning
                                        {
                                            response = accountData.message_title + ", " + accountData.message_description,
                                            action_code = accountData.service_error ? "2003" : "2004",
                                            beneficiary_id = bene?.beneficiary_id,
                                            sender_name = Utils.User?.name,
                                            post_data = validateReq,
                                        };
                                        if (bene != null)
                                        {
                                            Utils.AddBeneLog(log);
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            // Whatever path reached here, the beneficiary is marked verified so
                            // later calls return true without posting. The picker is then given
                            // the updated data and id.
                            if (bene != null)
                            {
                                bene.is_verify = "t";
                                txtBene.ResetDialog(beneData, beneId);
                            }
                            return true;
                        }
                        else
                        {
                            await DisplayAlert(AppResources.error, restObjB.message, AppResources.ok);
                        }
                    }
                    else
                    {
                        // On Android the offline notice is a toast; other platforms get a modal
                        // alert.
                        if (Device.RuntimePlatform == "Android")
                        {
                            Toast.LongMessage(AppResources.msgNoInternet);
                        }
                        else
                        {
                            await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet,
                                AppResources.ok);
                        }
                    }

                }
                else
                {
                    return true;
                }

            }
            catch
            {
                // Any exception in the flow, including a failed parse or a missing field, is shown
                // as a generic error and ends in false.
                if (Device.RuntimePlatform == "Android")
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }

            return false;
        }
        /// <summary>
        /// Bank counterpart of VerifyWalletAccount. It skips the check when the payer does not
        /// require verification or the bank record already has account_verification set to true.
        /// The outcome rules match the wallet flow: true to continue, false on refusal, error, no
        /// internet or exception.
        /// </summary>
        private async Task<bool> VerifyBankAccount(BankData bankData, string bankId)
        {
            try
            {
                var payer = payersList.Where(p => p.payer_name == txtPayer.Text.Replace(" (" + p.rate + ")", "")).FirstOrDefault();
                // The bank is found by id in the cached bank list; FirstOrDefault gives null when
                // nothing matches.
                var bank = bankData.beneficiary_banks.Where(b => b.beneficiary_bank_id == bankId).FirstOrDefault();
                if (payer.account_verification.verification)
                {
                    // account_verification on the bank is nullable here: null or false both
                    // trigger a check, and only true skips it.
                    if (bank.account_verification != true)
                    {
                        if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                        {
                            loader.IsVisible = true;
                            RestClient client = new RestClient();
                            // Only the payer, bank name, account number and the name shown in the
                            // beneficiary field are sent.
                            var bankRequest = new
                            {
                                payer_Id = payer.payer_id,
                                bank_name = bank.name,
                                account_no = bank.account,
                                beneficiary_name = txtBene.Text,
                            };
                            var resultB = await client.PostAsync(payer.account_verification.verification_endpoint, bankRequest);
                            var restObj = JsonConvert.DeserializeObject<Response>(resultB);
                            if (restObj.code == 1000)
                            {
                                var accountData = JsonConvert.DeserializeObject<AccountValidation>(restObj.data.ToString());
                                if (accountData.is_verified)
                                {
                                    // Here the title is trimmed before comparing, and it is
                                    // compared with the beneficiary field's text rather than a
                                    // stored name.
                                    if (!accountData.account_title.Trim().Equals(bankRequest.beneficiary_name, StringComparison.OrdinalIgnoreCase))
                                    {
                                        var replace = await DisplayAlert($"{accountData.message_title}", $"{accountData.message_description}", AppResources.replaceName,
                                            AppResources.proceedAnyway);
                                        if (replace)
                                        {
                                            // The beneficiary data is read back from the picker,
                                            // because this method receives only the bank data.
                                            var beneData = (BeneficiaryData)txtBene.GetData;
                                            var bene = beneData.beneficiaries.Where(b => b.beneficiary_id == txtBene.SelectedId).FirstOrDefault();
                                            // The server-side rename happens before any local
                                            // change; a failed update stops the flow with false.
                                            var resp = await Utils.UpdateBeneName(bene.beneficiary_id, accountData.account_title, "");
                                            if (!resp)
                                            {
                                                await DisplayAlert(AppResources.error, restObj.message, AppResources.ok);
                                                return false;
                                            }
                                            if (bene != null)
                                            {
                                                // Same name split as the wallet flow: the last word
                                                // becomes last_name, and a middle name is taken only
                                                // when the form requires it.
                                                bene.first_name = accountData.account_title;
                                                bene.last_name = "NA";
                                                if (accountData.account_title.Trim().Contains(" "))
                                                {
                                                    var index = accountData.account_title.LastIndexOf(' ');
                                                    bene.last_name = accountData.account_title.Substring(index + 1);
                                                    if (beneData.fields.Where(f => f.name == "middle_name").Select(f => f.is_required).FirstOrDefault() && accountData.account_title.Substring(0, index).Trim().Contains(" "))
                                                    {
                                                        var name = accountData.account_title.Substring(0, index);
                                                        index = name.LastIndexOf(' ');
                                                        bene.first_name = name.Substring(0, index);
                                                        bene.middle_name = name.Substring(index + 1);
                                                    }
                                                    else
                                                    {
                                                        bene.first_name = accountData.account_title.Substring(0, index);
                                                    }
                                                }
                                                // The beneficiary picker is refreshed with the
                                                // renamed record so the new name shows at once.
                                                txtBene.ResetDialog(beneData, bene.beneficiary_id);
                                            }
                                        }
                                        else
                                        {
                                            var agree = await DisplayAlert(AppResources.ackTxt, accountData.warning_message, AppResources.agree, AppResources.goBack);
                                            if (agree)
                                            {
                                                // The log uses the picker's selected id as the
                                                // beneficiary id, since no beneficiary record is
                                                // looked up on this branch.
                                                Utils.AddBeneLog(new LogWarning
                                                {
                                                    response = accountData.message_title + ", " + accountData.message_description,
                                                    action_code = "2002",
                                                    beneficiary_id = txtBene.SelectedId,
                                                    sender_name = Utils.User?.name,
                                                    post_data = bankRequest,
                                                });
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    bool result = false;
                                    // A false proceed_decision gives an information-only alert,
                                    // after which the method returns false.
                                    if (accountData.proceed_decision != false)
                                    {
                                        result = await DisplayAlert($"{accountData.message_title}", $"{accountData.message_description}",
                                            AppResources.proceedAnyway, AppResources.cancel);
                                    }
                                    else
                                    {
                                        await DisplayAlert($"{accountData.message_title}", $"{accountData.message_description}", AppResources.cancel);
                                    }
                                    if (result)
                                    {
                                        result = await DisplayAlert(AppResources.ackTxt, accountData.warning_message, AppResources.agree, AppResources.goBack);
                                        if (result)
                                        {
                                            // As in the wallet flow, 2003 marks a service error
                                            // and 2004 a failed check the user chose to ignore.
                                            Utils.AddBeneLog(new LogWarning
                                            {
                                                response = accountData.message_title + ", " + accountData.message_description,
                                                action_code = accountData.service_error ? "2003" : "2004",
                                                beneficiary_id = txtBene.SelectedId,
                                                sender_name = Utils.User?.name,
                                                post_data = bankRequest,
                                            });
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }

                                if (bank != null)
                                {
                                    // The bank is marked verified only when there was no service
                                    // error, so an account accepted despite a service error is
                                    // checked again next time.
                                    bank.account_verification = !accountData.service_error;
                                    // The bank picker gets the updated list and the same id so the
                                    // stored flag is kept.
                                    txtBank.ResetDialog(bankData, bankId);
                                }
                                return true;
                            }
                            else
                            {
                                await DisplayAlert(AppResources.error, restObj.message, AppResources.ok);
                            }
                        }
                        else
                        {
                            // Same offline handling as the wallet flow: a toast on Android and an
                            // alert elsewhere, then false.
                            if (Device.RuntimePlatform == "Android")
                            {
                                Toast.LongMessage(AppResources.msgNoInternet);
                            }
                            else
                            {
                                await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet,
                                    AppResources.ok);
                            }
                        }

                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }

            }
            catch
            {
                // Exceptions show the generic error message and fall through to the return false
                // below.
                if (Device.RuntimePlatform == "Android")
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            return false;
        }
        /// <summary>
        /// Opens the privacy policy page in a web view when online. The page is disabled during
        /// navigation so repeated taps cannot push it twice.
        /// </summary>
        private async void Privacy_Tapped(object sender, EventArgs e)
        {
            try
            {
                // An App Center analytics event is recorded for every tap, even when the device is
                // offline.
                Analytics.TrackEvent("Trx Calculator - Privacy Policy Button Clicked");
                IsEnabled = false;
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    await Navigation.PushAsync(new WebViewPage()
                    {
                        PageTitle = AppResources.privacyPolicy
                    });
                }
                else
                {
                    if (Device.RuntimePlatform == "Android")
                    {
                        Toast.LongMessage(AppResources.msgNoInternet);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet,
                            AppResources.ok);
                    }
                }

            }
            catch { }
            // The page is enabled again after success, after the offline message, and after any
            // exception swallowed by the empty catch.
            IsEnabled = true;
        }

        /// <summary>
        /// Same flow as Privacy_Tapped, but the web view is titled with the terms and conditions
        /// text.
        /// </summary>
        private async void TermsandConditions_Tapped(object sender, EventArgs e)
        {
            try
            {
                Analytics.TrackEvent("Trx Calculator - Terms and Conditions Button Clicked");
                IsEnabled = false;
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    await Navigation.PushAsync(new WebViewPage()
                    {
                        PageTitle = AppResources.termsandConditions
                    });
                }
                else
                {
                    if (Device.RuntimePlatform == "Android")
                    {
                        Toast.LongMessage(AppResources.msgNoInternet);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet,
                            AppResources.ok);
                    }
                }

            }
            catch { }
            // Runs on every path, because the empty catch above lets control reach this line.
            IsEnabled = true;
        }

        /// <summary>
        /// Next is enabled only while the agreement box is checked; when unchecked, opacity 0.65
        /// makes the button look inactive.
        /// </summary>
        private void cbAgree_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            btnNext.IsEnabled = cbAgree.IsChecked;
            btnNext.Opacity = cbAgree.IsChecked ? 1 : .65;
        }
    }
}
