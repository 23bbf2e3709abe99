using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.ViewModels;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Plugin.Multilingual;
using Plugin.StoreReview;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    public partial class SettingsPage : ContentPage
    {
        private bool _isSwitching = false;

        private ScrollView scroll;
        private MaterialDropdown txtLanguage;
        private Label lblChangePass;
        private SvgCachedImage imgChangePass;
        private Button btnChangePass;
        private BoxView lineChangePass;
        private Button btnRateUs;
        private Label lblVersion;
        private Switch switchNotify;
        private Button btnNotify;
        private Switch switchQuickAccess;
        private Button btnQuickAccess;
        private Switch promoSwitch;
        private Button btnPromo;
        private Loader loader;

        private void InitializeComponent()
        {
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            BackgroundColor = (Color)GetResource("sybefenInnerBg");
            NavigationPage.SetHasNavigationBar(this, false);

            var mainGrid = new Grid { Style = (Style)GetResource("GridFillBoth") };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            var background = new SvgCachedImage
            {
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Source = GetImage("acebgimage.svg"),
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(background, 0);
            Grid.SetRowSpan(background, 2);
            mainGrid.Children.Add(background);

            var toolBar = new ElroRex
            {
                BackImage = ImageSource.FromFile("backarrow.png"),
                Text = TranslateText("settings")
            };
            Grid.SetRow(toolBar, 0);
            mainGrid.Children.Add(toolBar);

            scroll = new ScrollView();
            Grid.SetRow(scroll, 1);

            var contentGrid = new Grid { Style = (Style)GetResource("GridFillBoth") };
            for (int row = 0; row < 13; row++)
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            // Language
            txtLanguage = new MaterialDropdown { Placeholder = TranslateText("appLanguage") };
            Place(contentGrid, txtLanguage, 0, 0, 2);

            // Change password
            lblChangePass = CreateRowLabel("changePass");
            lblChangePass.IsVisible = false;
            Place(contentGrid, lblChangePass, 1, 0);

            imgChangePass = CreateArrow();
            imgChangePass.IsVisible = false;
            Place(contentGrid, imgChangePass, 1, 1);

            btnChangePass = CreateTransparentButton();
            btnChangePass.IsVisible = false;
            Place(contentGrid, btnChangePass, 1, 0, 2);

            lineChangePass = CreateLine();
            lineChangePass.IsVisible = false;
            Place(contentGrid, lineChangePass, 2, 0, 2);

            // Rate the app
            Place(contentGrid, CreateRowLabel("rateTheApp"), 3, 0);
            Place(contentGrid, CreateArrow(), 3, 1);
            btnRateUs = CreateTransparentButton();
            Place(contentGrid, btnRateUs, 3, 0, 2);
            Place(contentGrid, CreateLine(), 4, 0, 2);

            // Version
            Place(contentGrid, CreateRowLabel("appVersion"), 5, 0);
            lblVersion = new Label
            {
                Margin = new Thickness(20),
                HorizontalOptions = LayoutOptions.End,
                Style = (Style)GetResource("lblSmallCenterGrayRubikRegular"),
                Text = "",
                TextColor = Color.FromHex("#BABABA"),
                VerticalOptions = LayoutOptions.End
            };
            Place(contentGrid, lblVersion, 5, 1);
            Place(contentGrid, CreateLine(), 6, 0, 2);

            // Notifications
            var notifyLabel = CreateRowLabel("enableNotify");
            notifyLabel.VerticalOptions = LayoutOptions.Center;
            Place(contentGrid, notifyLabel, 7, 0);
            switchNotify = CreateSwitch();
            Place(contentGrid, switchNotify, 7, 1);
            btnNotify = CreateTransparentButton();
            Place(contentGrid, btnNotify, 7, 0, 2);
            Place(contentGrid, CreateLine(), 8, 0, 2);

            // Quick access
            var quickAccessLabel = CreateRowLabel("qucikAccess");
            quickAccessLabel.VerticalOptions = LayoutOptions.Center;
            Place(contentGrid, quickAccessLabel, 9, 0);
            switchQuickAccess = CreateSwitch();
            Place(contentGrid, switchQuickAccess, 9, 1);
            btnQuickAccess = CreateTransparentButton();
            Place(contentGrid, btnQuickAccess, 9, 0, 2);
            Place(contentGrid, CreateLine(), 10, 0, 2);

            // Promotions
            var promoLayout = new StackLayout
            {
                Margin = new Thickness(20, 20, 0, 20),
                Style = (Style)GetResource("FillHorizontal")
            };
            promoLayout.Children.Add(new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                Style = (Style)GetResource("lblSmallStartGrayRubikRegular"),
                Text = TranslateText("updateYourPrefrences"),
                TextColor = Color.Black
            });
            Place(contentGrid, promoLayout, 11, 0);
            promoSwitch = CreateSwitch();
            Place(contentGrid, promoSwitch, 11, 1);
            btnPromo = CreateTransparentButton();
            Place(contentGrid, btnPromo, 11, 0, 2);
            Place(contentGrid, CreateLine(), 12, 0, 2);

            scroll.Content = contentGrid;
            mainGrid.Children.Add(scroll);

            loader = new Loader();
            Grid.SetRow(loader, 1);
            mainGrid.Children.Add(loader);

            Content = mainGrid;
        }

        static object GetResource(string key)
        {
            return Application.Current.Resources[key];
        }

        static string TranslateText(string key)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        static ImageSource GetImage(string file)
        {
            return (ImageSource)new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString(file);
        }

        /// <summary>
        /// A span is set only above one, so views keep the default single column otherwise.
        /// </summary>
        static void Place(Grid grid, View view, int row, int column, int columnSpan = 1)
        {
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            if (columnSpan > 1)
                Grid.SetColumnSpan(view, columnSpan);
            grid.Children.Add(view);
        }

        static Label CreateRowLabel(string key)
        {
            return new Label
            {
                Margin = new Thickness(20, 20, 0, 20),
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                Style = (Style)GetResource("lblSmallStartGrayRubikRegular"),
                Text = TranslateText(key),
                TextColor = Color.Black
            };
        }

        static SvgCachedImage CreateArrow()
        {
            return new SvgCachedImage
            {
                Margin = new Thickness(20, 0),
                Aspect = Aspect.AspectFit,
                DownsampleToViewSize = true,
                HeightRequest = 13,
                HorizontalOptions = LayoutOptions.End,
                Source = GetImage("rightArrow.svg"),
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 13
            };
        }

        static Button CreateTransparentButton()
        {
            return new Button { Style = (Style)GetResource("TransparentButton") };
        }

        static BoxView CreateLine()
        {
            return new BoxView
            {
                Margin = new Thickness(20, 0),
                Style = (Style)GetResource("EntryBorderGray")
            };
        }

        static Switch CreateSwitch()
        {
            return new Switch
            {
                Margin = new Thickness(20, 0),
                HorizontalOptions = LayoutOptions.End,
                ThumbColor = (Color)GetResource("sybefenGreen"),
                VerticalOptions = LayoutOptions.Center
            };
        }

        private void PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SvgCachedImage senders whose parent is a Grid are handled; the first child of
            // that grid is read as a Label, so any other first child throws.
            if (sender.GetType() == typeof(SvgCachedImage))
            {
                var arrow = (SvgCachedImage)sender;

                if (arrow.Parent.GetType() == typeof(Grid))
                {
                    var grid = (Grid)arrow.Parent;
                    var nota = (Label)grid.Children[0];
                    nota.Text = defineNota(nota);
                }
            }

        }

        /// <summary>
        /// Swaps the "tap to enable/disable" hint in English or Portuguese and sets the promotional
        /// switch to match; any other text is returned unchanged with the switch untouched.
        /// </summary>
        private string defineNota(Label nota)
        {
            string note = "";
            switch (nota.Text)
            {
                case "Toque para habilitar":
                    note = "Toque para desativar";
                    promoSwitch.IsToggled = true;
                    break;
                case "Tap to enable":
                    note = "Tap to disable";
                    promoSwitch.IsToggled = true;
                    break;
                case "Toque para desabilitar":
                    note = "Toque para habilitar";
                    promoSwitch.IsToggled = false;
                    break;
                case "Tap to disable":
                    note = "Tap to enable";
                    promoSwitch.IsToggled = false;
                    break;
                default:
                    note = nota.Text;
                    break;
            }

            return note;
        }

        void ShowSwitchOptions(Switch Switch)
        {
        }

        async void OnSwitchToggled(object sender, ToggledEventArgs e)
        {
            var Switch = (Switch)sender;
            // The switch is put back to its state before the toggle; the handlers below set the
            // final state only once the request has settled.
            Switch.IsToggled = !e.Value;

            // _isSwitching blocks re-entry while a request runs, including the Toggled event
            // raised by the reset above. Each handler clears it when done.
            if (_isSwitching) return;

            _isSwitching = true;

            if (Switch == switchQuickAccess)
            {
                DisableQuickAccess(!e.Value);
            }
            else if (Switch == switchNotify)
            {
                if (e.Value)
                    await ToggleNotification();
                else
                    ShowSwitchOptions(Switch);
            }
            else if (Switch == promoSwitch)
            {
                if (e.Value)
                    await TogglePromotions();
                else
                    ShowSwitchOptions(Switch);
            }
        }

        /// <summary>
        /// Each transparent row button acts as a tap on its switch by sending the opposite of its
        /// current state.
        /// </summary>
        void OnBtnSwitchClicked(object sender, EventArgs e)
        {
            var button = (Button)sender;

            if (button == btnQuickAccess)
                OnSwitchToggled(switchQuickAccess, new ToggledEventArgs(!switchQuickAccess.IsToggled));
            else if (button == btnNotify)
                OnSwitchToggled(switchNotify, new ToggledEventArgs(!switchNotify.IsToggled));
            else if (button == btnPromo)
                OnSwitchToggled(promoSwitch, new ToggledEventArgs(!promoSwitch.IsToggled));
        }

        #region Objectives

        /// <summary>
        /// Passing true turns quick access off; on a true result the switch is forced off and an
        /// alert is shown.
        /// </summary>
        async Task DisableQuickAccess(bool disable)
        {
            Preferences.Set("quickAccess", !disable);
            var result = disable;

            this.Dispatcher.BeginInvokeOnMainThread(() =>
            {
                if (result)
                {
                    switchQuickAccess.IsToggled = false;
                    DisplayAlert(TranslateText("error"), TranslateText("disableTouchID"), TranslateText("ok"));
                }                    
            });

            // Cleared right after scheduling the main-thread update, so that update may run after
            // a new toggle has already been accepted.
            _isSwitching = false;
        }

        /// <summary>
        /// Enabling push requires a signed-in user; otherwise an alert is shown and the switch
        /// stays off.
        /// </summary>
        async Task ToggleNotification()
        {
            if (Utils.User == null)
            {
                await DisplayAlert(TranslateText("error"), TranslateText("loginForChange"), TranslateText("ok"));

                this.Dispatcher.BeginInvokeOnMainThread(() =>
                {
                    switchNotify.IsToggled = false;
                });
            }
            else
            {
                switchNotify.IsToggled = true;
                Preferences.Set("notifyConsent", true);
                Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.RegisterForPushNotifications();
            }

            _isSwitching = false;
        }

        /// <summary>
        /// Same rule as push notifications: a signed-in account is required, and a failed
        /// request leaves the switch off.
        /// </summary>
        async Task TogglePromotions()
        {
            if (Utils.User == null)
            {
                // The notification switch is also forced off here, not only the promotional one.
                switchNotify.IsToggled = false;

                await DisplayAlert(TranslateText("error"), TranslateText("loginForChange"), TranslateText("ok"));

                this.Dispatcher.BeginInvokeOnMainThread(() =>
                {
                    promoSwitch.IsToggled = false;
                });
            }
            else
            {
                ChangePromoFlag();
            }

            _isSwitching = false;
        }

        async void OnRated(object sender, EventArgs e)
        {
            // Short pause before asking for a review or opening the store.
            await Task.Delay(250);
            this.Dispatcher.BeginInvokeOnMainThread(async () =>
            {
                // Where the in-app review prompt is supported, the tap is recorded first;
                // otherwise the store page opens.
                if (CrossStoreReview.IsSupported)
                {
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Settings - Rate Us Button Clicked");
                    await CrossStoreReview.Current.RequestReview(false);
                }
                else
                {
                    await Launcher.OpenAsync("https://play.google.com/store/apps/details?id=com.example.remitapp");
                }

            });
        }

        void OnLoginClicked(object sender, EventArgs e)
        {
            Task.Delay(250);
            Dispatcher.BeginInvokeOnMainThread(async () =>
            {
                // Without a signed-in account, open modals are closed and the drawer is asked to
                // show the sign-in page; otherwise the sign-in page opens modally.
                if (Utils.User == null)
                {
                    if (Navigation.ModalStack.Count > 0)
                    {
                        await Navigation.PopModalAsync();
                    }
                    MessagingCenter.Send(this, "loginPageFromDrawer");
                }
                else
                {
                    await Navigation.PushModalAsync(new LoginPage());
                }
            });
        }

        /// <summary>
        /// Does nothing unless a user is signed in.
        /// </summary>
        async void OnChangePassword(object sender, EventArgs e)
        {
            if (Utils.User == null) return;

            await Navigation.PushModalAsync(new ChangePasswordPage());
        }
        #endregion
    }
}
