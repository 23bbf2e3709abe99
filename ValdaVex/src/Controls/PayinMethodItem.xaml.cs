/*
 * Shows one selectable payment-method row by switching the radio image, label, logo, description
 * and notification children from its property setters. Setting IsSelected restyles the row and
 * also decides whether the notification takes the description's place. Notification and
 * Description should therefore be assigned before IsSelected so the displayed state matches them.
 * Text also chooses the logo image.
 */
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PayinMethodItem : Frame
    {
        bool isSelected;
        public PayinMethodItem()
        {
            InitializeComponent();
            BindingContext = true;
        }

        /// <summary>
        /// Restyles from isSelected alone: an unselected row gets the unchecked radio, black text
        /// and the light font, and a selected one gets the checked radio, the blue resource colour
        /// and the medium font. Colour and fonts are looked up by key and cast, so those resources
        /// must exist with those types.
        /// </summary>
        void SelectionChanged()
        {
            if (!isSelected)
            {
                img.Source = "radioUnChecked.svg";
                txt.TextColor = Color.Black;
                txt.FontFamily = (OnPlatform<string>)Application.Current.Resources["PoppinsLightFont"];
            }
            else
            {
                img.Source = "radioChecked.svg";
                txt.TextColor = (Color)Application.Current.Resources["sybefenBlue"];
                txt.FontFamily = (OnPlatform<string>)Application.Current.Resources["PoppinsMediumFont"];

            }
        }
        public bool IsSelected
        {
            get => isSelected;
            set
            {
                isSelected = value;
                // Selecting also asks for the notification to be shown, and deselecting hides it
                // and restores the description.
                ShowNotification = value;
                SelectionChanged();
            }
        }
        public string Text
        {
            get => txt.Text;
            set
            {
                // Any exception from the label or logo assignment is swallowed, so the
                // BindingContext line below still runs.
                try
                {
                    txt.Text = value;
                    // Matching is exact and case-sensitive, so "ideal", "iDEAL " or null all fall
                    // through to default_card.svg.
                    if (value == "Debit/Credit Card")
                        imgLogos.Source = "visamaster.svg";
                    else if (value == "iDEAL")
                        imgLogos.Source = "ideal.svg";
                        else if(value == "Online Bank Transfer")
                        imgLogos.Source = "onlinebanktansfer.svg";
                    else if(value == "Bancontact"){
                        imgLogos.Source = "bancontact.svg";
                    }
                    else if(value == "Giropay")
                    {
                        imgLogos.Source = "giropay.svg";
                    }
                    else if (value == "Apple Pay")
                    {
                        imgLogos.Source = "applepay.svg";
                    }
                    else
                        imgLogos.Source = "default_card.svg";
                }
                catch { }


                BindingContext = false;
            }
        }

        public string Description
        {
            get => txtDescription.Text;
            set
            {
                txtDescription.Text = value?.Trim();
                // This sets visibility directly, so assigning a non-blank Description while the
                // notification is shown leaves both visible.
                txtDescription.IsVisible = !string.IsNullOrWhiteSpace(value);
            }
        }

        public System.EventHandler Clicked
        {
            // Each assignment adds another handler to the inner button, and this property offers
            // no way to read or remove one.
            set => btn.Clicked += value;
        }

        public string Notification
        {
            get => txtNotification.Text;
            set
            {
                txtNotification.Text = value;
            }
        }
        public bool ShowNotification
        {
            get => txtNotification.IsVisible;
            set
            {
                // The notification replaces the description only when its text is non-blank and
                // value is true. For example, IsSelected = true with an empty Notification keeps
                // the description showing.
                if (!string.IsNullOrWhiteSpace(txtNotification.Text) & value)
                {
                    txtDescription.IsVisible = false;
                    frameNotification.IsVisible = true;
                }
                else
                {
                    txtDescription.IsVisible = !string.IsNullOrWhiteSpace(txtDescription.Text);
                    frameNotification.IsVisible = false;
                }

            }
        }
        public string SelectedId { get; set; }



    }
}
