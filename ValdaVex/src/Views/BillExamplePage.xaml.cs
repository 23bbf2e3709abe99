/*
 * Shows a modal page with a caller-supplied title, message and image, and closes it when the close
 * button is tapped.
 */
using ValdaVex.Helpers;
using System;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BillExamplePage
    {
        public BillExamplePage(string title, string msg, string imgUrl)
        {
            InitializeComponent();
            txtPageTitle.Text = title;
            lblInfo.Text = msg;
            img.Source = imgUrl;

            btnClose.Clicked += async (s, e) =>
            {
                try
                {
                    // Disabling the page stops repeat taps from starting a second pop while the
                    // first is still running.
                    IsEnabled = false;
                    await Navigation.PopModalAsync();
                    IsEnabled = true;
                }
                catch
                {
                    // Re-enabled after a failed pop so the page stays usable.
                    IsEnabled = true;
                }
            };
        }
    }
}
