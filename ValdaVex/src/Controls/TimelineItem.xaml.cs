/*
 * A timeline step built on a Grid, showing a status line, an icon, connector lines above and
 * below, and an optional message. Its properties write straight to the named XAML elements, so
 * they only work after the constructor has run.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimelineItem : Grid
    {
        public TimelineItem()
        {
            // Creates the named elements that every property reads or writes; before this call
            // they are null.
            InitializeComponent();
        }

        public string Status
        {
            get => txtStatus.Text;
            set => txtStatus.Text = value;
        }

        /// <summary>
        /// Write-only. 0 colours both lines accentBlue; 1 colours the upper line blue, the lower
        /// gray, and shrinks the icon to 15 with no margin; any other value grays both lines and
        /// keeps the current icon and text colour.
        /// </summary>
        public int Location
        {
            set
            {
                if(value == 0)
                {
                    lineUp.BackgroundColor = (Color)Application.Current.Resources["accentBlue"];
                    lineDown.BackgroundColor = (Color)Application.Current.Resources["accentBlue"];
                    img.Source = "processingTransaction.svg";
                    txtStatus.TextColor = (Color)Application.Current.Resources["lineGray"];
                }
                else if(value == 1)
                {
                    lineUp.BackgroundColor = (Color)Application.Current.Resources["accentBlue"];
                    lineDown.BackgroundColor = (Color)Application.Current.Resources["lineGray"];
                    img.HeightRequest = img.WidthRequest = 15;
                    txtStatus.TextColor = Color.FromHex("#5186EC");
                    img.Margin = new Thickness(0);
                    img.Source = "processingforPayout.svg";
                }
                else
                {
                    lineUp.BackgroundColor = (Color)Application.Current.Resources["lineGray"];
                    lineDown.BackgroundColor = (Color)Application.Current.Resources["lineGray"];
                }
            }
        }

        public bool UpLineIsVisible
        {
            get => lineUp.IsVisible;
            set => lineUp.IsVisible = value;
        }

        public bool DownLineIsVisible
        {
            get => lineDown.IsVisible;
            set => lineDown.IsVisible = value;
        }

        public string Message
        {
            get => lblMessage.Text;
            set
            {
                lblMessage.Text = value;

                // A null, empty or whitespace message hides the whole message container instead of
                // showing an empty label.
                message.IsVisible = !string.IsNullOrWhiteSpace(value);
            }
        }
    }
}
