using ValdaVex.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using ValdaVex.Resources;
using ValdaVex.Models;
using ValdaVex.Statics;
using System.Resources;
using ValdaVex.Controls;

namespace ValdaVex.Views
{
    public partial class AddNewDocumentPage : ContentPage
    {
    }
}
