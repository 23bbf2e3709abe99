/*
 * Builds the support page's view tree in code. A five-row root grid holds a red header box over
 * the first three rows, a title bar, a heading, a decorative image, an FAQ card, and a scroll view
 * in the star row holding the chat and phone cards. Static helpers read colors, styles and fonts
 * from Application.Current.Resources and text through TranslateExtension, so those resources must
 * exist before InitializeComponent runs.
 */
using ValdaVex.Controls;
using ValdaVex.Helpers;


using System;

using FFImageLoading.Svg.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using static Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    public partial class SupportPage : ContentPage
    {
        /// <summary>
        /// Kept as a field because the FAQ frame binds its IsEnabled to this view's.
        /// </summary>
        private ScrollView scrollView;
        private Button btnChat;
        private Button btnPhone;
        private Button btnFaq;

        /// <summary>
        /// Later grid children draw over earlier ones, so the FAQ frame, added last with a -10
        /// bottom margin, overlaps the top of the scroll view.
        /// </summary>
        private void InitializeComponent()
        {
            On<iOS>().SetUseSafeArea(true);
            BackgroundColor = ResourceColor("sybefenInnerBg");
            NavigationPage.SetHasNavigationBar(this, false);

            var rootGrid = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            scrollView = new ScrollView
            {
                BackgroundColor = ResourceColor("sybefenInnerBg"),
                VerticalScrollBarVisibility = ScrollBarVisibility.Never
            };
            Grid.SetRow(scrollView, 3);

            var contentGrid = new Grid
            {
                Padding = new Thickness(0, 10),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };

            var lblAvailable = new Label
            {
                Margin = new Thickness(20, 15),
                FontFamily = ResourceString("RubikRegularFont"),
                HorizontalOptions = LayoutOptions.Start,
                Text = Translate("avaibleToAssist"),
                TextColor = Color.Black
            };
            Grid.SetRow(lblAvailable, 0);
            contentGrid.Children.Add(lblAvailable);

            var chatBackground = CreateBackgroundImage("chatbg.svg", new Thickness(0, 20, 35, 0));
            Grid.SetRow(chatBackground, 1);
            contentGrid.Children.Add(chatBackground);

            btnChat = new Button
            {
                Padding = new Thickness(15, 0),
                BackgroundColor = ResourceColor("sybefenBlue"),
                CornerRadius = 5,
                HeightRequest = 35,
                HorizontalOptions = LayoutOptions.Start,
                ImageSource = ImageSource.FromFile("chat.png"),
                Style = ResourceStyle("Button"),
                Text = Translate("chatService"),
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.End
            };

            var chatStack = new StackLayout { Style = ResourceStyle("FillHorizontal") };
            chatStack.Children.Add(new Label
            {
                FontFamily = ResourceString("PoppinsBoldFont"),
                Style = ResourceStyle("RubikMediumBlackLabel"),
                Text = Translate("yourConversations")
            });
            chatStack.Children.Add(CreateGrayLabel("replyTime", new Thickness(0, 0, 0, 10)));
            chatStack.Children.Add(CreateBlackLabel("mondayToFriday"));
            chatStack.Children.Add(CreateBlackLabel("saturdayToSunday"));
            chatStack.Children.Add(CreateGrayLabel("uKStandardTimings", new Thickness(0, 3, 0, 15)));
            chatStack.Children.Add(btnChat);

            var chatFrame = CreateBorderedFrame(new Thickness(20, 5, 20, 0), new Thickness(15));
            chatFrame.Content = chatStack;
            Grid.SetRow(chatFrame, 1);
            contentGrid.Children.Add(chatFrame);

            var callBackground = CreateBackgroundImage("callBg.svg", new Thickness(0, 35, 35, 0));
            Grid.SetRow(callBackground, 2);
            contentGrid.Children.Add(callBackground);

            btnPhone = new Button
            {
                Padding = new Thickness(15, 0),
                BackgroundColor = ResourceColor("sybefenGreen"),
                CornerRadius = 5,
                HeightRequest = 35,
                HorizontalOptions = LayoutOptions.Start,
                ImageSource = ImageSource.FromFile("phone.png"),
                Style = ResourceStyle("Button"),
                Text = "",
                TextColor = ResourceColor("sybefenInnerBg"),
                VerticalOptions = LayoutOptions.End
            };

            var callStack = new StackLayout { Style = ResourceStyle("FillHorizontal") };
            callStack.Children.Add(new Label
            {
                FontFamily = ResourceString("PoppinsBoldFont"),
                Style = ResourceStyle("RubikMediumBlackLabel"),
                Text = Translate("giveUsCall")
            });
            callStack.Children.Add(CreateGrayLabel("replyTime", new Thickness(0, 0, 0, 10)));
            callStack.Children.Add(CreateBlackLabel("mondayToSaturday"));
            callStack.Children.Add(CreateGrayLabel("uKStandardTimings", new Thickness(0, 3, 0, 15)));
            callStack.Children.Add(btnPhone);

            var callFrame = CreateBorderedFrame(new Thickness(20), new Thickness(20));
            callFrame.Content = callStack;
            Grid.SetRow(callFrame, 2);
            contentGrid.Children.Add(callFrame);

            scrollView.Content = contentGrid;
            rootGrid.Children.Add(scrollView);

            var headerBox = new BoxView
            {
                CornerRadius = new CornerRadius(0, 0, 8, 8),
                Color = ResourceColor("sybefenRed")
            };
            Grid.SetRow(headerBox, 0);
            Grid.SetRowSpan(headerBox, 3);
            rootGrid.Children.Add(headerBox);

            var toolBar = new TitleBar
            {
                BackImage = ImageSource.FromFile("backWhite.png"),
                Text = Translate("support"),
                TextColor = Color.White
            };
            Grid.SetRow(toolBar, 0);
            rootGrid.Children.Add(toolBar);

            var lblQuestionsTitle = new Label
            {
                Margin = new Thickness(35, 15, 0, 5),
                FontAttributes = FontAttributes.Bold,
                FontFamily = ResourceString("PoppinsBoldFont"),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                Text = Translate("haveQuestionsTitle"),
                TextColor = Color.White
            };
            Grid.SetRow(lblQuestionsTitle, 1);
            rootGrid.Children.Add(lblQuestionsTitle);

            var supportBackground = new SvgCachedImage
            {
                Margin = new Thickness(15),
                Aspect = Aspect.AspectFit,
                DownsampleToViewSize = true,
                HorizontalOptions = LayoutOptions.End,
                Source = ImageSource.FromFile("supportBg.svg"),
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 150
            };
            Grid.SetRow(supportBackground, 0);
            Grid.SetRowSpan(supportBackground, 4);
            rootGrid.Children.Add(supportBackground);

            var faqFrame = new Frame
            {
                Margin = new Thickness(20, 0, 20, -10),
                Padding = new Thickness(15),
                BackgroundColor = Color.White,
                BorderColor = ResourceColor("sybefenRed"),
                CornerRadius = 7,
                HasShadow = false
            };
            faqFrame.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsEnabled", source: scrollView));
            Grid.SetRow(faqFrame, 2);

            var faqGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            var faqBackground = new SvgCachedImage
            {
                Aspect = Aspect.AspectFit,
                DownsampleToViewSize = true,
                HeightRequest = 100,
                HorizontalOptions = LayoutOptions.Center,
                Source = ImageSource.FromFile("faqbg.svg"),
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 100
            };
            Grid.SetRow(faqBackground, 0);
            Grid.SetRowSpan(faqBackground, 2);
            faqGrid.Children.Add(faqBackground);

            var lblQuestions = new Label
            {
                Style = ResourceStyle("lblSmallStartBlackRubikRegular"),
                Text = Translate("haveQuestions")
            };
            Grid.SetRow(lblQuestions, 0);
            faqGrid.Children.Add(lblQuestions);

            btnFaq = new Button
            {
                Margin = new Thickness(0, 25, 0, 0),
                BackgroundColor = ResourceColor("sybefenRed"),
                CornerRadius = 5,
                HeightRequest = 35,
                HorizontalOptions = LayoutOptions.Start,
                ImageSource = ImageSource.FromFile("faqs.png"),
                Style = ResourceStyle("Button"),
                Text = Translate("faqs"),
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(btnFaq, 1);
            faqGrid.Children.Add(btnFaq);

            faqFrame.Content = faqGrid;
            rootGrid.Children.Add(faqFrame);

            Content = rootGrid;
        }

        /// <summary>
        /// Shares a grid row with a card and is added first, so it sits behind the card's top-right
        /// corner.
        /// </summary>
        static SvgCachedImage CreateBackgroundImage(string file, Thickness margin)
        {
            return new SvgCachedImage
            {
                Margin = margin,
                Aspect = Aspect.AspectFit,
                DownsampleToViewSize = true,
                HeightRequest = 100,
                HorizontalOptions = LayoutOptions.End,
                Source = ImageSource.FromFile(file),
                VerticalOptions = LayoutOptions.Start
            };
        }

        static Frame CreateBorderedFrame(Thickness margin, Thickness padding)
        {
            return new Frame
            {
                Margin = margin,
                Padding = padding,
                BackgroundColor = Color.Transparent,
                BorderColor = ResourceColor("sybefenFrameBorder"),
                CornerRadius = 7,
                HasShadow = false
            };
        }

        static Label CreateBlackLabel(string key)
        {
            return new Label
            {
                Style = ResourceStyle("RubikMediumBlackLabel"),
                Text = Translate(key)
            };
        }

        static Label CreateGrayLabel(string key, Thickness margin)
        {
            return new Label
            {
                Margin = margin,
                Style = ResourceStyle("lblSmallStartGrayRubikRegular"),
                Text = Translate(key),
                TextColor = ResourceColor("sybefenDarkGray")
            };
        }

        static string Translate(string key)
        {
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }

        static Color ResourceColor(string key)
        {
            // A missing key or an entry of another type throws here.
            return (Color)Application.Current.Resources[key];
        }

        static Style ResourceStyle(string key)
        {
            return (Style)Application.Current.Resources[key];
        }

        static string ResourceString(string key)
        {
            var value = Application.Current.Resources[key];
            // Font entries may be OnPlatform<string>, whose conversion yields the current
            // platform's value; plain strings are cast directly.
            return value is OnPlatform<string> onPlatform ? (string)onPlatform : (string)value;
        }
    }
}
