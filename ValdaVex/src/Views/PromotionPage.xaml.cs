/*
 * Shows a promotional image in a modal page, reveals the send and cancel buttons after a delay,
 * and closes the page from either button. Both handlers set the Closed flag and disable the page
 * during the pop, so a repeated tap cannot start a second pop.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PromotionPage : ContentPage
    {
        bool Closed { get; set; }

        public PromotionPage()
        {
            InitializeComponent();

            // Keep image ratio
            try
            {
                // Height is the screen width in device-independent units minus 20, times 1.2 on
                // phones, capped at the screen height minus 150. For example, 1080 px wide at
                // density 3 on a phone gives (360−20)×1.2 = 408.
                imgPromo.HeightRequest = Math.Min((DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density - 20) * (Device.Idiom == TargetIdiom.Phone ? 1.2 : 1), DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density - 150);
            }
            catch { }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Delayed show
            try
            {
                // The buttons become visible only three seconds after each appearance.
                await Task.Delay(3000);
                btnSend.IsVisible = btnCancel.IsVisible = true;
            }
            catch { }
        }

        public ImageSource PromoImage { set { imgPromo.Source = value; } }

        async void Close_Clicked(object sender, EventArgs e)
        {
            try
            {
                IsEnabled = false;
                if (!Closed)
                {
                    Closed = true;
                    await Navigation.PopModalAsync();
                }
            }
            catch { }
            // The flag and the enabled state are restored whether the pop succeeded or threw.
            Closed = false;
            IsEnabled = true;
        }

        async void SendMoney_Clicked(object sender, EventArgs e)
        {
            try
            {
                IsEnabled = false;
                if (!Closed)
                {
                    Closed = true;
                    bool animated = true;
                    // The message is sent, and the pop runs without animation, only when the main
                    // page's navigation stack holds a single page.
                    if (Application.Current.MainPage.Navigation.NavigationStack.Count == 1)
                    {
                        animated = false;
                        MessagingCenter.Send(Application.Current as App, "SendMoney");
                    }
                    await Navigation.PopModalAsync(animated);
                }
            }
            catch { }
            Closed = false;
            IsEnabled = true;
        }
    }
}
