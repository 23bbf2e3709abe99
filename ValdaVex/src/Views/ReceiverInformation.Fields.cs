/*
 * Resets the receiver form and configures it from the server's field list, the stored beneficiary
 * and the payout method. InitializeFields first clears and hides the entries and puts the
 * last-name entry back in its default grid cell. It then loads picker lists that the stored
 * beneficiary's values need, and shows each listed field only when it is marked required, using
 * its label as the placeholder. For bank payouts it fills and lays out the bank fields. It ends by
 * selecting a saved beneficiary when auto-filling, or by applying a passed country name and its
 * dial code. Any exception only re-enables scrolling and hides the loader.
 */
using ValdaVex.Models;
using Newtonsoft.Json;
using SkiaSharp;
using PhoneNumbers;
using System;
using System.Linq;
using System.Threading.Tasks;
using ValdaVex.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ValdaVex.Views
{
    public partial class ReceiverInformation : ContentPage
    {
        /// <summary>
        /// The country argument is a country name, not a code: it is compared with txtCountry.Text
        /// and looked up by name in Utils.AllCountries. The empty default skips the country branch
        /// at the end.
        /// </summary>
        private async Task InitializeFields(string country = "")
        {
            try
            {
                // Text is cleared on every call so values from an earlier beneficiary or field
                // list do not carry over into the new one.
                txtCountry.Text = txtFirstName.Text = txtLastName.Text = txtMiddleName.Text = txtEmail.Text = txtDOB.Text = txtMNO.Text = txtNumber.Text = txtDocumentNo.Text = "";
                txtAddress.Text = txtPostCode.Text = txtCity.Text = txtNationality.Text = txtRelationship.Text = txtCPF.Text = txtGender.Text = "";
                txtMiddleName.IsVisible = txtRelationship.IsVisible = txtBirthCity.IsVisible = txtBirthCountry.IsVisible = txtCity.IsVisible = txtNumber.IsVisible = false;
                // Only the middle name's Required flag is reset here. The other Required flags
                // keep their previous values until a matching entry in beneData.fields overwrites
                // them.
                txtMiddleName.Required = false;
                txtCountry.IsVisible = txtEmail.IsVisible = txtDOB.IsVisible = txtMNO.IsVisible = txtDocumentNo.IsVisible = txtAddress.IsVisible = txtPostCode.IsVisible = txtNationality.IsVisible = false;
                txtGender.IsVisible = txtCPF.IsVisible = false;

                // This is the default layout, with the last name in row 1, column 1, spanning one
                // column. It has to be restored on each call because the middle-name branch below
                // can move the entry to row 2 and span it across both columns.
                txtLastName.Margin = new Thickness(5, 0, 20, 0);
                Grid.SetRow(txtLastName, 1);
                Grid.SetColumn(txtLastName, 1);
                Grid.SetColumnSpan(txtLastName, 1);

                // The bank-branch list is dropped on every call, and nothing later in this method
                // refills it.
                txtBeneBank.ItemsList = null;

                // Picker lists are loaded here whenever the stored beneficiary already has a
                // value, even if the field list does not show that field. The ItemsList == null
                // checks keep a list from an earlier call, so each picker is fetched at most once
                // while its list stays set.
                if (bene != null)
                {
                    if (!string.IsNullOrWhiteSpace(bene.country) && txtCountry.ItemsList == null)
                    {
                        var countryList = await Utils.GetAllCountries();
                        if (countryList != null)
                        {
                            // Countries are keyed by ISO numeric code and shown by name. The
                            // nationality lists below use the same key.
                            txtCountry.ItemsList = countryList.Select(s => new DataItem { id = s.iso_numeric_code, name = s.name }).ToList();
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(bene.nationality) && txtNationality.ItemsList == null)
                    {
                        var nationalities = await Utils.GetNationalities();
                        if (nationalities != null)
                        {
                            txtNationality.ItemsList = nationalities.nationalities.Select(s => new DataItem { id = s.iso_numeric_code, name = s.country_name }).ToList();
                            txtNationality.RecentList = nationalities.recent.Select(s => new DataItem { id = s.iso_numeric_code, name = s.country_name }).ToList();
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(bene.relationship) && txtRelationship.ItemsList == null)
                    {
                        var list = await Utils.GetRelationShips();
                        if (list != null)
                        {
                            txtRelationship.ItemsList = list.Select(s => new DataItem { id = s.id, name = s.name }).ToList();
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(bene.mno) && txtMNO.ItemsList == null)
                    {
                        // The result is stored in mnoList even when it is null, but the picker's
                        // list is only replaced by a non-null result.
                        var list = await GetMNOsList(SendPacket.PayerId);
                        mnoList = list;
                        if (mnoList != null)
                        {
                            txtMNO.ItemsList = mnoList;
                        }
                    }
                }

                // A null or empty field list skips this whole block, so every field hidden above
                // stays hidden. Names are matched exactly and case-sensitively, and entries with
                // unrecognised names are ignored.
                if (beneData.fields != null && beneData.fields.Count > 0)
                {
                    // The name entries are disabled only when the stored beneficiary sets
                    // name_disable_decision. With no beneficiary the null-coalescing gives false,
                    // so they stay enabled.
                    txtFirstName.Enabled = txtLastName.Enabled = txtMiddleName.Enabled = !(bene?.name_disable_decision ?? false);
                    foreach (var item in beneData.fields)
                    {
                        if (item.name.Equals("first_name"))
                        {
                            // is_required drives both visibility and validation, so a field that
                            // is listed but not required stays hidden.
                            txtFirstName.IsVisible = txtFirstName.Required = item.is_required;
                            txtFirstName.Placeholder = item.label;
                        }
                        else if (item.name.Equals("last_name"))
                        {
                            txtLastName.IsVisible = txtLastName.Required = item.is_required;
                            txtLastName.Placeholder = item.label;
                        }
                        else if (item.name.Equals("middle_name"))
                        {
                            txtMiddleName.IsVisible = txtMiddleName.Required = item.is_required;
                            if (txtMiddleName.IsVisible)
                            {
                                // When a middle name is shown, it takes the last name's former
                                // cell. The last name moves to row 2, column 0, spans both columns
                                // and gets the wider left margin.
                                txtLastName.Margin = new Thickness(20, 5, 20, 0);
                                Grid.SetRow(txtLastName, 2);
                                Grid.SetColumn(txtLastName, 0);
                                Grid.SetColumnSpan(txtLastName, 2);
                            }
                            txtMiddleName.Placeholder = item.label;
                        }
                        else if (item.name.Equals("email"))
                        {
                            txtEmail.IsVisible = txtEmail.Required = item.is_required;
                            txtEmail.Placeholder = item.label;
                        }
                        else if (item.name.Equals("date_of_birth"))
                        {
                            txtDOB.IsVisible = txtDOB.Required = item.is_required;
                            txtDOB.Placeholder = item.label;
                        }
                        else if (item.name.Equals("mno"))
                        {
                            // MNO, country, city, nationality, relationship and gender only toggle
                            // visibility here and never set Required.
                            txtMNO.IsVisible = item.is_required;
                            txtMNO.Placeholder = item.label;
                            if (txtMNO.IsVisible && txtMNO.ItemsList == null)
                            {
                                var list = await GetMNOsList(SendPacket.PayerId);
                                mnoList = list;
                                if (mnoList != null)
                                {
                                    txtMNO.ItemsList = mnoList;
                                }
                            }
                        }
                        else if (item.name.Equals("phone"))
                        {
                            txtNumber.IsVisible = txtNumber.Required = item.is_required;
                            txtNumber.Placeholder = item.label;
                        }
                        else if (item.name.Equals("document_no"))
                        {
                            txtDocumentNo.IsVisible = txtDocumentNo.Required = item.is_required;
                            txtDocumentNo.Placeholder = item.label;
                        }
                        else if (item.name.Equals("address"))
                        {
                            txtAddress.IsVisible = txtAddress.Required = item.is_required;
                            txtAddress.Placeholder = item.label;
                        }
                        else if (item.name.Equals("postal_code"))
                        {
                            txtPostCode.IsVisible = txtPostCode.Required = item.is_required;
                            txtPostCode.Placeholder = item.label;
                        }
                        else if (item.name.Equals("country"))
                        {
                            txtCountry.IsVisible = item.is_required;
                            txtCountry.Placeholder = item.label;
                            if (item.is_required && txtCountry.ItemsList == null)
                            {
                                var list = await Utils.GetAllCountries();
                                if (list != null)
                                {
                                    txtCountry.ItemsList = list.Select(s => new DataItem { id = s.iso_numeric_code, name = s.name }).ToList();
                                }
                            }
                        }
                        else if (item.name.Equals("city"))
                        {
                            txtCity.IsVisible = item.is_required;
                            txtCity.Placeholder = item.label;
                            if (item.is_required && txtCity.ItemsList == null)
                            {
                                // The city list is loaded only when the country field is absent or
                                // not required, because FirstOrDefault on an empty match gives
                                // false. In that case txtCountry stays hidden, so the lookup below
                                // always uses SendPacket.RecCountryCode. For example, with country
                                // listed as required and city as required, the city picker is
                                // shown but left without a list.
                                if (!beneData.fields.Where(f => f.name.Equals("country")).Select(f => f.is_required).FirstOrDefault())
                                {
                                    txtCity.IsEnabled = true;
                                    var list = await Utils.GetCities(txtCountry.IsVisible ? txtCountry.SelectedValue : SendPacket.RecCountryCode);
                                    if (list != null)
                                    {
                                        txtCity.ItemsList = list.Select(c => new DataItem { id = c.id, name = c.name }).ToList();
                                    }
                                }
                            }
                        }
                        else if (item.name.Equals("nationality"))
                        {
                            txtNationality.IsVisible = item.is_required;
                            txtNationality.Placeholder = item.label;
                            if (item.is_required && txtNationality.ItemsList == null)
                            {
                                var nationalities = await Utils.GetNationalities();
                                if (nationalities != null)
                                {
                                    txtNationality.ItemsList = nationalities.nationalities.Select(s => new DataItem { id = s.iso_numeric_code, name = s.country_name }).ToList();
                                    txtNationality.RecentList = nationalities.recent.Select(s => new DataItem { id = s.iso_numeric_code, name = s.country_name }).ToList();
                                }
                            }
                        }
                        else if (item.name.Equals("relationship"))
                        {
                            txtRelationship.IsVisible = item.is_required;
                            txtRelationship.Placeholder = item.label;
                            if (item.is_required && txtRelationship.ItemsList == null)
                            {
                                var list = await Utils.GetRelationShips();
                                if (list != null)
                                {
                                    txtRelationship.ItemsList = list.Select(s => new DataItem { id = s.id, name = s.name }).ToList();
                                }
                            }
                        }
                        else if (item.name.Equals("cpf"))
                        {
                            txtCPF.IsVisible = txtCPF.Required = item.is_required;
                            txtCPF.Placeholder = item.label;
                        }
                        else if (item.name.Equals("gender"))
                        {
                            txtGender.IsVisible = item.is_required;
                            txtGender.Placeholder = item.label;
                        }
                    }
                }

                // The payout method is compared case-insensitively, so "bank" and "BANK" both
                // match. A null RecMethod throws and ends in the catch block.
                if (SendPacket.RecMethod.Equals("Bank", StringComparison.OrdinalIgnoreCase))
                {
                    // banksList is kept across calls and fetched only while it is null, so a
                    // failed fetch is retried on the next call.
                    if (banksList == null)
                    {
                        var list = await GetBanksList(SendPacket.PayerId);
                        banksList = list;
                    }
                    // When isBanktext is set, the bank picker gets no list. Each bank is keyed and
                    // shown by its name.
                    if (banksList != null && !isBanktext)
                    {
                        txtBank.ItemsList = banksList.Select(b => new DataItem { id = b.name, name = b.name }).ToList();
                    }

                    // The txtAccType.IsVisible check below reads the state after SetBankFields has
                    // run, so this call has to stay before it.
                    SetBankFields();

                    if (txtAccType.IsVisible)
                    {
                        // Unlike the other pickers, account types are fetched again on every
                        // bank-method call.
                        var list = await Utils.GetAccountTypes();
                        if(list != null)
                        {
                            txtAccType.ItemsList = list;
                        }
                    }
                }

                // Auto-fill applies only when a saved beneficiary id is present. Otherwise a
                // non-empty country argument is handled instead.
                if (autoFill && !string.IsNullOrWhiteSpace(SendPacket.BeneId))
                {
                    // The saved id is selected only if a beneficiary with that id exists and has a
                    // non-empty name. A null beneficiaries list throws and ends in the catch
                    // block.
                    if (!string.IsNullOrWhiteSpace((beneData.beneficiaries.Where(b => b.beneficiary_id == SendPacket.BeneId).Select(b => b.name)).FirstOrDefault()))
                    {
                        txtBene.SelectedValue = SendPacket.BeneId;
                        // For bank payouts autoFill stays true after selection, and the loader is
                        // not hidden on this path.
                        if (!SendPacket.RecMethod.Equals("Bank", StringComparison.OrdinalIgnoreCase))
                        {
                            autoFill = false;
                        }
                    }
                    else
                    {
                        // If the saved beneficiary cannot be found, auto-fill is dropped and the
                        // form is unlocked.
                        scroll.IsEnabled = true;
                        loader.IsVisible = false;
                        autoFill = false;
                    }
                }
                else if (!string.IsNullOrWhiteSpace(country))
                {
                    // When the country picker is shown with its list loaded and holds a different
                    // country, this sets the dial code and country text and returns early, leaving
                    // the loader visible. For example, with country "Kenya" and an empty
                    // txtCountry.Text, the phone code and text are set and the method returns. A
                    // name not found in AllCountries gives an empty code.
                    if (txtCountry.IsVisible && !txtCountry.Text.Equals(country) && txtCountry.ItemsList != null)
                    {
                        txtNumber.Code = Utils.AllCountries.Where(s => s.name == country).Select(c => c.dial_code).FirstOrDefault() ?? "";
                        txtCountry.Text = country;
                        return;
                    }
                    else if (txtNumber.IsVisible)
                    {
                        // When the country already matches or the picker is hidden, only the phone
                        // entry's dial code is updated.
                        txtNumber.Code = Utils.AllCountries.Where(s => s.name == country).Select(c => c.dial_code).FirstOrDefault() ?? "";
                    }
                    scroll.IsEnabled = true;
                    loader.IsVisible = false;
                }
            }
            catch
            {
                // Every exception inside the try, including null lists or properties, is
                // swallowed. The page is unlocked but the form may be left partly configured.
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            }
        }
    }
}
