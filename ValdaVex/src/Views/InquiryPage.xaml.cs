/*
 * Shows the notes exchanged about one payment as a chat-style list and offers buttons to open
 * support or write a new inquiry. Each time the page appears, InitializeData resolves the Payment,
 * either from the Transaction property or by looking it up from TransactionCode. It then fills the
 * name and code labels, fetches the notes into notesList and calls UpdateList to rebuild the
 * visual list from that field. btnAdd reads the same notesList: while it is null a tap retries the
 * load, and once it is set a tap opens SendMessagePage. Each handler disables mainStack during its
 * work and re-enables it after a catch-all, so a swallowed exception never leaves the page locked.
 */
using ValdaVex.Controls;
using ValdaVex.Helpers;
using ValdaVex.Models;
using FFImageLoading.Svg.Forms;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InquiryPage : ContentPage
    {
        public InquiryPage()
        {
            InitializeComponent();

            // mainStack is disabled before the push to block repeated taps. The empty catch lets
            // the re-enable line run even when navigation throws.
            btnSupport.Clicked += async (s, e) =>
            {
                try
                {
                    mainStack.IsEnabled = false;

                    Analytics.TrackEvent("Inquiry Page - Support Button Clicked");

                    await Navigation.PushAsync(new SupportPage());
                }
                catch { }

                mainStack.IsEnabled = true;
            };

            btnAdd.Clicked += async (s, e) =>
            {
                try
                {
                    mainStack.IsEnabled = false;
                    loader.IsVisible = true;

                    Analytics.TrackEvent("Inquiry Page - New Inquiry Button Clicked");

                    // A tap with no loaded note list retries the fetch and does not navigate. Only
                    // a later tap, with notesList set, reaches SendMessagePage.
                    if (notesList == null)
                    {
                        notesList = await Utils.GetNotes(Transaction.id);

                        if (notesList != null)
                        {
                            notFound.IsVisible = false;
                            listScroll.IsVisible = true;

                            UpdateList();
                        }
                    }
                    else
                    {
                        // The current payment is handed to the new page through its Transaction
                        // property.
                        await Navigation.PushAsync(new SendMessagePage { Type = MessageType.Inquiry, Transaction = Transaction });
                    }
                }
                catch { }

                mainStack.IsEnabled = true;
                loader.IsVisible = false;
            };
        }

        public string TransactionCode { get; set; }
        public Payment Transaction { get; set; }

        /// <summary>
        /// Holds the notes for the current payment. It stays null until a fetch returns a list, and
        /// UpdateList replaces it with a copy sorted newest first.
        /// </summary>
        List<Notes> notesList { get; set; }

        /// <summary>
        /// OnAppearing runs on every appearance, including a return from SendMessagePage, so the
        /// notes are fetched again each time.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            InitializeData();
        }

        async void InitializeData()
        {
            try
            {
                mainStack.IsEnabled = false;
                loader.IsVisible = true;

                // A Transaction set by the caller wins over the code. The lookup result is stored
                // back into Transaction, so later appearances skip the lookup.
                if (Transaction == null)
                {
                    if (!string.IsNullOrWhiteSpace(TransactionCode))
                    {
                        txtCode.Text = TransactionCode;
                        Transaction = await Utils.GetSingleTransaction(TransactionCode, "no");
                    }
                }

                if (Transaction != null)
                {
                    txtName.Text = Transaction.BeneName;
                    txtCode.Text = Transaction.transaction_code;

                    // The new-inquiry button is shown only for statuses outside this two-code
                    // list. Nothing in this method hides it again.
                    if (!new string[] { "T006", "T007" }.Contains(Transaction.status_code))
                    {
                        btnAdd.IsVisible = true;
                    }

                    notesList = await Utils.GetNotes(Transaction.id);

                    // An empty list shows the notFound view in place of the scrolling list.
                    if (notesList.Count == 0)
                    {
                        listScroll.IsVisible = false;
                        notFound.IsVisible = true;
                    }
                    else
                    {
                        if (notesList != null)
                        {
                            notFound.IsVisible = false;
                            listScroll.IsVisible = true;

                            UpdateList();
                        }
                    }
                }
            }
            catch { }

            mainStack.IsEnabled = true;
            loader.IsVisible = false;
        }

        /// <summary>
        /// Rebuilds the whole list from notesList. The list is cleared first, so repeated calls
        /// don't duplicate rows. Each note is built inside its own try, so one note that fails is
        /// left out and the rest still show.
        /// </summary>
        void UpdateList()
        {
            try
            {
                list.Children.Clear();

                // Sorts by created_at, newest first, and stores the sorted copy back into the
                // shared field.
                notesList = notesList.OrderByDescending(n => n.created_at).ToList();

                foreach (var item in notesList)
                {
                    try
                    {
                        var circle = new CircleTransformation();
                        // Round avatar image. The same placeholder SVG shows while the source
                        // loads and when it fails.
                        var logo = new SvgCachedImage
                        {
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Start,
                            HeightRequest = 34, WidthRequest = 34,
                            LoadingPlaceholder = "personalData.svg",
                            ErrorPlaceholder = "personalData.svg",
                            DownsampleToViewSize = true,
                            Aspect = Aspect.AspectFit,
                            Transformations = new List<ITransformation> { circle }
                        };

                        // Column 0 is an auto-width column for the avatar, and column 1 is a star
                        // column that gives the bubble the remaining width.
                        var grid = new Grid { Style = (Style)Application.Current.Resources["GridFillHorizontal"], Margin = 10 };
                        grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });
                        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                        var borderStyle = new Frame
                        {
                            CornerRadius = 5,
                            BackgroundColor = (Color)Application.Current.Resources["lightBlueBg"],
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Start,
                            HasShadow = false,
                            Padding = 10
                        };

                        var content = new StackLayout { Style = (Style)Application.Current.Resources["StackFillBoth"], Orientation = StackOrientation.Vertical, HorizontalOptions = LayoutOptions.FillAndExpand, BackgroundColor = (Color)Application.Current.Resources["lightBlueBg"] };

                        // A note without table rows is shown as plain text converted from HTML. On
                        // Android the text is always start-aligned. On other platforms the user's
                        // own notes are end-aligned.
                        if (item.note_table == null || item.note_table.Count() == 0) { content.Children.Add(new Label { Text = Utils.HtmlToPlainText(item.note), Style = (Style)Application.Current.Resources["lblSmallStartBlackRubikRegular"], HorizontalOptions = LayoutOptions.FillAndExpand, HorizontalTextAlignment = Device.RuntimePlatform == Device.Android ? TextAlignment.Start : item.enter_by.Equals("Me") || item.enter_by.Equals(Utils.User?.email) ? TextAlignment.End : TextAlignment.Start }); }
                        else
                        {
                            // The 0.5 spacing and padding let the white grid background show
                            // between the light blue cells, which draws thin cell borders.
                            var noteTable = new Grid { Style = (Style)Application.Current.Resources["GridFillHorizontal"], RowSpacing = 0.5, ColumnSpacing = 0.5, BackgroundColor = Color.White, Padding = 0.5 };

                            // The width of the longest row sets the column count. For example,
                            // rows of 3, 5 and 2 cells give maxCount 5, and shorter rows are
                            // padded with empty labels.
                            int maxCount = item.note_table.OrderByDescending(c => c.Count).First().Count();

                            for (int r = 0; r < item.note_table.Count(); r++)
                            {
                                noteTable.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });

                                for (int c = 0; c < maxCount; c++)
                                {
                                    var noteContent = new StackLayout { BackgroundColor = (Color)Application.Current.Resources["lightBlueBg"], Padding = new Thickness(5, 1, 5, 1), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };

                                    var value = new Label { Text = item.note_table[r].Count > c ? item.note_table[r][c] : "", LineBreakMode = LineBreakMode.WordWrap, Style = (Style)Application.Current.Resources["lblSmallStartBlackRubikRegular"] };

                                    // Columns are added only while building the first row, which
                                    // gives exactly maxCount columns. That row is also styled as a
                                    // header, with its text colour set to black.
                                    if (r == 0)
                                    {
                                        noteTable.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                                        value.Style = (Style)Application.Current.Resources["lblSmallCenterRubikMediumWhite"];
                                        value.TextColor = Color.Black;
                                    }

                                    noteContent.Children.Add(value);
                                    noteTable.Children.Add(noteContent, c, r);
                                }
                            }

                            content.Children.Add(noteTable);
                        }

                        var date = new Label { Text = item.DisplayDate, Style = (Style)Application.Current.Resources["lblSmallStartGrayRubikRegular"], Margin = new Thickness(0, 2, 0, 0) };

                        // A note counts as the user's own when enter_by is "Me" or matches the
                        // signed-in user's email.
                        if (item.enter_by.Equals("Me") || item.enter_by.Equals(Utils.User?.email))
                        {
                            // The profile picture path is read from storage under a key built from
                            // the user's client code plus "_ProfilePic". The placeholder SVG is
                            // used when that entry is empty.
                            if (!string.IsNullOrEmpty(Utils.GetStorage(Utils.User?.client_code + "_ProfilePic")))
                            {
                                logo.Source = ImageSource.FromFile(Utils.GetStorage(Utils.User?.client_code + "_ProfilePic"));
                            }
                            else
                            {
                                logo.Source = "personalData.svg";
                            }

                            logo.Margin = new Thickness(10, 0, 0, 0);
                            // RightToLeft mirrors the grid, so the avatar in column 0 appears on
                            // the right for the user's own notes.
                            grid.FlowDirection = FlowDirection.RightToLeft;
                        }
                        else
                        {
                            logo.Source = "messageLogo.svg";
                            logo.Margin = new Thickness(0, 0, 10, 0);
                            grid.FlowDirection = FlowDirection.LeftToRight;
                        }

                        // The date is added after the message text or table, so it appears under
                        // it inside the bubble.
                        content.Children.Add(date);
                        borderStyle.Content = content;
                        // The bubble goes in column 1 and the avatar in column 0. The grid's
                        // FlowDirection decides which side each one appears on.
                        grid.Children.Add(borderStyle, 1, 0);
                        grid.Children.Add(logo, 0, 0);

                        list.Children.Add(grid);
                    }
                    catch { }
                }
            }
            catch { }
        }
    }
}
