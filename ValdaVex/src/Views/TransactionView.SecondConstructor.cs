/*
 * Gives this Grid-based view a parameterless constructor that builds its XAML-compiled layout.
 */
using ValdaVex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransactionView : Grid
    {
        public TransactionView()
        {
            // Loads the compiled XAML content into this grid.
            InitializeComponent();
        }
    }
}
