/*
 * Builds in code the list cell that shows one transaction: a ViewCell whose one-row root grid
 * stacks a white details card and a status badge in the same cell, so the badge overlaps the
 * card's top edge. Every text, color and visibility comes from bindings against the cell's
 * BindingContext, so one template serves any item that has properties such as BeneName,
 * dest_amount, status_name and color_details. Styles, fonts and colors are looked up by key
 * through Resource, so those keys must exist in the application resources with matching types
 * before LoadDataTemplate runs.
 */
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ValdaVex.Views {
	public partial class TransactionView : Grid {

		private sealed partial class TransactionCellTemplate {

			/// <summary>
			/// Creates a new visual tree on each call and returns the cell as object, the shape a
			/// DataTemplate load function takes, so cells never share views.
			/// </summary>
			internal object LoadDataTemplate() {
				var cell = new ViewCell();
				var rootGrid = new Grid();
				var cardFrame = new Frame();
				var detailsGrid = new Grid();
				var statusStack = new StackLayout();
				var headingFrame = new Frame();
				// Computed once and reused by the two smaller spans, the country and the source
				// currency.
				var smallFontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

				// Each cell gets its own name scope, so "headingFrame" resolves inside this cell
				// and repeated cells do not clash over the name; StyleId is filled only when not
				// already set.
				var nameScope = new NameScope();
				NameScope.SetNameScope(cell, nameScope);
				((INameScope)nameScope).RegisterName("headingFrame", headingFrame);
				if (headingFrame.StyleId == null)
					headingFrame.StyleId = "headingFrame";

				rootGrid.Margin = new Thickness(10, 5);
				rootGrid.Style = (Style)Resource("GridFillBoth");
				rootGrid.VerticalOptions = LayoutOptions.Center;
				// The single auto row holds both the card and the status stack, so they overlap
				// instead of sitting one above the other.
				rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				Grid.SetRow(cardFrame, 0);
				// With the card starting 12 units down and the 24-unit badge aligned to the top,
				// the badge's lower half lies over the card's upper edge.
				cardFrame.Margin = new Thickness(0, 12, 0, 0);
				// The 20-unit top padding keeps the details clear of the overlapping badge.
				cardFrame.Padding = new Thickness(10, 20, 10, 10);
				cardFrame.BackgroundColor = Color.White;
				cardFrame.CornerRadius = 3f;
				cardFrame.HasShadow = false;
				cardFrame.HorizontalOptions = LayoutOptions.FillAndExpand;
				cardFrame.VerticalOptions = LayoutOptions.Center;

				detailsGrid.Style = (Style)Resource("GridFillBoth");
				detailsGrid.VerticalOptions = LayoutOptions.Center;
				detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				// Column 0 holds the texts, the star column 1 takes the leftover width and pushes
				// columns 2 (amounts) and 3 (arrow) to the right edge.
				detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

				var nextArrowImage = new SvgCachedImage();
				Grid.SetRow(nextArrowImage, 0);
				// Spanning all four rows and centering vertically keeps the arrow level with the
				// middle of the card.
				Grid.SetRowSpan(nextArrowImage, 4);
				Grid.SetColumn(nextArrowImage, 3);
				nextArrowImage.Margin = new Thickness(5, 0, 0, 10);
				nextArrowImage.Aspect = Aspect.AspectFit;
				nextArrowImage.DownsampleToViewSize = true;
				nextArrowImage.HeightRequest = 13d;
				nextArrowImage.HorizontalOptions = LayoutOptions.End;
				// Converts the file name the same way a XAML attribute would be converted by
				// FFImageLoading.
				nextArrowImage.Source = (ImageSource)new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("nextArrow.svg");
				nextArrowImage.VerticalOptions = LayoutOptions.Center;
				nextArrowImage.WidthRequest = 13d;
				detailsGrid.Children.Add(nextArrowImage);

				var headingLabel = new Label();
				Grid.SetRow(headingLabel, 0);
				Grid.SetColumn(headingLabel, 0);
				// Spanning all columns lets a long name use the card's width rather than only
				// column 0's auto width.
				Grid.SetColumnSpan(headingLabel, 4);
				headingLabel.Style = (Style)Resource("lblBlackMediumStartPoppinsBold");
				var headingText = new FormattedString();
				var beneNameSpan = new Span();
				beneNameSpan.SetBinding(Span.TextProperty, "BeneName");
				headingText.Spans.Add(beneNameSpan);
				headingText.Spans.Add(new Span { Text = " " });
				var countrySpan = new Span();
				countrySpan.FontFamily = (OnPlatform<string>)Resource("PoppinsRegularFont");
				countrySpan.FontSize = smallFontSize;
				countrySpan.SetBinding(Span.TextProperty, "receiving_country");
				countrySpan.TextColor = (Color)Resource("sybefenGray");
				headingText.Spans.Add(countrySpan);
				headingLabel.FormattedText = headingText;
				detailsGrid.Children.Add(headingLabel);

				var dateLabel = new Label();
				Grid.SetRow(dateLabel, 1);
				Grid.SetColumn(dateLabel, 0);
				dateLabel.Margin = new Thickness(0, 5);
				dateLabel.Style = (Style)Resource("lblSmallStartGrayRubikRegular");
				// Shows day, short month name, comma, year and 24-hour time; the format only
				// applies when created_at is a formattable value such as DateTime, while a plain
				// string passes through unchanged.
				dateLabel.SetBinding(Label.TextProperty, new Binding("created_at", stringFormat: "{0:dd MMM, yyyy HH:mm:ss}"));
				detailsGrid.Children.Add(dateLabel);

				var destAmountLabel = new Label();
				Grid.SetRow(destAmountLabel, 1);
				Grid.SetColumn(destAmountLabel, 2);
				destAmountLabel.Margin = new Thickness(0, 5);
				destAmountLabel.HorizontalOptions = LayoutOptions.End;
				destAmountLabel.Style = (Style)Resource("lblSmallStartGrayRubikRegular");
				var destAmountText = new FormattedString();
				var destCurrencySpan = new Span();
				destCurrencySpan.SetBinding(Span.TextProperty, "dest_currency");
				destAmountText.Spans.Add(destCurrencySpan);
				destAmountText.Spans.Add(new Span { Text = " " });
				var destAmountSpan = new Span();
				// With bound values "EUR" and "100" the label reads "EUR 100".
				destAmountSpan.SetBinding(Span.TextProperty, "dest_amount");
				destAmountText.Spans.Add(destAmountSpan);
				destAmountLabel.FormattedText = destAmountText;
				detailsGrid.Children.Add(destAmountLabel);

				var descriptionLabel = new Label();
				Grid.SetRow(descriptionLabel, 2);
				Grid.SetColumn(descriptionLabel, 0);
				descriptionLabel.Style = (Style)Resource("lblSmallStartGrayRubikRegular");
				var descriptionText = new FormattedString();
				var descriptionSpan = new Span();
				descriptionSpan.SetBinding(Span.TextProperty, "transaction_details.description");
				descriptionText.Spans.Add(descriptionSpan);
				// The colon is literal, so an empty description still shows ":".
				descriptionText.Spans.Add(new Span { Text = ":" });
				descriptionLabel.FormattedText = descriptionText;
				detailsGrid.Children.Add(descriptionLabel);

				var paidAmountLabel = new Label();
				Grid.SetRow(paidAmountLabel, 2);
				// Spanning rows 2 and 3 with End alignment on both axes places the paid amount at
				// the bottom right, level with the code line.
				Grid.SetRowSpan(paidAmountLabel, 2);
				Grid.SetColumn(paidAmountLabel, 2);
				paidAmountLabel.HorizontalOptions = LayoutOptions.End;
				paidAmountLabel.HorizontalTextAlignment = TextAlignment.End;
				paidAmountLabel.Style = (Style)Resource("lblLargeStartBlackPoppinsRegularFont");
				paidAmountLabel.VerticalOptions = LayoutOptions.End;
				paidAmountLabel.VerticalTextAlignment = TextAlignment.End;
				var paidAmountText = new FormattedString();
				var srcCurrencySpan = new Span();
				srcCurrencySpan.FontFamily = (OnPlatform<string>)Resource("PoppinsRegularFont");
				srcCurrencySpan.FontSize = smallFontSize;
				srcCurrencySpan.SetBinding(Span.TextProperty, "src_currency");
				srcCurrencySpan.TextColor = (Color)Resource("sybefenGray");
				paidAmountText.Spans.Add(srcCurrencySpan);
				paidAmountText.Spans.Add(new Span { Text = " " });
				var totalDuesSpan = new Span();
				totalDuesSpan.SetBinding(Span.TextProperty, "TotalDues");
				paidAmountText.Spans.Add(totalDuesSpan);
				paidAmountLabel.FormattedText = paidAmountText;
				detailsGrid.Children.Add(paidAmountLabel);

				var codeLabel = new Label();
				Grid.SetRow(codeLabel, 3);
				Grid.SetColumn(codeLabel, 0);
				// A locally set FontFamily outranks the style's setter, so the bold font stays
				// even though the style is assigned afterwards.
				codeLabel.FontFamily = (OnPlatform<string>)Resource("RubikBoldFont");
				codeLabel.Style = (Style)Resource("lblSmallStartGrayRubikRegular");
				codeLabel.SetBinding(Label.TextProperty, "transaction_details.code");
				detailsGrid.Children.Add(codeLabel);

				cardFrame.Content = detailsGrid;
				rootGrid.Children.Add(cardFrame);

				// Added to rootGrid after the card, so it is drawn on top of it.
				Grid.SetRow(statusStack, 0);
				statusStack.Margin = new Thickness(15, 0);
				statusStack.Style = (Style)Resource("StackHorizontalCenter");
				statusStack.VerticalOptions = LayoutOptions.Start;

				headingFrame.Padding = new Thickness(5, 0);
				// Badge background and border follow the item's color_details, letting each status
				// carry its own colors.
				headingFrame.SetBinding(VisualElement.BackgroundColorProperty, "color_details.bg_color");
				headingFrame.SetBinding(Frame.BorderColorProperty, "color_details.border_color");
				headingFrame.CornerRadius = 3f;
				headingFrame.HasShadow = false;
				headingFrame.HeightRequest = 24d;
				headingFrame.HorizontalOptions = LayoutOptions.Center;
				headingFrame.VerticalOptions = LayoutOptions.Start;

				var statusValueStack = new StackLayout();
				statusValueStack.Style = (Style)Resource("StackFillBoth");
				statusValueStack.VerticalOptions = LayoutOptions.Center;

				var statusValueLabel = new Label();
				// Truncation keeps long status names on one line inside the fixed 24-unit badge.
				statusValueLabel.LineBreakMode = LineBreakMode.TailTruncation;
				statusValueLabel.Style = (Style)Resource("lblSmallCenterRubikMediumWhite");
				statusValueLabel.SetBinding(Label.TextProperty, "status_name");
				// The bound text color outranks any color the style sets.
				statusValueLabel.SetBinding(Label.TextColorProperty, "color_details.color");
				statusValueStack.Children.Add(statusValueLabel);

				headingFrame.Content = statusValueStack;
				statusStack.Children.Add(headingFrame);

				var txnInfoImage = new SvgCachedImage();
				txnInfoImage.Margin = new Thickness(5, 0, 0, 0);
				txnInfoImage.Aspect = Aspect.AspectFit;
				txnInfoImage.DownsampleToViewSize = true;
				txnInfoImage.HeightRequest = 22d;
				txnInfoImage.HorizontalOptions = LayoutOptions.Center;
				// The info icon appears only while InfoVisibility is true.
				txnInfoImage.SetBinding(VisualElement.IsVisibleProperty, "InfoVisibility");
				txnInfoImage.Source = (ImageSource)new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("info.svg");
				txnInfoImage.VerticalOptions = LayoutOptions.Center;
				txnInfoImage.WidthRequest = 22d;
				statusStack.Children.Add(txnInfoImage);

				rootGrid.Children.Add(statusStack);
				// Attaching the finished tree as the cell's view completes the template.
				cell.View = rootGrid;
				return cell;
			}

			/// <summary>
			/// Reads from Application.Current, so it needs a running application; callers cast the
			/// result, so a value of another type throws InvalidCastException.
			/// </summary>
			private static object Resource(string key) {
				return Application.Current.Resources[key];
			}
		}
	}
}
