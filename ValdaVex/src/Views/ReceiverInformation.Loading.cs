/*
 * Prepares the receiver information page each time it appears: it labels the next button by the
 * user's qualification state, then on first load fills amounts and method-specific layout and
 * loads the sender's beneficiaries. Control runs OnAppearing to LoadData to InitializeData to
 * GetBenes. Beneficiaries come from the cached beneData or from a REST call keyed by
 * SendPacket.PayerId. The Initialized flag stops later appearances from reloading. The loader and
 * scroll lock are switched on early and switched back off by whichever method ends the chain.
 */
using ValdaVex.Client;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ValdaVex.Views
{
    public partial class ReceiverInformation : ContentPage
    {
        /// <summary>
        /// Runs on every appearance. LoadData is async void and is not awaited, so this returns
        /// before the data loads.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            Analytics.TrackEvent("Receiver Info Page Appeared");
            LoadData();
        }

        /// <summary>
        /// Sets the next button's caption, then starts initialization only once. Any exception is
        /// swallowed and the loader is cleared.
        /// </summary>
        private async void LoadData()
        {
            try
            {
                loader.IsVisible = true;
                scroll.IsEnabled = false;
                // For a final or reused packet the caption is plain continue and no qualification
                // lookup happens.
                if (IsFinal || ReusePacket != null)
                {
                    btnNext.Text = AppResources.txtcontinue;
                }
                else
                {
                    var next = await Utils.GetUserQualification();
                    // Checks run in order and the first failing one wins. For example, a valid
                    // document with an invalid address gives sender info, even if phone
                    // verification is also missing.
                    if (!next.valid_document)
                    {
                        btnNext.Text = AppResources.next + ": " + AppResources.verification;
                    }
                    else if (!next.valid_profile || !next.valid_address)
                    {
                        btnNext.Text = AppResources.next + ": " + AppResources.senderInfo;
                    }
                    else if (!next.phone_verification_decision)
                    {
                        btnNext.Text = AppResources.next + ": " + AppResources.mobileNumber;
                    }
                    else
                    {
                        btnNext.Text = AppResources.next + ": " + AppResources.paymentMethod;
                    }
                }
                // Returns right after starting InitializeData, skipping the loader reset below.
                // The loader stays up until InitializeData's catch or GetBenes clears it. On later
                // appearances Initialized is true, so execution falls through to the reset.
                if (!Initialized)
                {
                    // autoFill is true only when the packet already names a beneficiary id.
                    autoFill = !string.IsNullOrWhiteSpace(SendPacket.BeneId);
                    InitializeData();
                    return;
                }
            }
            catch { }
            loader.IsVisible = false;
            scroll.IsEnabled = true;
        }

        /// <summary>
        /// Copies the send and receive amounts into txtData and adjusts the layout for the receive
        /// method. It may overwrite the caption LoadData just set.
        /// </summary>
        private void InitializeData()
        {
            try
            {
                loader.IsVisible = true;
                scroll.IsEnabled = false;
                txtData.SendAmount = SendPacket.SendAmount;
                txtData.RecAmount = SendPacket.RecAmount;
                txtData.RecCcy = SendPacket.RecCurrency;
                // Wallet validation hides the names grid. A null RecMethod throws here and lands
                // in the catch, which clears the loader.
                if (SendPacket.IsValidate && SendPacket.RecMethod.Equals("Wallet", StringComparison.OrdinalIgnoreCase))
                {
                    namesGrid.IsVisible = false;
                    btnNext.Text = AppResources.validate;
                }
                // Bank receipt always shows the bank section. Validation hides names the same way
                // as for wallets.
                if (SendPacket.RecMethod.Equals("Bank", StringComparison.OrdinalIgnoreCase))
                {
                    bankStack.IsVisible = true;
                    if (SendPacket.IsValidate)
                    {
                        namesGrid.IsVisible = false;
                        btnNext.Text = AppResources.validate;
                    }
                }
                // Not awaited; GetBenes catches its own errors and clears the loader at its end.
                GetBenes();
            }
            catch
            {
                loader.IsVisible = false;
                scroll.IsEnabled = true;
            }
        }

        /// <summary>
        /// Fills the beneficiary picker and guideline labels, then prepares the entry fields unless
        /// exactly one saved beneficiary applies.
        /// </summary>
        public async void GetBenes()
        {
            try
            {
                // Cached path: reuses beneData without a network call.
                if (beneData != null)
                {
                    Initialized = true;
                    stackClrBene.IsVisible = txtBene.IsVisible = btnContact.IsSmall = false;
                    btnContact.IsVisible = true;
                    // AddOnly is true while no beneficiary id is set, and it is reset to false
                    // before returning.
                    txtBene.AddOnly = string.IsNullOrWhiteSpace(SendPacket.BeneId);
                    if (beneData?.beneficiaries != null && beneData.beneficiaries.Count > 0)
                    {
                        txtBene.ItemsList = beneData.beneficiaries.Select(b =>
                            new DataItem()
                            {
                                id = b.beneficiary_id,
                                name = b.name
                            }).ToList();
                    }
                    else
                    {
                        // An empty list replaces a null one so the Count checks below cannot
                        // throw.
                        beneData.beneficiaries = new List<Beneficiary>();
                        txtBene.IsVisible = false;
                        btnContact.IsSmall = false;
                        btnContact.IsVisible = true;
                    }
                    lblNameInfo.Text = beneData?.beneficiary_guideline?.name;
                    // Each guideline label is shown only when its text is non-blank.
                    lblNameInfo.IsVisible = !string.IsNullOrWhiteSpace(beneData?.beneficiary_guideline?.name);

                    lblPhoneInfo.Text = beneData?.beneficiary_guideline?.phone;
                    lblPhoneInfo.IsVisible = !string.IsNullOrWhiteSpace(beneData?.beneficiary_guideline?.phone);

                    // With one beneficiary and a BeneId, fields are not reset and bene keeps its
                    // value. Zero, two or more beneficiaries, or a blank BeneId, clear bene and
                    // rebuild the fields for the receiver country.
                    if (beneData.beneficiaries.Count != 1 || string.IsNullOrWhiteSpace(SendPacket.BeneId))
                    {
                        bene = null;
                        await InitializeFields(SendPacket.RecCountry);
                    }
                    txtBene.AddOnly = false;
                    // Returning here skips the loader reset at the end of the method.
                    return;
                }
                else
                {
                    if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                    {
                        RestClient client = new RestClient();
                        // The response wrapper's data is serialized back to text and parsed again
                        // as BeneficiaryData.
                        var result = JsonConvert.DeserializeObject<Response>(await client.GetAsync("beneficiaries/" + SendPacket.PayerId));
                        // Only code 1000 counts as success. If data is null, the method falls
                        // through to the loader reset with no message.
                        if (result.code == 1000)
                        {
                            if (result.data != null)
                            {
                                beneData = JsonConvert.DeserializeObject<BeneficiaryData>(result.data.ToString());
                                Initialized = true;
                                if (beneData?.beneficiaries != null && beneData.beneficiaries.Count > 0)
                                {
                                    txtBene.ItemsList = beneData.beneficiaries.Select(b =>
                                        new DataItem()
                                        {
                                            id = b.beneficiary_id,
                                            name = b.name
                                        }).ToList();
                                }
                                else
                                {
                                    beneData.beneficiaries = new List<Beneficiary>();
                                    txtBene.IsVisible = false;
                                    btnContact.IsSmall = false;
                                    btnContact.IsVisible = true;
                                }
                                lblNameInfo.Text = beneData?.beneficiary_guideline?.name;
                                lblNameInfo.IsVisible = !string.IsNullOrWhiteSpace(beneData?.beneficiary_guideline?.name);

                                lblPhoneInfo.Text = beneData?.beneficiary_guideline?.phone;
                                lblPhoneInfo.IsVisible = !string.IsNullOrWhiteSpace(beneData?.beneficiary_guideline?.phone);
                                // Unlike the cached path, this branch does not check BeneId.
                                if (beneData.beneficiaries.Count != 1)
                                {
                                    bene = null;
                                    await InitializeFields(SendPacket.RecCountry);
                                }
                                return;
                            }
                        }
                        else
                        {
                            // When field errors exist, the first message of the first entry
                            // replaces the general message.
                            if (result.errors != null && result.errors.Count() > 0)
                            {
                                result.message = result.errors.Values.First()[0];
                            }
                            await DisplayAlert(AppResources.error, result.message, AppResources.ok);
                        }
                    }
                    else
                    {
                        // Android gets a toast; other platforms get a modal alert.
                        if (Device.RuntimePlatform == "Android")
                            Toast.LongMessage(AppResources.msgNoInternet);
                        else
                            await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                    }
                }
            }
            catch
            {
                // Any failure leaves the picker in normal mode and shows a generic error.
                txtBene.AddOnly = false;
                if (Device.RuntimePlatform == "Android")
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }
            // Reached after errors, offline, or a null success payload; the successful paths
            // return earlier.
            loader.IsVisible = false;
            scroll.IsEnabled = true;
        }
    }
}
