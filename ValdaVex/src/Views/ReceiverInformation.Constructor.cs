/*
 * Sets up the receiver-details page by attaching handlers to its pickers, text fields and buttons.
 * Most picker handlers share one pattern: disable scrolling and show the loader, fetch a list, map
 * it to DataItem id/name pairs, then re-enable scrolling and hide the loader even after an
 * exception, which the empty catch blocks swallow. Selection handlers cascade into dependent
 * fields: country into city, bank into branch, and a chosen beneficiary or saved bank into the
 * rest of the form through FillFields and FillBankFields. The flags cityInitialized,
 * birthCityInitialized, beneAdded, bankAdded and IsBankUnAssigned each make one selection event
 * skip its cascade, and the handler then clears the flag. The Next button validates every field
 * and verifies the account. It reuses the saved beneficiary only when nothing was edited, and
 * otherwise hands off to AddUpdateData.
 */
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using Xamarin.Forms;

using ValdaVex.Helpers;
using ValdaVex.Models;
using Xamarin.Essentials;
using ValdaVex.Controls;

namespace ValdaVex.Views
{
    public partial class ReceiverInformation : ContentPage
    {

        /// <summary>
        /// Starts non-null with an empty bank list, so the Next handler's null check on bankData
        /// passes from construction onward.
        /// </summary>
        public BankData bankData { get; set; } = new BankData() { beneficiary_banks = new List<Bank>() };

        /// <summary>
        /// Matches any non-digit character. Replace(text, "") strips phone formatting, for example
        /// "+44 7700-900" becomes "447700900", so typed numbers can be suffix-compared with stored
        /// beneficiary phones.
        /// </summary>
        Regex rgx = new Regex("[^0-9]");

        public ReceiverInformation()
        {
            InitializeComponent();

            // The newest date the picker allows is eighteen years before today, so a receiver
            // younger than 18 cannot be entered.
            txtDOB.MaximumDate = DateTime.Now.AddYears(-18);

            txtFirstName.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeWord);
            txtMiddleName.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeWord);
            txtLastName.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeWord);
            // Clears the date text so the field starts with no date shown.
            txtDOB.Text = "";

            // Pressing Enter in the first name moves focus to the next empty name field: the
            // middle name if it is shown and blank, otherwise the last name if blank. If both are
            // filled, focus stays where it is.
            txtFirstName.Completed = (s, e) =>
            {
                if (txtMiddleName.IsVisible && string.IsNullOrWhiteSpace(txtMiddleName.Text))
                    txtMiddleName.IsTextFocused = true;

                else if (string.IsNullOrWhiteSpace(txtLastName.Text))
                    txtLastName.IsTextFocused = true;
            };

            txtMiddleName.Completed = (s, e) =>
            {
                if (string.IsNullOrWhiteSpace(txtLastName.Text))
                    txtLastName.IsTextFocused = true;
            };

            // For wallet transfers, any edit to the number clears isVerified, so a verification
            // made for an earlier number is not carried over.
            txtNumber.OnTextChanged = (s, e) =>
            {
                if (SendPacket.RecMethod.Equals("Wallet", StringComparison.OrdinalIgnoreCase))
                    isVerified = false;
            };

            // Reloads the country list every time the picker is opened. Item ids are ISO numeric
            // codes, which later become SelectedValue for the city lookups.
            txtCountry.OnClicked = async (sender, e) => 
            { 
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    var countries = await Utils.GetAllCountries();
                    // A null result leaves the previous ItemsList in place.
                    if (countries != null)
                        txtCountry.ItemsList = countries.Select(s => new DataItem
                        {
                            id = s.iso_numeric_code,
                            name = s.name
                        }).ToList();
                }
                catch { }
               
                // Runs after both success and a swallowed exception, so a failed fetch never
                // leaves the page locked behind the loader.
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            // Changing the country resets the city field and loads that country's cities.
            txtCountry.OnSelectionChanged = async (s, e) => 
            { 
                try
                {
                    // When cityInitialized is set, this one change is skipped and the flag
                    // cleared, so the city already in the field is kept.
                    if (!cityInitialized)
                    {
                        scroll.IsEnabled = false;
                        loader.IsVisible = true;

                        // Finds the full country record by its display name, to get the dial code
                        // and flag that the DataItem list does not carry.
                        var country = Utils.AllCountries.Where(c => c.name.Equals(txtCountry.Text)).FirstOrDefault();

                        // The dial code and flag follow the chosen country only while the phone
                        // number is still empty, so a number already typed keeps its prefix.
                        if (string.IsNullOrWhiteSpace(txtNumber.Text) && !country.name.Equals(txtNumber.Code))
                        {
                            txtNumber.Code = country.dial_code;
                            txtNumber.Flag = country.Flag;
                        }

                        // The old city is cleared and the field disabled before the fetch, so a
                        // city from the previous country cannot stay selected or be picked while
                        // the new list loads.
                        txtCity.IsEnabled = false;
                        txtCity.Text = "";
                        txtCity.ItemsList = null;

                        var cities = await Utils.GetCities(txtCountry.SelectedValue);
                        if (cities != null)
                            txtCity.ItemsList = cities.Select(c => new DataItem
                            {
                                id = c.id,
                                name = c.name
                            }).ToList();

                        txtCity.IsEnabled = true;

                        scroll.IsEnabled = true;
                        loader.IsVisible = false;
                    }
                    else
                        cityInitialized = false;
                }
                catch
                { 
                    scroll.IsEnabled = true;
                    loader.IsVisible = false;
                }
            };

            txtBirthCountry.OnClicked = async (sender, e) => 
            { 
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    var countries = await Utils.GetAllCountries();
                    if (countries != null)
                        txtBirthCountry.ItemsList = countries.Select(s => new DataItem
                        {
                            id = s.iso_numeric_code,
                            name = s.name
                        }).ToList();
                }
                catch { }
               
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            txtBirthCountry.OnSelectionChanged = async (s, e) => 
            { 
                try
                {
                    // Birth cities load only while the birth city field is visible. The
                    // birthCityInitialized flag skips one change in the same way cityInitialized
                    // does for the country. Unlike the country handler, the previous birth city
                    // text is not cleared; only the list is replaced.
                    if (!birthCityInitialized && txtBirthCity.IsVisible)
                    {
                        scroll.IsEnabled = false;
                        loader.IsVisible = true;

                        var cities = await Utils.GetCities(txtBirthCountry.SelectedValue);
                        if (cities != null)
                            txtBirthCity.ItemsList = cities.Select(c => new DataItem
                            {
                                id = c.id,
                                name = c.name
                            }).ToList();

                        txtBirthCity.IsEnabled = true;

                        scroll.IsEnabled = true;
                        loader.IsVisible = false;
                    }
                    else
                        birthCityInitialized = false;
                }
                catch
                { 
                    scroll.IsEnabled = true;
                    loader.IsVisible = false;
                }
            };

            // Cities are fetched only once the country field passes validation. When the country
            // field is hidden, the country code carried in SendPacket is used instead of the
            // picker's value.
            txtCity.OnClicked = async (s, e) => 
            { 
                try
                {
                    if (txtCountry.IsValid())
                    {
                        scroll.IsEnabled = false;
                        loader.IsVisible = true;

                        var cities = await Utils.GetCities(txtCountry.IsVisible ? txtCountry.SelectedValue : SendPacket.RecCountryCode);
                        if (cities != null)
                            txtCity.ItemsList = cities.Select(c => new DataItem
                            {
                                id = c.id,
                                name = c.name
                            }).ToList();
                    }
                }
                catch { }
               
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            txtNationality.OnClicked = async (sender, e) => 
            { 
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    var nationalities = await Utils.GetNationalities();
                    if (nationalities != null)
                    {
                        // Fills both the full list and a recent list, each keyed by ISO numeric
                        // code and shown by country_name.
                        txtNationality.ItemsList = nationalities.nationalities.Select(s => new DataItem
                        {
                            id = s.iso_numeric_code,
                            name = s.country_name
                        }).ToList();

                        txtNationality.RecentList = nationalities.recent.Select(s => new DataItem
                        {
                            id = s.iso_numeric_code,
                            name = s.country_name
                        }).ToList();
                    }
                }
                catch { }
               
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            txtRelationship.OnClicked = async (sender, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    var relations = await Utils.GetRelationShips();
                    if (relations != null)
                        txtRelationship.ItemsList = relations.Select(s => new DataItem
                        {
                            id = s.id,
                            name = s.name
                        }).ToList();
                }
                catch { }

                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            // autoFill is set before InitializeData runs, and is true only when SendPacket already
            // carries a beneficiary id.
            txtBene.OnClicked = (s, e) => 
            {
                autoFill = !string.IsNullOrWhiteSpace(SendPacket.BeneId);
                InitializeData();
            };

            // Picking a beneficiary hides the add-new and contact options and shows the clear
            // label.
            txtBene.OnSelectionChanged = (s, e) =>
            {
                scroll.IsEnabled = false;
                loader.IsVisible = true;

                try
                {
                    stackBeneOrAdd.IsVisible = false;
                    lblClrBene.IsVisible = true;
                    btnContact.IsVisible = false;

                    // On the FillFields path this handler leaves the loader visible and scrolling
                    // disabled. It restores them only on the beneAdded path, where the flag is
                    // also cleared, or after an exception.
                    if (!beneAdded)
                        FillFields();
                    else
                    {
                        beneAdded = false;
                        scroll.IsEnabled = true;
                        loader.IsVisible = false;
                    }
                }
                catch
                {
                    scroll.IsEnabled = true;
                    loader.IsVisible = false;
                }
            };

            txtBank.OnClicked = async (sender, e) => 
            { 
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    // The fetched banks are kept in banksList because the bank-selection and
                    // branch-picker handlers look up the chosen bank there by name.
                    banksList = await GetBanksList(SendPacket.PayerId);

                    // Both id and name are the bank name. When isBanktext is set, the list is
                    // fetched but not shown, and SetBankFields still runs.
                    if (banksList != null && !isBanktext)
                        txtBank.ItemsList = banksList.Select(b => new DataItem
                        {
                            id = b.name,
                            name = b.name
                        }).ToList();

                    SetBankFields();
                }
                catch { }
               
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            // Attached with +=, so it adds to any handler already on the event, unlike the plain
            // assignments used for the other controls.
            txtBank.OnSelectionChanged += async (s, e) => 
            { 
                try
                {
                    loader.IsVisible = true;
                    scroll.IsEnabled = false;

                    // Matches on the exact displayed bank name. The bank's suggestions text
                    // becomes the notification shown below.
                    var selected = banksList.Where(b => b.name == txtBank.Text).FirstOrDefault();
                    txtNotification.Text = selected.suggestions;

                    // A set IsBankUnAssigned skips the branch reset for this one change and is
                    // cleared. Any other bank change invalidates earlier account verification.
                    if (!IsBankUnAssigned)
                    {
                        isVerified = false;

                        // Branch handling runs only if a branch is needed, either as required free
                        // text or through the visible branch picker. Banks flagged with branches
                        // switch to the picker, with both branch fields cleared and the branch
                        // list fetched. Banks without branches switch back to required free text.
                        if (txtBranch.Required || txtBranchSelect.IsVisible)
                        {
                            if (selected.branches)
                            {
                                txtBranchSelect.Text = txtBranch.Text = "";
                                txtBranch.IsVisible = txtBranch.Required = false;
                                txtBranchSelect.IsVisible = true;

                                branches = await GetBankBranchesList(SendPacket.PayerId, selected.name);

                                // Branch items use branch_code as the id and branch_name as the
                                // text, so SelectedValue gives the code.
                                if (branches != null)
                                    txtBranchSelect.ItemsList = branches.Select(b => new DataItem
                                    {
                                        id = b.branch_code,
                                        name = b.branch_name
                                    }).ToList();
                            }
                            else
                            {
                                txtBranchSelect.IsVisible = false;
                                txtBranch.IsVisible = txtBranch.Required = true;
                            }
                        }
                    } 
                    else
                        IsBankUnAssigned = false;

                    // The notification frame is shown only when the chosen bank has non-blank
                    // suggestions.
                    if (!string.IsNullOrWhiteSpace(txtNotification.Text))
                        frameNotification.IsVisible = true;
                    else
                        frameNotification.IsVisible = false;
                }
                catch { }

                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            txtBeneBank.OnClicked = async (s, e) => 
            { 
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    // GetBanks does the loading. This handler only wraps it in the loader pattern.
                    await GetBanks();
                }
                catch { }
               
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            txtBeneBank.OnSelectionChanged = (s, e) => 
            {
                scroll.IsEnabled = false;
                loader.IsVisible = true;

                try
                {
                    stackOrAddBank.IsVisible = false;
                    lblClrBank.IsVisible = true;

                    // Same pattern as beneficiary selection: FillBankFields runs unless bankAdded
                    // is set. On that path, or after an exception, the flag is cleared and the UI
                    // restored here.
                    if (!bankAdded)
                        FillBankFields();
                    else
                    {
                        bankAdded = false;
                        scroll.IsEnabled = true;
                        loader.IsVisible = false;
                    }
                }
                catch
                {
                    scroll.IsEnabled = true;
                    loader.IsVisible = false;
                }
            };

            txtAccType.OnClicked = async (sender, e) => 
            { 
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    var types = await Utils.GetAccountTypes();
                    // Account types are assigned as returned, with no mapping.
                    if (types != null)
                        txtAccType.ItemsList = types;
                }
                catch { }

                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            txtMNO.OnClicked = async (sender, e) => 
            { 
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    // The MNO list is also kept in mnoList.
                    mnoList = await GetMNOsList(SendPacket.PayerId);
                    if (mnoList != null)
                        txtMNO.ItemsList = mnoList;
                }
                catch { }

                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            // Repeats the bank-selection branch logic each time the branch picker opens: it clears
            // any chosen branch and refetches. There is no IsBankUnAssigned check and no reset of
            // isVerified.
            txtBranchSelect.OnClicked = async (sender, e) => 
            { 
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    var selected = banksList.Where(b => b.name == txtBank.Text).FirstOrDefault();
                    txtNotification.Text = selected.suggestions;

                    if (txtBranch.Required || txtBranchSelect.IsVisible)
                    {
                        if (selected.branches)
                        {
                            txtBranchSelect.Text = txtBranch.Text = "";
                            txtBranch.IsVisible = txtBranch.Required = false;
                            txtBranchSelect.IsVisible = true;

                            branches = await GetBankBranchesList(SendPacket.PayerId, selected.name);

                            if (branches != null)
                                txtBranchSelect.ItemsList = branches.Select(b => new DataItem
                                {
                                    id = b.branch_code,
                                    name = b.branch_name
                                }).ToList();
                        }
                        else
                        {
                            txtBranchSelect.IsVisible = false;
                            txtBranch.IsVisible = txtBranch.Required = true;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(txtNotification.Text))
                        frameNotification.IsVisible = true;
                    else
                        frameNotification.IsVisible = false;
                }
                catch { }

                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            btnNext.Clicked += async (sender, e) =>
            {
                Analytics.TrackEvent("Receiver Info - Next Button Clicked", null);
                try
                {
                    loader.IsVisible = true;
                    scroll.IsEnabled = false;

                    // The form is checked only once both beneficiary and bank data are loaded.
                    // Otherwise the else branch reloads whichever is missing.
                    if (beneData != null && bankData != null)
                    {
                        // The three name fields are validated only while namesGrid is visible.
                        // Every other field's IsValid result must be true.
                        if ((!namesGrid.IsVisible || (txtFirstName.IsValid() && txtMiddleName.IsValid() && txtLastName.IsValid())) &&
                            (txtEmail.IsValid() && txtDOB.IsValid() && txtMNO.IsValid() && txtNumber.IsValid() && txtDocumentNo.IsValid() && 
                            txtAddress.IsValid() && txtPostCode.IsValid() && txtCountry.IsValid() && txtCity.IsValid() && txtNationality.IsValid() && 
                            txtBirthCountry.IsValid() && txtBirthCity.IsValid() && txtRelationship.IsValid() && txtCPF.IsValid() &&
                            txtGender.IsValid() && txtBank.IsValid() && txtBankText.IsValid() && txtAccType.IsValid() && txtBranchSelect.IsValid() && txtBranch.IsValid() && txtAcc.IsValid() && txtIban.IsValid()))
                        {
                            var ok = false;

                            if (SendPacket.RecMethod.Equals("Bank", StringComparison.OrdinalIgnoreCase))
                                ok = await VerifyBankAccount();
                            else
                            {
                                // For wallets not yet verified, a saved beneficiary whose phone
                                // ends with the typed digits passes on its own flag. For example,
                                // stored "447700900123" and typed "7700 900123" reduce to a
                                // matching suffix "7700900123", so isVerified becomes true exactly
                                // when is_verify is "t".
                                if (!isVerified && bene != null && (bene.phone ?? "").EndsWith(rgx.Replace(txtNumber.Text, "")))
                                    isVerified = bene.is_verify.Equals("t");

                                ok = await VerifyWalletAccount();
                            }

                            // When verification fails, nothing below runs and the handler falls
                            // through to the final restore.
                            if(ok)
                            {
                                SendPacket.MessageToShare = GetMessage();

                                // Fields the user never opened have no selected value, so the
                                // saved beneficiary's MNO and the saved bank's account type stand
                                // in for the comparison.
                                var wallet_mno = txtMNO.SelectedValue;
                                if (string.IsNullOrWhiteSpace(wallet_mno) && bene != null)
                                    wallet_mno = bene.mno;

                                var acc_type = txtAccType.SelectedValue;
                                if (string.IsNullOrWhiteSpace(acc_type) && bank != null)
                                    acc_type = bank.account_type;

                                // A null stored phone is made empty so the EndsWith in the
                                // comparison below cannot throw.
                                if (bene != null && bene.phone == null)
                                    bene.phone = "";

                                // The existing beneficiary is reused only if every field still
                                // equals its saved value. Any edit sends the data to AddUpdateData
                                // instead.
                                if (bene != null && txtFirstName.IsEqual(bene.first_name) && txtMiddleName.IsEqual(bene.middle_name) && txtLastName.IsEqual(bene.last_name) && 
                                    txtDocumentNo.IsEqual(bene.document_no) && txtDOB.IsEqual(bene.date_of_birth) && txtEmail.IsEqual(bene.email) && txtGender.IsEqual(bene.gender) &&
                                    txtCountry.IsTextEqual(bene.country) && txtBirthCountry.IsTextEqual(bene.birth_place) && txtAddress.IsEqual(bene.address) &&
                                    txtPostCode.IsEqual(bene.postal_code) && txtCity.IsTextEqual(bene.city) && txtBirthCity.IsTextEqual(bene.birth_city) &&
                                    (bene.mno == wallet_mno && bene.phone.EndsWith(rgx.Replace(txtNumber.Text, ""))) && txtRelationship.IsKeyEqual(bene.relationship) &&
                                    txtNationality.IsKeyEqual(bene.nationality) && bene.cpf == txtCPF.Text)
                                {
                                    // For methods other than Bank, the bank fields are ignored.
                                    // For Bank, the saved bank must exist and every bank field
                                    // must also match.
                                    if (!SendPacket.RecMethod.Equals("Bank", StringComparison.OrdinalIgnoreCase) || 
                                        (bank != null && txtBank.IsTextEqual(bank.name) && txtBankText.IsEqual(bank.name) && txtBranch.IsEqual(bank.branch) && 
                                        txtBranchSelect.IsKeyEqual(bank.branch_code) && txtAcc.IsEqual(bank.account) && txtIban.IsEqual(bank.iban) && bank.account_type == acc_type))
                                    {
                                        SendPacket.BeneId = bene.beneficiary_id;
                                        // BankId becomes null when there is no saved bank.
                                        SendPacket.BankId = bank?.beneficiary_bank_id;

                                        if(ReusePacket != null)
                                        {
                                            // Prefers the account number, falling back to the IBAN
                                            // when the account is blank, with spaces removed in
                                            // both cases. For example, "GB12 3456" becomes
                                            // "GB123456".
                                            ReusePacket.AccountNumber = string.IsNullOrWhiteSpace(txtAcc.Text) ? txtIban.Text.Replace(" ", "") : txtAcc.Text.Replace(" ", "");
                                            ReusePacket.BankName = txtBank.IsVisible ? txtBank.Text : txtBankText.Text.Trim();
                                            ReusePacket.BeneName = txtBene.Text.Trim();

                                            ReusePacket.WalletMNO = txtMNO.Text;
                                            ReusePacket.WalletNumber = txtNumber.Text;

                                            await Navigation.PopAsync();
                                            return;
                                        }
                                        else
                                        if(IsFinal)
                                        {
                                            // In final mode the chosen ids and data go back
                                            // through OnSelectionChanged before the page closes.
                                            OnSelectionChanged?.Invoke(SendPacket.BeneId, SendPacket.BankId, beneData, bankData);
                                            await Navigation.PopAsync();
                                        }
                                        else
                                        {
                                            //Payment Method
                                            var qu = await Utils.GetUserQualification();
                                            // Routes by the sender's qualification, checked in
                                            // order. When all four checks pass, the flow goes to
                                            // payment. An invalid document goes first to the
                                            // document page, whose next page depends on
                                            // profile/address and then the phone decision. An
                                            // invalid profile or address, or a missing phone
                                            // decision, goes to its own page.
                                            if (qu.valid_profile && qu.valid_address && qu.valid_document && qu.phone_verification_decision)
                                                await Navigation.PushAsync(new PaymentMethodPage() { SendPacket = SendPacket });
                                            //Update Document
                                            else if (!qu.valid_document)
                                            {
                                                //Add Document + Update Profile
                                                if (!qu.valid_profile || !qu.valid_address)
                                                    await Navigation.PushAsync(new AddNewDocumentPage() { OnlyPrimary = true, NextPage = new SenderInformationPage() { SendPacket = SendPacket }, SendPacket = SendPacket });
                                                else if (!qu.phone_verification_decision)
                                                    await Navigation.PushAsync(new AddNewDocumentPage()
                                                    {
                                                        OnlyPrimary = true,
                                                        NextPage = new ChangeNumberPage { IsNewNumber = true, NextPage = new PaymentMethodPage() { SendPacket = SendPacket } },
                                                        SendPacket = SendPacket
                                                    });
                                                else
                                                    await Navigation.PushAsync(new AddNewDocumentPage() { OnlyPrimary = true, NextPage = new PaymentMethodPage() { SendPacket = SendPacket }, SendPacket = SendPacket });
                                            }
                                            //Update Profile
                                            else if (!qu.valid_profile || !qu.valid_address)
                                                await Navigation.PushAsync(new SenderInformationPage() { SendPacket = SendPacket });
                                            else if (!qu.phone_verification_decision)
                                                await Navigation.PushAsync(new ChangeNumberPage() { IsNewNumber = true, NextPage = new PaymentMethodPage() { SendPacket = SendPacket } });
                                        }
                                    }
                                    else
                                    {
                                        // Returning here skips the restore at the end of the
                                        // handler, so scrolling and the loader are left as they
                                        // are while AddUpdateData runs.
                                        AddUpdateData("");
                                        return;
                                    }
                                }
                                else
                                {
                                    AddUpdateData("");
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Missing beneficiary data is reloaded through InitializeData, which ends
                        // the handler at once. Otherwise it is the bank data that is missing, so
                        // banks are fetched and the handler restores the UI.
                        if (beneData == null)
                        {
                            InitializeData();
                            return;
                        }
                        else
                        {
                            await GetBanks();
                        }
                    }
                }
                catch { }

                // Reached on every path that does not return early, including a failed
                // verification or a swallowed exception.
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            // One shared lambda: editing the account number or the typed bank name marks the
            // account as unverified.
            txtAcc.OnTextChanged = txtBankText.OnTextChanged = (s, e) => isVerified = false;

            // Only scrolling is toggled here; the loader is not used.
            btnContact.OnSelectionChanged = (s, e) => 
            { 
                try
                {
                    scroll.IsEnabled = false;

                    Analytics.TrackEvent("Receiver Info - On Contact Selected", null);

                    // When the middle name field is hidden, the contact's middle and last names
                    // are joined into the last name. A blank middle name is trimmed away, so ""
                    // plus "Smith" gives "Smith".
                    txtFirstName.Text = btnContact.FirstName;
                    if (txtMiddleName.IsVisible)
                    {
                        txtMiddleName.Text = btnContact.MiddleName;
                        txtLastName.Text = btnContact.LastName;
                    }
                    else
                        txtLastName.Text = (btnContact.MiddleName + " " + btnContact.LastName).Trim();

                    // The dial code is set before the number text.
                    txtNumber.Code = btnContact.Code;
                    txtNumber.Text = btnContact.Phone;
                }
                catch { }
               
                scroll.IsEnabled = true;
            };

            // Keeps the contact button's code in step with the dial code currently shown on the
            // number field.
            txtNumber.OnCodeChanged = (s, e) => btnContact.Code = txtNumber.Code;
        }
    }
}
