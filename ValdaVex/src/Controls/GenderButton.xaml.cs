/*
 * A Grid-based two-option radio control that stores a male or female choice as a localized string
 * in Text and restyles both options to match. Clicking either button assigns Text, and its setter
 * picks the male, female or unselected styling before storing the value. MaleSelected and
 * FemaleSelected compare the label text against the previous Text, so they restyle only on a
 * change, and they hide the error label. IsValid and IsEqual support form checking and pass
 * whenever the control is hidden.
 */
using FFImageLoading.Forms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GenderButton : Grid
    {
        public GenderButton()
        {
            InitializeComponent();
            // Button clicks go through the Text setter, so a click and an assignment from code
            // take the same path.
            btnRadioMale.Clicked += (s, e) =>
            {
                Text = AppResources.male;
            };
            btnRadioFemale.Clicked += (s, e) =>
            {
                Text = AppResources.female;
            };
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                // Any value other than the two localized strings, including the initial empty
                // string, clears both options through UnSelect.
                if (value.Equals(AppResources.male))
                {
                    MaleSelected();
                }
                else if (value.Equals(AppResources.female))
                {
                    FemaleSelected();
                }
                else
                {
                    UnSelect();
                }
                // Stored only after the styling call, so MaleSelected and FemaleSelected still see
                // the previous value in Text.
                _text = value;
            }
        }

        public string Placeholder
        {
            get { return txt.Placeholder; }
            set { txt.Placeholder = value; }
        }

        public string ErrorText
        {
            get { return lblError.Text; }
            set { lblError.Text = value; }
        }
        public bool IsErrorVisible
        {
            get { return lblError.IsVisible; }
            set { lblError.IsVisible = value; }
        }
        private string _text = "";
        /// <summary>
        /// Resets both options to the unchecked image, the regular font and black text. Any
        /// exception, such as a missing resource key, is ignored and leaves the styling partly
        /// applied.
        /// </summary>
        void UnSelect()
        {
            try
            {
                imgMale.Source = "radioUnChecked.svg";
                lblMale.FontFamily = (OnPlatform<string>)Application.Current.Resources["PoppinsRegularFont"];
                lblMale.TextColor = Color.Black;
                imgFemale.Source = "radioUnChecked.svg";
                lblFemale.TextColor = Color.Black;
                lblFemale.FontFamily = (OnPlatform<string>)Application.Current.Resources["PoppinsRegularFont"];
            }
            catch
            {

            }
        }
        void FemaleSelected()
        {
            try
            {
                lblError.IsVisible = false;
                // Skips restyling when the previous Text already equals the female label, for
                // example when the selected option is clicked twice.
                if (!lblFemale.Text.Equals(Text))
                {
                    imgMale.Source = "radioUnChecked.svg";
                    lblMale.FontFamily = (OnPlatform<string>)Application.Current.Resources["PoppinsRegularFont"];
                    lblMale.TextColor = Color.Black;
                    imgFemale.Source = "radioChecked.svg";
                    lblFemale.FontFamily = (OnPlatform<string>)Application.Current.Resources["PoppinsMediumFont"];
                    lblFemale.TextColor = (Color)Application.Current.Resources["sybefenBlue"];
                }
            }
            catch
            {

            }
        }
        void MaleSelected()
        {
            try
            {
                lblError.IsVisible = false;
                if (!lblMale.Text.Equals(Text))
                {
                    imgFemale.Source = "radioUnChecked.svg";
                    lblFemale.TextColor = Color.Black;
                    lblFemale.FontFamily = (OnPlatform<string>)Application.Current.Resources["PoppinsRegularFont"];
                    imgMale.Source = "radioChecked.svg";
                    lblMale.FontFamily = (OnPlatform<string>)Application.Current.Resources["PoppinsMediumFont"];
                    lblMale.TextColor = (Color)Application.Current.Resources["sybefenBlue"];
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Fails only when no choice is stored and the control is visible. In that case it shows
        /// the required-field message and returns false; otherwise it hides the error and returns
        /// true.
        /// </summary>
        public bool IsValid()
        {
            if (string.IsNullOrEmpty(Text) && IsVisible)
            {
                this.lblError.Text = AppResources.fieldRequired;
                this.lblError.IsVisible = true;
                return false;
            }
            else
            {
                this.lblError.IsVisible = false;
                return true;
            }
        }

        public bool IsEqual(string oldVal)
        {
            try
            {
                // A null or blank old value becomes "", so it matches an unset Text, whose initial
                // value is "".
                if (string.IsNullOrWhiteSpace(oldVal))
                {
                    oldVal = "";
                }
                // A hidden control always counts as unchanged. Any exception falls through to
                // return false.
                if (!IsVisible || oldVal.Equals(Text))
                {
                    return true;
                }
            }
            catch
            {

            }
            return false;
        }
    }
}
