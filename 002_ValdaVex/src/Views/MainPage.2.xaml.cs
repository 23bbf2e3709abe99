using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using ValdaVex.Helpers;


namespace ValdaVex.Views
{
	public partial class MainPage : ContentPage
	{
	}
}
