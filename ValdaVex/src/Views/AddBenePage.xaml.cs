/*
 * Code-behind for a page that adds a beneficiary or, when bene is set beforehand, edits that one.
 * OnAppearing calls InitializeData once, which loads the country and relationship lists and, in
 * edit mode, calls FillFields to copy bene into the inputs. Pickers reload their lists from Utils
 * when tapped, and choosing a country loads its cities. Saving validates every input, then
 * AddUpdateBene posts to a create or update endpoint and reads the coded Response. It also updates
 * Utils.BeneList, shows server field errors, or retries with commercial consent. Throughout,
 * scroll.IsEnabled and loader.IsVisible act as a busy lock that each path must release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ValdaVex.Client;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using Plugin.Multilingual;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddBenePage : ContentPage
    {
        public AddBenePage()
        {
            InitializeComponent();

            // Limits the date picker to dates at least 18 years before today, so a later birth
            // date cannot be picked.
            txtDOB.MaximumDate = DateTime.Now.AddYears(-18);

            txtFirstName.Keyboard = txtMiddleName.Keyboard = txtLastName.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeWord);

            txtDOB.Text = "";

            // Enter on the first name moves focus to the next empty name field. The middle name is
            // tried only while it is shown, then the last name. If both are already filled, focus
            // stays where it is.
            txtFirstName.Completed = (s, e) =>
            {
                if (txtMiddleName.IsVisible && string.IsNullOrWhiteSpace(txtMiddleName.Text))
                {
                    txtMiddleName.IsTextFocused = true;
                    return;
                }
                else if (string.IsNullOrWhiteSpace(txtLastName.Text))
                {
                    txtLastName.IsTextFocused = true;
                    return;
                }
            };

            txtMiddleName.Completed = (s, e) =>
            {
                if (string.IsNullOrWhiteSpace(txtLastName.Text))
                {
                    txtLastName.IsTextFocused = true;
                    return;
                }
            };

            txtLastName.Completed = (s, e) =>
            {
                if (string.IsNullOrWhiteSpace(txtNumber.Text))
                {
                    txtNumber.IsTextFocused = true;
                }
            };

            // Each tap fetches the country list again. The empty catch lets the lines after it
            // always release the busy lock, even if the fetch fails.
            txtBirthCountry.OnClicked = async (sender, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    var countries = await Utils.GetAllCountries();

                    if (countries != null)
                    {
                        // The picker stores the ISO numeric code as the id, and
                        // txtBirthCountry.SelectedValue is what gets sent as birth_place.
                        txtBirthCountry.ItemsList = countries.Select(s => new DataItem()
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

            // City loading is skipped while birthCityInitialized is true, which FillFields sets
            // before it writes the saved country. The flag is then cleared, so only that one
            // selection is skipped and later user choices load cities again.
            txtBirthCountry.OnSelectionChanged = async (s, e) =>
            {
                try
                {
                    if (!birthCityInitialized && txtBirthCity.IsVisible)
                    {
                        scroll.IsEnabled = false;
                        loader.IsVisible = true;

                        var cities = await Utils.GetCities(txtBirthCountry.SelectedValue);

                        if (cities != null)
                        {
                            txtBirthCity.ItemsList = cities.Select(c => new DataItem()
                            {
                                id = c.id,
                                name = c.name,
                            }).ToList();
                        }
                        // The city picker is enabled only after a country has gone through this
                        // path, even when the fetch returned null.
                        txtBirthCity.IsEnabled = true;

                        scroll.IsEnabled = true;
                        loader.IsVisible = false;
                    }
                    // This is reset even when the city field is hidden, so a pending skip never
                    // outlives one selection change.
                    birthCityInitialized = false;
                }
                catch
                {
                    scroll.IsEnabled = true;
                    loader.IsVisible = false;
                }
            };

            txtRelationship.OnClicked = async (sender, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    loader.IsVisible = true;

                    var relationships = await Utils.GetRelationShips();

                    if (relationships != null)
                    {
                        txtRelationship.ItemsList = relationships.Select(c => new DataItem()
                        {
                            id = c.id,
                            name = c.name,
                        }).ToList();
                    }
                }
                catch { }
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            };

            // A tap disables scrolling first, so repeated taps cannot start a second save while
            // the first is still in progress.
            btnSave.Clicked += (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("Bene Page - Add Beneficiary Button Clicked");


                    // Because && short-circuits, checking stops at the first input that fails.
                    // Inputs after it are not validated in that pass.
                    if (txtFirstName.IsValid() && txtMiddleName.IsValid() && txtLastName.IsValid() && txtNumber.IsValid()
                        && txtDOB.IsValid() && txtBirthCountry.IsValid() && txtBirthCity.IsValid() && txtRelationship.IsValid())
                    {
                        loader.IsVisible = true;

                        // AddUpdateBene is async void and is not awaited. It releases scroll and
                        // loader itself when it finishes.
                        AddUpdateBene();
                    }
                    else
                        scroll.IsEnabled = true;
                }
                catch
                {
                    scroll.IsEnabled = true;
                }
            };

            // Copies the picked contact into the form. When the middle-name field is hidden, the
            // middle and last names are merged into the last name instead. For example, MiddleName
            // "" and LastName "Doe" give " Doe", and Trim turns that into "Doe".
            btnContact.OnSelectionChanged = (s, e) =>
            {
                try
                {
                    scroll.IsEnabled = false;
                    Analytics.TrackEvent("Add Bene - On Contact Selected");

                    txtFirstName.Text = btnContact.FirstName;

                    if (txtMiddleName.IsVisible)
                    {
                        txtMiddleName.Text = btnContact.MiddleName;
                        txtLastName.Text = btnContact.LastName;
                    }
                    else
                    {
                        txtLastName.Text = $"{btnContact.MiddleName} {btnContact.LastName}".Trim();
                    }

                    txtNumber.Code = btnContact.Code;
                    txtNumber.Text = btnContact.Phone;
                }
                catch
                {

                }
                scroll.IsEnabled = true;
            };

            // Keeps the contact picker's dialling code in step with the one chosen on the phone
            // input.
            txtNumber.OnCodeChanged = (s, e) =>
            {
                btnContact.Code = txtNumber.Code;
            };
        }

        /// <summary>
        /// Set after the first response with code 1000. After that, AddUpdateBene no longer posts
        /// and evaluates the stored response again instead.
        /// </summary>
        public bool Added { get; set; }

        /// <summary>
        /// The beneficiary being edited. If it is null, the page runs in add mode. It must be set
        /// before the page appears, because InitializeData decides the mode only once.
        /// </summary>
        public Beneficiary bene { get; set; }

        /// <summary>
        /// The last parsed server reply, kept in a field so a later call to AddUpdateBene can reuse
        /// it when Added is true.
        /// </summary>
        Response response;

        /// <summary>
        /// A one-shot flag that makes the country OnSelectionChanged handler skip its city load. It
        /// is set by FillFields while it restores a saved country.
        /// </summary>
        bool birthCityInitialized = false;

        /// <summary>
        /// Each name input is disabled only when some entry has that field name and disabled ==
        /// true, and it stays enabled when no entry matches. A null list throws inside the try
        /// before any input changes, so all three keep their current state.
        /// </summary>
        public void SetFields(List<Field> fields)
        {
            try
            {
                txtFirstName.Enabled = !fields.Any(f => f.name.Equals("first_name") && f.disabled == true);
                txtMiddleName.Enabled = !fields.Any(f => f.name.Equals("middle_name") && f.disabled == true);
                txtLastName.Enabled = !fields.Any(f => f.name.Equals("last_name") && f.disabled == true);
            }
            catch { }
        }

        /// <summary>
        /// The lists load only while the relationship picker has no items, so coming back to the
        /// page does not reload or refill it. If the relationships fetch returned null, the next
        /// appearance tries again.
        /// </summary>
        protected override void OnAppearing()
        {
            if (bene != null)
            {
                Analytics.TrackEvent("Update Beneficiary Page Appeared");
            }
            else
            {
                Analytics.TrackEvent("Add Beneficiary Page Appeared");
            }

            if (txtRelationship.ItemsList == null)
            {
                InitializeData();
            }
        }

        /// <summary>
        /// Locks the page first. In add mode it unlocks at the end. In edit mode FillFields
        /// unlocks, because it is started without being awaited and still has fetches in progress.
        /// </summary>
        private async void InitializeData()
        {
            try
            {
                loader.IsVisible = true;
                scroll.IsEnabled = false;

                if (bene != null)
                {
                    // Edit mode hides the contact picker and the add-new section and switches the
                    // title and button text.
                    btnContact.IsVisible = stackAddNew.IsVisible = false;
                    txtPageTitle.HasItem = false;
                    txtPageTitle.Text = AppResources.editBene;
                    btnSave.Text = AppResources.updateAndSave;
                }

                var countries = await Utils.GetAllCountries();

                if (countries != null)
                {
                    txtBirthCountry.ItemsList = countries.Select(c => new DataItem()
                    {
                        id = c.iso_numeric_code,
                        name = c.name
                    }).ToList();
                }

                var relationships = await Utils.GetRelationShips();

                if (relationships != null)
                {
                    txtRelationship.ItemsList = relationships.Select(c => new DataItem()
                    {
                        id = c.id,
                        name = c.name
                    }).ToList();
                }

                if (bene != null)
                {
                    FillFields();
                }
                else
                {
                    // Puts focus on the first name in add mode only. In edit mode the filled
                    // fields are validated instead.
                    txtFirstName.IsTextFocused = true;
                    loader.IsVisible = false;
                    scroll.IsEnabled = true;
                }
            }
            catch
            {
                loader.IsVisible = false;
                scroll.IsEnabled = true;
            }
        }

        /// <summary>
        /// Copies bene into the inputs, then validates them so any saved value the rules reject is
        /// marked straight away. Every path ends by hiding the loader and enabling scroll, even
        /// after an exception.
        /// </summary>
        private async void FillFields()
        {
            try
            {
                txtFirstName.Text = bene.first_name ?? "";

                txtMiddleName.Text = bene.middle_name ?? "";

                // A toggled switch means the beneficiary is inactive, and the status row is shown
                // only when editing.
                switchStatus.IsToggled = bene.receiver_status == "Inactive";
                stackStatus.IsVisible = true;

                // The middle-name field is revealed only when there is a saved middle name. The
                // last-name field then moves to row 1, column 0, spanning two columns, so it sits
                // below the first and middle names.
                if (!string.IsNullOrWhiteSpace(txtMiddleName.Text))
                {
                    txtMiddleName.IsVisible = true;

                    txtLastName.Margin = new Thickness(20, 5, 20, 0);
                    Grid.SetRow(txtLastName, 1);
                    Grid.SetColumn(txtLastName, 0);
                    Grid.SetColumnSpan(txtLastName, 2);
                }
                txtLastName.Text = bene.last_name ?? "";
                // Stored numbers may lack the plus sign, so one is added before the dialling code
                // is worked out. For example, "3312345" becomes "+3312345". If the returned code
                // is "+33", the number field shows "12345". If no code is found, both phone inputs
                // are left untouched.
                if (bene.phone != null)
                {
                    if (!bene.phone.Contains("+"))
                    {
                        bene.phone = $"+{bene.phone}";
                    }

                    string dailingCode = await Utils.GetDailingCode(bene.phone, bene.country, "");

                    if (!string.IsNullOrWhiteSpace(dailingCode))
                    {
                        txtNumber.Code = dailingCode;
                        txtNumber.Text = bene.phone.Replace(txtNumber.Code, "");
                    }
                }

                if (!string.IsNullOrWhiteSpace(bene.date_of_birth))
                {
                    txtDOB.Text = bene.date_of_birth;
                    txtDOB.IsVisible = txtDOB.Required = true;
                    txtDOB.IsValid();
                }

                // Runs only when a birth place is saved and differs from the current text. The
                // flag is set before the text is written, so the selection handler does not fetch
                // cities a second time.
                if (!string.IsNullOrWhiteSpace(bene.birth_place) && !txtBirthCountry.Text.Equals(bene.birth_place))
                {
                    birthCityInitialized = true;
                    txtBirthCountry.Text = bene.birth_place ?? "";
                    txtBirthCountry.IsVisible = true;
                    txtBirthCountry.IsValid();

                    // Cities are loaded for the restored country when the city field is visible or
                    // a city is saved. The list is cleared first, so an empty fetch does not leave
                    // another country's cities in it.
                    if (txtBirthCity.IsVisible || !string.IsNullOrWhiteSpace(bene.birth_city))
                    {
                        txtBirthCity.ItemsList = null;
                        var cities = await Utils.GetCities(txtBirthCountry.SelectedValue);

                        if (cities != null)
                        {
                            txtBirthCity.ItemsList = cities.Select(c => new DataItem()
                            {
                                id = c.id,
                                name = c.name,
                            }).ToList();
                        }
                        txtBirthCity.Enabled = true;
                    }
                }

                if (!string.IsNullOrWhiteSpace(bene.birth_city))
                {
                    txtBirthCity.Text = bene.birth_city ?? "";
                    txtBirthCity.IsVisible = true;
                }

                // The relationship is stored as an id and shown by name, using the first match in
                // Utils.Relationships. If no id matches, the text is left empty.
                txtRelationship.Text = Utils.Relationships.Where(n => n.id == bene.relationship).Select(n => n.name).FirstOrDefault() ?? "";

                txtFirstName.IsValid();
                txtMiddleName.IsValid();
                txtLastName.IsValid();
                txtNumber.IsValid();
                txtRelationship.IsValid();
            }
            catch { }
            loader.IsVisible = false;
            scroll.IsEnabled = true;
        }

        /// <summary>
        /// Sends the form to the server and reacts to the response code. 1000 means success, 1001
        /// asks for confirmation and resends with commercial_consent "true", and any other code
        /// places the server's error messages on the matching inputs.
        /// </summary>
        private async void AddUpdateBene(string commercial_consent = "")
        {
            try
            {
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    // Matches every non-digit, so spaces, brackets and dashes are removed from the
                    // local number.
                    Regex onlyNumbers = new Regex(@"[^0-9]");

                    var request = new Beneficiary()
                    {
                        first_name = txtFirstName.Text,
                        middle_name = txtMiddleName.Text,
                        last_name = txtLastName.Text,
                        relationship = Utils.Relationships
                            .Where(c => c.name == txtRelationship.Text)
                            .Select(c => c.id)
                            .FirstOrDefault(),
                        phone = $"{txtNumber.Code.Trim()}{onlyNumbers.Replace(txtNumber.Text, "")}",
                        date_of_birth = txtDOB.Text,
                        birth_place = txtBirthCountry.SelectedValue,
                        receiver_status = switchStatus.IsToggled == true ? "Inactive" : "Active",
                        birth_city = txtBirthCity.Text,
                    };

                    if (!Added)
                    {
                        var client = new RestClient();

                        var method = "beneficiary/create";

                        // In edit mode the request carries the existing id and goes to the update
                        // endpoint. Only new beneficiaries send commercial_consent.
                        if (bene != null)
                        {
                            request.beneficiary_id = bene?.beneficiary_id;
                            method = "beneficiary/update";
                        }
                        else
                        {
                            request.commercial_consent = commercial_consent;
                        }

                        var responseStr = await client.PostAsync(method, request);

                        response = JsonConvert.DeserializeObject<Response>(responseStr);
                    }

                    if (response.code == 1000)
                    {
                        Added = true;

                        // Tells BeneficiariesView to refresh its list when it is shown again.
                        BeneficiariesView.UpdateList = true;

                        // Update
                        if (bene != null)
                        {
                            bene.first_name = request.first_name;
                            bene.middle_name = request.middle_name;
                            bene.last_name = request.last_name;
                            bene.gender = request.gender;
                            bene.relationship = request.relationship;
                            bene.phone = request.phone;
                            bene.date_of_birth = request.date_of_birth;

                            // When the status changes, the edited beneficiary is removed from the
                            // cached list.
                            if (bene.receiver_status != request.receiver_status)
                            {
                                Utils.BeneList.beneficiaries.Remove(bene);
                            }

                            bene.receiver_status = request.receiver_status;
                            // The cached copy stores the country's display name rather than the
                            // numeric code that was sent, as the add branch does below.
                            bene.birth_place = txtBirthCountry.Text;
                            bene.birth_city = txtBirthCity.Text;
                        }

                        // Add
                        else
                        {
                            // The new id comes from the response data. The request object itself
                            // is added to the cached list, with display names for the country and
                            // city.
                            if (response.data != null)
                            {
                                string jsonData = response.data.ToString();
                                var updatedBene = JsonConvert.DeserializeObject<Beneficiary>(jsonData);
                                request.beneficiary_id = updatedBene.beneficiary_id;
                                request.birth_place = txtBirthCountry.Text;
                                request.birth_city = txtBirthCity.Text;
                                Utils.BeneList.beneficiaries.Add(request);
                            }
                        }

                        await DisplayAlert(AppResources.success, response.message, AppResources.ok);
                        await Navigation.PopAsync();
                    }
                    else if (response.code == 1001)
                    {
                        // Proceed resends with consent and returns straight away. That skips the
                        // final unlock lines, because the nested call releases the lock itself.
                        if (await DisplayAlert(AppResources.error, response.message, AppResources.proceed, AppResources.cancel))
                        {
                            AddUpdateBene("true");
                            return;
                        }
                        else
                            scroll.IsEnabled = true;
                    }
                    else
                    {
                        // Tracks whether any returned error key matched an input. If none did, the
                        // error goes to an alert instead.
                        bool isErrSet = false;

                        if (response.errors != null)
                        {
                            // Each input shows only the first message in its error list.
                            if (response.errors.ContainsKey("first_name"))
                            {
                                txtFirstName.ErrorText = response.errors["first_name"][0];
                                txtFirstName.IsErrorVisible = true;
                                txtFirstName.IsVisible = txtFirstName.Required = true;
                                isErrSet = true;
                            }

                            if (response.errors.ContainsKey("middle_name"))
                            {
                                txtMiddleName.ErrorText = response.errors["middle_name"][0];
                                txtMiddleName.IsErrorVisible = true;
                                txtMiddleName.IsVisible = true;

                                // Shows the middle-name field in the same two-row layout that
                                // FillFields uses when a middle name is present.
                                txtLastName.Margin = new Thickness(20, 5, 20, 0);
                                Grid.SetRow(txtLastName, 1);
                                Grid.SetColumn(txtLastName, 0);
                                Grid.SetColumnSpan(txtLastName, 2);
                                isErrSet = true;
                            }

                            if (response.errors.ContainsKey("last_name"))
                            {
                                txtLastName.ErrorText = response.errors["last_name"][0];
                                txtLastName.IsErrorVisible = true;
                                txtLastName.IsVisible = txtLastName.Required = true;
                                isErrSet = true;
                            }

                            if (response.errors.ContainsKey("relationship"))
                            {
                                txtRelationship.ErrorText = response.errors["relationship"][0];
                                txtRelationship.IsErrorVisible = true;
                                txtRelationship.IsVisible = true;
                                isErrSet = true;
                            }

                            if (response.errors.ContainsKey("phone"))
                            {
                                txtNumber.ErrorText = response.errors["phone"][0];
                                txtNumber.IsErrorVisible = true;
                                txtNumber.IsVisible = txtNumber.Required = true;
                                isErrSet = true;
                            }

                            if (response.errors.ContainsKey("date_of_birth"))
                            {
                                txtDOB.ErrorText = response.errors["date_of_birth"][0];
                                txtDOB.IsErrorVisible = true;
                                txtDOB.IsVisible = txtDOB.Required = true;
                                isErrSet = true;
                            }

                            if (response.errors.ContainsKey("birth_place"))
                            {
                                txtBirthCountry.ErrorText = response.errors["birth_place"][0];
                                txtBirthCountry.IsErrorVisible = true;
                                txtBirthCountry.IsVisible = true;
                                isErrSet = true;
                            }

                            if (response.errors.ContainsKey("birth_city"))
                            {
                                txtBirthCity.ErrorText = response.errors["birth_city"][0];
                                txtBirthCity.IsErrorVisible = true;
                                txtBirthCity.IsVisible = true;
                                
                                // With a city already typed, the city list for the selected
                                // country is loaded again, so the user can pick a valid entry.
                                if (!string.IsNullOrWhiteSpace(txtBirthCity.Text))
                                {
                                    var cities = await Utils.GetCities(txtBirthCountry.SelectedValue);

                                    if (cities != null)
                                    {
                                        txtBirthCity.ItemsList = cities.Select(c => new DataItem()
                                        {
                                            id = c.id,
                                            name = c.name,
                                        }).ToList();
                                    }
                                    txtBirthCity.IsEnabled = true;
                                }
                                
                                isErrSet = true;
                            }
                        }
                        if (isErrSet)
                        {
                            scroll.IsEnabled = true;
                        }
                        else
                        {
                            // No key matched an input, so the first message of the first error
                            // entry replaces the general message. For example, errors {"gender":
                            // ["Required"]} shows an alert with "Required".
                            if (response.errors != null && response.errors.Count() > 0)
                                response.message = response.errors.Values.First()[0];
                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                        }
                    }
                }
                else
                {
                    // Without internet, Android shows a toast and other platforms show an alert.
                    // Nothing is sent.
                    if (Device.RuntimePlatform == "Android")
                        Toast.LongMessage(AppResources.msgNoInternet);
                    else
                        await DisplayAlert(AppResources.titleNoInternet, AppResources.msgNoInternet, AppResources.ok);
                    scroll.IsEnabled = true;
                }
            }
            catch
            {
                // Any exception, including a reply that cannot be parsed, shows a general error in
                // the same platform-dependent way.
                if (Device.RuntimePlatform == "Android")
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                else
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
            }
            // Reached on every path except the consent retry, so the page is always unlocked once
            // the request is handled.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }
        
        private void SwitchStatus_Toggled(object sender, ToggledEventArgs e)
        {
            try
            {
                // A toggled (inactive) switch shows a red thumb and an untoggled one a green
                // thumb, using colours from the application resources. If either resource key is
                // missing, the thumb colour stays unchanged.
                switchStatus.ThumbColor = !switchStatus.IsToggled ? (Color)Application.Current.Resources["sybefenGreen"] : (Color)Application.Current.Resources["sybefenRed"];
            }
            catch { }
        }
    }
}
