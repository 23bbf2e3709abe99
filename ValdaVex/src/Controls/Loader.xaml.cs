/*
 * Grid-based loader control whose content is declared in compiled XAML and built by the
 * constructor.
 */
namespace ValdaVex.Controls
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Loader : Grid
    {
        public Loader()
        {
            InitializeComponent();
        }
    }
}
