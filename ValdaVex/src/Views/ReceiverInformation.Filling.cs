/*
 * Fills the receiver form from a chosen beneficiary record and builds a summary message from that
 * form. FillFields finds the beneficiary whose id matches the picker's selected value and awaits
 * InitializeFields. It then copies each non-blank value into its control and shows it, loading
 * city lists for the residence and birth countries, and banks when the receive method is Bank.
 * GetMessage reads the controls back, along with the shared SendPacket values, and passes them to
 * Utils.GetMessage. Both methods swallow exceptions: FillFields still hides the loader, and
 * GetMessage then returns an empty string.
 */
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Plugin.Multilingual;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    public partial class ReceiverInformation : ContentPage
    {
        /// <summary>
        /// Fills the fields.
        /// </summary>
        private async void FillFields()
        {
            try
            {
                // The bank entry and add-bank stack are shown and the bank label hidden before the
                // lookup, so this reset happens even when no beneficiary matches.
                txtBeneBank.IsVisible = stackOrAddBank.IsVisible = true;
                lblClrBank.IsVisible = false;
                // FirstOrDefault yields null when no id matches; the method then skips all filling
                // and only re-enables scrolling and hides the loader.
                bene = beneData.beneficiaries.Where(b => b.beneficiary_id == txtBene.SelectedValue).FirstOrDefault();

                // Awaited before any field is filled, so the values set below are applied after it
                // completes.
                await InitializeFields("");

                if (bene != null)
                {
                    // Only the exact string "t" counts as verified; any other value gives false,
                    // and a null is_verify throws into the empty catch, skipping the remaining
                    // fields.
                    isVerified = bene.is_verify.Equals("t");

                    namesGrid.IsVisible = true;

                    if (!string.IsNullOrWhiteSpace(bene.first_name))
                    {
                        txtFirstName.Text = bene.first_name ?? "";
                        txtFirstName.IsVisible = true;
                    }
                    else
                    {
                        // For a blank name, Enabled mirrors Required: a blank optional field is
                        // locked, while a blank required one stays editable.
                        txtFirstName.Enabled = txtFirstName.Required;
                    }

                    if (!string.IsNullOrWhiteSpace(bene.last_name))
                    {
                        txtLastName.Text = bene.last_name ?? "";
                        txtLastName.IsVisible = true;
                    }
                    else
                    {
                        txtLastName.Enabled = txtLastName.Required;
                    }

                    if (!string.IsNullOrWhiteSpace(bene.middle_name))
                    {
                        txtMiddleName.Text = bene.middle_name ?? "";
                        txtMiddleName.IsVisible = true;
                        // When a middle name is shown, the last name moves to row 2, column 0,
                        // spanning two columns with a 20/5/20/0 margin; nothing in this method
                        // moves it back.
                        txtLastName.Margin = new Thickness(20, 5, 20, 0);

                        Grid.SetRow(txtLastName, 2);
                        Grid.SetColumn(txtLastName, 0);
                        Grid.SetColumnSpan(txtLastName, 2);
                    }
                    else
                    {
                        txtMiddleName.Enabled = txtMiddleName.Required;
                    }

                    if (!string.IsNullOrWhiteSpace(bene.document_no))
                    {
                        txtDocumentNo.Text = bene.document_no ?? "";
                        txtDocumentNo.IsVisible = true;
                    }

                    if (!string.IsNullOrWhiteSpace(bene.date_of_birth))
                    {
                        txtDOB.Text = bene.date_of_birth;
                        txtDOB.IsVisible = true;
                    }

                    if (!string.IsNullOrWhiteSpace(bene.email))
                    {
                        txtEmail.Text = bene.email ?? "";
                        txtEmail.IsVisible = true;
                    }

                    if (!string.IsNullOrWhiteSpace(bene.gender))
                    {
                        txtGender.Text = bene.gender ?? "";
                        txtGender.IsVisible = true;
                    }

                    if (!string.IsNullOrWhiteSpace(bene.postal_code))
                    {
                        txtPostCode.Text = bene.postal_code ?? "";
                        txtPostCode.IsVisible = true;
                    }

                    if (bene.phone != null)
                    {
                        // Adds a leading "+" when the number has none, for example "5511987"
                        // becomes "+5511987". This changes the phone on the list's beneficiary
                        // object itself.
                        if (!bene.phone.Contains("+"))
                        {
                            bene.phone = "+" + bene.phone;
                        }

                        // When a code is found, the field holds it separately, and Text is the
                        // phone with that code string removed, for example "+5511987" with "+55"
                        // gives "11987". A blank code leaves Code and Text unchanged, but the
                        // field is still shown.
                        string code = await Utils.GetDailingCode(bene.phone, bene.country, "");
                        if (!string.IsNullOrWhiteSpace(code))
                        {
                            txtNumber.Code = code;
                            txtNumber.Text = bene.phone.Replace(txtNumber.Code, "");
                        }
                        txtNumber.IsVisible = true;
                    }

                    // MNO is only filled when its picker is already visible; an id with no match
                    // in mnoList gives an empty text.
                    if (this.txtMNO.IsVisible && !string.IsNullOrWhiteSpace(bene.mno))
                    {
                        txtMNO.Text = mnoList.Where(n => n.id == bene.mno).Select(n => n.name).FirstOrDefault() ?? "";
                    }

                    if (!string.IsNullOrWhiteSpace(bene.relationship))
                    {
                        // Stored ids are turned into display names; an unknown id gives an empty
                        // string rather than null.
                        txtRelationship.Text = Utils.Relationships.Where(n => n.id == bene.relationship).Select(n => n.name).FirstOrDefault() ?? "";
                        txtRelationship.IsVisible = true;
                    }


                    if (!string.IsNullOrWhiteSpace(bene.address))
                    {
                        txtAddress.Text = bene.address ?? "";
                        txtAddress.IsVisible = true;
                    }


                    if (!string.IsNullOrWhiteSpace(bene.nationality))
                    {
                        // Nationality is matched on iso_numeric_code, and the country name is
                        // displayed.
                        txtNationality.Text = Utils.Nationalities.nationalities.Where(n => n.iso_numeric_code == bene.nationality).Select(n => n.country_name).FirstOrDefault() ?? "";
                        txtNationality.IsVisible = true;
                    }


                    if (!string.IsNullOrWhiteSpace(bene.cpf))
                    {
                        txtCPF.Text = bene.cpf;
                        txtCPF.IsVisible = true;
                    }

                    // Assumes txtCountry.Text is not null. The country is only reassigned when it
                    // differs, and cityInitialized is set before the Text assignment.
                    if (!string.IsNullOrWhiteSpace(bene.country) && !txtCountry.Text.Equals(bene.country))
                    {
                        cityInitialized = true;
                        txtCountry.Text = bene.country ?? "";
                        txtCountry.IsVisible = true;
                    }

                    if (txtCity.IsVisible || !string.IsNullOrWhiteSpace(bene.city))
                    {
                        // The city list reloads when none exists or the country picker is visible.
                        // It uses that picker's selected value, otherwise
                        // SendPacket.RecCountryCode. Clearing it first means a null fetch leaves
                        // no list instead of an old one.
                        if (txtCity.ItemsList == null || txtCountry.IsVisible)
                        {
                            txtCity.ItemsList = null;
                            var cList = await Utils.GetCities(txtCountry.IsVisible ? txtCountry.SelectedValue : SendPacket.RecCountryCode);
                            if (cList != null)
                                txtCity.ItemsList = cList.Select(c => new DataItem { id = c.id, name = c.name }).ToList();
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(bene.city))
                    {
                        txtCity.Text = bene.city ?? "";
                        txtCity.IsVisible = true;
                    }

                    // Birth cities are loaded only inside this branch, so a birth country equal to
                    // the current text does not reload them.
                    if (!string.IsNullOrWhiteSpace(bene.birth_place) && !txtBirthCountry.Text.Equals(bene.birth_place))
                    {
                        birthCityInitialized = true;
                        txtBirthCountry.Text = bene.birth_place ?? "";
                        txtBirthCountry.IsVisible = true;
                        if (txtBirthCity.IsVisible || !string.IsNullOrWhiteSpace(bene.birth_city))
                        {
                            txtBirthCity.ItemsList = null;
                            var cList = await Utils.GetCities(txtBirthCountry.SelectedValue);
                            if (cList != null)
                                txtBirthCity.ItemsList = cList.Select(c => new DataItem { id = c.id, name = c.name }).ToList();
                            // The birth city field is enabled after the fetch even when no city
                            // list came back.
                            txtBirthCity.Enabled = true;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(bene.birth_city))
                    {
                        txtBirthCity.Text = bene.birth_city ?? "";
                        txtBirthCity.IsVisible = true;
                    }


                    // Banks are loaded last, and only for a Bank receive method, compared
                    // case-insensitively.
                    if (SendPacket.RecMethod.Equals("Bank", StringComparison.OrdinalIgnoreCase))
                    {
                        await GetBanks();
                    }
                }
            }
            catch { }
            // Runs after the try/catch whether or not an error occurred, so the page never stays
            // locked behind the loader.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <returns>The message.</returns>
        private string GetMessage()
        {
            string msg = "";
            try
            {
                string bankname = "";
                string acc = "";
                string iban = "";
                // Bank name, account and IBAN label stay empty for methods other than bank.
                if (SendPacket.RecMethod.Equals("bank", StringComparison.OrdinalIgnoreCase))
                {
                    bankname = txtBank.IsVisible ? txtBank.Text : txtBankText.Text;
                    // A typed account number takes priority over the IBAN. The chosen field's
                    // Placeholder is passed as the iban argument, and its text loses all spaces,
                    // for example "DE89 3704" becomes "DE893704".
                    if (!string.IsNullOrWhiteSpace(txtAcc.Text))
                    {
                        iban = txtAcc.Placeholder;
                        acc = txtAcc.Text.Replace(" ", "");
                    }
                    else
                    {
                        iban = txtIban.Placeholder;
                        acc = txtIban.Text.Replace(" ", "");
                    }
                }

                // The name is first and middle joined and trimmed, then a space and the trimmed
                // last name, so "First", "", "Last" gives "First Last". The phone is the trimmed
                // code followed by the number with rgx matches removed.
                msg = Utils.GetMessage(SendPacket.RecMethod, (txtFirstName.Text + " " + txtMiddleName.Text).Trim() + " " + txtLastName.Text.Trim(), SendPacket.RecAmount, SendPacket.RecCurrency, bankname, acc, txtMNO.Text, txtNumber.Code.Trim() + rgx.Replace(txtNumber.Text, ""), "", "", "", SendPacket.StationAddress, iban);
            }
            catch { }

            // Returns an empty string if building the message threw.
            return msg;
        }
    }
}
