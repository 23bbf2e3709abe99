/*
 * Wraps a text input and an error label into a message field that trims its text and validates it
 * on demand. IsValid shows either the required-field or the length error, and hides the label on
 * success. Once an error is showing, each text change re-runs IsValid, so the label clears as soon
 * as the input becomes valid.
 */
using ValdaVex.Helpers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageEditor : StackLayout
    {
        public MessageEditor()
        {
            InitializeComponent();
            // Re-validates only while an error is visible, so no error appears before the first
            // explicit IsValid call.
            txt.TextChanged += (s, e) =>
            {
                if (lblError.IsVisible)
                    IsValid();
            };
        }

        public string Text
        {
            get { return txt.Text?.Trim(); }
            set { txt.Text = value; }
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
        public string Placeholder
        {
            get { return txt.Placeholder; }
            set { txt.Placeholder = value; }

        }
        public bool IsTextFocused
        {
            set
            {
                if (value && IsEnabled)
                    txt.Focus();
            }
        }
        public bool IsValid()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(txt.Text))
                {
                    lblError.Text = AppResources.fieldRequired;
                    lblError.IsVisible = true;
                    return false;
                }
                else if (Text.Length < 5 || Text.Length > 300)
                {
                    lblError.Text = AppResources.messageError;
                    lblError.IsVisible = true;
                    return false;
                }
                lblError.IsVisible = false;
                return true;
            }
            catch{ }
            return false;
        }
    }
}
