/*
 * Builds the check-rates page in code: a two-row root grid holds background art, a title bar, and
 * a scrolling form with a loader overlay on the same row. Controls that other code reads or fills
 * are kept in fields, which stay null until InitializeComponent runs. The rate section starts
 * hidden, and the proceed button's visibility is bound to it.
 */
using ValdaVex.Controls;
using ValdaVex.Helpers;
using FFImageLoading.Svg.Forms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    public partial class CheckRatesPage : ContentPage
    {
        private ScrollView scroll;
        private MaterialDropdown txtSendCountry;
        private MaterialDropdown txtRecCountry;
        private PayoutMethods txtPayoutMethod;
        private MaterialDropdown txtPayer;
        /// <summary>
        /// Starts hidden; toggling it also shows or hides btnNext through a binding.
        /// </summary>
        private StackLayout rateStack;
        private AmountEntry txtSendAmount;
        private Frame rateCard;
        private Label lblOldFee;
        private Span lblFee;
        private Span lblFeeCcy;
        private Label lblOldRate;
        private Span lblRate;
        private Span lblRecCcy;
        private AmountEntry txtRecAmount;
        private Frame message;
        private Button btnCancel;
        private Label lblMessage;
        private Button btnNext;
        private Loader loader;

        private static string Translate(string key)
        {
            var extension = new TranslateExtension { Text = key };
            // Resolves the key outside XAML, passing no service provider.
            return (string)((IMarkupExtension)extension).ProvideValue(null);
        }

        private static T GetResource<T>(string key)
        {
            // A missing key throws from the resource dictionary indexer, and a resource of another
            // type throws InvalidCastException. An OnPlatform<T> resource turns into T through its
            // implicit conversion.
            var value = Application.Current.Resources[key];
            return value is OnPlatform<T> onPlatform ? onPlatform : (T)value;
        }

        private void InitializeComponent()
        {
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this, true);
            BackgroundColor = GetResource<Color>("sybefenInnerBg");
            NavigationPage.SetHasNavigationBar(this, false);

            var rootGrid = new Grid { Style = GetResource<Style>("GridFillBoth") };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var backgroundImage = new SvgCachedImage
            {
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Source = ImageSource.FromFile("acebgimage.svg"),
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetRow(backgroundImage, 0);
            Grid.SetRowSpan(backgroundImage, 2);
            rootGrid.Children.Add(backgroundImage);

            var transferImage = new SvgCachedImage
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 78.98,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Source = ImageSource.FromFile("transfer.svg"),
                VerticalOptions = LayoutOptions.StartAndExpand,
                WidthRequest = 70.61
            };
            Grid.SetRow(transferImage, 0);
            Grid.SetRowSpan(transferImage, 2);
            rootGrid.Children.Add(transferImage);

            var toolBar = new TitleBar
            {
                BackImage = ImageSource.FromFile("backarrow.png"),
                Text = Translate("checkRates")
            };
            Grid.SetRow(toolBar, 0);
            rootGrid.Children.Add(toolBar);

            var contentGrid = new Grid { Style = GetResource<Style>("GridFillBoth") };
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            txtSendCountry = new MaterialDropdown
            {
                Placeholder = Translate("sendMoneyFrom"),
                Type = 1
            };
            Grid.SetRow(txtSendCountry, 0);
            contentGrid.Children.Add(txtSendCountry);

            txtRecCountry = new MaterialDropdown
            {
                Placeholder = Translate("transferMoneyTo"),
                RecentLbl = Translate("previousCountries"),
                Type = 3
            };
            Grid.SetRow(txtRecCountry, 1);
            contentGrid.Children.Add(txtRecCountry);

            txtPayoutMethod = new PayoutMethods();
            Grid.SetRow(txtPayoutMethod, 2);
            contentGrid.Children.Add(txtPayoutMethod);

            txtPayer = new MaterialDropdown
            {
                IsVisible = false,
                Placeholder = Translate("payoutPartner")
            };
            Grid.SetRow(txtPayer, 3);
            contentGrid.Children.Add(txtPayer);

            rateStack = new StackLayout
            {
                IsVisible = false,
                Style = GetResource<Style>("FillHorizontal")
            };
            Grid.SetRow(rateStack, 4);

            txtSendAmount = new AmountEntry();
            rateStack.Children.Add(txtSendAmount);

            // Card with the transfer fee and the exchange rate
            rateCard = new Frame
            {
                Margin = new Thickness(20, 20, 20, 10),
                Padding = new Thickness(15, 0),
                BackgroundColor = GetResource<Color>("sybefenFrameBorder"),
                CornerRadius = 5f,
                HasShadow = false
            };
            Grid.SetRow(rateCard, 0);

            var rateGrid = new Grid { Style = GetResource<Style>("GridFillBoth") };
            rateGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rateGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rateGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rateGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rateGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rateGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            rateGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var feeStack = new StackLayout
            {
                Margin = new Thickness(0, 15),
                Style = GetResource<Style>("StackFillBoth")
            };
            Grid.SetRow(feeStack, 0);
            Grid.SetColumn(feeStack, 0);

            lblOldFee = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                IsVisible = false,
                Style = GetResource<Style>("lblLargeStartBlackPoppinsRegularFont"),
                TextColor = GetResource<Color>("sybefenRed"),
                TextDecorations = TextDecorations.Strikethrough
            };
            feeStack.Children.Add(lblOldFee);

            lblFee = new Span();
            lblFeeCcy = new Span
            {
                FontFamily = GetResource<string>("RubikRegularFont"),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                TextColor = Color.FromHex("#7C7C7C")
            };
            var feeText = new FormattedString();
            feeText.Spans.Add(lblFee);
            feeText.Spans.Add(new Span
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                Text = " "
            });
            feeText.Spans.Add(lblFeeCcy);
            var feeLabel = new Label
            {
                Style = GetResource<Style>("lblLargeStartBlackPoppinsRegularFont"),
                FormattedText = feeText
            };
            feeStack.Children.Add(feeLabel);
            rateGrid.Children.Add(feeStack);

            var feeCaption = new Label
            {
                Margin = new Thickness(0, 15),
                HorizontalOptions = LayoutOptions.End,
                Style = GetResource<Style>("lblSmallCenterGrayRubikRegular"),
                Text = Translate("transferFee"),
                TextColor = Color.FromHex("#7C7C7C")
            };
            Grid.SetRow(feeCaption, 0);
            Grid.SetColumn(feeCaption, 1);
            rateGrid.Children.Add(feeCaption);

            var separator = new BoxView
            {
                Style = GetResource<Style>("EntryBorderGray"),
                Color = Color.FromHex("#E4E4E4")
            };
            Grid.SetRow(separator, 1);
            Grid.SetColumn(separator, 0);
            Grid.SetColumnSpan(separator, 2);
            rateGrid.Children.Add(separator);

            var rateValueStack = new StackLayout
            {
                Margin = new Thickness(0, 15),
                Style = GetResource<Style>("StackFillBoth")
            };
            Grid.SetRow(rateValueStack, 2);
            Grid.SetColumn(rateValueStack, 0);

            lblOldRate = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                IsVisible = false,
                Style = GetResource<Style>("lblLargeStartBlackPoppinsRegularFont"),
                TextColor = GetResource<Color>("sybefenRed"),
                TextDecorations = TextDecorations.Strikethrough
            };
            rateValueStack.Children.Add(lblOldRate);

            lblRate = new Span { TextColor = GetResource<Color>("sybefenBlue") };
            lblRecCcy = new Span
            {
                FontFamily = GetResource<string>("RubikRegularFont"),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                TextColor = Color.FromHex("#7C7C7C")
            };
            var rateText = new FormattedString();
            rateText.Spans.Add(lblRate);
            rateText.Spans.Add(new Span
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                Text = " "
            });
            rateText.Spans.Add(lblRecCcy);
            var rateLabel = new Label
            {
                Style = GetResource<Style>("lblLargeStartBlackPoppinsRegularFont"),
                FormattedText = rateText
            };
            rateValueStack.Children.Add(rateLabel);
            rateGrid.Children.Add(rateValueStack);

            var rateCaption = new Label
            {
                Margin = new Thickness(0, 15),
                HorizontalOptions = LayoutOptions.End,
                Style = GetResource<Style>("lblSmallCenterGrayRubikRegular"),
                Text = Translate("exchangeRate"),
                TextColor = Color.FromHex("#7C7C7C")
            };
            Grid.SetRow(rateCaption, 2);
            Grid.SetColumn(rateCaption, 1);
            rateGrid.Children.Add(rateCaption);

            rateCard.Content = rateGrid;
            rateStack.Children.Add(rateCard);

            txtRecAmount = new AmountEntry
            {
                FlowDirection = FlowDirection.RightToLeft,
                HorizontalTextAlignment = TextAlignment.End
            };
            rateStack.Children.Add(txtRecAmount);

            // Message box shown after a successful action
            message = new Frame
            {
                Margin = new Thickness(20, 20, 20, 0),
                Padding = new Thickness(0),
                BackgroundColor = Color.FromHex("#D4EDDA"),
                CornerRadius = 5f,
                HasShadow = false,
                IsVisible = false
            };

            var messageGrid = new Grid();
            messageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            messageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            messageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            messageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var closeImage = new Image
            {
                Margin = new Thickness(10),
                Aspect = Aspect.AspectFit,
                HeightRequest = 10.17,
                HorizontalOptions = LayoutOptions.Center,
                Source = ImageSource.FromFile("closeGray.png"),
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 10.17
            };
            Grid.SetRow(closeImage, 0);
            Grid.SetColumn(closeImage, 1);
            messageGrid.Children.Add(closeImage);

            btnCancel = new Button { Style = GetResource<Style>("TransparentButton") };
            Grid.SetRow(btnCancel, 0);
            Grid.SetColumn(btnCancel, 1);
            messageGrid.Children.Add(btnCancel);

            var messageTitle = new Label
            {
                Margin = new Thickness(10, 10, 10, 0),
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                Style = GetResource<Style>("lblMicroStartBlackPoppinsMedium"),
                Text = Translate("congratulation"),
                TextColor = Color.FromHex("#0B2E13")
            };
            Grid.SetRow(messageTitle, 0);
            Grid.SetColumn(messageTitle, 0);
            messageGrid.Children.Add(messageTitle);

            lblMessage = new Label
            {
                Margin = new Thickness(10, 0, 10, 10),
                Style = GetResource<Style>("lblSmallStartGrayRubikRegular"),
                TextColor = Color.FromHex("#155724")
            };
            Grid.SetRow(lblMessage, 1);
            Grid.SetColumn(lblMessage, 0);
            messageGrid.Children.Add(lblMessage);

            message.Content = messageGrid;
            rateStack.Children.Add(message);
            contentGrid.Children.Add(rateStack);

            btnNext = new Button
            {
                Margin = new Thickness(10, 20),
                Style = GetResource<Style>("Button"),
                Text = Translate("proceedPayment")
            };
            btnNext.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisible", source: rateStack));
            Grid.SetRow(btnNext, 6);
            contentGrid.Children.Add(btnNext);

            scroll = new ScrollView { Content = contentGrid };
            Grid.SetRow(scroll, 1);
            rootGrid.Children.Add(scroll);

            loader = new Loader();
            Grid.SetRow(loader, 1);
            rootGrid.Children.Add(loader);

            Content = rootGrid;
        }
    }
}
