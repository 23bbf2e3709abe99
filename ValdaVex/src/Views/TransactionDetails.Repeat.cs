/*
 * Reuses a past transfer when its Reuse button is pressed, on the partial TransactionDetails page.
 * The page asks GetReuseTransaction for a reuse record by transaction code, then copies it into a
 * SendDataPacket. The user's qualification flags then decide which page is pushed next: the reuse
 * page, the transfer calculator, or a chain of profile, document and phone steps that ends at the
 * reuse page. The loader and the scroll lock wrap the whole sequence and are reset once it
 * finishes.
 */
using System;
using Xamarin.Forms;
using ValdaVex.Models;
using ValdaVex.Helpers;
using ValdaVex.Controls;
using System.Net.Http;
using System.Net.Http.Headers;
using Microsoft.AppCenter.Analytics;
using Xamarin.Essentials;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Plugin.FilePicker;
using PhoneNumbers;
using Plugin.Media;
using Plugin.GoogleClient;
using Plugin.Media.Abstractions;
using Xamarin.Forms.Extended;
using Xamarin.Forms.Skeleton;

namespace ValdaVex.Views
{
    public partial class TransactionDetails : ContentPage
    {
        /// <summary>
        /// The handler is async void because it is an event handler, so callers cannot await it;
        /// any exception is caught inside.
        /// </summary>
        public async void ReuseButton_Clicked(object sender, EventArgs e)
        {
            
            try
            {
                Analytics.TrackEvent("Reuse Transaction Button Clicked");

                // Showing the loader and disabling scroll here blocks further taps until the
                // handler reaches the reset at the end.
                loader.IsVisible = true;
                scroll.IsEnabled = false;
                // Only an account whose status is true may reuse a transfer; a user with a null
                // account gets no alert at all.
                if(Utils.User != null && Utils.User?.account?.status == true)
                {
                    // If the reuse lookup returns null, nothing is pushed and the handler just
                    // falls through to the reset.
                    var reusePage = await GetReuseTransaction(Transaction.transaction_code);

                    if (reusePage != null)
                    {
                        SendDataPacket sendData = new SendDataPacket();

                        sendData.RecCountry = reusePage.receiving_country;
                        sendData.SendAmount = reusePage.send_amount;
                        sendData.RecAmount = reusePage.receive_amount;
                        // The receiving method, station address and destination currency come from
                        // the displayed Transaction, not from the reuse record; the rest come from
                        // the reuse record.
                        sendData.RecMethod = Transaction.receiving_method;
                        sendData.StationId = reusePage.station_id;
                        sendData.PayerId = reusePage.payer_id;
                        sendData.BeneId = reusePage.beneficiary_id;
                        sendData.BankId = reusePage.bank_id;
                        sendData.CalculationMode = reusePage.calculation_mode;
                        sendData.CityId = reusePage.city_id;
                        sendData.PayinMethodId = reusePage.sending_method;
                        sendData.Reason = reusePage.sending_reason;
                        sendData.UtilitiyId = reusePage.utility_id;
                        sendData.StationAddress = Transaction.station_address;
                        sendData.RecCurrency = Transaction.dest_currency;

                        // When reuse_flag is false the flow skips all qualification checks and
                        // goes straight to the calculator with the prefilled packet.
                        if (reusePage.reuse_flag)
                        {
                            var reuseTrxPage = new ReuseTrxPage()
                            {
                                SendPacket = sendData
                            };

                            // ReuseInfo carries display details such as beneficiary, bank and
                            // wallet, taken from the shown transaction for the reuse page.
                            var reuseInfo = new ReuseInfo();

                            reuseInfo.BeneName = Transaction.beneficiary_name;
                            reuseInfo.PayinMethod = Transaction.sending_method;
                            reuseInfo.BankName = Transaction.beneficiary_bank_name;
                            reuseInfo.AccountNumber = Transaction.beneficiary_bank_account;
                            reuseInfo.WalletMNO = Transaction.mno_name;
                            reuseInfo.WalletNumber = Transaction.beneficiary_phone;
                            reuseInfo.ConsumerId = Transaction.consumer_id;

                            reuseTrxPage.ReusePacket = reuseInfo;

                            Qualify userQualification = await Utils.GetUserQualification();

                            // Only when all four flags are true does the user land directly on the
                            // reuse page.
                            if (userQualification != null && userQualification.valid_profile && userQualification.valid_address && userQualification.valid_document && userQualification.phone_verification_decision)
                            {
                                await Navigation.PushAsync(reuseTrxPage);
                            }
                            else if (userQualification == null)
                            {
                                // A null qualification result falls back to the calculator rather
                                // than the reuse page.
                                await Navigation.PushAsync(new TransferCalculatorPage
                                {
                                    SendPacket = sendData,
                                    WalletNo = Transaction.consumer_id
                                });
                            }
                            else if (!userQualification.valid_document)
                            {
                                // With no valid document, the document page always comes first. A
                                // missing profile or address then chains SenderInformationPage
                                // before the reuse page.
                                if (!userQualification.valid_profile || !userQualification.valid_address)
                                {
                                    await Navigation.PushAsync(new AddNewDocumentPage
                                    {
                                        OnlyPrimary = true,
                                        NextPage = new SenderInformationPage
                                        {
                                            SendPacket=sendData,
                                            NextPage=reuseTrxPage
                                        }
                                    }); 
                                }
                                else
                                {
                                    // The phone step is only added when the profile and address
                                    // are already valid; in the branch above, no ChangeNumberPage
                                    // is chained.
                                    if (!userQualification.phone_verification_decision)
                                    {
                                        await Navigation.PushAsync(new AddNewDocumentPage
                                        {
                                            OnlyPrimary = true,
                                            NextPage = new ChangeNumberPage
                                            {
                                                IsNewNumber = true,
                                                NextPage = reuseTrxPage
                                            }
                                        });
                                    }
                                    else
                                    {
                                        // Only the document is missing, so the document page leads
                                        // straight to the reuse page.
                                        await Navigation.PushAsync(new AddNewDocumentPage
                                        {
                                            OnlyPrimary = true,
                                            NextPage = reuseTrxPage
                                        });
                                    }
                                }
                            }
                            else
                            {
                                // In this branch the document is valid but at least one other flag
                                // is false. Profile or address problems are handled first, before
                                // any phone check.
                                if(!userQualification.valid_profile || !userQualification.valid_address)
                                {
                                    await Navigation.PushAsync(new SenderInformationPage
                                    {
                                        SendPacket = sendData,
                                        NextPage = reuseTrxPage
                                    });
                                } else
                                {
                                    // At this point profile, address and document are valid, so
                                    // the false flag must be phone_verification_decision.
                                    // IsNewNumber set to true opens ChangeNumberPage for entering
                                    // a number before the reuse page.
                                    if (!userQualification.phone_verification_decision)
                                    {
                                        await Navigation.PushAsync(new ChangeNumberPage
                                        {
                                            IsNewNumber = true,
                                            NextPage = reuseTrxPage
                                        });
                                    }
                                }
                            }

                            reuseTrxPage = null;
                        }

                        else
                        {
                            // The calculator receives the consumer id as WalletNo so a wallet
                            // transfer can be prefilled.
                            await Navigation.PushAsync(new TransferCalculatorPage
                            {
                                SendPacket = sendData,
                                WalletNo = Transaction.consumer_id
                            });
                        }

                        sendData = null;
                       
                    }

                }
                else if (Utils.User != null && Utils.User?.account != null)
                {
                    // The account exists but its status is not true, so the account's own message
                    // is shown as the error text.
                    await DisplayAlert(AppResources.error, Utils.User?.account?.message, AppResources.ok);
                }
            }
            catch (Exception)
            {
            }

            // These resets run after both success and a caught exception, because the empty catch
            // lets control reach them.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }
     
    }
}
