/*
 * A Grid overlay whose slide-up dialog hosts input views that callers supply through AddControls.
 * When credit text is set, the active input is the second child as a WalletAmountEntry; otherwise
 * it is the first child as a MaterialEntry. ShowDialog slides the panel up and focuses that input.
 * The close button clears and hides it, then CloseDialog slides the panel down and hides the grid.
 * AddControls must run first, since the casts index into stackData's children.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ValdaVex.Helpers;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DiscountControl : Grid
    {
        public string Caption { set => lblCaption.Text = value; }

        public string AvailableCredit {
            set {
                // Empty or whitespace credit hides the credit label, which switches later lookups
                // from the second child to the first.
                lblCredit.IsVisible = !string.IsNullOrWhiteSpace(value);
                lblAvailableCredits.Text = value;
            }
        }

        public DiscountControl()
        {
            InitializeComponent();

            btnClose.Clicked += (s, e) => {
                if (lblCredit.IsVisible)
                {
                    var entry = (WalletAmountEntry)stackData.Children[1];
                    entry.Text = "";
                    entry.IsVisible = false;
                }
                else
                {
                    var entry = (MaterialEntry)stackData.Children[0];
                    entry.Text = "";
                    entry.IsVisible = false;
                }
                CloseDialog();
            };
        }

        public void AddControls(List<View> views)
        {
            try
            {
                // Views are added only while the stack is empty, so a repeated call keeps the
                // first set.
                if (stackData.Children?.Count == 0)
                {
                    foreach (var view in views)
                    {
                        stackData.Children.Add(view);
                    }
                }
            }catch{}
        }

        public void FocusEntry()
        {
            try
            {
                if (lblCredit.IsVisible)
                {
                    var entry = (WalletAmountEntry)stackData.Children[1];
                    entry.IsTextFocused = true;
                }
                else
                {
                    var entry = (MaterialEntry)stackData.Children[0];
                    entry.IsTextFocused = true;
                }
            }
            catch { }
        }

        public async void ShowDialog()
        {
            try
            {
                if (!IsVisible)
                {
                    IsVisible = true;
                    IsEnabled = true;
                    // The panel starts one full height below its resting point, so the 500 ms
                    // slide begins off-screen.
                    this.dailog.TranslationY = this.dailog.Height;

                    await this.dailog.TranslateTo(0, 0, 500, Easing.Linear);
                    FocusEntry();
                }
            }catch{}
            // This runs even when the animation throws, so the overlay still ends visible and
            // enabled.
            IsVisible = true;
            IsEnabled = true;
        }

        public async void CloseDialog()
        {
            try
            {
                if (IsVisible)
                {
                    // The grid is disabled before the slide so it takes no input while closing.
                    IsEnabled = false;
                    await this.dailog.TranslateTo(0, this.dailog.Height, 500, Easing.Linear);
                }

            }
            catch { }
            IsVisible = false;
        }
    }
}
