/*
 * Builds the "more" page's view tree in code. It is a two-row grid with a background image behind
 * both rows, a title bar on top, and a scrolling stack below. The stack holds the profile header,
 * an available-credit card, two card-framed menu lists and a logout button. Controls that other
 * code reads or updates are kept in fields, and the profile-picture and customer-code taps are
 * wired here. Styles, colours and fonts come from application resources through Resource, and all
 * visible text comes through Translate.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ValdaVex.Helpers;
using ValdaVex.ViewModels;
using ValdaVex.Controls;
using FFImageLoading.Svg.Forms;
using FFImageLoading.Transformations;
using ImageButton = ValdaVex.Controls.ImageButton;

namespace ValdaVex.Views
{
    public partial class MorePage : ContentPage
    {
        /// <summary>
        /// These are assigned in InitializeComponent and stay null until it has run.
        /// </summary>
        private ScrollView scroll;
        private SvgCachedImage profilePic;
        private Label lblName;
        private Label lblCustomerCode;
        /// <summary>
        /// The amount and currency spans share one label, separated by a micro-size space.
        /// </summary>
        private Span lblWalletAmount;
        private Span lblCcy;
        private ImageButton btnPersonalData;
        private ImageButton btnNumber;
        private ImageButton btnCards;
        private ImageButton btnMessage;
        private ImageButton btnAddress;
        private ImageButton btnIdentityDocuments;
        private ImageButton btnSettings;
        private ImageButton btnRewards;
        private ImageButton btnInviteFriend;
        private ImageButton btnRemitance;
        private ImageButton btnFeedback;
        private ImageButton btnSupport;
        private ImageButton btnAbout;
        private ImageButton btnPrivacy;
        private ImageButton btnTerms;
        private Button btnLogout;

        /// <summary>
        /// Feedback and terms close their lists and are built directly with IsSeperatorVisible
        /// false instead of through CreateMenuButton.
        /// </summary>
        private void InitializeComponent()
        {
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            BackgroundColor = (Color)Resource("sybefenInnerBg");
            NavigationPage.SetHasNavigationBar(this, false);

            var root = new Grid
            {
                Style = (Style)Resource("GridFillBoth")
            };
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var background = new SvgCachedImage
            {
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Source = "acebgimage.svg",
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(background, 0);
            Grid.SetRowSpan(background, 2);
            root.Children.Add(background);

            var toolBar = new TitleBar
            {
                BackImage = "backarrow.png",
                IsFinal = true,
                Text = Translate("more")
            };
            Grid.SetRow(toolBar, 0);
            root.Children.Add(toolBar);

            scroll = new ScrollView();
            Grid.SetRow(scroll, 1);

            var content = new StackLayout
            {
                Margin = new Thickness(10),
                Style = (Style)Resource("StackFillBoth")
            };

            var header = new Grid
            {
                Margin = new Thickness(0, 10),
                Style = (Style)Resource("GridFillBoth")
            };
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            profilePic = new SvgCachedImage
            {
                Aspect = Aspect.AspectFit,
                DownsampleToViewSize = true,
                ErrorPlaceholder = "personalData.svg",
                HeightRequest = 88,
                HorizontalOptions = LayoutOptions.Center,
                LoadingPlaceholder = "personalData.svg",
                Source = "profile.png",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 88
            };
            Grid.SetColumn(profilePic, 0);
            profilePic.Transformations.Add(new CircleTransformation());
            var profileTap = new TapGestureRecognizer();
            profileTap.Tapped += ProfileImage_Tapped;
            profilePic.GestureRecognizers.Add(profileTap);
            header.Children.Add(profilePic);

            var details = new StackLayout
            {
                Margin = new Thickness(10),
                Style = (Style)Resource("StackFillBoth"),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(details, 1);

            lblName = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                Style = (Style)Resource("lblTitleFontStartBlackPopinsMedium")
            };
            details.Children.Add(lblName);

            var customerCodeCaption = new Label
            {
                Margin = new Thickness(0, 3, 0, 0),
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                Style = (Style)Resource("lblSmallStartGrayRubikRegular"),
                Text = Translate("customerCode")
            };
            details.Children.Add(customerCodeCaption);

            lblCustomerCode = new Label
            {
                Margin = new Thickness(0, -3, 0, 0),
                FontFamily = (string)Resource("PoppinsLightFont"),
                Style = (Style)Resource("lblTitleFontStartBlackPopinsMedium"),
                TextColor = (Color)Resource("sybefenBlue")
            };
            var customerCodeTap = new TapGestureRecognizer();
            customerCodeTap.Tapped += CustomerCode_Tapped;
            lblCustomerCode.GestureRecognizers.Add(customerCodeTap);
            details.Children.Add(lblCustomerCode);

            header.Children.Add(details);
            content.Children.Add(header);

            content.Children.Add(new Label
            {
                Margin = new Thickness(0, 20, 0, 5),
                Style = (Style)Resource("PoppinsSmallGrayStartLabelPopinsBold"),
                Text = Translate("availableCredit")
            });

            var creditStack = new StackLayout
            {
                Style = (Style)Resource("StackFillBoth")
            };

            lblWalletAmount = new Span { Text = "•••" };
            var amountSpacer = new Span
            {
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                Text = " "
            };
            lblCcy = new Span
            {
                FontFamily = (string)Resource("RubikRegularFont"),
                TextColor = Color.Black
            };
            var amountText = new FormattedString();
            amountText.Spans.Add(lblWalletAmount);
            amountText.Spans.Add(amountSpacer);
            amountText.Spans.Add(lblCcy);

            creditStack.Children.Add(new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                Style = (Style)Resource("lblTitleFontStartBlackPopinsMedium"),
                TextColor = (Color)Resource("sybefenGreen"),
                FormattedText = amountText
            });
            creditStack.Children.Add(new Label
            {
                Style = (Style)Resource("lblSmallGrayCenterRubikRegular"),
                Text = Translate("creditRedeemInfo")
            });
            content.Children.Add(CreateCardFrame(new Thickness(20), creditStack));

            content.Children.Add(new Label
            {
                Margin = new Thickness(0, 30, 0, 5),
                Style = (Style)Resource("PoppinsSmallGrayStartLabelPopinsBold"),
                Text = Translate("account")
            });

            var accountStack = new StackLayout
            {
                Style = (Style)Resource("StackFillBoth")
            };
            btnPersonalData = CreateMenuButton("personalData");
            accountStack.Children.Add(btnPersonalData);
            btnNumber = CreateMenuButton("mobileNumber");
            accountStack.Children.Add(btnNumber);
            btnCards = CreateMenuButton("myCards");
            accountStack.Children.Add(btnCards);
            btnMessage = CreateMenuButton("messages");
            accountStack.Children.Add(btnMessage);
            btnAddress = CreateMenuButton("address");
            accountStack.Children.Add(btnAddress);
            btnIdentityDocuments = CreateMenuButton("identityDocuments");
            accountStack.Children.Add(btnIdentityDocuments);
            btnSettings = CreateMenuButton("settings");
            accountStack.Children.Add(btnSettings);
            btnRewards = CreateMenuButton("myRewards");
            accountStack.Children.Add(btnRewards);
            btnInviteFriend = CreateMenuButton("inviteaFriend");
            accountStack.Children.Add(btnInviteFriend);
            btnRemitance = CreateMenuButton("remittanceCertificate");
            accountStack.Children.Add(btnRemitance);
            btnFeedback = new ImageButton { IsSeperatorVisible = false, Text = Translate("feedback") };
            accountStack.Children.Add(btnFeedback);
            content.Children.Add(CreateCardFrame(new Thickness(0), accountStack));

            content.Children.Add(new Label
            {
                Margin = new Thickness(0, 30, 0, 5),
                Style = (Style)Resource("PoppinsSmallGrayStartLabelPopinsBold"),
                Text = Translate("sybefenMoneyTransfer")
            });

            var companyStack = new StackLayout
            {
                Style = (Style)Resource("StackFillBoth")
            };
            btnSupport = CreateMenuButton("support");
            companyStack.Children.Add(btnSupport);
            btnAbout = CreateMenuButton("aboutUs");
            companyStack.Children.Add(btnAbout);
            btnPrivacy = CreateMenuButton("privacyPolicy");
            companyStack.Children.Add(btnPrivacy);
            btnTerms = new ImageButton { IsSeperatorVisible = false, Text = Translate("termsandConditions") };
            companyStack.Children.Add(btnTerms);
            content.Children.Add(CreateCardFrame(new Thickness(0), companyStack));

            btnLogout = new Button
            {
                Margin = new Thickness(0, 30, 0, 20),
                BackgroundColor = Color.White,
                BorderColor = (Color)Resource("sybefenRed"),
                BorderWidth = 1,
                Style = (Style)Resource("Button"),
                Text = Translate("logout"),
                TextColor = (Color)Resource("sybefenRed")
            };
            content.Children.Add(btnLogout);

            scroll.Content = content;
            root.Children.Add(scroll);

            Content = root;
        }

        /// <summary>
        /// The credit card passes padding 20 and the menu lists pass 0.
        /// </summary>
        private Frame CreateCardFrame(Thickness padding, View cardContent)
        {
            return new Frame
            {
                Padding = padding,
                BackgroundColor = Color.Transparent,
                BorderColor = (Color)Resource("sybefenFrameBorder"),
                CornerRadius = 5,
                HasShadow = false,
                VerticalOptions = LayoutOptions.Center,
                Content = cardContent
            };
        }

        private static ImageButton CreateMenuButton(string textKey)
        {
            return new ImageButton { Text = Translate(textKey) };
        }

        private static object Resource(string key)
        {
            // A missing key throws rather than returning null, and each caller casts the result to
            // the type it expects. Font names held as OnPlatform<string> come back as the string
            // for the running platform.
            var value = Application.Current.Resources[key];
            return value is OnPlatform<string> onPlatform ? (string)onPlatform : value;
        }

        private static string Translate(string key)
        {
            // The service provider is null, so ProvideValue works from Text alone.
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }
    }
}
