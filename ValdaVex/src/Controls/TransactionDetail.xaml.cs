/*
 * Exposes a heading, body text and a line's visibility as plain properties that read and write the
 * named elements from this layout's compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransactionDetail : StackLayout
    {
        public TransactionDetail()
        {
            // Builds the labels and line from the XAML, so it must run before any property touches
            // them.
            InitializeComponent();
        }

        public string Heading
        {
            get { return lblHeading.Text; }
            set { lblHeading.Text = value; }
        }

        public string Text
        {
            get { return lblText.Text; }
            set { lblText.Text = value; }
        }

        public bool HasLine
        {
            get { return line.IsVisible; }
            set { line.IsVisible = value; }
        }
    }
}
