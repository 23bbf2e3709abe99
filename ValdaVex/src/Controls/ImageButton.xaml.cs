using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageButton : Grid
    {
        public ImageButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only: the first assignment of either value makes the badge visible, and it stays
        /// visible. The badge's text and colour come from shared resources, so both keys must exist
        /// in the application resources.
        /// </summary>
        public bool IsVerified
        {
            set {
                btnIsVerified.IsVisible = true;
                btnIsVerified.Text = value ? AppResources.verified : AppResources.verificationReq;
                btnIsVerified.BackgroundColor = value ? (Color)Application.Current.Resources["sybefenGreen"] : (Color)Application.Current.Resources["sybefenRed"];
            }
        }

        public string Text
        {
            get => txt.Text;
            set => txt.Text = value;
        }

        /// <summary>
        /// Handlers are added to and removed from the transparent button, which spans both rows
        /// and both columns, so a tap anywhere on the row raises it.
        /// </summary>
        public event System.EventHandler Clicked
        {
            add => btn.Clicked += value;
            remove => btn.Clicked -= value;
        }

        public bool IsSeperatorVisible
        {
            get => line.IsVisible;
            set => line.IsVisible = value;
        }
    }
}
