/*
 * A Xamarin.Forms grid control that lets the user pick a device contact and records its name parts
 * and one phone number, split into a dialing code and the remaining digits. A contact with exactly
 * one phone entry is handled directly in the click handler. Otherwise the numbers are normalized
 * and de-duplicated, and the result ends up in a hidden Entry: several numbers go to a modal
 * SelectionPage that is given that Entry, and a single one is written into it directly. The
 * Entry's TextChanged handler then splits the code off and raises OnSelectionChanged. Code starts
 * as "+44" and is passed to every dialing-code lookup.
 */
using ValdaVex.Helpers;
using ValdaVex.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PickContactButton : Grid
    {
        public delegate void OnSelectionChangedDelegate(object sender, EventArgs e);
        public OnSelectionChangedDelegate OnSelectionChanged { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public string Phone { get; set; }
        public string Code { get; set; } = "+44";

        /// <summary>
        /// Never added to the layout; it only carries the chosen number so that its TextChanged
        /// handler does the split and the notification.
        /// </summary>
        Entry txtPhone = new Entry();

        public bool IsSmall
        {
            // Reads only lbl, so the getter matches the last value set as long as nothing else
            // toggles lbl.
            get => !lbl.IsVisible;
            set
            {
                btn.IsVisible = value;
                lbl.IsVisible = !value;

                if (value)
                {
                    stackData.HorizontalOptions = LayoutOptions.Center;
                    stackData.Margin = 0;
                    Margin = new Thickness(0, 10, 20, 10);
                }
                else
                {
                    stackData.HorizontalOptions = LayoutOptions.FillAndExpand;
                    stackData.Margin = new Thickness(0, 0, 10, 0);
                    Margin = new Thickness(20, 10);
                }
            }
        }

        public PickContactButton()
        {
            InitializeComponent();
            txtPhone.TextChanged += async (s, e) =>
            {
                Phone = txtPhone.Text;
                var code = await Utils.GetDailingCode(Phone, "", Code);
                if (!string.IsNullOrWhiteSpace(code))
                {
                    Code = code;
                    // Replace removes every occurrence of the code, e.g. "+447700900123" with
                    // "+44" becomes "7700900123".
                    Phone = Phone.Replace(Code, "");
                }
                // Raised even when no code was found and Phone keeps its full text.
                OnSelectionChanged?.Invoke(s, e);
            };
        }

        private async void btn_Clicked(object sender, EventArgs e)
        {
            try
            {
                IsEnabled = false;
                var contact = await Xamarin.Essentials.Contacts.PickContactAsync();
                if (contact != null)
                {
                    FirstName = contact.GivenName;
                    LastName = contact.FamilyName;
                    MiddleName = contact.MiddleName;
                    if (contact.Phones?.Count == 1)
                    {
                        Phone = contact.Phones?.FirstOrDefault()?.PhoneNumber;
                        var code = await Utils.GetDailingCode(Phone, "", Code);
                        if (!string.IsNullOrWhiteSpace(code))
                        {
                            Code = code;
                            Phone = Phone.Replace(Code, "");
                        }
                        OnSelectionChanged?.Invoke(sender, e);
                        return;
                    }
                    // After normalization, entries that yield the same number collapse into one,
                    // so a contact with two such entries takes the single-number branch below.
                    var phones = contact.Phones.Select(p => Validator.GetNumber(Code, p.PhoneNumber)).Distinct().ToList();
                    if (phones?.Count > 1)
                    {
                        var page = new SelectionPage(txtPhone, new Label())
                        {
                            Items = phones.Select(p => new DataItem { id = p, name = p }).ToList(),
                        };
                        await Task.Delay(100);
                        await Navigation.PushModalAsync(page);
                        return;
                    }
                    else
                    {
                        // Setting Text sends the number through the TextChanged handler, which
                        // does the code split and raises OnSelectionChanged.
                        txtPhone.Text = phones.FirstOrDefault() ?? "";
                    }
                }
            }
            catch { }
            finally
            {
                // Runs on the early returns and after any swallowed exception, so the control is
                // always re-enabled.
                IsEnabled = true;
            }
        }
    }
}
