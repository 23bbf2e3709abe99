/*
 * Shows a modal guidance screen whose image, message and bulleted guidelines are set through
 * write-only properties, and closes itself when the agree button is tapped.
 */
using ValdaVex.Helpers;
using System.Collections.Generic;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocGuidePage : ContentPage
    {
        public string ImageUrl
        {
            set
            {
                img.Source = value;
            }
        }

        public string Message
        {
            set
            {
                lblMsg.Text = value;
            }
        }

        public List<string> Guidelines
        {
            set
            {
                try
                {
                    // Each assignment appends one item per string without clearing earlier items;
                    // a null list throws here and the empty catch leaves the list unchanged.
                    foreach (var msg in value)
                    {
                        listMsg.Children.Add(new Controls.ULItem() { Text = msg });
                    }
                }
                catch { }
            }
        }

        public DocGuidePage()
        {
            InitializeComponent();
            btnAgree.Clicked += async (s, e) =>
            {
                try
                {
                    // Disabling the page during the pop blocks repeated taps; it is re-enabled
                    // whether the pop succeeds or fails.
                    IsEnabled = false;
                    await Navigation.PopModalAsync();
                    IsEnabled = true;
                }
                catch
                {
                    IsEnabled = true;
                }
            };
        }
    }
}
