/*
 * Loads the sender's profile from the server and fills the page's entry controls with it, using
 * scanned document fields from BindingContext wherever a profile value is blank. Country, place of
 * birth and nationality are resolved against lookup lists cached in Utils, and the city and
 * birth-city lists are then fetched from the values just chosen. Order matters: the country must
 * be set before its cities are fetched, and place of birth before the Italian birth-city list. The
 * page flags IsInitialized, isCityIntialized and isPOBCityIntialized carry state between calls,
 * and per-field enabled flags from Utils.ProfileFields are applied last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    public partial class SenderInformationPage: ContentPage
    {
        /// <summary>
        /// Fills the sender form from the server profile, falling back per field to scanned
        /// document data held in BindingContext. Profile values always win; document values are
        /// used only when the profile field is blank. Once the form has been filled, a later reload
        /// keeps what the user typed. Any exception is swallowed, so the scroll and loader reset at
        /// the end still runs.
        /// </summary>
        async void GetUserProfile()
        {
            try
            {
                // Only full internet access counts here; every other NetworkAccess value goes to
                // the no-internet message in the else branch.
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    // If this awaited call throws, control jumps to the outer catch, skips all
                    // filling and leaves IsInitialized false.
                    CustomerProfile user = await Utils.GetUserProfile();
                    List<DataField> regulaData = null;
                    try
                    {
                        // A BindingContext of any other type makes the cast throw, and the empty
                        // catch leaves regulaData null. A null BindingContext casts to null
                        // without throwing.
                        regulaData = (List<DataField>)BindingContext;
                    }
                    catch
                    {
                    }
                    if (regulaData == null)
                    {
                        // An empty list makes every document lookup below return null, so only
                        // profile values are applied.
                        regulaData = new List<DataField>();
                    }
                    // This runs on every call, including reloads after initialization, because it
                    // sits before the IsInitialized guard.
                    txtFiscalCode.RegexString = user.regex?.fiscal_code;
                    // After the first complete fill, IsInitialized stays true and this whole block
                    // is skipped, so later reloads keep the user's edits.
                    if (user != null && !IsInitialized)
                    {
                        // Whitespace-only profile values count as blank. In the document fallback,
                        // only the first field with a matching FieldType is used, and its
                        // VisualZone text is preferred over MRZ text. For example, a first_name of
                        // "  " with VisualZone "ANNA" gives "ANNA".
                        if (!string.IsNullOrWhiteSpace(user.first_name))
                        {
                            txtFirstName.Text = user.first_name;
                        }
                        else if (regulaData.Where(f => f.FieldType == "Given Names").FirstOrDefault() != null)
                        {
                            // Each Where/FirstOrDefault re-scans the list, but it always returns
                            // the same first matching field.
                            if (!string.IsNullOrEmpty(regulaData.Where(f => f.FieldType == "Given Names").FirstOrDefault().VisualZone.Text))
                            {
                                txtFirstName.Text = regulaData.Where(f => f.FieldType == "Given Names").FirstOrDefault().VisualZone.Text;
                            }
                            else if (!string.IsNullOrEmpty(regulaData.Where(f => f.FieldType == "Given Names").FirstOrDefault().MRZ.Text))
                            {
                                txtFirstName.Text = regulaData.Where(f => f.FieldType == "Given Names").FirstOrDefault().MRZ.Text;
                            }
                        }
                        if (!string.IsNullOrWhiteSpace(user.last_name))
                        {
                            txtLastName.Text = user.last_name;
                        }
                        else if (regulaData.Where(f => f.FieldType == "Surname").FirstOrDefault() != null)
                        {
                            if (!string.IsNullOrEmpty(regulaData.Where(f => f.FieldType == "Surname").FirstOrDefault().VisualZone.Text))
                            {
                                txtLastName.Text = regulaData.Where(f => f.FieldType == "Surname").FirstOrDefault().VisualZone.Text;
                            }
                            else if (!string.IsNullOrEmpty(regulaData.Where(f => f.FieldType == "Surname").FirstOrDefault().MRZ.Text))
                            {
                                txtLastName.Text = regulaData.Where(f => f.FieldType == "Surname").FirstOrDefault().MRZ.Text;
                            }
                        }
                        // The date of birth is copied as text without any parsing or reformatting,
                        // from the profile or the document alike.
                        if (!string.IsNullOrWhiteSpace(user.date_of_birth))
                        {
                            txtDOB.Text = user.date_of_birth;
                        }
                        else if (regulaData.Where(f => f.FieldType == "Date of Birth").FirstOrDefault() != null)
                        {
                            if (!string.IsNullOrEmpty(regulaData.Where(f => f.FieldType == "Date of Birth").FirstOrDefault().VisualZone.Text))
                            {
                                txtDOB.Text = regulaData.Where(f => f.FieldType == "Date of Birth").FirstOrDefault().VisualZone.Text;
                            }
                            else if (!string.IsNullOrEmpty(regulaData.Where(f => f.FieldType == "Date of Birth").FirstOrDefault().MRZ.Text))
                            {
                                txtDOB.Text = regulaData.Where(f => f.FieldType == "Date of Birth").FirstOrDefault().MRZ.Text;
                            }
                        }
                        // Occupation has no document fallback. A blank profile value leaves the
                        // control as it was.
                        if (!string.IsNullOrWhiteSpace(user.occupation))
                        {
                            txtOccupation.Text = user.occupation ?? "";
                        }
                        // Gender follows the same profile-first, VisualZone-then-MRZ order as the
                        // name fields.
                        if (!string.IsNullOrWhiteSpace(user.gender))
                        {
                            txtGender.Text = user.gender;
                        }
                        else if (regulaData.Where(f => f.FieldType == "Sex").FirstOrDefault() != null)
                        {
                            if (!string.IsNullOrEmpty(regulaData.Where(f => f.FieldType == "Sex").FirstOrDefault().VisualZone.Text))
                            {
                                // Only "M" or "m" maps to "Male". Any other non-empty value, such
                                // as "F" or "X", becomes "Female".
                                txtGender.Text = "M".Equals(regulaData.Where(f => f.FieldType == "Sex").FirstOrDefault().VisualZone.Text, StringComparison.OrdinalIgnoreCase) ? "Male" : "Female";
                            }
                            else if (!string.IsNullOrEmpty(regulaData.Where(f => f.FieldType == "Sex").FirstOrDefault().MRZ.Text))
                            {
                                txtGender.Text = "M".Equals(regulaData.Where(f => f.FieldType == "Sex").FirstOrDefault().MRZ.Text, StringComparison.OrdinalIgnoreCase) ? "Male" : "Female";
                            }
                        }
                        if (string.IsNullOrWhiteSpace(user.country))
                        {
                            // With no profile country, the logged-in user's numeric ISO code is
                            // written into the local profile object and drives the lookup below.
                            user.country = Utils.User?.user_iso_numeric_code;
                        }
                        // Without a loaded AllCountries list, the country, address-ISO and city
                        // steps are all skipped.
                        if (!string.IsNullOrWhiteSpace(user.country) && Utils.AllCountries != null)
                        {
                            // The flag is set before txtCountry.Text is assigned, so it is already
                            // true when that assignment runs.
                            isCityIntialized = true;
                            // The first country with a matching numeric code is used. With no
                            // match, country is null and the text and CountryISO below become
                            // null.
                            var country = Utils.AllCountries.Where(n => n.iso_numeric_code == user.country).FirstOrDefault();
                            // The country field is shown when the profile country's two-letter
                            // code differs from the user's, including when only one side is null.
                            // This code only turns visibility on, never off.
                            if (Utils.User?.iso2_code != country?.iso2_code)
                            {
                                txtCountry.IsVisible = true;
                            }
                            txtCountry.Text = country?.name;
                            txtGoogleAddress.CountryISO = country?.iso2_code;
                            // The city list stays null during the awaited fetch, and it stays null
                            // if the fetch returns nothing.
                            txtCity.ItemsList = null;
                            // The lookup key is txtCountry.SelectedValue, read after the Text
                            // assignment above, not the country's ISO code taken directly.
                            var cities = await Utils.GetCities(txtCountry.SelectedValue);
                            if (cities != null)
                            {
                                txtCity.ItemsList = cities.Select(c => new DataItem { id = c.id, name = c.name }).ToList();
                            }
                        }

                        // Place of birth is handled only when POBCountries is loaded.
                        if (Utils.POBCountries != null)
                        {
                            if (!string.IsNullOrWhiteSpace(user.birth_place))
                            {
                                // This flag is set only if the birth-city control is already
                                // visible at this point. On a first fill, the control is made
                                // visible only further down.
                                if (txtBirthCity.IsVisible)
                                {
                                    isPOBCityIntialized = true;
                                }

                                // The place-of-birth item and recent lists are built once, and
                                // only on the profile branch. The document branch below sets text
                                // alone.
                                if (txtPOB.ItemsList == null)
                                {
                                    txtPOB.ItemsList = Utils.POBCountries.birth_place.Select(c => new DataItem { id = c.iso_numeric_code, name = c.name }).ToList();
                                    txtPOB.RecentList = Utils.POBCountries.recent.Select(c => new DataItem { id = c.iso_numeric_code, name = c.name }).ToList();
                                }

                                // An unknown numeric code gives an empty field instead of null.
                                txtPOB.Text = Utils.POBCountries.birth_place.Where(n => n.iso_numeric_code == user.birth_place).Select(n => n.name).FirstOrDefault() ?? "";
                            }
                            else if (regulaData.Where(f => f.FieldType == "Place of Birth").FirstOrDefault() != null)
                            {
                                // If both document zones are empty, pob stays "" and is still
                                // matched against the list below.
                                string pob = "";
                                if (!string.IsNullOrEmpty(regulaData.Where(f => f.FieldType == "Place of Birth").FirstOrDefault().VisualZone.Text))
                                {
                                    pob = regulaData.Where(f => f.FieldType == "Place of Birth").FirstOrDefault().VisualZone.Text;
                                }
                                else if (!string.IsNullOrEmpty(regulaData.Where(f => f.FieldType == "Place of Birth").FirstOrDefault().MRZ.Text))
                                {
                                    pob = regulaData.Where(f => f.FieldType == "Place of Birth").FirstOrDefault().MRZ.Text;
                                }

                                // Matching is exact and case-sensitive against any of four keys. A
                                // document value of "ITA" matches an entry whose iso3_code is
                                // "ITA", and the first such entry wins.
                                txtPOB.Text = Utils.POBCountries.birth_place.Where(n => n.iso_numeric_code == pob || n.iso2_code == pob || n.iso3_code == pob || n.name == pob).Select(n => n.name).FirstOrDefault() ?? "";
                            }
                        }
                        if (Utils.Nationalities != null)
                        {
                            if (!string.IsNullOrWhiteSpace(user.nationality))
                            {
                                // As with place of birth, the nationality lists are built only
                                // when still null and only on the profile branch.
                                if (txtNationality.ItemsList == null)
                                {
                                    txtNationality.ItemsList = Utils.Nationalities.nationalities.Select(c => new DataItem { id = c.iso_numeric_code, name = c.country_name }).ToList();
                                    txtNationality.RecentList = Utils.Nationalities.recent.Select(c => new DataItem { id = c.iso_numeric_code, name = c.country_name }).ToList();
                                }

                                txtNationality.Text = Utils.Nationalities.nationalities.Where(n => n.iso_numeric_code == user.nationality).Select(n => n.country_name).FirstOrDefault() ?? "";
                            }
                            else if (regulaData.Where(f => f.FieldType == "Nationality").FirstOrDefault() != null)
                            {
                                string citizen = "";
                                if (!string.IsNullOrEmpty(regulaData.Where(f => f.FieldType == "Nationality").FirstOrDefault().VisualZone.Text))
                                {
                                    citizen = regulaData.Where(f => f.FieldType == "Nationality").FirstOrDefault().VisualZone.Text;
                                }
                                else if (!string.IsNullOrEmpty(regulaData.Where(f => f.FieldType == "Nationality").FirstOrDefault().MRZ.Text))
                                {
                                    citizen = regulaData.Where(f => f.FieldType == "Nationality").FirstOrDefault().MRZ.Text;
                                }

                                // The numeric and country codes must match exactly. Nationality
                                // and country name are compared ignoring case through ToLower, so
                                // "italian" matches a nationality of "Italian".
                                txtNationality.Text = Utils.Nationalities.nationalities.Where(n => n.iso_numeric_code == citizen || n.country_code == citizen
                              || n.nationality.ToLower() == citizen.ToLower() || n.country_name.ToLower() == citizen.ToLower()).Select(n => n.country_name).FirstOrDefault() ?? "";
                            }
                            // The Italian birth city field appears only when both the nationality
                            // text and the user's country are Italy. This compares against the
                            // display name.
                            if ("Italy".Equals(txtNationality.Text) && string.Equals(Utils.User?.country, "Italy", StringComparison.OrdinalIgnoreCase))
                            {
                                txtBirthCity.IsVisible = true;
                                // A saved birth city is offered as a single-item list whose id and
                                // name are both the stored text, so no city fetch is needed.
                                if (!string.IsNullOrWhiteSpace(user.birth_city))
                                {
                                    txtBirthCity.ItemsList = new List<DataItem> { new DataItem { id = user.birth_city, name = user.birth_city } };
                                    txtBirthCity.Text = user.birth_city;
                                }
                                else
                                {
                                    // The control is disabled while the fetch is in flight. If
                                    // GetCities throws, the outer catch is reached and IsEnabled
                                    // is not restored here.
                                    txtBirthCity.IsEnabled = false;
                                    txtBirthCity.Text = "";
                                    txtBirthCity.ItemsList = null;
                                    // The key is txtPOB.SelectedValue, so this depends on place of
                                    // birth having been filled earlier in this method.
                                    var cities = await Utils.GetCities(txtPOB.SelectedValue);
                                    if (cities != null)
                                    {
                                        txtBirthCity.ItemsList = cities.Select(c => new DataItem { id = c.id, name = c.name }).ToList();
                                    }
                                    txtBirthCity.IsEnabled = true;
                                }
                            }
                        }
                        // Fiscal code has no document fallback.
                        if (!string.IsNullOrWhiteSpace(user.fiscal_code))
                        {
                            txtFiscalCode.Text = user.fiscal_code ?? "";
                        }

                        // The address is rebuilt from four profile parts, with any null part
                        // turned into an empty string.
                        FetchifyEntry.SelectedPlace = new FetchifyPlace { City = user.city ?? "", HouseNo = user.house ?? "", Street = user.street ?? "", PostalCode = user.postal_code ?? "" };
                        // A composed address with no google_address is marked manual, so it is
                        // kept as an entry not chosen through the lookup.
                        if (string.IsNullOrWhiteSpace(user.google_address) && !string.IsNullOrWhiteSpace(FetchifyEntry.SelectedPlace.Address))
                        {
                            FetchifyEntry.SelectedPlace.IsManual = true;
                        }
                        txtGoogleAddress.Text = FetchifyEntry.SelectedPlace.Address;

                        // Server flags enable or disable controls by field name. Names not listed
                        // here are ignored, and if a name repeats, the last entry wins. Gender
                        // uses IsEnabled while the other controls use Enabled.
                        foreach (Field p in Utils.ProfileFields)
                        {
                            if (p.name == "first_name")
                            {
                                txtFirstName.Enabled = !p.disabled;
                            }
                            else if (p.name == "last_name")
                            {
                                txtLastName.Enabled = !p.disabled;
                            }
                            else if (p.name == "date_of_birth")
                            {
                                txtDOB.Enabled = !p.disabled;
                            }
                            else if (p.name == "nationality")
                            {
                                txtNationality.Enabled = !p.disabled;
                            }
                            else if (p.name == "birth_place")
                            {
                                txtPOB.Enabled = !p.disabled;
                            }
                            else if (p.name == "occupation")
                            {
                                txtOccupation.Enabled = !p.disabled;
                            }
                            else if (p.name == "gender")
                            {
                                txtGender.IsEnabled = !p.disabled;
                            }
                            else if (p.name == "fiscal_code")
                            {
                                txtFiscalCode.Enabled = !p.disabled;
                            }
                            else if (p.name == "birth_city")
                            {
                                txtBirthCity.Enabled = !p.disabled;
                            }
                        }
                        // This is set only after every step succeeds. A failure part-way leaves it
                        // false, so the next call fills the form again from the start.
                        IsInitialized = true;
                    }
                }
                else
                {
                    // Android shows a toast, and every other platform shows a modal alert.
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
            }
            // This runs after both branches and after any swallowed exception, so the page is
            // always unlocked and the loader hidden.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }
    }
}
