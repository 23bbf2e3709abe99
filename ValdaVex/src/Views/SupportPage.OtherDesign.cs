/*
 * Builds the support screen: once the XAML is loaded it turns on the iOS safe area, takes the
 * background colour from the app resources, hides the navigation bar and wires three buttons. Chat
 * records an analytics event and opens the live chat page. Phone dials the contact number. FAQ
 * shows a splash overlay while the FAQ page is pushed.
 */
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Helpers.Services;
using ValdaVex.Services;


using System;

using FFImageLoading.Svg.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SupportPage : ContentPage
    {
        public SupportPage()
        {
            InitializeComponent();

            On<iOS>().SetUseSafeArea(true);

            On<iOS>().SetUseSafeArea(true);
            this.BackgroundColor = (Color)Application.Current.Resources["sybefenInnerBg"];

            NavigationPage.SetHasNavigationBar(this, false);

            btnChat.Clicked += BtnChat_Clicked;
            btnPhone.Clicked += BtnPhone_Clicked;
            btnFaq.Clicked += BtnFaq_ClickedAsync;

            btnPhone.Text = SYBEFENConstants.IndentationTab + SYBEFENConstants.IndentationTab + Helpers.TranslateExtension.QuickTranslate("giveUs");

        }

        async void BtnChat_Clicked(object sender, EventArgs e)
        {
            AnalyticsService.TrackEvent(SybefenAnalyticsEvent.SupportPage, SybefenAnalyticsData.SupportPopChat);

            // The analytics event is recorded before this check, so a tap counts even when no
            // connection is found and no page opens.
            if (await ExposedSettingsService.CheckConnection())
            {
                await Navigation.PushAsync(new LiveChatViewPage());
            }
        }

        void BtnPhone_Clicked(object sender, EventArgs e)
        {
            CrossMessagingService.CallNumber(new Contacts().Number);
        }

        async void BtnFaq_ClickedAsync(object sender, EventArgs e)
        {
            // Scrolling stays off from here until the overlay has faded out after the push, so the
            // page cannot be used while the transition runs.
            scrollView.IsEnabled = false;

            var splashScreenPool = DependencyService.Get<ISplashScreenPool>();
            await splashScreenPool.FadeInAsync();

            await Navigation.PushAsync(new FaqsPage());

            await splashScreenPool.FadeOutAsync();

            scrollView.IsEnabled = true;
        }
    }
}
