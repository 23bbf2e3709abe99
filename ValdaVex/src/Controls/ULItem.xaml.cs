using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ULItem : StackLayout
    {
        /// <summary>
        /// Creates an instance of ULItem
        /// </summary>
        public ULItem()
        {
            // Builds the dot and label from the XAML; until this runs, lbl is null and setting
            // Text would throw.
            InitializeComponent();
        }

        /// <summary>
        /// Label text
        /// </summary>
        public string Text { set => lbl.Text = value; }
    }
}
