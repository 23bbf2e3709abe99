/*
 * Fills the sender form's pickers and header fields before the user edits their details. It locks
 * scrolling and shows the loader, labels the next button by verification state, and copies the
 * send and receive amounts from SendPacket. It then awaits the country, birthplace and nationality
 * lookups in turn and hands off to GetUserProfile. Only the catch block restores scrolling and
 * hides the loader here.
 */
using System;
using System.Linq;
using ValdaVex.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ValdaVex.Helpers;
using ValdaVex.ViewModels;
using Xamarin.Essentials;
using Newtonsoft.Json;

namespace ValdaVex.Views
{
    public partial class SenderInformationPage : ContentPage
    {
        async void GetDropdownData()
        {
            try
            {
                scroll.IsEnabled = false;
                loader.IsVisible = true;
                txtGoogleAddress.CountryISO = Utils.User.iso2_code;

                // The comparison with true treats a missing user, a missing otp or an unverified
                // otp alike, so each of these sends the button to the mobile number step.
                if (Utils.User?.otp?.isVerifed == true)
                {
                    // IsClose picks the label: update-and-save when set, otherwise the payment
                    // method step.
                    if (IsClose)
                        btnNext.Text = AppResources.updateAndSave;
                    else
                        btnNext.Text = AppResources.next + ": " + AppResources.paymentMethod;
                }
                else
                {
                    btnNext.Text = AppResources.next + ": " + AppResources.mobileNumber;
                }
                txtData.SendAmount = SendPacket.SendAmount;
                txtData.RecAmount = SendPacket.RecAmount;
                txtData.RecCcy = SendPacket.RecCurrency;

                var country = await Utils.GetAllCountries();
                if (country != null)
                {
                    // Each country becomes a DataItem whose id is its numeric ISO code; a null
                    // result leaves the picker's list as it was.
                    txtCountry.ItemsList = country.Select(c => new DataItem
                    {
                        id = c.iso_numeric_code,
                        name = c.name
                    }).ToList();
                }

                var birthplace = await Utils.GetPOBCountries();
                // Skipped when the birthplace lookup returns null, so the lists that follow
                // still load.
                if (birthplace != null)
                {
                    txtPOB.ItemsList = birthplace.birth_place.Select(c => new DataItem
                    {
                        id = c.iso_numeric_code,
                        name = c.name
                    }).ToList();

                    txtPOB.RecentList = birthplace.recent.Select(c => new DataItem
                    {
                        id = c.iso_numeric_code,
                        name = c.name
                    }).ToList();
                }

                var nationalitiesData = await Utils.GetNationalities();
                if (nationalitiesData != null)
                {
                    // Nationality items take country_name for their label, not name.
                    txtNationality.ItemsList = nationalitiesData.nationalities.Select(c => new DataItem
                    {
                        id = c.iso_numeric_code,
                        name = c.country_name
                    }).ToList();

                    txtNationality.RecentList = nationalitiesData.recent.Select(c => new DataItem
                    {
                        id = c.iso_numeric_code,
                        name = c.country_name
                    }).ToList();
                }

                GetUserProfile();
                country = null;
            }
            catch
            {
                // Any failure ends up here and is swallowed, leaving the page usable with the
                // lists that loaded before the failure.
                scroll.IsEnabled = true;
                loader.IsVisible = false;
            }
        }
    }
}
