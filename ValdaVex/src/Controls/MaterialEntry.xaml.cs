/*
 * A Grid-based input control that wraps an entry (txt) and an error label (lblError), passing the
 * entry's text, placeholder, keyboard and colour through as properties. IsValid shows or hides the
 * error label. Text_UnFocused runs it before the caller's delegate, and Entry_TextChanged runs it
 * again only while an error is showing, so an error clears as soon as the input becomes valid.
 * Callers receive focus and text events through delegate properties, which run after the control's
 * own handling.
 */
using System;
using System.Text.RegularExpressions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MaterialEntry : Grid
    {
        public bool Required { get; set; } = true;
        public MaterialEntry()
        {
            InitializeComponent();
            this.Required = true;
            // IsBusy later overwrites this boolean binding context.
            this.BindingContext = false;
        }

        public bool IgnoreSpaces {get;set;}
        public string RegexString { get; set; }
        public string RegexError { get; set; }

        public delegate void OnTextChangedDelegate(object sender, TextChangedEventArgs e);
        public OnTextChangedDelegate OnTextChanged { get; set; }

        public delegate void OnUnfocusedDelegate(object sender, FocusEventArgs e);
        public OnUnfocusedDelegate OnUnFocused { get; set; }

        public delegate void OnfocusedDelegate(object sender, FocusEventArgs e);
        public OnfocusedDelegate OnFocused { get; set; }

        /// <summary>
        /// This is write-only, and each assignment adds another handler to txt.Completed without
        /// removing earlier ones.
        /// </summary>
        public EventHandler Completed { set { txt.Completed += value; } }

        public Keyboard Keyboard { get => txt.Keyboard; set => txt.Keyboard = value; }

        public String Text
        {
            // A null entry text reads as an empty string, and both directions trim surrounding
            // whitespace.
            get => (txt.Text ?? "").Trim();
            set => txt.Text = value.Trim();
        }
        public bool Enabled
        {
            get => this.IsEnabled;
            set
            {
                // Disabling greys the text with the sybefenGray resource, and enabling restores
                // black, before IsEnabled changes.
                if (!value)
                {
                    txt.TextColor = (Color)Application.Current.Resources["sybefenGray"];
                }
                else
                {
                    txt.TextColor = Color.Black;
                }
                this.IsEnabled = value;
            }
        }
        public String Placeholder
        {
            get => txt.Placeholder;
            set => txt.Placeholder = value;
        }
        public String ErrorText
        {
            get => lblError.Text;
            set => lblError.Text = value;
        }
        public bool IsErrorVisible
        {
            get => lblError.IsVisible;
            set
            {
                lblError.IsVisible = value;
            }
        }
        public bool IsTextFocused
        {
            set
            {
                // True focuses the entry only when the control is enabled. False, or true while
                // disabled, unfocuses it if it currently has focus.
                if (value && this.IsEnabled)
                {
                    txt.Focus();
                }
                else if (txt.IsFocused)
                {
                    txt.Unfocus();
                }
            }
        }
        void Text_Focused(object sender, FocusEventArgs e)
        {
            OnFocused?.Invoke(sender, e);
        }
        void Text_UnFocused(object sender, FocusEventArgs e)
        {
            this.IsValid();
            OnUnFocused?.Invoke(sender, e);
        }
        void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The right margin is -18 when the text is blank and -14 otherwise.
            if (string.IsNullOrWhiteSpace(txt.Text))
            {
                this.txt.Margin = new Thickness(-15, 0, -18, -3);
            }
            else
            {
                this.txt.Margin = new Thickness(-15, 0, -14, -3);
            }
            // Revalidating only while an error is visible avoids showing errors as the user first
            // types.
            if(lblError.IsVisible)
                IsValid();
            OnTextChanged?.Invoke(sender, e);
        }
        
        /// <summary>
        /// A disabled control counts as valid and its error is hidden. The checks run in order:
        /// required, then regex, then email. The email check is reached only when RegexString or
        /// the text is blank, and any exception is swallowed, returning the current flag. For
        /// example, with Required set and text "  ", the required message is shown and the result
        /// is false.
        /// </summary>
        public bool IsValid()
        {
            bool valid = true;
            try
            {
                if (Enabled)
                {
                    if (String.IsNullOrWhiteSpace(txt.Text) && Required)
                    {
                        lblError.Text = AppResources.fieldRequired;
                        lblError.IsVisible = true;
                        valid = false;
                    }
                    else if (!String.IsNullOrWhiteSpace(RegexString) && !String.IsNullOrWhiteSpace(txt.Text))
                    {
                        Regex regex = new Regex(RegexString);
                        // With IgnoreSpaces, "12 34" is matched as "1234".
                        if (!regex.IsMatch(IgnoreSpaces ? txt.Text.Replace(" ","") : txt.Text))
                        {
                            // When the placeholder contains the fiscal resource text, the fiscal
                            // message replaces the regex message plus RegexError.
                            if (this.txt.Placeholder == null || !this.txt.Placeholder.Contains(AppResources.fiscal))
                            {
                                lblError.Text = AppResources.regexError + RegexError;
                            }
                            else
                            {
                                this.lblError.Text = AppResources.fiscalError;
                            }
                            lblError.IsVisible = true;
                            return false;
                        }
                    }
                    else if (this.txt.Placeholder.Contains(AppResources.email) && !Helpers.Validator.IsValidEmail(this.txt.Text) && !String.IsNullOrWhiteSpace(this.txt.Text) && this.IsVisible)
                    {
                        lblError.Text = AppResources.emailError;
                        lblError.IsVisible = true;
                        valid = false;
                    }
                }
                // Reached on every passing path, so a stale error label is hidden.
                if (valid)
                {
                    lblError.IsVisible = false;
                }
            }
            catch
            {

            }
            return valid;
        }
        /// <summary>
        /// A hidden control always counts as equal, and any exception gives false. Spaces are
        /// stripped only from the trimmed Text, not from oldVal, so with IgnoreSpaces, oldVal "ab"
        /// matches Text "a b" but oldVal "a b" does not.
        /// </summary>
        public bool IsEqual(String oldVal)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(oldVal))
                {
                    // A null or blank old value compares as an empty string.
                    oldVal = "";
                }
                if (!this.IsVisible || oldVal.Equals(IgnoreSpaces ? this.Text.Replace(" ", "") : this.Text))
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }
        public bool IsBusy { set {
                // This is write-only, and the flag replaces the binding context.
                this.BindingContext = value;
            } }
    }
}
