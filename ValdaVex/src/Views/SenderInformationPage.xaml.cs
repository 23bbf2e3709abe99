/*
 * Code-behind for a form that collects a sender's name, birth date, address, nationality, place
 * and city of birth, occupation, gender and, for Italian users, a fiscal code. The constructor
 * wires every picker and entry: country and place-of-birth pickers fetch their city lists through
 * Utils.GetCities, and an address lookup copies the chosen place into the address fields.
 * InitializeData fills the pickers, applies defaults and then any saved profile. It sets
 * IsInitialized only once the country list loads. Until then, OnAppearing and the Next button keep
 * calling GetDropdownData instead of validating.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using ValdaVex.Models;
using ValdaVex.Helpers;
using ValdaVex.Controls;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;

namespace ValdaVex.Views
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class SenderInformationPage : ContentPage
    {
        /// <summary>
        /// When set, the next place-of-birth selection change keeps the current birth city and its
        /// list, and clears the flag. InitializeData sets it before choosing a birth city, so that
        /// city survives.
        /// </summary>
        private bool isPOBCityIntialized = false;
        /// <summary>
        /// Same one-shot guard as above, for the country picker and the residence city list.
        /// </summary>
        private bool isCityIntialized = false;
        /// <summary>
        /// Becomes true only after InitializeData has loaded the country list and filled the form;
        /// the Next button validates only once it is set.
        /// </summary>
        private bool IsInitialized = false;
        public SendDataPacket SendPacket { get; set; }
        public Page NextPage { get; internal set; }
        public bool IsClose { get; set; }

        public SenderInformationPage()
        {
            InitializeComponent();

            // Runs when an address is picked in the lookup entry and copies the place's house
            // number, postal code, street and city into their own fields, making all four visible.
            txtGoogleAddress.OnTextChanged += (s, e) =>
            {
                Analytics.TrackEvent("Sender Info - Google Address Item Selected");

                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    // If anything here throws, the empty catch leaves the fields as they were.
                    // Scrolling and the loader are still restored after it.
                    var model = FetchifyEntry.SelectedPlace;
                    txtHouseNo.Text = model.HouseNo;
                    txtPostalCode.Text = model.PostalCode;
                    txtAddress.Text = model.Street;
                    txtCity.Text = model.City;

                    txtHouseNo.IsVisible = txtPostalCode.IsVisible = txtAddress.IsVisible = txtCity.IsVisible =  true;

                    // A manual entry swaps the lookup box for the find-address label and unlocks
                    // all four fields. A looked-up place locks each field that got a value and
                    // leaves only the blank ones editable.
                    if (model.IsManual)
                    {
                        txtGoogleAddress.IsVisible = false;
                        lblFindAddress.IsVisible = true;
                        txtPostalCode.Enabled = txtAddress.Enabled = txtCity.Enabled = txtHouseNo.Enabled = true;
                    }
                    else
                    {
                        txtPostalCode.Enabled = string.IsNullOrWhiteSpace(txtPostalCode.Text);
                        txtAddress.Enabled = string.IsNullOrWhiteSpace(txtAddress.Text);
                        txtCity.Enabled = string.IsNullOrWhiteSpace(txtCity.Text);
                        txtHouseNo.Enabled = string.IsNullOrWhiteSpace(txtHouseNo.Text);
                    }
                }
                catch
                {
                }

                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            // Only users whose account country is Italy see the fiscal code field, and for them it
            // must be valid before Next will proceed.
            if (Utils.User.country.Equals("Italy", StringComparison.OrdinalIgnoreCase))
            {
                txtFiscalCode.IsVisible = true;
                txtFiscalCode.Required = true;
            }

            // Tapping a picker whose list is missing reloads all lists, not just this one; saved
            // values are copied in only until the form has been filled once.
            txtNationality.OnClicked = (object sender, EventArgs e) =>
            {
                GetDropdownData();
            };

            // The birth city field appears only when both the chosen nationality's display text
            // and the user's country are Italy. If a place of birth is already valid, its city
            // list is reloaded and the old birth city is cleared.
            txtNationality.OnSelectionChanged = async (object s, EventArgs e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    if (txtNationality.Text.Equals("Italy", StringComparison.OrdinalIgnoreCase) && Utils.User.country.Equals("Italy", StringComparison.OrdinalIgnoreCase))
                    {
                        txtBirthCity.IsVisible = true;
                        if (txtPOB.IsValid())
                        {
                            txtBirthCity.IsEnabled = false;
                            txtBirthCity.Text = "";
                            txtBirthCity.ItemsList = null;

                            // The field stays disabled while the request runs. If GetCities
                            // returns null, the list stays empty but the field is enabled again.
                            var cities = await Utils.GetCities(txtPOB.SelectedValue);
                            if (cities != null)
                            {
                                txtBirthCity.ItemsList = cities.Select(c => new DataItem { id = c.id, name = c.name }).ToList();
                            }
                            txtBirthCity.IsEnabled = true;
                        }
                    }
                    else
                    {
                        txtBirthCity.IsVisible = false;
                    }
                }
                catch { }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            txtCountry.OnClicked = (object sender, EventArgs e) =>
            {
                GetDropdownData();
            };

            // Changing country first clears the address lookup and points it at the new country's
            // ISO2 code. The code is found by matching the picker's numeric value in
            // Utils.AllCountries, and falls back to the user's own ISO2 code when there is no
            // match.
            txtCountry.OnSelectionChanged = async (object s, EventArgs e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    txtGoogleAddress.Text = "";
                    txtGoogleAddress.CountryISO = Utils.AllCountries.Where(n => n.iso_numeric_code == txtCountry.SelectedValue).Select(c => c.iso2_code).FirstOrDefault() ?? Utils.User?.iso2_code; ;

                    // With the guard unset, the city text and list are wiped and refetched for the
                    // new country. With it set, this one change keeps the city and only clears the
                    // guard.
                    if (!isCityIntialized)
                    {
                        txtCity.IsEnabled = false;
                        txtCity.Text = "";
                        txtCity.ItemsList = null;

                        var cities = await Utils.GetCities(txtCountry.SelectedValue);
                        if (cities != null)
                        {
                            txtCity.ItemsList = cities.Select(c => new DataItem { id = c.id, name = c.name }).ToList();
                        }

                        txtCity.IsEnabled = true;
                    }
                    else
                    {
                        isCityIntialized = false;
                    }
                }
                catch { }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };


            // Tapping the city picker refetches cities for the current country each time, keeping
            // the old list if the call returns null.
            txtCity.OnClicked = async (object sender, EventArgs e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    var cities = await Utils.GetCities(txtCountry.SelectedValue);
                    if (cities != null)
                    {
                        txtCity.ItemsList = cities.Select(c => new DataItem { id = c.id, name = c.name }).ToList();
                    }
                }
                catch { }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            txtPOB.OnClicked = (object sender, EventArgs e) =>
            {
                GetDropdownData();
            };

            // Birth cities reload only while the birth city field is visible, that is, for Italian
            // nationality in Italy. When the field is hidden and the guard is unset, nothing
            // happens.
            txtPOB.OnSelectionChanged = async (object s, EventArgs e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    if (!isPOBCityIntialized && txtBirthCity.IsVisible)
                    {
                        txtBirthCity.IsEnabled = false;
                        txtBirthCity.Text = "";
                        txtBirthCity.ItemsList = null;

                        var cities = await Utils.GetCities(txtPOB.SelectedValue);
                        if (cities != null)
                        {
                            txtBirthCity.ItemsList = cities.Select(c => new DataItem { id = c.id, name = c.name }).ToList();
                        }

                        txtBirthCity.IsEnabled = true;
                    }
                    else if (isPOBCityIntialized)
                    {
                        isPOBCityIntialized = false;
                    }
                }
                catch { }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            // Nothing is fetched until a valid place of birth is chosen. Scrolling and the loader
            // are reset either way.
            txtBirthCity.OnClicked = async (object sender, EventArgs e) =>
            {
                try
                {
                    if (txtPOB.IsValid())
                    {
                        scroll.IsEnabled = false;
                        loader.IsVisible = true;
                        var cities = await Utils.GetCities(txtPOB.SelectedValue);
                        if (cities != null)
                        {
                            txtBirthCity.ItemsList = cities.Select(c => new DataItem { id = c.id, name = c.name }).ToList();
                        }
                    }
                }
                catch { }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            // The latest selectable birth date is today minus 18 years, taken when the page is
            // built. This keeps senders at least 18 on that day.
            txtDOB.MaximumDate = DateTime.Now.AddYears(-18);
            txtDOB.Text = "";
            txtFirstName.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeWord);
            txtLastName.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeWord);

            // Pressing return moves focus down the form: first name to last name, house number to
            // postal code, postal code to street.
            txtFirstName.Completed = (s, e) =>
            {
                txtLastName.IsTextFocused = true;
            };

            txtHouseNo.Completed = (s, e) =>
            {
                txtPostalCode.IsTextFocused = true;
            };

            txtPostalCode.Completed = (s, e) =>
            {
                txtAddress.IsTextFocused = true;
            };

            btnNext.Clicked += (s, e) =>
            {
                if (IsInitialized)
                {
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("Sender Information - Next Button Clicked");
                    // The && chain stops at the first invalid field, so the fields after it are
                    // not checked on that tap.
                    if (txtFirstName.IsValid() &&
                        txtLastName.IsValid() &&
                        txtDOB.IsValid() &&
                        txtGoogleAddress.IsValid() &&
                        txtHouseNo.IsValid() &&
                        txtPostalCode.IsValid() &&
                        txtAddress.IsValid() &&
                        txtCountry.IsValid() &&
                        txtCity.IsValid() &&
                        txtNationality.IsValid() &&
                        txtPOB.IsValid() &&
                        txtBirthCity.IsValid() &&
                        txtOccupation.IsValid() &&
                        txtFiscalCode.IsValid() &&
                        txtGender.IsValid()
                    )
                    {
                        // Scrolling stays disabled while UpdateProfile runs. It is re-enabled here
                        // only when validation fails.
                        UpdateProfile();
                    }
                    else
                    {
                        scroll.IsEnabled = true;
                    }
                }
                else
                {
                    // Before the form has loaded, a Next tap retries loading instead of
                    // validating.
                    GetDropdownData();
                }
            };
        }

        protected override void OnAppearing()
        {
            Analytics.TrackEvent("Sender Information Page Appeared");
            // Loading repeats on every appearance until a load succeeds, so returning to the page
            // after a failure tries again.
            if (!IsInitialized) GetDropdownData();
        }

        /// <summary>
        /// Loads the country list and uses it for the country, nationality and place-of-birth
        /// pickers. It applies defaults to any picker still showing the "-1" placeholder, then
        /// copies in the saved profile. The steps are awaited in order, because city lookups depend
        /// on the country values chosen just before.
        /// </summary>
        private async void InitializeData()
        {
            scroll.IsEnabled = false;
            loader.IsVisible = true;
            var list = await Utils.GetAllCountries();
            if (list != null)
            {
                var data = list.Select(c => new DataItem { id = c.iso_numeric_code, name = c.name }).ToList();

                txtCountry.ItemsList = data;
                // When no country is chosen yet, the user's own country name and ISO3 code are
                // used.
                if (string.IsNullOrWhiteSpace(txtCountry.SelectedValue))
                {
                    txtCountry.SelectedValue = Utils.User.iso3_code;
                    txtCountry.Text = Utils.User.country;
                }

                txtGoogleAddress.Text = "";
                // Picks the address lookup country as in the country picker handler, but searches
                // the freshly loaded list instead of Utils.AllCountries.
                txtGoogleAddress.CountryISO = list.Where(c => c.iso_numeric_code == txtCountry.SelectedValue).Select(c => c.iso2_code).FirstOrDefault() ?? Utils.User?.iso2_code; ;

                var cities = await Utils.GetCities(txtCountry.SelectedValue);
                if (cities != null)
                {
                    txtCity.ItemsList = cities.Select(c => new DataItem { id = c.id, name = c.name }).ToList();
                    // A city text of "-1" is taken as nothing picked, and then the first city
                    // returned, if any, is chosen.
                    if (txtCity.Text == "-1" && txtCountry.SelectedValue != "-1" && cities.Count > 0)
                    {
                        txtCity.SelectedValue = cities[0].id;
                        txtCity.Text = cities[0].name;
                    }
                }
                else
                {
                    txtCity.ItemsList = null;
                }

                // An unset nationality defaults to the user's ISO3 code. The list is assigned
                // afterwards from a second GetAllCountries call.
                if (txtNationality.Text == "-1")
                    txtNationality.SelectedValue = Utils.User.iso3_code;

                var countries = await Utils.GetAllCountries();
                if (countries != null)
                    txtNationality.ItemsList = countries.Select(c => new DataItem { id = c.iso_numeric_code, name = c.name }).ToList();
                else
                    txtNationality.ItemsList = null;


                if (txtPOB.Text == "-1")
                    txtPOB.SelectedValue = Utils.User.iso3_code;

                if (countries != null)
                    txtPOB.ItemsList = countries.Select(c => new DataItem { id = c.iso_numeric_code, name = c.name }).ToList();
                else
                    txtPOB.ItemsList = null;

                // When the place of birth is set but the birth city is not, the birth city
                // defaults to the first city returned for that place. The guard is raised first,
                // so the pending place-of-birth change does not wipe it.
                if (txtBirthCity.Text == "-1" && txtPOB.SelectedValue != "-1")
                {
                    isPOBCityIntialized = true;
                    var birthCities = await Utils.GetCities(txtPOB.SelectedValue);
                    if (birthCities != null)
                    {
                        txtBirthCity.ItemsList = birthCities.Select(c => new DataItem { id = c.id, name = c.name }).ToList();
                        if (birthCities.Count > 0)
                        {
                            txtBirthCity.SelectedValue = birthCities[0].id;
                            txtBirthCity.Text = birthCities[0].name;
                        }
                    }
                }

                    var profile = await Utils.GetUserProfile();
                    // The profile is applied only when it has a first name. Each later field
                    // overwrites the form only when the profile has a value for it, so the
                    // defaults chosen above remain otherwise.
                    if (profile?.first_name != null)
                    {
                        txtFirstName.Text = profile.first_name;
                        txtLastName.Text = profile.last_name;

                        if (profile.date_of_birth != null)
                        {
                            txtDOB.Text = profile.date_of_birth;
                        }

                        if (profile.gender != null)
                        {
                            txtGender.Text = profile.gender;
                        }

                        if (profile.nationality != null)
                        {
                            var res = await Utils.GetAllCountries();
                            // A saved nationality is taken only if it matches a known country's
                            // numeric code. Otherwise an unset nationality falls back to the
                            // user's ISO3 code.
                            if (res != null && res.Any(c => c.iso_numeric_code == profile.nationality))
                            {
                                txtNationality.SelectedValue = profile.nationality;
                            }
                            else if (txtNationality.Text == "-1")
                                txtNationality.SelectedValue = Utils.User.iso3_code;
                        }

                        if (profile.house != null) txtHouseNo.Text = profile.house;
                        if (profile.street != null) txtAddress.Text = profile.street;
                        if (profile.birth_place != null)
                        {
                            // The saved place of birth is set before its cities load. The guard
                            // raised next keeps the place-of-birth handler from clearing the saved
                            // birth city.
                            txtPOB.SelectedValue = profile.birth_place;

                            if (profile.birth_city != null)
                            {
                                isPOBCityIntialized = true;
                                var cities1 = await Utils.GetCities(profile.birth_place);
                                if (cities1 != null)
                                {
                                    txtBirthCity.ItemsList = cities1.Select(c => new DataItem { id = c.id, name = c.name }).ToList();
                                    // The saved birth city is selected only when its city list
                                    // came back. A null list leaves the field as it was.
                                    txtBirthCity.SelectedValue = profile.birth_city;
                                }
                            }
                        }

                        if (profile.postal_code != null)
                        {
                            txtPostalCode.Text = profile.postal_code;
                        }
                        if (profile.occupation != null) txtOccupation.Text = profile.occupation;
                        if (profile.fiscal_code != null) txtFiscalCode.Text = profile.fiscal_code;
                    }

                scroll.IsEnabled = true;
                loader.IsVisible = false;
                // Set only on this path. If the country list is null, the alert shows, the flag
                // stays false and the page retries later.
                IsInitialized = true;
            }
            else
            {
                await DisplayAlert("Alert", "Location information is not available on handset.", "OK");
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            }
        }
    }
}
