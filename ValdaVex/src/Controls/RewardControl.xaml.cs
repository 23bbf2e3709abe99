/*
 * Grid-based control whose properties keep no state of their own: each get reads and each set
 * writes a child element that the compiled XAML defines.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardControl : Grid
    {
        public RewardControl()
        {
            // Must run first, since every property accessor dereferences a XAML-named child that
            // does not exist until this call creates it.
            InitializeComponent();
        }

        public string Amount
        {
            get { return txtAmount.Text; }
            set { txtAmount.Text = value; }
        }

        public string Currency
        {
            get { return txtCurrency.Text; }
            set { txtCurrency.Text = value; }
        }

        public string Naration
        {
            get { return txtNaration.Text; }
            set { txtNaration.Text = value; }
        }

        public string ValueDate
        {
            get { return txtValueDate.Text; }
            set { txtValueDate.Text = value; }
        }

        public Color FrameColor
        {
            // Sets the heading frame's background color, not its border.
            get { return frameHeading.BackgroundColor; }
            set { frameHeading.BackgroundColor = value; }
        }

        public string Wallet
        {
            get { return txtWalletText.Text; }
            set { txtWalletText.Text = value; }
        }
    }
}
