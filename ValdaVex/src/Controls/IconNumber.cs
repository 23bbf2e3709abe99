/*
 * A phone number input that pairs a dialing code with a number entry, a floating placeholder and
 * an error label. Picking a code opens DailingCodePage with the hidden txtTempCode; changes to
 * that entry are copied into txtCode, move focus to an empty number field and raise OnCodeChanged.
 * Setting Code from outside raises the Initialize flag so that the echoed change is silent. Each
 * edit to the number is reformatted together with the current code. Validation runs when the entry
 * loses focus, and again on edits while an error is showing.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp.Views.Forms;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IconNumber : Grid
    {
        public delegate void OnCodeChangedDelegate(object sender, TextChangedEventArgs e);
        public OnCodeChangedDelegate OnCodeChanged { set; get; }


        public delegate void OnFocusedDelegate(object sender, FocusEventArgs e);
        public OnFocusedDelegate OnEntryFocused { set; get; }

        public delegate void OnUnFocusedDelegate(object sender, FocusEventArgs e);
        public OnUnFocusedDelegate OnEntryUnFocused { set; get; }

        public IconNumber()
        {
            InitializeComponent();

            Required = true;

            // txtTempCode carries the code chosen in DailingCodePage, and txtCode always mirrors
            // it, even when the change is suppressed below.
            txtTempCode.TextChanged += (s, e) =>
            {
                txtCode.Text = e.NewTextValue;
                // Initialize is set only by the Code setter, so a code assigned in code does not
                // steal focus or raise OnCodeChanged; the flag clears on the first change it
                // swallows.
                if (Initialize)
                {
                    Initialize = false;
                    return;
                }
                if (string.IsNullOrWhiteSpace(txt.Text))
                {
                    txt.Focus();
                }
                OnCodeChanged?.Invoke(s, e);
            };
        }
        private bool Initialize;
        public bool Required { set; get; }

        /// <summary>
        /// This property is write-only, and each assignment adds another handler to txt.Completed
        /// without removing the earlier ones.
        /// </summary>
        public EventHandler Completed
        {
            set
            {
                txt.Completed += value;
            }
        }

        /// <summary>
        /// Assigning false does nothing, and assigning true focuses the entry only while the
        /// control is enabled.
        /// </summary>
        public bool IsTextFocused
        {
            set
            {
                if (value && IsEnabled)
                {
                    txt.Focus();
                }
            }
        }

        public string Code
        {
            get
            {
                return txtCode.Text;
            }
            set
            {
                if (txtCode.Text != value)
                {
                    Initialize = true;
                    // In the chained assignment txtTempCode is set first, so its TextChanged
                    // handler runs while Initialize is already true.
                    txtCode.Text = txtTempCode.Text = value;
                }
            }
        }

        public string Text
        {
            set
            {
                txt.Text = value;
            }
            get
            {
                return txt.Text;
            }
        }
        public ImageSource Image
        {
            set
            {
                img.Source = value;
            }
            get
            {
                return img.Source;
            }
        }

        /// <summary>
        /// The text goes to the entry's own placeholder and to a separate label, which
        /// Number_TextChanged clears once a number is typed.
        /// </summary>
        public string PlaceHolder
        {
            set
            {
                lbl.Placeholder = value;
                lblPlaceHolder.Text = value;
            }
            get
            {
                return lbl.Placeholder;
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

        private void Text_UnFocused(object sender, FocusEventArgs e)
        {
            IsValid();
            if (OnEntryUnFocused != null)
                OnEntryUnFocused(sender, e);
        }

        /// <summary>
        /// Returns false and keeps any exception away from the caller, leaving the error label as
        /// it was.
        /// </summary>
        public bool IsValid()
        {
            try
            {
                var isValid = true;
                // The required check comes first. The format check only runs when there is text
                // and the control is visible, so an empty optional field is valid. The label is
                // hidden only when both checks pass.
                if (string.IsNullOrWhiteSpace(txt.Text) && Required)
                {
                    lblError.Text = AppResources.fieldRequired;
                    lblError.IsVisible = true;
                    isValid = false;
                }
                else if (!Helpers.Validator.IsValidNumber(txtCode.Text, txtCode.Text + txt.Text) && !string.IsNullOrWhiteSpace(txt.Text) && IsVisible)
                {
                    lblError.Text = AppResources.numberError;
                    lblError.IsVisible = true;
                    isValid = false;
                }
                if (isValid)
                {
                    lblError.IsVisible = false;
                }
                return isValid;
            }
            catch
            {
                return false;
            }
        }

        private void Number_TextChanged(object sender, TextChangedEventArgs e)
        {
            // With an empty field the placeholder label comes back, and an optional field also
            // drops any error shown.
            if (string.IsNullOrWhiteSpace(txt.Text))
            {
                lbl.PlaceholderColor = (Color)Application.Current.Resources["sybefenBg"];
                lblPlaceHolder.Text = lbl.Placeholder;
                if (!Required)
                {
                    lblError.IsVisible = false;
                    return;
                }
            }
            else
            {
                lblPlaceHolder.Text = "";
                lbl.PlaceholderColor = (Color)Application.Current.Resources["sybefenGray"];
                // FormatNumber gets the full number with the code prefix, and the code is then
                // removed again. For example, with code "+1", a result of "+1 555 1234" becomes
                // "555 1234" after Replace and Trim.
                var txtNumber = Helpers.Validator.FormatNumber(txtCode.Text, txtCode.Text + txt.Text);

                if (txtNumber.StartsWith(txtCode.Text))
                {
                    txtNumber = txtNumber.Replace(txtCode.Text, "");
                }
                else
                {
                    // When the result does not begin with the code, its first space is removed
                    // before the code is stripped.
                    txtNumber = txtNumber.Remove(txtNumber.IndexOf(" "), 1).Replace(txtCode.Text, "");
                }

                txt.Text = txtNumber.Trim();
                // Errors are cleared while typing once shown, but a new error only appears when
                // the entry loses focus.
                if (lblError.IsVisible)
                    IsValid();
            }
        }
        void Text_Focused(object sender, FocusEventArgs e)
        {
            OnEntryFocused?.Invoke(sender, e);
        }
        
        async void Code_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The control stays disabled while countries load and the modal is pushed, which
                // blocks repeated taps. Failures are swallowed, and the control is re-enabled in
                // either case.
                IsEnabled = false;
                lblError.IsVisible = false;
                await Helpers.Utils.GetAllCountries();
                var page = new DailingCodePage(txtTempCode);
                await Navigation.PushModalAsync(page);
            }
            catch { }
            IsEnabled = true;
        }
        /// <summary>
        /// A tap anywhere on the grid focuses the number entry.
        /// </summary>
        private void Grid_Tapped(object sender, EventArgs e)
        {
            if (!txt.IsFocused)
            {
                txt.Focus();
            }
        }
    }
}
