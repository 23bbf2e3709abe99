/*
 * Saves the beneficiary form on the receiver page and loads a saved bank account back into the
 * form. AddUpdateData posts the form to the add or update endpoint, merges the server's reply into
 * the in-memory beneficiary and bank lists, selects the saved entries in the pickers and then
 * picks the next page. FillBankFields runs the other way: it finds the bank chosen in txtBeneBank
 * and fills the bank fields, calling GetBankBranchesList when the payer's bank uses a branch
 * picker. Both async void methods hide the loader and re-enable scrolling when they finish, unless
 * a return inside AddUpdateData leaves early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ValdaVex.Controls;
using ValdaVex.Models;
using ValdaVex.Helpers;
using Xamarin.Essentials;
using ValdaVex.Client;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Net;

namespace ValdaVex.Views
{
    public partial class ReceiverInformation : ContentPage
    {
        /// <summary>
        /// An empty commercial_consent is sent on the first attempt; the 1001 branch below calls
        /// this method again with "true" once the user agrees to proceed.
        /// </summary>
        private async void AddUpdateData(string commercial_consent = "")
        {
            try
            {
                // Only a live internet connection lets the request go out; any other state shows
                // the no-internet message and sends nothing.
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    // The country is matched on its exact display name, so an unmatched text
                    // leaves country null and sends null ISO codes.
                    var country = Utils.AllCountries.Where(c => c.name == txtCountry.Text).FirstOrDefault();
                    string mno = txtMNO.SelectedValue;
                    // An empty picker selection falls back to the mno already stored on the
                    // beneficiary being edited; for a new beneficiary it stays empty.
                    if (string.IsNullOrWhiteSpace(mno) && bene != null)
                        mno = bene.mno;
                    bool? verifyAccount = null;
                    // verifyAccount stays null, and so tells the server nothing, unless validation
                    // is on and the method is Bank, case-insensitive; then it is true exactly when
                    // ServiceError is false.
                    if (SendPacket.IsValidate && SendPacket.RecMethod.Equals("Bank", StringComparison.OrdinalIgnoreCase))
                        verifyAccount = !ServiceError;
                    // Builds the request from the form. Phone is the dial code plus the number
                    // with every rgx match removed. Account and IBAN lose all spaces, so "DE12
                    // 3456 78" becomes "DE12345678". Bank name and branch come from whichever
                    // control is visible: picker text or free text for the name, and free-text
                    // branch or picked branch_code. @new is "1" when no existing bank is loaded,
                    // otherwise "0".
                    var beneRequest = new { method = SendPacket.RecMethod, payer_id = SendPacket.PayerId, first_name = txtFirstName.Text.Trim(), middle_name = txtMiddleName.Text.Trim(), last_name = txtLastName.Text.Trim(), iso_numeric_code = country?.iso_numeric_code, city = txtCity.Text.Trim(), birth_place = txtBirthCountry.SelectedValue, birth_city = txtBirthCity.Text, gender = txtGender.Text.Trim(), relationship = txtRelationship.SelectedValue, phone = txtNumber.Code.Trim() + rgx.Replace(txtNumber.Text, ""), email = txtEmail.Text.Trim(), nationality = txtNationality.SelectedValue, address = txtAddress.Text.Trim(), postal_code = txtPostCode.Text.Trim(), date_of_birth = txtDOB.Text, document_no = txtDocumentNo.Text, cpf = txtCPF.Text, mno, location = txtBene.SelectedValue, name = txtBank.IsVisible ? txtBank.Text : txtBankText.Text.Trim(), branch = txtBranch.IsVisible ? txtBranch.Text : null, branch_code = txtBranchSelect.IsVisible ? txtBranchSelect.SelectedValue : null, account = txtAcc.Text.Replace(" ", ""), iban = txtIban.Text.Replace(" ", ""), account_type = txtAccType.SelectedValue, @new = bank == null ? "1" : "0", bank_id = bank?.beneficiary_bank_id, issuer_id = Utils.User?.name, commercial_consent, verifyAccount };
                    RestClient client = new RestClient();
                    var url = "v2/bank/beneficiary/add";
                    // Having a loaded beneficiary switches the call from add to update; the
                    // payload is the same either way.
                    if (bene != null)
                        url = "v2/bank/beneficiary/update";
                    string res = await client.PostAsync(url, beneRequest);
                    var response = JsonConvert.DeserializeObject<Response>(res);
                    // Code 1000 is success, 1001 asks for the user's consent to proceed, and any
                    // other code is treated as validation or general failure.
                    if (response.code == 1000)
                    {
                        // Drops the cached beneficiary list and raises the update flag so the list
                        // view does not keep showing data from before this save.
                        Utils.BeneList = null;
                        BeneficiariesView.UpdateList = true;
                        // Update path: the existing object is patched in place with the values
                        // just sent, so pickers and packets that hold it see the new data without
                        // a reload.
                        if (bene != null)
                        {
                            bene.first_name = beneRequest.first_name;
                            bene.last_name = beneRequest.last_name;
                            bene.middle_name = beneRequest.middle_name;
                            bene.iso2_code = country?.iso2_code;
                            bene.iso_numeric_code = country?.iso_numeric_code;
                            bene.country = country?.name;
                            bene.city = beneRequest.city;
                            // Birth place stores the country picker's display text here, while the
                            // request sent its SelectedValue.
                            bene.birth_place = txtBirthCountry.Text;
                            bene.birth_city = txtBirthCity.Text;
                            bene.gender = beneRequest.gender;
                            bene.relationship = beneRequest.relationship;
                            bene.phone = beneRequest.phone;
                            bene.email = beneRequest.email;
                            bene.nationality = beneRequest.nationality;
                            bene.address = beneRequest.address;
                            bene.postal_code = beneRequest.postal_code;
                            bene.date_of_birth = beneRequest.date_of_birth;
                            bene.document_no = beneRequest.document_no;
                            bene.cpf = beneRequest.cpf;
                            bene.is_verify = "t";
                            bene.mno = beneRequest.mno;
                            // The server reply is read only for name_disable_decision; when true
                            // the three name fields are locked. A missing flag counts as false,
                            // which leaves them editable.
                            var updatedBene = JsonConvert.DeserializeObject<Beneficiary>(response.data.ToString());
                            bene.name_disable_decision = updatedBene?.name_disable_decision ?? false;
                            txtFirstName.Enabled = txtMiddleName.Enabled = txtLastName.Enabled = !bene.name_disable_decision;
                        }
                        else
                        {
                            // Add path: the new beneficiary exists locally only if the server
                            // returned data, which supplies the id and server-side fields before
                            // the form values are laid over them.
                            if (response.data != null)
                            {
                                var newBene = JsonConvert.DeserializeObject<Beneficiary>(response.data.ToString());
                                newBene.first_name = beneRequest.first_name;
                                newBene.middle_name = beneRequest.middle_name;
                                newBene.last_name = beneRequest.last_name;
                                newBene.iso2_code = country?.iso2_code;
                                newBene.iso_numeric_code = country?.iso_numeric_code;
                                newBene.country = country?.name;
                                newBene.city = beneRequest.city;
                                newBene.birth_place = txtBirthCountry.Text;
                                newBene.birth_city = txtBirthCity.Text;
                                newBene.gender = beneRequest.gender;
                                newBene.relationship = beneRequest.relationship;
                                newBene.phone = beneRequest.phone;
                                newBene.email = beneRequest.email;
                                newBene.nationality = beneRequest.nationality;
                                newBene.address = beneRequest.address;
                                newBene.postal_code = beneRequest.postal_code;
                                newBene.date_of_birth = beneRequest.date_of_birth;
                                newBene.document_no = beneRequest.document_no;
                                newBene.cpf = beneRequest.cpf;
                                newBene.is_verify = "t";
                                newBene.beneficiary_id = newBene.beneficiary_id;
                                newBene.mno = beneRequest.mno;
                                newBene.is_verify = "t";
                                // The new beneficiary becomes the current one and joins beneData,
                                // so the picker rebuild below can list and select it.
                                bene = newBene;
                                beneData.beneficiaries.Add(newBene);
                                // The log entry is sent once: addLog is cleared straight after, so
                                // a later save on the same page does not log again.
                                if (addLog)
                                {
                                    logRequest.beneficiary_id = newBene?.beneficiary_id;
                                    addLog = false;
                                    Utils.AddBeneLog(logRequest);
                                }
                                txtFirstName.Enabled = txtMiddleName.Enabled = txtLastName.Enabled = !newBene.name_disable_decision;
                            }
                        }
                        // Bank details are merged only for the Bank method; other methods leave
                        // bank and the bank picker untouched.
                        if (SendPacket.RecMethod.Equals("Bank", StringComparison.OrdinalIgnoreCase))
                        {
                            // An existing bank is patched in place; otherwise a new Bank is built
                            // from the same response data and added to bankData. Either way it is
                            // marked verified.
                            if (bank != null)
                            {
                                bank.name = beneRequest.name;
                                bank.branch = beneRequest.branch;
                                bank.account = beneRequest.account;
                                bank.iban = beneRequest.iban;
                                bank.account_type = beneRequest.account_type;
                                bank.account_verification = true;
                            }
                            else if (response.data != null)
                            {
                                var newBank = JsonConvert.DeserializeObject<Bank>(response.data.ToString());
                                newBank.name = beneRequest.name;
                                newBank.branch = beneRequest.branch;
                                newBank.account = beneRequest.account;
                                newBank.iban = beneRequest.iban;
                                newBank.account_type = beneRequest.account_type;
                                newBank.account_verification = true;
                                bank = newBank;
                                bankData.beneficiary_banks.Add(newBank);
                            }
                            // bankAdded is raised before the picker list and selection change, so
                            // the programmatic selection happens with the flag set.
                            bankAdded = true;
                            if (bankData?.beneficiary_banks != null)
                                txtBeneBank.ItemsList = bankData.beneficiary_banks.Select(b => new DataItem() { id = b.beneficiary_bank_id, name = b.name }).ToList();
                            // The saved bank is selected only when the picker shows no text, so a
                            // bank the user already picked stays selected.
                            if (string.IsNullOrWhiteSpace(txtBeneBank.Text))
                            {
                                bankAdded = true;
                                txtBeneBank.SelectedValue = bank.beneficiary_bank_id;
                            }
                            if (!txtBeneBank.IsVisible)
                                txtBeneBank.IsVisible = true;
                        }
                        beneAdded = true;
                        if (beneData?.beneficiaries != null)
                            txtBene.ItemsList = beneData.beneficiaries.Select(b => new DataItem() { id = b.beneficiary_id, name = b.name }).ToList();
                        if (!txtBene.IsVisible)
                            txtBene.IsVisible = true;
                        // Reselects only when the shown name differs from the saved beneficiary,
                        // e.g. after adding a new one while another was shown.
                        if (txtBene.Text != bene.name)
                        {
                            beneAdded = true;
                            txtBene.SelectedValue = bene.beneficiary_id;
                        }
                        // The send packet now carries the saved ids; BankId is null for non-bank
                        // methods without a loaded bank.
                        SendPacket.BeneId = bene.beneficiary_id;
                        SendPacket.BankId = bank?.beneficiary_bank_id;
                        // Reuse flow: the reuse packet gets the display values and the page
                        // closes. The account number falls back to the IBAN when the account field
                        // is empty. The return skips the loader reset at the end of the method.
                        if (ReusePacket != null)
                        {
                            ReusePacket.AccountNumber = string.IsNullOrWhiteSpace(txtAcc.Text) ? txtIban.Text.Replace(" ", "") : txtAcc.Text.Replace(" ", "");
                            ReusePacket.BankName = txtBank.IsVisible ? txtBank.Text : txtBankText.Text.Trim();
                            ReusePacket.BeneName = txtBene.Text.Trim();
                            ReusePacket.WalletMNO = txtMNO.Text;
                            ReusePacket.WalletNumber = txtNumber.Text;
                            await Navigation.PopAsync();
                            return;
                        }
                        else if (IsFinal)
                        {
                            OnSelectionChanged?.Invoke(SendPacket.BeneId, SendPacket.BankId, beneData, bankData);
                            await Navigation.PopAsync();
                        }
                        else
                        {
                            // Otherwise the next page depends on the sender's qualification; only
                            // a profile, address, document and phone that are all valid go
                            // straight to payment.
                            var qualify = await Utils.GetUserQualification();
                            if (qualify.valid_profile && qualify.valid_address && qualify.valid_document && qualify.phone_verification_decision)
                            {
                                await Navigation.PushAsync(new PaymentMethodPage() { SendPacket = SendPacket });
                            }
                            else
                            {
                                // An invalid document always leads to AddNewDocumentPage first,
                                // and its NextPage chains the remaining steps. For example, a
                                // missing document with valid profile and address but an
                                // unverified phone gives document, then ChangeNumberPage, then
                                // PaymentMethodPage.
                                if (!qualify.valid_document)
                                {
                                    // With the profile or address also invalid, the document page
                                    // leads to sender information, which handles the remaining
                                    // steps.
                                    if (!qualify.valid_profile || !qualify.valid_address)
                                        await Navigation.PushAsync(new AddNewDocumentPage() { SendPacket = SendPacket, OnlyPrimary = true, NextPage = new SenderInformationPage() { SendPacket = SendPacket } });
                                    else
                                    {
                                        if (!qualify.phone_verification_decision)
                                            await Navigation.PushAsync(new AddNewDocumentPage() { SendPacket = SendPacket, OnlyPrimary = true, NextPage = new ChangeNumberPage() { IsNewNumber = true, NextPage = new PaymentMethodPage() { SendPacket = SendPacket } } });
                                        else
                                            await Navigation.PushAsync(new AddNewDocumentPage() { SendPacket = SendPacket, OnlyPrimary = true, NextPage = new PaymentMethodPage() { SendPacket = SendPacket } });
                                    }
                                }
                                else
                                {
                                    // Document valid: an invalid profile or address opens sender
                                    // information; otherwise only the phone can be failing, so
                                    // phone verification is chained to payment.
                                    if (!qualify.valid_profile || !qualify.valid_address)
                                        await Navigation.PushAsync(new SenderInformationPage() { SendPacket = SendPacket });
                                    else
                                    {
                                        if (!qualify.phone_verification_decision)
                                            await Navigation.PushAsync(new ChangeNumberPage() { IsNewNumber = true, NextPage = new PaymentMethodPage() { SendPacket = SendPacket } });
                                    }
                                }
                            }
                        }
                    }
                    else if (response.code == 1001)
                    {
                        // Code 1001 carries a server message needing confirmation; proceeding
                        // resends the whole form with commercial_consent set to "true".
                        var pr = await DisplayAlert(AppResources.error, response.message, AppResources.proceed, AppResources.cancel);
                        if (pr)
                        {
                            // The retry is not awaited and the return skips the loader reset here;
                            // the nested call resets the loader and scrolling when it completes.
                            AddUpdateData("true");
                            return;
                        }
                    }
                    else
                    {
                        // Any server validation error mapped to a field below shows inline on that
                        // field, and only the first message for each key is shown.
                        bool isHandled = false;
                        if (response.errors != null)
                        {
                            if (response.errors.ContainsKey("first_name"))
                            {
                                txtFirstName.ErrorText = response.errors["first_name"][0];
                                // Setting IsVisible together with the error makes sure a field
                                // hidden for this payer still shows the server's complaint.
                                txtFirstName.IsErrorVisible = txtFirstName.Required = txtFirstName.IsVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("last_name"))
                            {
                                txtLastName.ErrorText = response.errors["last_name"][0];
                                txtLastName.IsErrorVisible = txtLastName.Required = txtLastName.IsVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("middle_name"))
                            {
                                txtMiddleName.ErrorText = response.errors["middle_name"][0];
                                txtMiddleName.IsErrorVisible = txtMiddleName.Required = txtMiddleName.IsVisible = true;
                                // Showing the middle name moves the last name to its own
                                // full-width row 2 so both fields fit, with the margin changed to
                                // suit that row.
                                txtLastName.Margin = new Thickness(20, 5, 20, 0);
                                Grid.SetRow(txtLastName, 2);
                                Grid.SetColumn(txtLastName, 0);
                                Grid.SetColumnSpan(txtLastName, 2);
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("country"))
                            {
                                txtCountry.ErrorText = response.errors["country"][0];
                                txtCountry.IsErrorVisible = txtCountry.IsVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("city"))
                            {
                                txtCity.ErrorText = response.errors["city"][0];
                                txtCity.IsErrorVisible = txtCity.IsVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("gender"))
                            {
                                txtGender.ErrorText = response.errors["gender"][0];
                                txtGender.IsErrorVisible = txtGender.IsVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("relationship"))
                            {
                                txtRelationship.ErrorText = response.errors["relationship"][0];
                                txtRelationship.IsErrorVisible = txtRelationship.IsVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("phone"))
                            {
                                txtNumber.ErrorText = response.errors["phone"][0];
                                txtNumber.IsErrorVisible = txtNumber.Required = txtNumber.IsVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("email"))
                            {
                                txtEmail.ErrorText = response.errors["email"][0];
                                txtEmail.IsErrorVisible = txtEmail.Required = txtEmail.IsVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("nationality"))
                            {
                                txtNationality.ErrorText = response.errors["nationality"][0];
                                txtNationality.IsErrorVisible = txtNationality.IsVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("address"))
                            {
                                txtAddress.ErrorText = response.errors["address"][0];
                                txtAddress.IsErrorVisible = txtAddress.Required = txtAddress.IsVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("postal_code"))
                            {
                                txtPostCode.ErrorText = response.errors["postal_code"][0];
                                txtPostCode.IsErrorVisible = txtPostCode.Required = txtPostCode.IsVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("date_of_birth"))
                            {
                                txtDOB.ErrorText = response.errors["date_of_birth"][0];
                                txtDOB.IsErrorVisible = txtDOB.Required = txtDOB.IsVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("document_no"))
                            {
                                txtDocumentNo.ErrorText = response.errors["document_no"][0];
                                txtDocumentNo.IsErrorVisible = txtDocumentNo.Required = txtDocumentNo.IsVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("cpf"))
                            {
                                txtCPF.ErrorText = response.errors["cpf"][0];
                                txtCPF.IsErrorVisible = txtCPF.Required = txtCPF.IsVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("mno"))
                            {
                                txtMNO.ErrorText = response.errors["mno"][0];
                                txtMNO.IsErrorVisible = txtMNO.IsVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("name"))
                            {
                                // The bank-name error is put on both the picker and the free-text
                                // field, since either may be the visible one.
                                txtBank.ErrorText = txtBankText.ErrorText = response.errors["name"][0];
                                txtBank.IsErrorVisible = txtBankText.IsErrorVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("branch"))
                            {
                                // Branch errors likewise go to both the free-text and the picker
                                // branch field.
                                txtBranch.ErrorText = txtBranchSelect.ErrorText = response.errors["branch"][0];
                                txtBranch.IsErrorVisible = txtBranchSelect.IsErrorVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("account"))
                            {
                                txtAcc.ErrorText = response.errors["account"][0];
                                txtAcc.IsErrorVisible = txtAcc.Required = txtAcc.IsVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("iban"))
                            {
                                txtIban.ErrorText = response.errors["iban"][0];
                                txtIban.IsErrorVisible = txtIban.Required = txtIban.IsVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("account_type"))
                            {
                                txtAccType.ErrorText = response.errors["account_type"][0];
                                txtAccType.IsErrorVisible = txtAccType.IsVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("birth_place"))
                            {
                                txtBirthCountry.ErrorText = response.errors["birth_place"][0];
                                txtBirthCountry.IsErrorVisible = txtBirthCountry.IsVisible = true;
                                isHandled = true;
                            }
                            if (response.errors.ContainsKey("birth_city"))
                            {
                                txtBirthCity.ErrorText = response.errors["birth_city"][0];
                                txtBirthCity.IsErrorVisible = txtBirthCity.IsVisible = true;
                                // When a birth city was entered, the city list is reloaded for the
                                // selected birth country and the picker is enabled, so the user
                                // can correct the value.
                                if (!string.IsNullOrWhiteSpace(txtBirthCity.Text))
                                {
                                    var cities = await Utils.GetCities(txtBirthCountry.SelectedValue);
                                    if (cities != null)
                                        txtBirthCity.ItemsList = cities.Select(c => new DataItem() { id = c.id, name = c.name }).ToList();
                                    txtBirthCity.IsEnabled = true;
                                }
                                isHandled = true;
                            }
                        }
                        // Errors with no matching field, or a reply with no errors, fall back to
                        // one alert.
                        if (!isHandled)
                        {
                            // With errors present, the alert shows the first message of the first
                            // error key instead of the general response message.
                            if (response.errors != null && response.errors.Count() > 0)
                                response.message = response.errors.Values.First()[0];
                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                        }
                    }
                }
                else
                {
                    // Android shows a toast; other platforms show a blocking alert.
                    if (Device.RuntimePlatform == Device.Android)
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                }
            }
            catch
            {
                // Any exception, including a reply that cannot be parsed, ends in the generic
                // message; no partial state is rolled back.
                if (Device.RuntimePlatform == Device.Android)
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }
            // Reached after success, failure and offline cases alike, so the page becomes usable
            // again.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        private async void FillBankFields()
        {
            try
            {
                // Finds the saved bank whose id matches the picker selection; no match leaves bank
                // null and nothing is filled.
                bank = bankData.beneficiary_banks.Where(b => b.beneficiary_bank_id == txtBeneBank.SelectedValue).FirstOrDefault();
                // Only enabled banks are loaded into the form; a disabled one shows its message
                // and resets the bank fields below.
                if (bank != null && !bank.disabled)
                {
                    // In free-text mode the stored name and branch are copied as they are, with
                    // null becoming an empty string.
                    if (isBanktext)
                    {
                        txtBankText.Text = bank.name ?? "";
                        txtBranch.Text = bank.branch ?? "";
                    }
                    else
                    {
                        // In picker mode the saved bank must match a payer bank by exact name; if
                        // none matches, name and branch stay unset.
                        var payerBank = banksList.Where(b => b.name == bank.name).FirstOrDefault();
                        if (payerBank != null)
                        {
                            // IsBankUnAssigned is raised before txtBank.Text changes, so the name
                            // assignment happens with the flag set.
                            IsBankUnAssigned = true;
                            txtBank.Text = banksList.Where(b => b.name.Equals(bank.name)).Select(b => b.name).FirstOrDefault() ?? "";
                            // A payer bank with branches switches from the free-text branch to the
                            // branch picker, which is filled from the server and preset by the
                            // saved branch_code.
                            if (payerBank.branches)
                            {
                                txtBranch.Text = "";
                                txtBranch.IsVisible = txtBranch.Required = false;
                                txtBranchSelect.IsVisible = true;
                                // The branch list is fetched for the current payer and the saved
                                // bank's name; a null result leaves the picker empty.
                                branches = await GetBankBranchesList(SendPacket.PayerId, bank.name);
                                if (branches != null)
                                {
                                    txtBranchSelect.ItemsList = branches.Select(b => new DataItem() { id = b.branch_code, name = b.branch_name }).ToList();
                                    txtBranchSelect.Text = branches.Where(b => b.branch_code.Equals(bank.branch_code)).Select(b => b.branch_name).FirstOrDefault() ?? "";
                                }
                            }
                            else
                            {
                                txtBranch.Text = bank.branch ?? "";
                            }
                        }
                    }
                    // The stored account-type id is shown as its name from the cached types; an
                    // unknown id leaves the field empty.
                    if (txtAccType.IsVisible && Utils.AccountTypes != null)
                        txtAccType.Text = Utils.AccountTypes.Where(a => a.id.Equals(bank.account_type)).Select(a => a.name).FirstOrDefault() ?? "";
                    if (txtAcc.IsVisible)
                        txtAcc.Text = bank.account ?? "";
                    if (txtIban.IsVisible)
                        txtIban.Text = bank.iban ?? "";
                    // A null account_verification counts as not verified.
                    isVerified = bank.account_verification.GetValueOrDefault();
                }
                else if (bank != null)
                {
                    await DisplayAlert(AppResources.error, bank.disabled_message, AppResources.ok);
                    // After the disabled message the bank fields are reset and the add-bank option
                    // is shown again, with the clear-bank label hidden.
                    SetBankFields();
                    stackOrAddBank.IsVisible = true;
                    lblClrBank.IsVisible = false;
                }
            }
            catch
            {
            }
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        /// <summary>
        /// Returns the payer's branches for one bank, or null when the server code is not 1000,
        /// data is missing or the call fails.
        /// </summary>
        public async Task<List<Branch>> GetBankBranchesList(string payerId, string bankName)
        {
            try
            {
                // The picker is cleared before the request so it never shows branches of a
                // previously chosen bank while loading or after a failure.
                txtBranchSelect.ItemsList = null;
                RestClient client = new RestClient();
                // The bank name is URL-encoded as one path segment, so "First & Co" is sent as
                // "First+%26+Co".
                var res = await client.GetAsync("payer/banks/" + payerId + "/branches/" + WebUtility.UrlEncode(bankName));
                var response = JsonConvert.DeserializeObject<Response>(res);
                if (response.code == 1000 && response.data != null)
                    return JsonConvert.DeserializeObject<List<Branch>>(response.data.ToString());
            }
            catch
            {
                // The error is shown to the user here, and the caller only sees the null result.
                if (Device.RuntimePlatform == Device.Android)
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }
            return null;
        }
    }
}
