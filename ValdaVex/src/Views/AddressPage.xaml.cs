/*
 * Lets the user view and edit their postal address, loading the stored profile when the page
 * appears and posting edits back to the server. On first appearance, location, the country list
 * and the profile are loaded in that order. The profile seeds FetchifyEntry.SelectedPlace and the
 * address search control. The address control's text-change handler copies SelectedPlace into the
 * house, postal code, street and city fields and marks the page initialized. Country and city
 * pickers fetch their lists on demand, and the update button validates every field before saving.
 * Long-running handlers disable scrolling and show the loader while they work, then restore both.
 */
using ValdaVex.Client;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddressPage : ContentPage
    {
        /// <summary>
        /// Becomes true once the profile has loaded or once a place has been applied to the fields.
        /// While it is false, OnAppearing and the update button both retry loading, and country
        /// selection changes are ignored.
        /// </summary>
        private bool IsInitialized;

        public AddressPage()
        {
            InitializeComponent();
            // Reads FetchifyEntry.SelectedPlace rather than the event arguments, so the place must
            // be set first; GetUserProfile assigns SelectedPlace before it sets
            // txtGoogleAddress.Text.
            txtGoogleAddress.OnTextChanged += (s, e) =>
            {
                Analytics.TrackEvent("Address - Google Address Item Selected");
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    var place = FetchifyEntry.SelectedPlace;
                    txtHouseNo.Text = place.HouseNo;
                    txtPostalCode.Text = place.PostalCode;
                    txtAddress.Text = place.Street;
                    txtCity.Text = place.City;
                    txtCity.IsVisible = txtHouseNo.IsVisible = txtPostalCode.IsVisible = txtAddress.IsVisible = true;
                    // A manual place hides the search control, shows the find-address label and
                    // unlocks every field for typing; FindAddress_Tapped reverses this.
                    if (place.IsManual)
                    {
                        txtGoogleAddress.IsVisible = false;
                        lblFindAddress.IsVisible = true;
                        txtAddress.Enabled = txtPostalCode.Enabled = txtHouseNo.Enabled = txtCity.Enabled = true;
                    }
                    else
                    {
                        // Otherwise a field stays editable only if the place left it blank. For
                        // example, a place with an empty PostalCode and a filled City leaves the
                        // postal code editable and locks the city.
                        txtPostalCode.Enabled = string.IsNullOrWhiteSpace(txtPostalCode.Text);
                        txtAddress.Enabled = string.IsNullOrWhiteSpace(txtAddress.Text);
                        txtCity.Enabled = string.IsNullOrWhiteSpace(txtCity.Text);
                        txtHouseNo.Enabled = string.IsNullOrWhiteSpace(txtHouseNo.Text);
                    }
                }
                catch { }
                // Reached even when the try block threw, so the page counts as initialized and the
                // controls are restored either way.
                IsInitialized = true;
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };
            // Refetches the country list on every tap. Item ids are iso_numeric_code values, the
            // same key that the selection handler and GetUserProfile match against
            // Utils.AllCountries.
            txtCountry.OnClicked = async (sender, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;
                    var countries = await Utils.GetAllCountries();
                    if (countries != null)
                    {
                        txtCountry.ItemsList = countries.Select(s => new DataItem
                        {
                            id = s.iso_numeric_code,
                            name = s.name
                        }).ToList();
                    }
                }
                catch { }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };
            // Pressing return moves focus from house number to postal code, and from postal code
            // to street.
            txtHouseNo.Completed = (s, e) =>
            {
                txtPostalCode.Focus();
            };
            txtPostalCode.Completed = (s, e) =>
            {
                txtAddress.Focus();
            };
            // Before initialization succeeds, a press on this button retries loading instead of
            // saving.
            btnUpdate.Clicked += (s, e) =>
            {
                try
                {
                    if (IsInitialized)
                    {
                        scroll.IsEnabled = false;
                        Analytics.TrackEvent("Address Page - Update & Save Address Button Clicked");
                        // The && chain stops at the first invalid control, so controls after it
                        // are not checked on that press.
                        if (txtGoogleAddress.IsValid() && txtCountry.IsValid() && txtCity.IsValid() && txtHouseNo.IsValid() && txtPostalCode.IsValid() && txtAddress.IsValid())
                        {
                            // UpdateAddress is async void and returns at its first await;
                            // scrolling stays disabled until it re-enables it at its own end.
                            UpdateAddress();
                        }
                        else
                        {
                            // Scrolling is turned back on so the user can correct the invalid
                            // fields.
                            scroll.IsEnabled = true;
                        }
                    }
                    else
                    {
                        InitializeData();
                    }
                }
                catch { scroll.IsEnabled = true; }
            };
            // Switching country invalidates the previous city list and address, so both are
            // cleared before the new country's cities load.
            txtCountry.OnSelectionChanged = async (s, e) =>
            {
                try
                {
                    if (IsInitialized)
                    {
                        scroll.IsEnabled = false;
                        loader.IsVisible = true;
                        txtCity.ItemsList = null;
                        txtGoogleAddress.Text = "";
                        // Maps the selected numeric code to its iso2_code for the address search.
                        // A code that matches no entry yields null and falls back to the user's
                        // iso2_code.
                        txtGoogleAddress.CountryISO = Utils.AllCountries.Where(n => n.iso_numeric_code == txtCountry.SelectedValue).Select(c => c.iso2_code).FirstOrDefault() ?? Utils.User?.iso2_code;
                        var cities = await Utils.GetCities(txtCountry.SelectedValue);
                        if (cities != null)
                        {
                            txtCity.ItemsList = cities.Select(c => new DataItem
                            {
                                id = c.id,
                                name = c.name
                            }).ToList();
                        }
                        // Clears the city text after the reload, so a city from the previous
                        // country doesn't remain.
                        txtCity.Text = "";
                        scroll.IsEnabled = true;
                        loader.IsVisible = false;
                    }
                }
                catch
                {
                    // Restores the controls if the lookup or the city fetch throws, since the
                    // restore lines inside the try block are then skipped.
                    scroll.IsEnabled = true;
                    loader.IsVisible = false;
                }
            };
            // Cities are fetched only once a valid country is chosen; otherwise the tap only
            // restores scrolling and the loader.
            txtCity.OnClicked = async (sender, e) =>
            {
                try
                {
                    if (txtCountry.IsValid())
                    {
                        scroll.IsEnabled = false;
                        loader.IsVisible = true;
                        var cities = await Utils.GetCities(txtCountry.SelectedValue);
                        if (cities != null)
                        {
                            txtCity.ItemsList = cities.Select(c => new DataItem
                            {
                                id = c.id,
                                name = c.name
                            }).ToList();
                        }
                    }
                }
                catch { }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };
        }
        /// <summary>
        /// Runs on every appearance, so a failed or offline load is retried the next time the page
        /// is shown.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (!IsInitialized)
            {
                InitializeData();
            }
        }
        /// <summary>
        /// Async void, so callers do not wait for it. The country list is loaded before the profile
        /// step, which looks up the profile's country.
        /// </summary>
        private async void InitializeData()
        {
            try
            {
                scroll.IsEnabled = false;
                loader.IsVisible = true;
                await Utils.GetLocation();
                // Seeds the address search with the user's iso2_code; GetUserProfile may replace
                // it with the profile's country.
                txtGoogleAddress.CountryISO = Utils.User.iso2_code;
                var countries = await Utils.GetAllCountries();
                if (countries != null)
                {
                    txtCountry.ItemsList = countries.Select(s => new DataItem
                    {
                        id = s.iso_numeric_code,
                        name = s.name
                    }).ToList();
                }
                // Not awaited. On success GetUserProfile restores scrolling and the loader itself,
                // and the catch below covers only failures before this point.
                GetUserProfile();
            }
            catch
            {
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            }
        }
        /// <summary>
        /// Needs internet access. Offline it shows a toast on Android or an alert elsewhere, and
        /// IsInitialized stays false so loading can be retried.
        /// </summary>
        private async void GetUserProfile()
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    var user = await Utils.GetUserProfile();
                    if (user != null)
                    {
                        // A profile without a country falls back to the user's
                        // user_iso_numeric_code.
                        if (string.IsNullOrWhiteSpace(user.country))
                        {
                            user.country = Utils.User?.user_iso_numeric_code;
                        }
                        if (!string.IsNullOrWhiteSpace(user.country))
                        {
                            var countryObj = Utils.AllCountries.Where(n => n.iso_numeric_code == user.country).FirstOrDefault();
                            // Shows the country control only when the profile's country differs
                            // from the user's own iso2_code; when they match, its visibility is
                            // left unchanged.
                            if (Utils.User?.iso2_code != countryObj?.iso2_code)
                            {
                                txtCountry.IsVisible = true;
                            }
                            txtCountry.Text = countryObj?.name;
                            txtGoogleAddress.CountryISO = countryObj?.iso2_code;
                            txtCity.ItemsList = null;
                            // Uses the country set just above; when the cities call returns null
                            // the list stays empty and the rest of the profile setup still runs.
                            var cities = await Utils.GetCities(txtCountry.SelectedValue);
                            if (cities != null)
                            {
                                txtCity.ItemsList = cities.Select(c => new DataItem
                                {
                                    id = c.id,
                                    name = c.name
                                }).ToList();
                            }
                        }
                        // Rebuilds the place from the profile, turning null parts into empty
                        // strings so the field texts the text handler copies are never null.
                        FetchifyEntry.SelectedPlace = new FetchifyPlace
                        {
                            City = user.city ?? "",
                            HouseNo = user.house ?? "",
                            Street = user.street ?? "",
                            PostalCode = user.postal_code ?? ""
                        };
                        // A profile with no google_address but a non-blank Address is marked
                        // manual, so the text handler unlocks all fields and hides the search.
                        if (string.IsNullOrWhiteSpace(user.google_address) && !string.IsNullOrWhiteSpace(FetchifyEntry.SelectedPlace.Address))
                        {
                            FetchifyEntry.SelectedPlace.IsManual = true;
                        }
                        txtGoogleAddress.Text = FetchifyEntry.SelectedPlace.Address;
                        // Set only when the profile fetch returned a user; a null result leaves
                        // the page uninitialized.
                        IsInitialized = true;
                    }
                }
                else
                {
                    if (Device.RuntimePlatform.Equals(Device.Android))
                    {
                        Toast.LongMessage(AppResources.msgNoInternet);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                    }
                }
            }
            catch { }
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }
        /// <summary>
        /// Sends the form as an anonymous object. address_via_google is 0 when the address text is
        /// empty and 1 otherwise, and latitude and longitude are null when Utils.location is null.
        /// </summary>
        private async void UpdateAddress()
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    loader.IsVisible = true;
                    var client = new RestClient();
                    var customer = new
                    {
                        google_address = txtGoogleAddress.Text,
                        address_via_google = string.IsNullOrEmpty(txtGoogleAddress.Text) ? 0 : 1,
                        country = txtCountry.SelectedValue,
                        house = txtHouseNo.Text,
                        city = txtCity.Text,
                        street = txtAddress.Text,
                        postal_code = txtPostalCode.Text,
                        latitude = Utils.location?.Latitude,
                        longitude = Utils.location?.Longitude
                    };
                    var result = await client.PostAsync("user/address/update", customer);
                    var response = JsonConvert.DeserializeObject<Response>(result);
                    // Only response code 1000 is treated as success; any other code goes to the
                    // error handling below.
                    if (response.code == 1000)
                    {
                        if (Utils.qualify != null)
                        {
                            Utils.qualify.valid_address = true;
                        }

                        // Mirrors the sent values into Utils.Profile, with google_check receiving
                        // the same 0/1 flag that was posted.
                        Utils.Profile.country = customer.country;
                        Utils.Profile.house = customer.house;
                        Utils.Profile.city = customer.city;
                        Utils.Profile.street = customer.street;
                        Utils.Profile.postal_code = customer.postal_code;
                        Utils.Profile.google_address = customer.google_address;
                        Utils.Profile.google_check = customer.address_via_google;

                        await DisplayAlert(AppResources.success, response.message, AppResources.ok);
                        // The page closes only after the success alert is dismissed.
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        // Each recognised error key puts its first message under the matching
                        // field; showMessage records whether any field received one.
                        bool showMessage = false;
                        if (response.errors != null)
                        {
                            if (response.errors.ContainsKey("country"))
                            {
                                txtCountry.ErrorText = response.errors["country"][0];
                                txtCountry.IsErrorVisible = true;
                                showMessage = true;
                            }
                            if (response.errors.ContainsKey("city"))
                            {
                                txtCity.ErrorText = response.errors["city"][0];
                                txtCity.IsErrorVisible = true;
                                showMessage = true;
                            }
                            if (response.errors.ContainsKey("street"))
                            {
                                txtAddress.ErrorText = response.errors["street"][0];
                                txtAddress.IsErrorVisible = true;
                                showMessage = true;
                            }
                            if (response.errors.ContainsKey("house"))
                            {
                                txtHouseNo.ErrorText = response.errors["house"][0];
                                txtHouseNo.IsErrorVisible = true;
                                showMessage = true;
                            }
                            if (response.errors.ContainsKey("postal_code"))
                            {
                                txtPostalCode.ErrorText = response.errors["postal_code"][0];
                                txtPostalCode.IsErrorVisible = true;
                                showMessage = true;
                            }
                        }
                        // If no error matched a field, the first message of the first error
                        // replaces the general message. For example, errors {"latitude": ["x"]}
                        // show "x" in an alert.
                        if (!showMessage)
                        {
                            if (response.errors != null && response.errors.Count() > 0)
                            {
                                response.message = response.errors.Values.First()[0];
                            }
                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                        }
                    }
                }
                else
                {
                    if (Device.RuntimePlatform.Equals(Device.Android))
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
                // Any exception lands here, including the NullReferenceException raised when
                // deserialization yields a null response.
                if (Device.RuntimePlatform.Equals(Device.Android))
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            // After a save attempt scrolling is turned back on and the loader is hidden here.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }
        /// <summary>
        /// Returns to search mode and locks all four fields until a place is chosen; the text
        /// handler then unlocks whichever fields the place left blank.
        /// </summary>
        private void FindAddress_Tapped(object sender, EventArgs e)
        {
            txtGoogleAddress.IsVisible = true;
            lblFindAddress.IsVisible = false;
            txtPostalCode.Enabled = txtAddress.Enabled = txtCity.Enabled = txtHouseNo.Enabled = false;
        }
    }
}
