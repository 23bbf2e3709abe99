/*
 * A Xamarin.Forms phone-number input that combines a dialing-code button, a flag image and a
 * number entry. It reformats the number as the user types and validates it when the entry loses
 * focus. The dialing code can arrive three ways: through txtTempCode, which is handed to
 * DailingCodePage when btnCode is tapped; through the Code setter; or from a picked contact's
 * number via Utils.GetDailingCode. Each path copies the code into txtCode and updates the flag.
 * Typed text is formatted with the code prepended, and the code is then stripped so txt holds only
 * the local part. Picking a contact with several numbers sets selectPhone and opens a
 * SelectionPage on txt, so the next text change resolves the code instead of reformatting.
 */
using ValdaVex.Helpers;
using ValdaVex.Models;
using FFImageLoading.Svg.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MaterialNumber : Grid
    {
        /// <summary>
        /// Set by the Code setter just before it writes txtTempCode, so that handler skips the flag
        /// lookup and focus move the setter already did, then clears the flag.
        /// </summary>
        bool Initialize;
        /// <summary>
        /// Set when a contact is picked; the next change to txt takes the code-lookup branch once
        /// and resets it.
        /// </summary>
        bool selectPhone = false;
        public MaterialNumber()
        {
            InitializeComponent();

            // Copying into txtCode happens before the Initialize check, so the visible code stays
            // in sync whether the change came from the Code setter or from DailingCodePage.
            txtTempCode.TextChanged += (s, e) =>
            {
                txtCode.Text = e.NewTextValue;

                if (Initialize)
                {
                    Initialize = false;

                    OnCodeChanged?.Invoke(s, e);
                    return;
                }

                // Shows the flag of the first country whose dial_code matches exactly; no match,
                // including while AllCountries is empty, falls back to the default image.
                img.Source = Utils.AllCountries.Where(c => c.dial_code.Equals(txtCode.Text)).Select(c => c.Flag).FirstOrDefault() ?? "defaultFlag.png";

                // After a code is picked with no number typed yet, focus jumps to the number
                // entry.
                if (string.IsNullOrWhiteSpace(txt.Text))
                {
                    txt.Focus();
                }

                OnCodeChanged?.Invoke(s, e);
            };
            lbl.Focused += (s, e) =>
            {
                txt.Focus();
            };

            txt.Unfocused += (s, e) =>
            {
                IsValid();
                OnEntryUnFocused?.Invoke(s, e);
            };

            txt.TextChanged += async (s, e) =>
            {
                // For empty text the floating placeholder label takes the hint, and the error is
                // hidden unless the field is required; the early return means OnTextChanged is not
                // raised for empty text.
                if (string.IsNullOrWhiteSpace(txt.Text))
                {
                    lbl.PlaceholderColor = Color.Transparent;
                    lblPlaceHolder.Text = lbl.Placeholder;

                    if (!Required)
                    {
                        lblError.IsVisible = false;
                    }

                    return;
                }
                else
                {
                    lblPlaceHolder.Text = "";
                    lbl.PlaceholderColor = (Color)Application.Current.Resources["sybefenGray"];
                }

                // Entered once after a contact pick: the code is resolved from the chosen number
                // and removed from it. Setting Text re-enters this handler with selectPhone false,
                // so the remaining text goes through normal formatting.
                if (selectPhone)
                {
                    selectPhone = false;

                    if (CodeEnabled)
                    {
                        var code = await Utils.GetDailingCode(txt.Text, "", Code);
                        if (!string.IsNullOrWhiteSpace(code))
                        {
                            Code = code;
                        }
                    }

                    Text = Text.Replace(Code, "");

                    return;
                }

                // The validator sees the code plus the local number. If the formatted result
                // starts with the code, only the code is removed; otherwise the first space is
                // dropped before the code is removed.
                var val = Validator.FormatNumber(txtCode.Text, txtCode.Text + txt.Text);

                if (val.StartsWith(txtCode.Text))
                {
                    val = val.Replace(txtCode.Text, "");
                }
                else
                {
                    val = val.Remove(val.IndexOf(" "), 1).Replace(txtCode.Text, "");
                }

                // Writing txt.Text runs this handler again; once formatting yields the same text,
                // the bindable property raises no further change.
                txt.Text = val.Trim();

                // Re-validates only while an error is shown, so an error clears as soon as the
                // number becomes valid, while new errors appear only on unfocus.
                if (lblError.IsVisible)
                {
                    IsValid();
                }

                OnTextChanged?.Invoke(s, e);
            };

            // The control is disabled while countries load and the picker opens, and any failure
            // is swallowed; the chosen code comes back through txtTempCode's TextChanged.
            btnCode.Clicked += async (s, e) =>
            {
                try
                {
                    IsEnabled = false;
                    lblError.IsVisible = false;

                    await Utils.GetAllCountries();

                    DailingCodePage dailingCode = new DailingCodePage(txtTempCode);

                    await Navigation.PushModalAsync(dailingCode);
                }
                catch
                {
                }
                IsEnabled = true;
            };
        }

        public bool Required { get; set; } = true;

        /// <summary>
        /// Write-only: each assignment adds another handler to txt.Completed.
        /// </summary>
        public EventHandler Completed { set { txt.Completed += value; } }

        public string Text
        {
            get { return txt.Text; }
            // Hides the error for a non-empty value; an empty value leaves the error state
            // unchanged.
            set
            {
                txt.Text = value;

                if (!string.IsNullOrWhiteSpace(value))
                {
                    lblError.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// The floating label shows the new placeholder only while the entry is empty, matching the
        /// text-changed handler.
        /// </summary>
        public string Placeholder { get { return lbl.Placeholder; } set { if (string.IsNullOrWhiteSpace(txt.Text)) { lblPlaceHolder.Text = value; } lbl.Placeholder = value; } }

        public delegate void OnCodeChangedDelegate(object sender, TextChangedEventArgs e);

        public delegate void OnTextChangedDelegate(object sender, TextChangedEventArgs e);

        public delegate void OnFocusedDelegate(object sender, FocusEventArgs e);

        public delegate void OnUnFocusedDelegate(object sender, FocusEventArgs e);

        #region Public Properties

        public OnCodeChangedDelegate OnCodeChanged { get; set; }

        public OnTextChangedDelegate OnTextChanged { get; set; }

        public OnFocusedDelegate OnEntryFocused { get; set; }

        public OnUnFocusedDelegate OnEntryUnFocused { get; set; }

        /// <summary>
        /// Write-only; false does nothing, and true focuses only when the control is enabled.
        /// </summary>
        public bool IsTextFocused { set { if (value && IsEnabled) { txt.Focus(); } } }

        public ImageSource Flag { get { return img.Source; } set { img.Source = value; } }

        public bool Enabled { get { return IsEnabled; } set { if (!value) { txt.TextColor = txtCode.TextColor = (Color)Application.Current.Resources["sybefenGray"]; } else { txt.TextColor = txtCode.TextColor = Color.Black; } IsEnabled = value; } }

        public bool CodeEnabled { get { return btnCode.IsEnabled; } set { btnCode.IsEnabled = value; } }

        public string Code
        {
            get
            {
                return txtCode.Text;
            }
            // Blank or unchanged values are ignored. Initialize is raised before txtTempCode is
            // written, so its handler only copies the code and raises OnCodeChanged.
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    if (txtCode.Text != value)
                    {
                        Initialize = true;

                        txtCode.Text = txtTempCode.Text = value;

                        img.Source = Utils.AllCountries.Where(c => c.dial_code.Equals(value)).Select(c => c.Flag).FirstOrDefault() ?? "defaultFlag.png";
                    }
                }
            }
        }

        public string ErrorText { get { return lblError.Text; } set { lblError.Text = value; } }

        public bool IsErrorVisible { get { return lblError.IsVisible; } set { lblError.IsVisible = value; } }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// A required empty field gets the required message; a non-empty invalid number gets the
        /// number message, but only while the control is visible. Otherwise the error is hidden. An
        /// exception returns false without touching the label.
        /// </summary>
        public bool IsValid()
        {
            try
            {
                bool validate = true;

                if (string.IsNullOrWhiteSpace(txt.Text) && Required)
                {
                    lblError.Text = AppResources.fieldRequired;
                    lblError.IsVisible = true;

                    validate = false;
                }
                else if (!Validator.IsValidNumber(txtCode.Text, txtCode.Text + txt.Text) && !string.IsNullOrWhiteSpace(txt.Text) && IsVisible)
                {
                    lblError.Text = AppResources.numberError;
                    lblError.IsVisible = true;

                    validate = false;
                }

                if (validate)
                {
                    lblError.IsVisible = false;
                }

                return validate;
            }
            catch { return false; }
        }

        private void Text_Focused(object sender, FocusEventArgs e)
        {
            OnEntryFocused?.Invoke(sender, e);
        }

        private async void PinkContact_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Disabling the control during the animation and the contact picker blocks
                // repeated taps; it is enabled again on every path.
                IsEnabled = false;

                await btnPickContact.ScaleTo(1.02, 250, Easing.SinIn);
                await btnPickContact.ScaleTo(1, 250, Easing.SinIn);

                var contact = await Contacts.PickContactAsync();

                if (contact != null)
                {
                    if (contact.Phones?.Count == 1)
                    {
                        var Phone = contact.Phones?.FirstOrDefault()?.PhoneNumber;

                        if (CodeEnabled)
                        {
                            var code = await Utils.GetDailingCode(Phone, "", Code);
                            if (!string.IsNullOrWhiteSpace(code))
                            {
                                Code = code;
                            }
                        }

                        Text = Phone.Replace(Code, "");

                        IsEnabled = true;

                        return;
                    }

                    // Raised before any write to txt, so the SelectionPage choice or the direct
                    // assignment below goes through the code-lookup branch.
                    selectPhone = true;

                    // Numbers are normalised against the current Code, and Distinct collapses
                    // duplicates; two entries for the same number therefore skip the selection
                    // page.
                    var list = contact.Phones.Select(p => Validator.GetNumber(Code, p.PhoneNumber)).Distinct().ToList();

                    if (list?.Count > 1)
                    {
                        // The page receives txt and writes the chosen number into it, which
                        // triggers the selectPhone branch.
                        SelectionPage page = new SelectionPage(txt, new Label());

                        page.Items = list.Select(p => new DataItem { id = p, name = p }).ToList();

                        await Task.Delay(100);

                        await Navigation.PushModalAsync(page);
                    }
                    else
                    {
                        txt.Text = list.FirstOrDefault() ?? "";
                    }
                }
            }
            catch { }

            // Re-enabled after a cancelled pick, after the selection page is pushed, or after a
            // swallowed exception.
            IsEnabled = true;
        }

        #endregion Public Methods
    }
}
