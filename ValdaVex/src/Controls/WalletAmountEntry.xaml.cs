/*
 * Turns an inner entry `txt` and error label `lblError` into an amount input. Properties pass
 * text, placeholder and error state through to these children. A text-changed handler set up in
 * the constructor hides the error, turns a typed comma into a point, adjusts margins and undoes
 * any edit above Total. An unset or unparsable Total parses as 0, so any positive amount is
 * refused.
 */
using System;
using System.Globalization;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalletAmountEntry
    {

        public string Text
        {
            get
            {
                // Trailing spaces and points are trimmed, so "12." reads as "12", and null reads
                // as "".
                return (txt.Text ?? "").TrimEnd(new Char[] { ' ', '.' });
            }
            set
            {
                txt.Text = value;
            }
        }

        public string Total { get; set; }

        public string Placeholder
        {
            get
            {
                return txt.Placeholder;
            }

            set
            {
                txt.Placeholder = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return this.IsEnabled;
            }

            set
            {
                if (!value)
                {
                    // The "sybefenGray" entry must exist in application resources, or this lookup
                    // throws.
                    txt.TextColor = (Color)Application.Current.Resources["sybefenGray"];
                }
                else
                {
                    txt.TextColor = Color.Black;
                }

                this.IsEnabled = value;
            }
        }

        public bool IsTextFocused
        {
            set
            {
                // Focus is requested only while enabled, and is dropped only if the entry holds
                // it.
                if (value && this.IsEnabled)
                {
                    txt.Focus();
                }
                else
                {
                    if (txt.IsFocused)
                        txt.Unfocus();
                }
            }
        }

        public string ErrorText
        {
            get
            {
                return lblError.Text;
            }

            set
            {
                lblError.Text = value;
            }
        }

        public bool IsErrorVisible
        {
            get
            {
                return lblError.IsVisible;
            }

            set
            {
                lblError.IsVisible = value;
            }
        }

        public bool IsBusy
        {
            set
            {
                // The bool itself becomes the binding context for bindings inside this control.
                this.BindingContext = value;
            }
        }

        public WalletAmountEntry()
        {
            InitializeComponent();

            txt.TextChanged += (s, e) =>
            {
                lblError.IsVisible = false;

                // A comma typed after a point already exists is undone, keeping one separator.
                if (e.NewTextValue.EndsWith(",") && (e.OldTextValue ?? "").Contains("."))
                {
                    txt.Text = e.OldTextValue;
                    return;
                }
                else if (e.NewTextValue.EndsWith(","))
                {
                    // Setting Text raises TextChanged again with the point version, so the range
                    // check runs in that nested call.
                    txt.Text = e.NewTextValue.Replace(",", ".");
                    return;
                }
                else if (string.IsNullOrWhiteSpace(txt.Text))
                {
                    txt.Margin = new Thickness(-15, 0, -18, -3);
                }
                else
                {
                    txt.Margin = new Thickness(-15, 0, -14, -3);
                }

                Double entryText;
                // A failed parse leaves 0, which never exceeds the cap, and signs are rejected.
                Double.TryParse(e.NewTextValue, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture.NumberFormat, out entryText);
                Double totalDouble;
                Double.TryParse(Total, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture.NumberFormat, out totalDouble);

                // With Total "50", typing "505" gives 505 > 50, so the text reverts to "50".
                if (entryText > totalDouble)
                {
                    txt.Text = e.OldTextValue;
                }
            };
        }
    }
}
