/*
 * A Grid-based input control that wraps an entry (txt), an icon (img) and an error label
 * (lblError), and exposes their properties directly. The focus, unfocus and text-change handlers
 * forward to optional delegate properties after doing their own work. Losing focus always runs
 * validation, while typing re-validates only when an error is already showing. IsValid reports an
 * empty required field, or a bad email when the placeholder contains the email resource text.
 */
using ValdaVex.Helpers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IconEntry : Grid
    {
        public delegate void OnFocusedDelegate(object sender, FocusEventArgs e);

        public delegate void OnTextChangedDelegate(object sender, FocusEventArgs e);

        public delegate void OnUnFocusedDelegate(object sender, FocusEventArgs e);

        public OnTextChangedDelegate OnTextChanged { get; set; }

        public OnFocusedDelegate OnEntryFocused { get; set; }

        public OnUnFocusedDelegate OnEntryUnFocused { get; set; }

        public bool Required { get; set; }

        public EventHandler Completed
        {
            // Each assignment adds another handler to the entry's event. With no getter, handlers
            // can't be read or removed through this property.
            set { txt.Completed += value; }
        }

        public bool IsTextFocused
        {
            set
            {
                // Setting false does nothing. Focus is requested only for true and only while the
                // control is enabled.
                if (value && IsEnabled)
                    txt.Focus();
            }
        }

        public Keyboard Keyboard
        {
            get { return txt.Keyboard; }
            set { txt.Keyboard = value; }
        }

        public string Text
        {
            get { return txt.Text; }
            set { txt.Text = value; }
        }

        public ImageSource Image
        {
            get { return img.Source; }
            set { img.Source = value; }
        }

        public string PlaceHolder
        {
            get { return txt.Placeholder; }
            set { txt.Placeholder = value; }
        }

        public string ErrorText
        {
            get { return lblError.Text; }
            set { lblError.Text = value; }
        }

        public bool IsErrorVisible
        {
            get { return lblError.IsVisible; }
            set { lblError.IsVisible = value; }
        }

        public IconEntry()
        {
            InitializeComponent();
            // Because Required defaults to true, an empty field fails IsValid unless a consumer
            // turns it off.
            Required = true;
        }

        void Text_UnFocused(object sender, FocusEventArgs e)
        {
            IsValid();

            OnEntryUnFocused?.Invoke(sender, e);
        }

        void Entry_TextChanged(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txt.Text))
            {
                txt.Margin = new Thickness(-5, 0, -18, -3);
            }
            else
            {
                txt.Margin = new Thickness(-5, 0, -14, -3);
            }

            // Re-validating only while the label is visible clears the message as soon as the
            // input becomes valid, without flagging errors before the first unfocus.
            if (lblError.IsVisible)
            {
                IsValid();
            }

            OnTextChanged?.Invoke(sender, e);
        }

        public bool IsValid()
        {
            var isValid = true;
            if (string.IsNullOrWhiteSpace(txt.Text) && Required)
            {
                lblError.Text = AppResources.fieldRequired;
                lblError.IsVisible = true;
                isValid = false;
            }
            else if (txt.Placeholder != null && txt.Placeholder.Contains(AppResources.email))
            {
                // Empty text passes this branch, and a hidden control is never flagged.
                if (!Validator.IsValidEmail(txt.Text) && !string.IsNullOrWhiteSpace(txt.Text) &&
                    IsVisible)
                {
                    lblError.Text = AppResources.emailError;
                    lblError.IsVisible = true;
                    isValid = false;
                }
            }
            else
            {
                // This assigns the label its own current text, so the message is unchanged.
                lblError.Text = ErrorText;
            }

            // Hides the label on any valid result, including when the email branch finds no error.
            if (isValid)
            {
                lblError.IsVisible = false;
            }

            return isValid;
        }

        void Text_Focused(object sender, FocusEventArgs e)
        {
            OnEntryFocused?.Invoke(sender, e);
        }
    }
}
