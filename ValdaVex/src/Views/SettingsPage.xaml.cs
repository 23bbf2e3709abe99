/*
 * Builds the settings screen's view tree in code rather than from XAML markup. A two-row page grid
 * holds a background image spanning both rows, a title bar on top, and a scroll view over a
 * content grid of settings rows, with a loader laid over the scroll area. The static helpers read
 * application resources, translate text keys and create the repeated labels, arrows, switches,
 * transparent buttons and dividers that the layout places by row and column. Each tappable row
 * puts a transparent button across both columns, over its label and control.
 */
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

        /// <summary>
        /// Each setting uses one Auto-height row, with its divider on the next row, so rows 0 to 12
        /// are filled and the final star row takes any leftover height. The loader is added after
        /// the scroll view, so it draws above it in row 1. The four change-password views start
        /// hidden.
        /// </summary>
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

            var toolBar = new TitleBar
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
            // Callers cast the result, so a key that holds another type fails at that cast.
            return Application.Current.Resources[key];
        }

        static string TranslateText(string key)
        {
            // Runs the translate markup extension outside XAML, passing null as its service
            // provider.
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }

        static ImageSource GetImage(string file)
        {
            // Turns a file name into an image source with FFImageLoading's converter, as a XAML
            // Source attribute would.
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

        /// <summary>
        /// Right-aligned in column 1 and vertically centred against the row's label.
        /// </summary>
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
    }
}
