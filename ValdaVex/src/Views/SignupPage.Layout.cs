/*
 * Builds the signup page's view tree in code rather than XAML. A form grid of twelve auto-height
 * rows, a star row and a 65-unit row sits inside a scroll view; the empty star row pushes the
 * login prompt in the last row to the bottom. The scroll view and the loader share one cell of a
 * root grid. The static helpers read styles, colors and strings from application resources and
 * attach tap handlers. The fields keep the controls created here.
 */
using System;
using ValdaVex.Controls;
using ValdaVex.Helpers;
using Xamarin.Forms;
using static Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;
using Xamarin.Forms.Xaml;
using FFImageLoading;
using Plugin.Share;
using Plugin.Share.Abstractions;
using FFImageLoading.Svg.Forms;
using PhoneNumbers;

namespace ValdaVex.Views
{
    public partial class SignupPage : ContentPage
    {
        private IconEntry txtEmail;
        private PasswordEntry txtPassword;
        private ImageDropdown txtCountry;
        private IconNumber txtPhone;
        private ImageDropdown txtRecCountry;
        private IconEntry txtRefferalCode;
        private StackLayout stackRefferal;
        private Xamarin.Forms.CheckBox refferalCheckBox;
        private Xamarin.Forms.Label lblRefferal;
        private Xamarin.Forms.Button btnReferral;
        private Xamarin.Forms.CheckBox cbNotify;
        private Xamarin.Forms.Label lblNotify;
        private Xamarin.Forms.Button btnNotify;
        private Xamarin.Forms.Button btnSignup;
        private StackLayout stackSocialLogin;
        private Xamarin.Forms.Image btnApple;
        private Loader loader;

        /// <summary>
        /// In rows 7 and 8, each transparent button is added after its checkbox stack, so it draws
        /// over the same cell and takes its taps. The loader is likewise added after the scroll
        /// view, so it covers the form.
        /// </summary>
        private void InitializeComponent()
        {
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
            BackgroundColor = GetResource<Color>("sybefenBg");
            NavigationPage.SetHasNavigationBar(this, false);

            var form = new Grid { Style = GetResource<Style>("GridFillBoth") };
            for (int row = 0; row < 12; row++)
            {
                form.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            form.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            form.RowDefinitions.Add(new RowDefinition { Height = new GridLength(65) });

            var toolBar = new CloseTitleBar { Title = Translate("createAccount") };
            AddToRow(form, toolBar, 0);

            txtEmail = new IconEntry
            {
                Image = ImageSource.FromFile("envelope.png"),
                Keyboard = Keyboard.Email,
                PlaceHolder = Translate("email")
            };
            AddToRow(form, txtEmail, 1);

            txtPassword = new PasswordEntry { PlaceHolder = Translate("password") };
            AddToRow(form, txtPassword, 2);

            txtCountry = new ImageDropdown
            {
                Image = ImageSource.FromFile("flag.png"),
                PlaceHolder = Translate("country")
            };
            AddToRow(form, txtCountry, 3);

            txtPhone = new IconNumber { PlaceHolder = Translate("number") };
            AddToRow(form, txtPhone, 4);

            txtRecCountry = new ImageDropdown
            {
                Image = ImageSource.FromFile("flag.png"),
                PlaceHolder = Translate("sendMoneyTo"),
                RecentLbl = Translate("previousCountries"),
                Type = 3
            };
            AddToRow(form, txtRecCountry, 5);

            txtRefferalCode = new IconEntry
            {
                Image = ImageSource.FromFile("voucher.png"),
                IsVisible = false,
                PlaceHolder = Translate("refferalCode"),
                Required = false
            };
            AddToRow(form, txtRefferalCode, 6);

            refferalCheckBox = CreateDisabledCheckBox();
            lblRefferal = new Xamarin.Forms.Label
            {
                Style = GetResource<Style>("lblSmallStartGrayRubikRegular"),
                Text = Translate("doYouHaveReferralCode")
            };
            stackRefferal = new StackLayout
            {
                Margin = new Thickness(14, 10, 20, 5),
                Orientation = StackOrientation.Horizontal,
                Style = GetResource<Style>("FillHorizontal"),
                Children = { refferalCheckBox, lblRefferal }
            };
            AddToRow(form, stackRefferal, 7);

            btnReferral = new Xamarin.Forms.Button
            {
                Margin = new Thickness(20, 10, 20, 5),
                Style = GetResource<Style>("TransparentButton")
            };
            AddToRow(form, btnReferral, 7);

            cbNotify = CreateDisabledCheckBox();
            lblNotify = new Xamarin.Forms.Label
            {
                Style = GetResource<Style>("lblSmallStartGrayRubikRegular"),
                Text = Translate("exclusiveOffers")
            };
            var stackNotify = new StackLayout
            {
                Margin = new Thickness(14, 5, 20, 20),
                Orientation = StackOrientation.Horizontal,
                Style = GetResource<Style>("FillHorizontal"),
                Children = { cbNotify, lblNotify }
            };
            AddToRow(form, stackNotify, 8);

            btnNotify = new Xamarin.Forms.Button
            {
                Margin = new Thickness(20, 5, 20, 20),
                Style = GetResource<Style>("TransparentButton")
            };
            AddToRow(form, btnNotify, 8);

            var termsSpan = CreateLinkSpan(Translate("termsandConditions"), TermsandConditions_Tapped);
            var privacySpan = CreateLinkSpan(Translate("privacyPolicy"), Privacy_Tapped);
            var stackConsent = new StackLayout
            {
                Margin = new Thickness(20, 0),
                Style = GetResource<Style>("FillHorizontal"),
                Children =
                {
                    new Xamarin.Forms.Label
                    {
                        Style = GetResource<Style>("lblSmallCenterAligntBlackRubikRegular"),
                        Text = Translate("byClickingCreate")
                    },
                    new Xamarin.Forms.Label
                    {
                        Style = GetResource<Style>("lblSmallCenterAligntBlackRubikRegular"),
                        FormattedText = new FormattedString
                        {
                            Spans = { termsSpan, new Span { Text = Translate("and") }, privacySpan }
                        }
                    }
                }
            };
            AddToRow(form, stackConsent, 9);

            btnSignup = new Xamarin.Forms.Button
            {
                Margin = new Thickness(20),
                Style = GetResource<Style>("Button"),
                Text = Translate("createAccount")
            };
            AddToRow(form, btnSignup, 10);

            var stackDivider = new StackLayout
            {
                Margin = new Thickness(20, 0),
                Orientation = StackOrientation.Horizontal,
                Style = GetResource<Style>("StackHorizontalCenter"),
                Children =
                {
                    CreateDivider(),
                    new Xamarin.Forms.Label
                    {
                        Style = GetResource<Style>("lblSmallCenterGrayRubikRegular"),
                        Text = Translate("orCreate")
                    },
                    CreateDivider()
                }
            };

            btnApple = CreateSocialIcon("apple.png", Apple_Tapped);
            btnApple.IsVisible = false;
            var stackSocialIcons = new StackLayout
            {
                Margin = new Thickness(0, 20),
                Orientation = StackOrientation.Horizontal,
                Style = GetResource<Style>("StackHorizontalCenter"),
                Children =
                {
                    btnApple,
                    CreateSocialIcon("facebook.png", FB_Tapped),
                    CreateSocialIcon("twitter.png", Twitter_Tapped),
                    CreateSocialIcon("google.png", Google_Tapped)
                }
            };

            stackSocialLogin = new StackLayout
            {
                Style = GetResource<Style>("FillHorizontal"),
                Children = { stackDivider, stackSocialIcons }
            };
            AddToRow(form, stackSocialLogin, 11);

            var loginSpan = new Span
            {
                FontFamily = GetResource<string>("RubikMediumFont"),
                Text = Translate("login"),
                TextColor = GetResource<Color>("sybefenBlue")
            };
            loginSpan.GestureRecognizers.Add(CreateTap(Login_Tapped));
            var lblLogin = new Xamarin.Forms.Label
            {
                Margin = new Thickness(20, 0, 20, 30),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = GetResource<Style>("lblSmallStartBlackRubikRegular"),
                VerticalOptions = LayoutOptions.End,
                FormattedText = new FormattedString
                {
                    Spans = { new Span { Text = Translate("haveAccount") }, loginSpan }
                }
            };
            AddToRow(form, lblLogin, 13);

            var scroll = new ScrollView { Content = form };
            loader = new Loader();

            var root = new Grid { Style = GetResource<Style>("GridFillBoth") };
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            AddToRow(root, scroll, 0);
            AddToRow(root, loader, 0);

            Content = root;
        }

        private static void AddToRow(Grid grid, View view, int row)
        {
            Grid.SetRow(view, row);
            grid.Children.Add(view);
        }

        /// <summary>
        /// The checkboxes never take input themselves; the buttons laid over their rows receive the
        /// taps.
        /// </summary>
        private static Xamarin.Forms.CheckBox CreateDisabledCheckBox()
        {
            return new Xamarin.Forms.CheckBox
            {
                IsEnabled = false,
                VerticalOptions = LayoutOptions.Center,
                Visual = VisualMarker.Material,
                Color = GetResource<Color>("sybefenGray")
            };
        }

        private static Span CreateLinkSpan(string text, EventHandler tapped)
        {
            var span = new Span
            {
                Text = text,
                TextColor = GetResource<Color>("sybefenBlue"),
                TextDecorations = TextDecorations.Underline
            };
            span.GestureRecognizers.Add(CreateTap(tapped));
            return span;
        }

        private static BoxView CreateDivider()
        {
            return new BoxView
            {
                Style = GetResource<Style>("EntryBorderGray"),
                VerticalOptions = LayoutOptions.Center
            };
        }

        private static Xamarin.Forms.Image CreateSocialIcon(string source, EventHandler tapped)
        {
            var icon = new Xamarin.Forms.Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 56,
                Source = ImageSource.FromFile(source),
                WidthRequest = 56
            };
            icon.GestureRecognizers.Add(CreateTap(tapped));
            return icon;
        }

        private static TapGestureRecognizer CreateTap(EventHandler tapped)
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            return tap;
        }

        private static string Translate(string key)
        {
            // ProvideValue is called with no service provider, so the extension must resolve the
            // key from Text alone.
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }

        private static T GetResource<T>(string key)
        {
            var value = Application.Current.Resources[key];
            // An OnPlatform<T> resource is converted to the current platform's value. Any other
            // value is cast directly, so a resource of another type makes the cast throw.
            return value is OnPlatform<T> onPlatform ? onPlatform : (T)value;
        }
    }
}
