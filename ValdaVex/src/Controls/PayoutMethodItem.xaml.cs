/*
 * A selectable payout-method tile. Assigning a data item stores its id, splits its name (or the
 * id) into a main and a secondary label, and picks an icon from keywords in the id. Setting
 * IsChecked recolors the icon, both labels and the button border between the unchecked and checked
 * looks.
 */
using ValdaVex.Models;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PayoutMethodItem : Grid
    {
        bool isChecked;

        public PayoutMethodItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only; each assignment adds another handler to the inner button instead of
        /// replacing the previous one.
        /// </summary>
        public System.EventHandler OnClicked { set => btn.Clicked += value; }

        void CheckChanged()
        {
            // Unchecked maps the icon's accent color to gray, and checked maps it back, so the two
            // branches are mirror swaps.
            if (!IsChecked)
            {
                img.ReplaceStringMap = new Dictionary<string, string>()
                {
                     { "#34a853", "#C0C0C0" }
                };
                txt.TextColor = txtSub.TextColor = btn.BorderColor = (Color)Application.Current.Resources["sybefenGray"];
            }
            else
            {
                img.ReplaceStringMap = new Dictionary<string, string>()
                {
                     { "#C0C0C0", "#34a853" }
                };
                btn.BorderColor = (Color)Application.Current.Resources["sybefenBlue"];
                txtSub.TextColor = txt.TextColor = Color.Black;
            }
        }

        public bool IsChecked
        {
            set
            {
                isChecked = value;
                // The recolor runs on every set, even when the value is unchanged.
                CheckChanged();
            }
            get => isChecked;
        }

        public string Text { set; get; }

        public string DisplayText
        {
            set
            {
                try
                {
                    // Appending a space guarantees two parts, so split[1] always exists. For
                    // example, "Bank Transfer" gives "Bank" and "Transfer ", while "Cash" gives
                    // "Cash" and "", and the empty part becomes a single space.
                    string[] split = (value + " ").Split(new char[] { ' ' }, 2);
                    txt.Text = split[0];
                    txtSub.Text = string.IsNullOrWhiteSpace(split[1].Trim()) ? " " : split[1].Trim();
                }
                catch { }
            }
        }

        public DataItem Item
        {
            set
            {
                Text = value.id;
                if(!string.IsNullOrWhiteSpace(value.name))
                {
                    DisplayText = value.name;
                }
                else
                {
                    DisplayText = value.id;
                }

                // This resets the icon to the unchecked mapping whatever IsChecked currently
                // holds.
                img.ReplaceStringMap = new Dictionary<string, string>()
                {
                    { "#34a853", "#C0C0C0" }
                };
                // The match is case-insensitive, and the first keyword that matches wins, so an id
                // like "bank_wallet" gets the wallet icon.
                if (Text.ToLower().Contains("wallet"))
                {
                    img.Source = "wallet.svg";
                }
                else if (Text.ToLower().Contains("bank"))
                {
                    img.Source = "bank.svg";
                }
                else if (Text.ToLower().Contains("bill"))
                {
                    img.Source = "bill.svg";
                }
                else if (Text.ToLower().Contains("topup"))
                {
                    img.Source = "topup.svg";
                }
                else
                {
                    img.Source = "cash.svg";
                }
            }
        }
    }
}
