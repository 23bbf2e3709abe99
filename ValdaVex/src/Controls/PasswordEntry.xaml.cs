/*
 * Wraps a password entry (txt) with a mirror field (lbl), an icon, a show/hide toggle and an error
 * label into one control. Focusing shows "." in lbl, and unfocusing copies the typed text back
 * into it and re-checks the field. The Validate flag picks between full password rules (IsValid)
 * and a plain required check (IsFilled). Once an error is visible, each text change re-runs the
 * same check, so the message clears or updates as the user types.
 */
using ValdaVex.Helpers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PasswordEntry : Grid
    {
        public PasswordEntry()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setter only: each assignment subscribes one more handler to txt.Completed, and this
        /// property offers no way to remove one.
        /// </summary>
        public EventHandler Completed
        {
            set => txt.Completed += value;
        }

        public Keyboard Keyboard
        {
            get => txt.Keyboard;
            set => txt.Keyboard = value;
        }

        public ImageSource Image
        {
            get => img.Source;
            set => img.Source = value;
        }

        public string Text
        {
            get => txt.Text;
            // Writes one value to both txt and lbl, so lbl matches without waiting for a focus
            // change.
            set => lbl.Text = txt.Text = value;
        }

        public string PlaceHolder
        {
            get => lbl.Placeholder;
            set => lbl.Placeholder = value;
        }

        public string ErrorText
        {
            get => lblError.Text;
            set => lblError.Text = value;
        }

        public bool IsErrorVisible
        {
            get => lblError.IsVisible;
            set => lblError.IsVisible = value;
        }
        public bool IsTextFocused
        {
            set
            {
                // Focus is requested only for true on an enabled control; false does not remove
                // focus.
                if (value && IsEnabled)
                    txt.Focus();
            }
        }
        private void Text_UnFocused(object sender, FocusEventArgs e)
        {
            lbl.Text = txt.Text;
            if (Validate)
                IsValid();
            else
                IsFilled();
        }

        private void Text_Focused(object sender, FocusEventArgs e)
        {
            lbl.Text = ".";
        }

        private void ShowPass_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Flips the entry between masked and plain text and swaps icon, colour and caption
                // to match; any exception here is swallowed.
                if (txt.IsPassword)
                {
                    imgEye.Source = "hidePass.png";
                    lblEye.TextColor = (Color)Application.Current.Resources["sybefenBlue"];
                    lblEye.Text = AppResources.hide;
                    txt.IsPassword = false;
                }
                else
                {
                    imgEye.Source = "passEye.png";
                    lblEye.TextColor = (Color)Application.Current.Resources["sybefenGray"];
                    lblEye.Text = AppResources.show;
                    txt.IsPassword = true;
                }
            }
            catch { }

        }

        private void Text_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The right margin of lbl is -18 when the text is blank and -14 otherwise.
            if (string.IsNullOrWhiteSpace(txt.Text))
                lbl.Margin = new Thickness(-5, 0, -18, -3);
            else
                lbl.Margin = new Thickness(-5, 0, -14, -3);

            // Checks run only while an error is shown, so no message appears before the first
            // unfocus.
            if (lblError.IsVisible)
                if (Validate)
                    IsValid();
                else
                    IsFilled();
        }

        public bool IsFilled()
        {
            bool res = true;
            if (string.IsNullOrWhiteSpace(txt.Text))
            {
                lblError.Text = AppResources.fieldRequired;
                lblError.IsVisible = true;
                res = false;
            }

            if (res)
                lblError.IsVisible = false;

            return res;
        }

        public bool IsValid()
        {
            // The required message applies only while the control is visible; a hidden blank field
            // skips both checks and returns true.
            if (string.IsNullOrWhiteSpace(txt.Text) && this.IsVisible)
            {
                lblError.Text = AppResources.fieldRequired;
                lblError.IsVisible = true;
                return false;
            }

            if (!Validator.IsValidPassword(txt.Text) && !string.IsNullOrWhiteSpace(txt.Text))
            {
                lblError.Text = AppResources.passwordError;
                lblError.IsVisible = true;
                return false;
            }

            lblError.IsVisible = false;
            return true;
        }

        private void Grid_Tapped(object sender, EventArgs e)
        {
            if (txt.IsFocused == false)
                txt.Focus();
        }
        public bool Validate { get; set; } = true;
    }
}
