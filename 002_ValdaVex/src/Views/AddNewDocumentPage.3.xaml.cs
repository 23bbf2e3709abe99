using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using ValdaVex.Models;
using System.Resources;
using ValdaVex.Controls;

namespace ValdaVex.Views
{
    public partial class AddNewDocumentPage : ContentPage
    {
    }
}
