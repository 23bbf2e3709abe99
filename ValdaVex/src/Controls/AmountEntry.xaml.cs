/*
 * A Xamarin.Forms amount field: a grid wrapping the entry txt with currency, old-amount, info and
 * error labels. Keystrokes are normalized (a trailing comma becomes a dot, a second separator is
 * refused, decimals are cut when NoDecimal is set). Each change then restarts a 2-second throttle,
 * and a pending change also flushes when the entry loses focus. PerformSearch then validates
 * through IsValid and, if valid, unfocuses, hides the keyboard and raises OnTextChanged. lblMsg
 * shows only when it has text and lblError is hidden, a rule reapplied by Info, IsErrorVisible and
 * IsValid.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using ValdaVex.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AmountEntry : Grid
    {
        public delegate void OnSwitchCurrencyDelegate();

        public delegate void OnTextChangedDelegate(object sender, Xamarin.Forms.TextChangedEventArgs e);

        public OnSwitchCurrencyDelegate OnSwitchCurrency { get; set; }

        /// <summary>
        /// True while a throttled search is pending; cleared by the delay continuation or by
        /// Txt_Unfocused, so the search runs once per change.
        /// </summary>
        private bool TextChanged { get; set; }

        public bool NoDecimal { get; set; }

        public double MinAmount { get; set; }

        /// <summary>
        /// Set by the Text setter so the change event it causes skips normalization and throttling,
        /// and only resets this flag.
        /// </summary>
        public bool NoSearch { get; private set; }

        public OnTextChangedDelegate OnTextChanged { get; set; }

        /// <summary>
        /// Defaults to double.MaxValue, so with the default MinAmount of 0 only the positivity
        /// check applies until limits are set.
        /// </summary>
        public double MaxAmount { get; set; } = double.MaxValue;

        /// <summary>
        /// Replaced through Interlocked.Exchange and the old source cancelled, so only the latest
        /// delay's continuation can run.
        /// </summary>
        private CancellationTokenSource throttleCts = new CancellationTokenSource();

        public AmountEntry()
        {
            InitializeComponent();
        }

        public string OldAmount
        {
            set
            {
                lblOld.Text = value;

                if (string.IsNullOrWhiteSpace(value))
                { lblOld.IsVisible = false; }
                else
                { lblOld.IsVisible = true; }
            }

            get => lblOld.Text;
        }

        public TextAlignment HorizontalTextAlignment
        {
            set
            {
                txt.HorizontalTextAlignment = value;
                lblMsg.HorizontalTextAlignment = value;

            }
        }

        public string Text
        {
            set
            {
                if (!string.Equals(this.txt.Text, value))
                {
                    NoSearch = true;
                    this.txt.Text = value;
                }
            }
            // Trailing spaces and dots are trimmed, so "12." reads as "12"; null reads as "".
            get => (this.txt.Text ?? "").TrimEnd(' ', '.');
        }

        public string Info
        {
            set
            {
                lblMsg.Text = value;

                if (!string.IsNullOrWhiteSpace(lblMsg.Text) && !lblError.IsVisible)
                { lblMsg.IsVisible = true; }
                else
                { lblMsg.IsVisible = false; }
            }

            get => lblMsg.Text;
        }

        public string ErrorText
        {
            set { lblError.Text = value; }
            get => lblError.Text;
        }

        public bool HasExchangeIcon
        {
            set
            {
                exchangeSign.IsVisible = value;

                if (value)
                { frmCcy.BackgroundColor = (Color)Application.Current.Resources["sybefenBlue"]; }
                else
                { frmCcy.BackgroundColor = (Color)Application.Current.Resources["sybefenDarkGray"]; }
            }
            get => exchangeSign.IsVisible;
        }
        public bool IsErrorVisible
        {
            set
            {
                lblError.IsVisible = value;

                if (!string.IsNullOrWhiteSpace(lblMsg.Text) && !lblError.IsVisible)
                { lblMsg.IsVisible = true; }
                else
                { lblMsg.IsVisible = false; }
            }

            get => lblError.IsVisible;
        }

        public string Currency
        {
            set
            {
                lblCcy.Text = value;
            }

            get => lblCcy.Text;
        }

        void Txt_Unfocused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {
            if (TextChanged)
            {
                TextChanged = false;
                // Cancels the pending delay so the search is not run a second time when it would
                // have elapsed.
                Interlocked.Exchange(ref throttleCts, new CancellationTokenSource()).Cancel();
                PerformSearch(null, null);
            }

            IsValid();
        }

        public EventHandler Completed
        {
            // Write-only; each assignment adds another handler rather than replacing one.
            set { txt.Completed += value; }
        }

        public bool IsValid()
        {
            bool isValid = false;
            // A failed parse leaves amount at 0; with only AllowDecimalPoint, "abc" or "-5" yields
            // 0 and lands in the amountError branch.
            double.TryParse(txt.Text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var amount);

            if (string.IsNullOrWhiteSpace(txt.Text))
            {
                lblError.Text = AppResources.fieldRequired;
                lblError.IsVisible = true;
            }
            else if (amount <= 0)
            {
                lblError.Text = AppResources.amountError;
                lblError.IsVisible = true;
            }
            else if (amount < MinAmount || amount > MaxAmount)
            {
                // Limits are formatted with the current culture's ToString, e.g. MinAmount 10 and
                // MaxAmount 500 fill {min} with "10" and {max} with "500".
                lblError.Text = AppResources.amountBetween.Replace("{min}", MinAmount.ToString()).Replace("{max}", MaxAmount.ToString());
                lblError.IsVisible = true;
            }
            else
            {
                lblError.IsVisible = false;
                isValid = true;
            }

            if (!string.IsNullOrWhiteSpace(lblMsg.Text) && !lblError.IsVisible)
            { lblMsg.IsVisible = true; }
            else
            { lblMsg.IsVisible = false; }

            return isValid;
        }

        private void Txt_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            if (!NoSearch)
            {
                // Keeps a single decimal separator: "1.5," reverts to "1.5". Assigning txt.Text
                // raises this handler again, and the return skips the error recheck for this pass.
                if (e.NewTextValue.EndsWith(",") && (e.OldTextValue ?? "").Contains("."))
                {
                    txt.Text = e.OldTextValue;

                    return;
                }

                if (e.NewTextValue.EndsWith(","))
                {
                    // "12," becomes "12."; the reassignment re-enters this handler, which then
                    // starts the throttle for the new text.
                    txt.Text = e.NewTextValue.Replace(",", ".");

                    return;
                }

                if (NoDecimal && e.NewTextValue.Contains("."))
                {
                    // Keeps the part before the first dot, e.g. "12.5" becomes "12"; this
                    // assignment also re-enters the handler.
                    txt.Text = txt.Text.Split('.')[0];
                }

                Interlocked.Exchange(ref throttleCts, new CancellationTokenSource()).Cancel();

                TextChanged = true;
                
                // The token is read after the exchange, so it belongs to the new source.
                // OnlyOnRanToCompletion drops cancelled delays, and the continuation runs
                // PerformSearch with this event's sender and args.
                Task.Delay(TimeSpan.FromMilliseconds(2000), throttleCts.Token).ContinueWith((t) =>
                {
                    TextChanged = false;
                    PerformSearch(sender, e);

                }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext()); // run the search code on the UI thread

            }
            else
            { NoSearch = false; }

            // While an error is showing, revalidate on every change so it clears or updates
            // immediately rather than after the throttle.
            if (lblError.IsVisible)
            {
                IsValid();
            }
        }

        private void PerformSearch(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            if (IsValid())
            {
                txt.Unfocus();

                AppServices.HideKeyboard();

                OnTextChanged?.Invoke(sender, e);
            }
        }

        public bool Enabled
        {
            set
            {
                if (!value)
                { txt.TextColor = (Color)Application.Current.Resources["sybefenGray"]; }
                else
                { txt.TextColor = Color.Black; }

                base.IsEnabled = value;
            }
            get => base.IsEnabled;
        }

        void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            OnSwitchCurrency?.Invoke();
        }

        public void SetFocus()
        {
            txt.Focus();
            // Puts the cursor after the last character; null text gives position 0.
            txt.CursorPosition = txt.Text?.Length ?? 0;
        }
    }
}
