/*
 * Sends the sender's edited profile to the server. On success it copies the profile into the
 * shared `Utils` state and moves on to the next page. `UpdateProfile` builds one payload from the
 * form fields plus the stored phone, email and location, then posts it. A success code updates
 * `Utils.qualify`, `Utils.User` and `Utils.Profile` before navigating; any other code marks each
 * rejected field with the server's first message for it. `FindAddress_Tapped` switches the form
 * from manual address entry to the google address field.
 */
using ValdaVex.Client;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Newtonsoft.Json;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ValdaVex.Views
{
    public partial class SenderInformationPage : ContentPage
    {
        /// <summary>
        /// Being async void, callers cannot await it, so every failure is handled inside. The try
        /// block covers everything except the last two lines, so those two lines run after success,
        /// server rejection, no connection or a caught exception.
        /// </summary>
        private async void UpdateProfile()
        {
            try
            {
                // Only `NetworkAccess.Internet` counts as online; any other access level goes to
                // the no-connection message further down.
                if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                {
                    loader.IsVisible = true;
                    var client = new RestClient();
                    // The payload sends the stored phone with every space removed, so "+39 333
                    // 1234567" is sent as "+393331234567". `address_via_google` is 1 when the
                    // google address text is non-empty and 0 when it is null or empty. `latitude`
                    // and `longitude` are null when `Utils.location` is null.
                    var customer = new
                    {
                        first_name = txtFirstName.Text,
                        last_name = txtLastName.Text,
                        date_of_birth = txtDOB.Text,
                        phone = Utils.Profile.phone.Replace(" ", ""),
                        email = Utils.Profile.email,
                        nationality = txtNationality.SelectedValue,
                        birth_place = txtPOB.SelectedValue,
                        occupation = txtOccupation.Text,
                        gender = txtGender.Text,
                        fiscal_code = txtFiscalCode.Text,
                        birth_city = txtBirthCity.Text,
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
                    // The raw response body is parsed into `Response`. A parse failure, or a null
                    // result read on the next line, ends up in the catch block below.
                    var response = JsonConvert.DeserializeObject<Response>(
                        await client.PostAsync("v2/payment/sender/profile/update", customer));
                    // Code 1000 is the only value handled as success; every other code goes to the
                    // field-error branch.
                    if (response.code == 1000)
                    {
                        if (Utils.qualify != null)
                        {
                            // The chained assignment sets both qualification flags to true in one
                            // step.
                            Utils.qualify.valid_profile = Utils.qualify.valid_address = true;
                        }
                        if (Utils.Profile != null)
                        {
                            // `User.first_name` gets an empty string instead of null. The display
                            // name is built by concatenation, which treats null as empty, so first
                            // name "Anna" with a null last name gives "Anna ".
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
                            Utils.Profile.country = customer.country;
                            Utils.Profile.house = customer.house;
                            Utils.Profile.city = customer.city;
                            Utils.Profile.street = customer.street;
                            Utils.Profile.postal_code = customer.postal_code;
                            Utils.Profile.google_address = customer.google_address;
                            // `google_check` stores the same 0/1 flag that was sent as
                            // `address_via_google`.
                            Utils.Profile.google_check = customer.address_via_google;
                        }
                        // When the caller set no destination, the default is the payment method
                        // page, which receives the current `SendPacket`.
                        if (NextPage == null)
                        {
                            NextPage = new PaymentMethodPage
                            {
                                SendPacket = SendPacket
                            };
                        }
                        // An unverified number inserts `ChangeNumberPage` in front of the chosen
                        // destination and hands that destination on as its own `NextPage`. This is
                        // why the default must be chosen first: otherwise the change-number page
                        // would receive a null next page.
                        if (!Utils.User.otp.isVerifed)
                        {
                            NextPage = new ChangeNumberPage
                            {
                                IsNewNumber = true,
                                NextPage = NextPage,
                                IsClose = IsClose
                            };
                        }
                        // The page is only popped when `IsClose` is set and the number is already
                        // verified. In every other case the next page is pushed, and then this
                        // page is removed so that back navigation skips the form.
                        if (IsClose && Utils.User.otp.isVerifed)
                        {
                            await Navigation.PopAsync();
                        }
                        else
                        {
                            await Navigation.PushAsync(NextPage);
                            Navigation.RemovePage(this);
                        }
                    }
                    else
                    {
                        // `iserr` records whether at least one server error was attached to a form
                        // field; it decides below whether a general alert is still needed.
                        var iserr = false;
                        if (response.errors != null)
                        {
                            // Each error key maps to a list of messages and only the first one is
                            // shown. Keys not checked in this block, such as `email` or
                            // `google_address`, get no field marker.
                            if (response.errors.ContainsKey("first_name"))
                            {
                                txtFirstName.ErrorText = response.errors["first_name"][0];
                                txtFirstName.IsErrorVisible = true;
                                iserr = true;
                            }
                            if (response.errors.ContainsKey("last_name"))
                            {
                                txtLastName.ErrorText = response.errors["last_name"][0];
                                txtLastName.IsErrorVisible = true;
                                iserr = true;
                            }
                            if (response.errors.ContainsKey("date_of_birth"))
                            {
                                txtDOB.ErrorText = response.errors["date_of_birth"][0];
                                txtDOB.IsErrorVisible = true;
                                iserr = true;
                            }
                            if (response.errors.ContainsKey("nationality"))
                            {
                                txtNationality.ErrorText = response.errors["nationality"][0];
                                txtNationality.IsErrorVisible = true;
                                iserr = true;
                            }
                            if (response.errors.ContainsKey("birth_place"))
                            {
                                txtPOB.ErrorText = response.errors["birth_place"][0];
                                txtPOB.IsErrorVisible = true;
                                iserr = true;
                            }
                            if (response.errors.ContainsKey("birth_city"))
                            {
                                txtBirthCity.ErrorText = response.errors["birth_city"][0];
                                txtBirthCity.IsErrorVisible = true;
                                iserr = true;
                            }
                            if (response.errors.ContainsKey("occupation"))
                            {
                                txtOccupation.ErrorText = response.errors["occupation"][0];
                                txtOccupation.IsErrorVisible = true;
                                iserr = true;
                            }
                            if (response.errors.ContainsKey("fiscal_code"))
                            {
                                txtFiscalCode.ErrorText = response.errors["fiscal_code"][0];
                                txtFiscalCode.IsErrorVisible = true;
                                iserr = true;
                            }
                            if (response.errors.ContainsKey("gender"))
                            {
                                txtGender.ErrorText = response.errors["gender"][0];
                                txtGender.IsErrorVisible = true;
                                iserr = true;
                            }
                            if (response.errors.ContainsKey("country"))
                            {
                                txtCountry.ErrorText = response.errors["country"][0];
                                txtCountry.IsErrorVisible = true;
                                iserr = true;
                            }
                            if (response.errors.ContainsKey("city"))
                            {
                                txtCity.ErrorText = response.errors["city"][0];
                                txtCity.IsErrorVisible = true;
                                iserr = true;
                            }
                            if (response.errors.ContainsKey("street"))
                            {
                                txtAddress.ErrorText = response.errors["street"][0];
                                txtAddress.IsErrorVisible = true;
                                iserr = true;
                            }
                            if (response.errors.ContainsKey("house"))
                            {
                                txtHouseNo.ErrorText = response.errors["house"][0];
                                txtHouseNo.IsErrorVisible = true;
                                iserr = true;
                            }
                            if (response.errors.ContainsKey("postal_code"))
                            {
                                txtPostalCode.ErrorText = response.errors["postal_code"][0];
                                txtPostalCode.IsErrorVisible = true;
                                iserr = true;
                            }
                        }
                        // The general alert appears only when no field was marked. If the error
                        // map is non-empty, its first entry's first message replaces
                        // `response.message`, so `{"email": ["taken"]}` produces an alert reading
                        // "taken". An empty or null map keeps the server's own message.
                        if (!iserr)
                        {
                            if (response.errors != null && response.errors.Count > 0)
                            {
                                response.message = response.errors.Values.First()[0];
                            }
                            await DisplayAlert(AppResources.error, response.message, AppResources.ok);
                        }
                    }
                }
                else
                {
                    // With no connection, Android users get a long toast and other platforms get a
                    // modal alert with a dedicated title.
                    if (Device.RuntimePlatform == Device.Android)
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
                // Any exception from building the payload, posting, parsing or navigating gets the
                // same generic message, split by platform like the no-connection case.
                if (Device.RuntimePlatform == Device.Android)
                {
                    Toast.LongMessage(AppResources.msgSomethingWrong);
                }
                else
                {
                    await DisplayAlert(AppResources.error, AppResources.msgSomethingWrong, AppResources.ok);
                }
            }
            // Scrolling is re-enabled and the loader is hidden on every path that leaves the
            // try/catch, including the no-connection branch, where the loader was never shown.
            scroll.IsEnabled = true;
            loader.IsVisible = false;
        }

        /// <summary>
        /// Shows the google address input and hides the link that opened it. It also disables the
        /// postal code, street, house number and city fields without clearing them, so any values
        /// they already hold are still sent by `UpdateProfile`.
        /// </summary>
        private void FindAddress_Tapped(object sender, EventArgs e)
        {
            txtGoogleAddress.IsVisible = true;
            lblFindAddress.IsVisible = false;
            txtPostalCode.Enabled = txtAddress.Enabled = txtHouseNo.Enabled = txtCity.Enabled = false;
        }
    }
}
