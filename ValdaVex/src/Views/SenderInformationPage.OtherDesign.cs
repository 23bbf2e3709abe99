/*
 * Code-behind for a Xamarin.Forms page that collects sender details. The constructor wraps the
 * view model's next-step command in an anti-flood helper. OnAppearing copies the stored full
 * address into the address search field and attaches the Completed handler only when that text is
 * present. It also handles taps in the city list and enables personal and address fields depending
 * on the nationality and place-of-birth text. On completion, the typed address is matched against
 * a suggestion and then either parsed or handed back for the user to pick.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ValdaVex.Enums;
using ValdaVex.Helpers;
using ValdaVex.Models.SYBEFENModels;
using ValdaVex.Services;
using ValdaVex.ViewModels;
using ValdaVex.Controls;

using ValdaVex.Models;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SenderInformationPage : ContentPage
    {
        public Barcode[] barcodes;
        public List<VisitorIdentityType> visitorIdentityTypes;
        public List<Solution.ExceptionCode> exceptionCodes;

        public List<Country> countries;
        public List<City> cities;

        AntiFloodHelper antiflood;

        /// <summary>
        /// A null BindingContext gives null; any other type throws on the cast.
        /// </summary>
        public SenderInformationViewModel ViewModel => (SenderInformationViewModel)this.BindingContext;
        List<string> Exclusionlist = new List<string> { "", "sFirstName", "sLastName", "sGender", "dateOfBirth", "sMobilePhone", "sPhoneNumber", "sOccupation", "sPlaceOfBirth", "residenceCountry", "city", "rescityExt", "countryOfBirth", "nationality", "birthCity", "city", "bcaStreetAddress", "rescityExt", "sHouseNumber", "sPostalCode" };
        public SenderInformationPage()
        {
            InitializeComponent();

            this.antiflood = new AntiFloodHelper(15);
            // The next step runs through this helper, which awaits ExecuteNextCommand, rather than
            // calling the view model directly.
            this.antiflood.Actionperform = async () =>
            {
                await this.ViewModel.ExecuteNextCommand();
            };
        }
        public bool dobhasChanged = false;
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // A null Data leaves the field empty.
            this.txtGoogleAddress.Text = this.ViewModel.Data?.rscFullAddress;
            if (!string.IsNullOrWhiteSpace(this.txtGoogleAddress.Text))
            {
                this.txtGoogleAddress.Completed += TxtGoogleAddress_Completed;
            }

            // A tapped Country sets the country text, with code "376" shown as "VATICANO", and
            // picks the city placeholder for Italy or Vatican. Any other item becomes the city
            // text through ToString.
            this.txtCity.ItemTapped += (s, e) =>
            {
                if (e.Item is Country)
                {
                    this.txtCountry.Text = (e.Item as Country).nConsCod.Equals("376") ? "VATICANO" : (e.Item as Country).sDescription;
                    if (this.txtCountry.Text == Constants.ServiceCodeLabels.Italy)
                    {
                        txtCity.Placeholder = AppResources.italyCity;
                    }
                    else if (this.txtCountry.Text == Constants.ServiceCodeLabels.Vatican)
                    {
                        txtCity.Placeholder = AppResources.vaticanCity;
                    }
                }
                else
                {
                    this.txtCity.Text = e.Item.ToString();
                }
            };

            // These fields are only ever enabled here, never disabled.
            if (!Functions.ToBool(this.txtNationality.Text))
            {
                this.txtPOB.Enabled = true;
                this.txtAddress.Enabled = true;
                this.txtPostalCode.Enabled = true;
                this.txtGender.Enabled = true;
                this.txtCountry.Enabled = true;
                this.txtCity.Enabled = true;
            }
            if (!Functions.ToBool(this.txtPOB.Text))
            {
                this.txtBirthCity.Enabled = true;
            }
        }

        protected override void OnDisappearing()
        {
            // The handler is detached before the base call. Removing a handler that was never
            // attached has no effect.
            this.txtGoogleAddress.Completed -= TxtGoogleAddress_Completed;

            base.OnDisappearing();
        }

        void FindAddress_Tapped(object sender, EventArgs e)
        {
            var frame = this.txtGoogleAddress;

            // Focus and the navigation reset happen only while the field is enabled.
            if (frame.Enabled)
            {
                this.txtGoogleAddress.Focus();
                this.ViewModel.ClearNavigationState();
            }
        }

        #region Animations

        bool IsCountryVisble;
        bool IsPlaceOfBirthVisible;

        private async void AddressIsPresent()
        {
            // Both null and empty are treated as no address. The scroll to the top is not
            // animated.
            if (this.txtGoogleAddress.Text != "" && this.txtGoogleAddress.Text != null)
            {
                this.lblFindAddress.Text = "Ricerca nuovamente l’indirizzo";
                await this.scroll.ScrollToAsync(0, 0, false);
            }
        }

        /// <summary>
        /// Callers do not await this method. The two flags record which fields were Gone at the
        /// time of the call, compared by the enum's name, and CountryRevoke and POBRevoke clear
        /// them later.
        /// </summary>
        public async void FormFading(string address, string HouseNo, string PostalCode, string Country, string city, string nationality)
        {
            if (address != "" && address != null)
            {
                this.AddressIsPresent();
            }

            if (this.txtCountry.Visibility == Visibility.Gone.ToString())
            {
                IsCountryVisble = true;
            }
            if (this.txtPOB.Visibility == Visibility.Gone.ToString())
            {
                IsPlaceOfBirthVisible = true;
            }

            this.scroll.VerticalOptions = LayoutOptions.Fill;
        }

        public async void CountryRevoke(EventArgs e)
        {
            if (IsCountryVisble)
            {
                IsCountryVisble = false;
            }
        }

        public async void POBRevoke(EventArgs e)
        {
            if (IsPlaceOfBirthVisible)
            {
                IsPlaceOfBirthVisible = false;
            }
        }
        #endregion

        #region Field Overrides
        void TxtGoogleAddress_Completed(object sender, EventArgs e)
        {
            this.ViewModel.ClearNavigationState();
            var txt = this.txtGoogleAddress;
            var prediction = PredictionService.SuggestAddress(txt.Text);
            // An exact match, for example typed "Via Roma 1" against a suggestion "Via Roma 1" at
            // distance 0, is parsed directly. No suggestion, or any difference at all, sends the
            // field to SelectCorrectAddress instead.
            if (prediction == null || Pusher.Shared.Builder.StrDistanceCalculate(txt.Text, prediction.Description) != 0)
            {
                this.SelectCorrectAddress(txt);
            }
            else
            {
                ParseAddress(prediction);
            }

            // This runs after either branch, and the house number becomes "" when Address or
            // premise is null.
            this.txtHouseNo.Text = this.ViewModel.Address?.premise ?? "";
        }

        #endregion
    }
}
