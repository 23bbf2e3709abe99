/*
 * A form field that shows one chosen entry from a list of DataItem records and opens a modal
 * picker page to change it. The chosen name lives in the txt entry and its id in the lblId label.
 * Most picker pages receive those two controls and write into them; txt's TextChanged handler then
 * refreshes the flag or icon, hides the error label and raises OnSelectionChanged. Type decides
 * which picker ShowPopup opens, and ItemsList should be set before Text, since Text looks its
 * value up there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValdaVex.Helpers;
using ValdaVex.Models;
using Diacritics.Extensions;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MaterialDropdown : Grid
    {
        public delegate void OnClickedDelegate(object sender, EventArgs e);
        /// <summary>
        /// Raised by ShowPopup, with null sender and arguments, only when ItemsList is null; no
        /// picker opens in that case.
        /// </summary>
        public OnClickedDelegate OnClicked { get; set; }
        public delegate void OnSelectionChangedDelegate(object sender, EventArgs e);
        /// <summary>
        /// Raised from the TextChanged handler whenever the new text is not blank, passing the
        /// entry and its TextChangedEventArgs; clearing the text does not raise it.
        /// </summary>
        public OnSelectionChangedDelegate OnSelectionChanged { get; set; }
        /// <summary>
        /// Heading passed to the type 3 picker for its recent section; defaults to a localized
        /// resource string.
        /// </summary>
        public string RecentLbl { get; set; } = AppResources.topCountires;

        public MaterialDropdown()
        {
            InitializeComponent();
            // Every text change, including ones written by pickers or by the Text setter, is
            // mirrored into lbl and clears the icon before an image is chosen again.
            txt.TextChanged += async (s, e) =>
             {
                 try
                 {
                     lbl.Text = e.NewTextValue;
                     imgIcon.Source = null;
                     imgIcon.IsVisible = false;
                     if (!string.IsNullOrWhiteSpace(txt.Text))
                     {
                         lblError.IsVisible = false;
                         // Finds the item by the id currently in lblId, so the id must be written
                         // before the name; the Text setter and the type 5 callback keep that
                         // order.
                         var selectedItem = ItemsList.Where(i => i.id == SelectedValue).FirstOrDefault();
                         if (type == 1 || type == 3)
                         {
                             // The default flag shows while the country list loads, and stays as
                             // the fallback when no country name equals the new text exactly.
                             img.Source = "defaultFlag.png";
                             var countries = await Utils.GetAllCountries();
                             img.Source = countries.Where(c => c.name.Equals(e.NewTextValue)).Select(c => c.Flag).FirstOrDefault() ?? "defaultFlag.png";
                         }
                         else if (!string.IsNullOrWhiteSpace(selectedItem?.icon))
                         {
                             imgIcon.IsVisible = true;
                             imgIcon.Source = selectedItem?.icon;
                         }
                         // Keeps the arrow hidden when only one item exists, as the ItemsList
                         // setter does.
                         if (items.Count == 1)
                         {
                             imgArrow.IsVisible = false;
                         }
                         OnSelectionChanged?.Invoke(s, e);
                     }
                 }
                 catch { }
             };
            btn.Clicked += (s, e) =>
             {
                 ShowPopup();
             };
        }

        /// <summary>
        /// IsEnabled is switched off while a picker is built and pushed, then back on after the
        /// push returns or an exception is swallowed, so a second tap can't start another push
        /// meanwhile.
        /// </summary>
        public async void ShowPopup()
        {
            try
            {
                IsEnabled = false;
                if (ItemsList == null)
                {
                    OnClicked?.Invoke(null, null);
                }
                else if (ItemsList.Count > 1 || string.IsNullOrWhiteSpace(this.Text))
                {
                    if (Type == 1)
                    {
                        var countries = await Utils.GetAllCountries();
                        var popup = new CountryDropdown(txt, lblId);
                        popup.PageTitle = this.Placeholder;
                        // Only names are passed; the page writes the choice back into txt and
                        // lblId.
                        popup.Items = ItemsList.Select(c => c.name).ToList();
                        await Navigation.PushModalAsync(popup);
                    }
                    else if (Type == 2)
                    {
                        List<MultipleSelection> selectitems = new List<MultipleSelection>();
                        foreach (var item in ItemsList)
                        {
                            var selectItem = new MultipleSelection { Name = item.name };
                            // An item counts as already chosen when its name occurs anywhere in
                            // the current text, e.g. name "Red" with text "Red, Blue".
                            if (txt.Text != null && txt.Text.Contains(item.name))
                            {
                                selectItem.Image = "check.svg";
                            }

                            selectitems.Add(selectItem);
                        }

                        var popup = new MultipleSelect(txt);
                        popup.PageTitle = this.Placeholder;
                        popup.Items = selectitems;
                        await Navigation.PushModalAsync(popup);
                    }
                    else if (type == 3)
                    {
                        var countries = await Utils.GetAllCountries();
                        var popup = new RecentlyCountryDropdown(txt, lblId);
                        popup.PageTitle = this.Placeholder;

                        var recentList = new List<Country>();
                        // Each recent entry is replaced by the full Country record with the exact
                        // same name; entries without a match are dropped and RecentList order is
                        // kept.
                        foreach (var item in RecentList)
                        {
                            var recentItem = countries.Where(c => c.name == item.name).FirstOrDefault();
                            if (recentItem != null)
                            {
                                recentList.Add(recentItem);
                            }
                        }
                        popup.Recent = recentList;
                        // Countries whose name appears in ItemsList, in the order of the full
                        // country list rather than ItemsList.
                        popup.All = countries.Where(c => ItemsList.Select(r => r.name).Contains(c.name)).ToList();
                        popup.RecentLbl = RecentLbl;
                        popup.InitializeData();
                        await Navigation.PushModalAsync(popup);
                    }                   
                    else if (type == 4)
                    {
                        var popup = new GroupSelectionPage(txt, lblId);
                        popup.Items = ItemsList;
                        await Navigation.PushModalAsync(popup);
                    }

                    else if (type==5)
                    {
                        // One heading per distinct group, with id "grouping" and an icon from the
                        // lowercased name with spaces removed, e.g. "Home Care" gives
                        // "homecare.svg", sorted by name.
                        List<DataItem> items = ItemsList.Select(i => i.group).Distinct().Select(i => new DataItem
                        {
                            id = "grouping",
                            name = i,
                            icon = i.ToLower().Replace(" ", "") + ".svg"
                        }).OrderBy(g => g.name).ToList();

                        // With a single group the heading level is skipped and the full item list
                        // is shown directly.
                        if (items.Count == 1)
                        {
                            items = ItemsList;
                        }

                        var popup = new SelectionDailog();
                        popup.ItemsList = items;
                        popup.subList = ItemsList;

                        // Writes the id before the name so the TextChanged handler finds the new
                        // item by id.
                        popup.OnSelectionChanged = (item) =>
                        {
                            lblId.Text = item.id;
                            txt.Text = item.name;
                        };
                        popup.PageTitle = this.Placeholder;
                        await Navigation.PushModalAsync(popup);
                    }
                    else
                    {
                        var popup = new SelectionPage(txt, lblId);
                        popup.Items = ItemsList;
                        await Navigation.PushModalAsync(popup);
                    }
                }
            }
            catch { }

            IsEnabled = true;
        }

        public List<string> SelectedItems
        {
            get
            {
                // Uses the same substring rule as the type 2 picker; null when ItemsList is null.
                return ItemsList?.Where(i => txt.Text != null && txt.Text.Contains(i.name)).Select(i => i.name).ToList();
            }
        }
        public List<DataItem> RecentList { get; set; }
        public List<DataItem> ItemsList
        {
            get
            {
                return items;
            }

            set
            {
                // Setting a list first clears the busy state so txt shows again. Items with blank
                // names are dropped; a lone remaining item is selected through Text, which writes
                // its id and name and fires TextChanged. Null clears the list but leaves the
                // current text and id.
                try
                {
                    if (value != null)
                    {
                        IsBusy = false;
                        this.items = value.Where(i => !string.IsNullOrWhiteSpace(i.name)).ToList();
                        if (items.Count == 1)
                        {
                            this.Text = items[0].name;
                            imgArrow.IsVisible = false;
                        }
                        else
                        {
                            imgArrow.IsVisible = true;
                        }
                    }
                    else
                    {
                        this.items = null;
                    }

                }
                catch { }
            }
        }

        public int Type
        {
            get { return type; }
            set
            {
                // Types 1 and 3 show the flag image; other values leave its visibility as it was.
                if (value == 1 || value == 3)
                {
                    img.IsVisible = true;
                }
                type = value;
            }
        }

        public Country SetCountry
        {
            // Write-only. The name goes through the Text setter, so it is kept only if ItemsList
            // holds an item with that exact name; the flag is set directly either way.
            set
            {
                if (value != null)
                {
                    this.Text = value.name;
                    img.Source = value.Flag;
                }
            }
        }

        public string Placeholder
        {
            get { return txt.Placeholder; }
            set { txt.Placeholder = value; }
        }

        public string SelectedValue
        {
            // Id of the chosen item, kept in lblId.
            get { return lblId.Text; }
            set { lblId.Text = value; }
        }

        public string Text
        {
            get { return txt.Text; }
            set
            {
                // A non-blank value must equal an item name exactly; a match writes id then name,
                // no match clears both. A blank value also resets the flag and shows the arrow. If
                // ItemsList is null, a non-blank value throws inside the try and nothing changes.
                try
                {
                    if (!String.IsNullOrWhiteSpace(value))
                    {
                        var selectedItem = ItemsList.Where(i => i.name.Equals(value)).FirstOrDefault();
                        if (selectedItem != null)
                        {
                            lblId.Text = selectedItem.id;
                            txt.Text = selectedItem.name;
                            if (items.Count == 1)
                            {
                                imgArrow.IsVisible = false;
                            }
                        }
                        else
                        {
                            this.lblId.Text = "";
                            this.txt.Text = "";
                        }
                        lblError.IsVisible = false;
                    }
                    else
                    {
                        this.lblId.Text = "";
                        this.txt.Text = "";
                        this.img.Source = "defaultFlag.png";
                        if (!imgArrow.IsVisible)
                        {
                            imgArrow.IsVisible = true;
                        }
                    }
                }
                catch { }
            }
        }

        public bool PermanentDisable
        {
            // Write-only; disables just the button, so taps stop opening pickers while ShowPopup's
            // own IsEnabled switching has no effect on it.
            set
            {
                btn.IsEnabled = !value;
            }
        }

        private List<DataItem> items;
        private int type;

        public bool Enabled
        {
            get { return base.IsEnabled; }
            // Besides enabling or disabling the control, recolors the label text so the disabled
            // state is visible.
            set
            {
                base.IsEnabled = value;
                if (!value)
                {
                    // Throws if the "sybefenGray" resource is missing from the application resources.
                    lbl.TextColor = (Color)Xamarin.Forms.Application.Current.Resources["sybefenGray"];
                }
                else
                {
                    lbl.TextColor = Color.Black;
                }
            }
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

        public bool IsBusy
        {
            // Write-only. While busy, txt is hidden and a blank lbl gets a single space; when
            // cleared, a blank lbl takes the entry's text. BindingContext becomes the flag itself,
            // so markup bindings on the context see true or false.
            set
            {
                if (String.IsNullOrWhiteSpace(lbl.Text))
                {
                    lbl.Text = value ? " " : txt.Text;
                }
                this.BindingContext = value;
                txt.IsVisible = !value;
            }
        }

        /// <summary>
        /// A hidden field is always valid; a visible one needs non-blank text, otherwise the
        /// localized required-field message is shown.
        /// </summary>
        public bool IsValid()
        {
            if (String.IsNullOrWhiteSpace(txt.Text) && this.IsVisible)
            {
                lblError.Text = AppResources.fieldRequired;
                lblError.IsVisible = true;
                return false;
            }
            else
            {
                lblError.IsVisible = false;
                return true;
            }
        }

        /// <summary>
        /// A blank old value is compared as "", so null old with Text "" gives true but with Text
        /// null gives false; a hidden field always matches, and any exception gives false.
        /// </summary>
        public bool IsTextEqual(string oldVal)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(oldVal))
                {
                    oldVal = "";
                }

                if (!this.IsVisible || oldVal.Equals(this.Text))
                {
                    return true;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Same comparison as IsTextEqual, made against SelectedValue instead of Text.
        /// </summary>
        public bool IsKeyEqual(string oldVal)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(oldVal))
                {
                    oldVal = "";
                }

                if (!this.IsVisible || oldVal.Equals(this.SelectedValue))
                {
                    return true;
                }
            }
            catch { }

            return false;
        }
    }
}
