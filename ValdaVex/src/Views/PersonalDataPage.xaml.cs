/*
 * Drives a profile-editing screen: on first appearance it loads birth-place countries and
 * nationalities, then fills the form from the user's stored profile and enables or disables fields
 * according to Utils.ProfileFields. Nationality and place-of-birth pickers feed a birth-city
 * picker that is shown only when both the chosen nationality and the user's country are Italy, and
 * its cities are fetched for the selected birth-place code. Save validates the fields locally and
 * posts them to user/profile/update. On success it copies the values into the shared Utils.User
 * and Utils.Profile objects and pops the page; otherwise it maps server errors back onto fields.
 * IsInitialized keeps saving blocked until a profile load has finished.
 */
using ValdaVex.Client;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonalDataPage : ContentPage
    {
        /// <summary>
        /// Set by GetUserProfile when it assigns the saved birth place while the birth-city picker
        /// is visible. The next place-of-birth selection change then skips the city reload once and
        /// clears the flag, instead of wiping the city list that GetUserProfile is setting up.
        /// </summary>
        bool isPOBCityIntialized = false;

        /// <summary>
        /// Becomes true only after GetUserProfile has filled the form from a returned profile;
        /// until then the save button re-runs the data load instead of submitting.
        /// </summary>
        bool IsInitialized = false;

        /// <summary>
        /// Only wires handlers and static field settings; no data is requested here, since loading
        /// starts from OnAppearing.
        /// </summary>
        public PersonalDataPage()
        {
            InitializeComponent();

            // The fiscal code field is shown and made mandatory only for users whose country is
            // Italy, compared case-insensitively; a null user or country becomes an empty string
            // and leaves the field hidden.
            if ((Utils.User?.country ?? "").Equals("Italy", StringComparison.OrdinalIgnoreCase))
            {
                txtFiscalCode.IsVisible = txtFiscalCode.Required = true;
            }

            // Tapping the nationality picker reloads the lookup lists and then the profile, which
            // also writes the stored values back into the form fields.
            txtNationality.OnClicked = (x, y) =>
            {
                InitializeData();
            };

            // The birth-city picker appears only if both the chosen nationality and the user's
            // country are Italy. With a valid birth place, its text and list are cleared and
            // refetched for the place's selected code, and the picker stays disabled while the
            // request runs.
            txtNationality.OnSelectionChanged = async (s, e) =>
            {
                try
                {
                    // Scrolling is blocked and the loader shown for the whole handler; the two
                    // lines after the catch restore both, even when a step throws.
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
                            var cities = await Utils.GetCities(txtPOB.SelectedValue);
                            if (cities != null)
                            {
                                // Each city keeps its own id and name as a DataItem; a null result
                                // leaves the list null, as it was cleared just above.
                                txtBirthCity.ItemsList = cities.Select(c => new DataItem { id = c.id, name = c.name }).ToList();
                            }
                            txtBirthCity.IsEnabled = true;
                        }
                    }
                    else
                    {
                        // Any other nationality only hides the city picker; its text and list are
                        // kept as they are.
                        txtBirthCity.IsVisible = false;
                    }
                }
                catch { }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            // Tapping the place-of-birth picker runs the same full reload as the nationality
            // picker.
            txtPOB.OnClicked = (x, y) =>
            {
                InitializeData();
            };

            // A new place of birth refetches the city list only while the city picker is visible,
            // that is, for Italian nationality and an Italian user.
            txtPOB.OnSelectionChanged = async (s, e) =>
           {
               try
               {
                   scroll.IsEnabled = false;
                   loader.IsVisible = true;

                   // When GetUserProfile has raised the flag, this one change is consumed: the
                   // flag is cleared and the handler returns without touching the city list.
                   if (!isPOBCityIntialized)
                   {
                       if (txtBirthCity.IsVisible)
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
                   }
                   else
                   {
                       isPOBCityIntialized = false;
                       return;
                   }
               }
               catch { }
               scroll.IsEnabled = true;
               loader.IsVisible = false;
           };

            // Each tap on the city picker refetches cities for the current birth place without
            // clearing the current text first. This turns the single saved city that
            // GetUserProfile puts in the list into a full list; nothing happens while the place of
            // birth is not valid.
            txtBirthCity.OnClicked = async (x, y) =>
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

            // Birth dates are capped at 18 years before the moment the page is built; a page built
            // on a given day allows no date later than that same day 18 years earlier.
            txtDOB.MaximumDate = DateTime.Now.AddYears(-18);
            txtDOB.Text = "";
            // Both name fields use a keyboard that capitalizes the first letter of each word.
            txtFirstName.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeWord);
            txtLastName.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeWord);

            // Pressing return in the first-name field moves focus to the last-name field.
            txtFirstName.Completed = (s, e) =>
            {
                txtLastName.IsTextFocused = true;
            };

            // The analytics event is sent on every tap, before the initialization check.
            btnSave.Clicked += (s, e) =>
            {
                Analytics.TrackEvent("Personal Data - Update Button Clicked");
                if (IsInitialized)
                {
                    // Scrolling stays disabled while UpdateProfile runs, and that method
                    // re-enables it when it ends. The && chain stops at the first field whose
                    // IsValid is false, so later fields are not checked in that pass, and the else
                    // branch re-enables scrolling at once.
                    scroll.IsEnabled = false;
                    if (txtFirstName.IsValid() && txtLastName.IsValid() && txtDOB.IsValid() && txtEmail.IsValid() && txtNationality.IsValid() && txtPOB.IsValid() && txtBirthCity.IsValid() && txtOccupation.IsValid() && txtFiscalCode.IsValid() && txtGender.IsValid())
                    {
                        UpdateProfile();
                    }
                    else
                    {
                        scroll.IsEnabled = true;
                    }
                }
                else
                {
                    // Before a profile has loaded, the button retries the load instead of saving.
                    InitializeData();
                }
            };
        }

        /// <summary>
        /// The load runs on every appearance until one succeeds, so coming back after a failed load
        /// retries it; once IsInitialized is true, reappearing keeps the user's unsaved edits.
        /// </summary>
        protected override void OnAppearing()
        {
            Analytics.TrackEvent("Personal Data Page Appeared");
            if (!IsInitialized)
            {
                InitializeData();
            }
        }

        /// <summary>
        /// async void, so callers never wait for it and its exceptions stay inside this try. It
        /// fills the place-of-birth and nationality pickers with their full and recent lists, then
        /// hands over to GetUserProfile, which hides the loader. This catch restores scroll and
        /// loader only when one of the steps here throws.
        /// </summary>
        private async void InitializeData()
        {
            try
            {
                scroll.IsEnabled = false;
                loader.IsVisible = true;

                var places = await Utils.GetPOBCountries();
                if (places != null)
                {
                    // Birth places show name while nationalities show country_name; both use
                    // iso_numeric_code as the id, and GetUserProfile later matches the stored
                    // profile codes against these ids.
                    txtPOB.ItemsList = places.birth_place.Select(c => new DataItem { id = c.iso_numeric_code, name = c.name }).ToList();
                    txtPOB.RecentList = places.recent.Select(c => new DataItem { id = c.iso_numeric_code, name = c.name }).ToList();
                }

                var countries = await Utils.GetNationalities();
                if (countries != null)
                {
                    txtNationality.ItemsList = countries.nationalities.Select(c => new DataItem { id = c.iso_numeric_code, name = c.country_name }).ToList();
                    txtNationality.RecentList = countries.recent.Select(c => new DataItem { id = c.iso_numeric_code, name = c.country_name }).ToList();
                }
                // Not awaited: GetUserProfile is async void, so this method returns while the
                // profile request is still running, and the loader stays visible until
                // GetUserProfile hides it.
                GetUserProfile();
            }
            catch
            {
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            }
        }

        /// <summary>
        /// Requests the profile only when the device reports internet access; otherwise it shows a
        /// toast on Android and an alert on other platforms. With a returned profile it fills the
        /// text fields, turns stored codes back into display names, prepares the birth-city picker,
        /// applies per-field enablement and finally sets IsInitialized. Any exception is swallowed
        /// and leaves IsInitialized unchanged, so the next appearance or save tap loads again.
        /// </summary>
        private async void GetUserProfile()
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    var user = await Utils.GetUserProfile();
                    // The fiscal code pattern comes from the profile response; a missing regex
                    // object sets RegexString to null.
                    txtFiscalCode.RegexString = user.regex?.fiscal_code;
                    if (user != null)
                    {
                        txtFirstName.Text = user.first_name ?? "";
                        txtLastName.Text = user.last_name ?? "";
                        // Empty or whitespace values from the server leave the current field text
                        // in place rather than blanking it.
                        if (!string.IsNullOrWhiteSpace(user.date_of_birth))
                        {
                            txtDOB.Text = user.date_of_birth;
                        }
                        if (!string.IsNullOrWhiteSpace(user.email))
                        {
                            txtEmail.Text = user.email ?? "";
                        }
                        if (!string.IsNullOrWhiteSpace(user.occupation))
                        {
                            txtOccupation.Text = user.occupation ?? "";
                        }
                        if (!string.IsNullOrWhiteSpace(user.gender))
                        {
                            txtGender.Text = user.gender;
                        }
                        // The stored birth place is an ISO numeric code; it is turned into a
                        // display name through Utils.POBCountries, and a code that matches no
                        // entry gives an empty text.
                        if (!string.IsNullOrWhiteSpace(user.birth_place) && Utils.POBCountries != null)
                        {
                            // The flag is raised before the text changes, marking the coming
                            // place-of-birth change for the POB handler to skip.
                            if (txtBirthCity.IsVisible)
                            {
                                isPOBCityIntialized = true;
                            }
                            // When InitializeData did not fill the picker, it is filled here from
                            // Utils.POBCountries so the name set below matches a list item.
                            if (txtPOB.ItemsList == null)
                            {
                                txtPOB.ItemsList = Utils.POBCountries.birth_place.Select(c => new DataItem { id = c.iso_numeric_code, name = c.name }).ToList();
                                txtPOB.RecentList = Utils.POBCountries.recent.Select(c => new DataItem { id = c.iso_numeric_code, name = c.name }).ToList();
                            }
                            txtPOB.Text = Utils.POBCountries.birth_place.Where(n => n.iso_numeric_code == user.birth_place).Select(n => n.name).FirstOrDefault() ?? "";
                        }

                        if (!string.IsNullOrWhiteSpace(user.nationality) && Utils.Nationalities != null)
                        {
                            if (txtNationality.ItemsList == null)
                            {
                                txtNationality.ItemsList = Utils.Nationalities.nationalities.Select(c => new DataItem { id = c.iso_numeric_code, name = c.country_name }).ToList();
                                txtNationality.RecentList = Utils.Nationalities.recent.Select(c => new DataItem { id = c.iso_numeric_code, name = c.country_name }).ToList();
                            }
                            txtNationality.Text = Utils.Nationalities.nationalities.Where(n => n.iso_numeric_code == user.nationality).Select(n => n.country_name).FirstOrDefault() ?? "";
                            // This nationality match is case-sensitive, unlike the one in the
                            // nationality handler, while the user's country is still compared
                            // without regard to case.
                            if (txtNationality.Text.Equals("Italy") && Utils.User.country.Equals("Italy", StringComparison.OrdinalIgnoreCase))
                            {
                                txtBirthCity.IsVisible = true;
                                // A saved birth city becomes the only list item, with the city
                                // text as both id and name, so the picker shows it without a
                                // network call.
                                if (!string.IsNullOrWhiteSpace(user.birth_city))
                                {
                                    txtBirthCity.ItemsList = new List<DataItem> {
                                            new DataItem { id = user.birth_city, name = user.birth_city }
                                        };
                                    txtBirthCity.Text = user.birth_city;
                                }
                                else
                                {
                                    // Without a saved city, cities are fetched for the selected
                                    // birth place, with the picker disabled while the request
                                    // runs.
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
                            }
                        }

                        if (!string.IsNullOrWhiteSpace(user.fiscal_code))
                        {
                            txtFiscalCode.Text = user.fiscal_code ?? "";
                        }

                        // Server field settings switch each named control on or off; unknown names
                        // are ignored, and controls with no entry keep their current state. Email
                        // has no branch here, and gender is the only control switched through
                        // IsEnabled rather than Enabled.
                        var props = Utils.ProfileFields;
                        foreach (var p in props)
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
                        // Reached only when a profile was returned and nothing above threw.
                        IsInitialized = true;
                    }
                }
                else
                {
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
            catch { }
            // Runs after both success and a swallowed exception, clearing the loader that
            // InitializeData left visible.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        /// <summary>
        /// Builds an anonymous object from the current field values and posts it. Nationality and
        /// place of birth send their SelectedValue codes, while the other fields, birth city
        /// included, send their displayed text. The phone number is not edited on this page: it is
        /// copied from Utils.Profile with every space removed, so "12 34 56" is sent as "123456".
        /// </summary>
        private async void UpdateProfile()
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    loader.IsVisible = true;
                    RestClient c = new RestClient();

                    var customer = new
                    {
                        first_name = txtFirstName.Text,
                        last_name = txtLastName.Text,
                        date_of_birth = txtDOB.Text,
                        phone = Utils.Profile.phone.Replace(" ", ""),
                        email = txtEmail.Text,
                        nationality = txtNationality.SelectedValue,
                        birth_place = txtPOB.SelectedValue,
                        occupation = txtOccupation.Text,
                        gender = txtGender.Text,
                        fiscal_code = txtFiscalCode.Text,
                        birth_city = txtBirthCity.Text
                    };
                    // The raw response string is parsed into Response, and code 1000 is treated as
                    // success.
                    var res = JsonConvert.DeserializeObject<Response>(await c.PostAsync("user/profile/update", customer));
                    if (res.code == 1000)
                    {
                        // The shared user and profile objects are updated in place, so other pages
                        // see the new values without a refetch. User.name is first and last name
                        // joined by one space, so "Ann" and "Lee" give "Ann Lee"; Utils.User is
                        // updated only when Utils.Profile exists.
                        if (Utils.Profile != null)
                        {
                            Utils.User.first_name = customer.first_name ?? "";
                            Utils.User.name = customer.first_name + " " + customer.last_name;
                            Utils.Profile.first_name = customer.first_name;
                            Utils.Profile.last_name = customer.last_name;
                            Utils.Profile.date_of_birth = customer.date_of_birth;
                            Utils.Profile.email = customer.email;
                            Utils.Profile.nationality = customer.nationality;
                            Utils.Profile.birth_place = customer.birth_place;
                            Utils.Profile.occupation = customer.occupation;
                            Utils.Profile.gender = customer.gender;
                            Utils.Profile.fiscal_code = customer.fiscal_code;
                            Utils.Profile.birth_city = customer.birth_city;
                        }
                        // Marks the profile as valid on the shared qualify object when one exists.
                        if (Utils.qualify != null)
                        {
                            Utils.qualify.valid_profile = true;
                        }
                        await DisplayAlert(AppResources.success, res.message, AppResources.ok);
                        // The page closes only after the user dismisses the success alert.
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        // Each known field with a server error shows the first message of its list
                        // inline, and IsError records that at least one field took a message.
                        bool IsError = false;
                        if (res.errors != null)
                        {
                            if (res.errors.ContainsKey("first_name"))
                            {
                                txtFirstName.ErrorText = res.errors["first_name"][0];
                                txtFirstName.IsErrorVisible = true;
                                IsError = true;
                            }
                            if (res.errors.ContainsKey("last_name"))
                            {
                                txtLastName.ErrorText = res.errors["last_name"][0];
                                txtLastName.IsErrorVisible = true;
                                IsError = true;
                            }

                            if (res.errors.ContainsKey("date_of_birth"))
                            {
                                txtDOB.ErrorText = res.errors["date_of_birth"][0];
                                txtDOB.IsErrorVisible = true;
                                IsError = true;
                            }

                            if (res.errors.ContainsKey("email"))
                            {
                                txtEmail.ErrorText = res.errors["email"][0];
                                txtEmail.IsErrorVisible = true;
                                IsError = true;
                            }

                            if (res.errors.ContainsKey("nationality"))
                            {
                                txtNationality.ErrorText = res.errors["nationality"][0];
                                txtNationality.IsErrorVisible = true;
                                IsError = true;
                            }

                            if (res.errors.ContainsKey("birth_place"))
                            {
                                txtPOB.ErrorText = res.errors["birth_place"][0];
                                txtPOB.IsErrorVisible = true;
                                IsError = true;
                            }

                            if (res.errors.ContainsKey("birth_city"))
                            {
                                txtBirthCity.ErrorText = res.errors["birth_city"][0];
                                txtBirthCity.IsErrorVisible = true;
                                IsError = true;
                            }

                            if (res.errors.ContainsKey("occupation"))
                            {
                                txtOccupation.ErrorText = res.errors["occupation"][0];
                                txtOccupation.IsErrorVisible = true;
                                IsError = true;
                            }

                            if (res.errors.ContainsKey("fiscal_code"))
                            {
                                txtFiscalCode.ErrorText = res.errors["fiscal_code"][0];
                                txtFiscalCode.IsErrorVisible = true;
                                IsError = true;
                            }
                            if (res.errors.ContainsKey("gender"))
                            {
                                txtGender.ErrorText = res.errors["gender"][0];
                                txtGender.IsErrorVisible = true;
                                IsError = true;
                            }
                        }

                        // When no field took a message, the first message of the first error entry
                        // replaces the general message, so errors {phone: ["taken"]} show "taken".
                        // With no error entries the server's own message is shown.
                        if (!IsError)
                        {
                            if (res.errors != null && res.errors.Count() > 0)
                            {
                                res.message = res.errors.Values.First()[0];
                            }
                            await DisplayAlert(AppResources.error, res.message, AppResources.ok);
                        }
                    }
                }
                else
                {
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
                // Any exception in the request or the parsing gives a generic error, as a toast on
                // Android and as an alert on other platforms.
                if (Device.RuntimePlatform == "Android")
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            // Runs on every path, so the form becomes usable again after both a failed and a
            // successful save.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        /// <summary>
        /// Opens the support page with scrolling disabled until the navigation call finishes; a
        /// navigation failure is swallowed and scrolling is restored.
        /// </summary>
        private async void Support_Tapped(object sender, EventArgs e)
        {
            try
            {
                scroll.IsEnabled = false;
                Analytics.TrackEvent("Support Button Clicked");
                await Navigation.PushAsync(new SupportPage());
            }
            catch { }
            scroll.IsEnabled = true;
        }
    }
}
