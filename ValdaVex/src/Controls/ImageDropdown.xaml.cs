/*
 * A Grid-based input field made of a text entry, an image and an error label, whose dropdown click
 * opens a modal picker page. The picker is given the entry and lblId, so a selection flows back
 * through the entry's TextChanged handler to OnSelectionChanged. Validation runs through IsValid,
 * which shows a required-field error on blank text, and any later non-blank text hides that error
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ValdaVex.Models;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageDropdown : Grid
    {
        public int Type { get; set; }
        public delegate void OnClickedDelegate(object sender, EventArgs e);
        public OnClickedDelegate OnClicked { get; set; }
        public bool ButtonPressed { get; set; }
        public delegate void OnSelectionChangedDelegate(object sender, EventArgs e);
        public OnSelectionChangedDelegate OnSelectionChanged { get; set; }
        public string RecentLbl { get; set; } = AppResources.topCountires;

        public ImageDropdown()
        {
            InitializeComponent();
            // Exceptions thrown by the OnSelectionChanged subscriber are swallowed here.
            txt.TextChanged += (s, e) =>
           {
               try
               {
                   if (!string.IsNullOrWhiteSpace(txt.Text))
                   {
                       lblError.IsVisible = false;
                   }
                   OnSelectionChanged?.Invoke(s, e);
               }
               catch
               {
                   return;
               }
           };
        }

        public List<string> RecentList { get; set; }
        public List<string> ItemsList { get; set; }
        public string Text
        {
            get => txt.Text;
            set
            {
                txt.Text = value;
                // The error is hidden even when the assigned value is empty.
                lblError.IsVisible = false;
            }
        }
        public ImageSource Image
        {
            get => img.Source;
            set => img.Source = value;
        }
        public string PlaceHolder
        {
            get => txt.Placeholder;
            set => txt.Placeholder = value;
        }
        /// <summary>
        ////error text is set externally to increase flexibility
        /// </summary>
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
        #region Functions

        private async void DropDown_Clicked(object sender, EventArgs e)
        {
            // With no ItemsList, the click goes to the OnClicked delegate and no modal opens.
            if (ItemsList == null)
            {
                OnClicked?.Invoke(sender, e);
                return;
            }

            // ButtonPressed blocks a second click from opening another modal while the awaits
            // below are pending.
            if (ButtonPressed)
                return;

            ButtonPressed = true;
            try
            {
                // Type 3 shows recent countries above the full list, while every other Type uses
                // the plain picker.
                if (Type == 3)
                {
                    var list = await Helpers.Utils.GetAllCountries();
                    var modal = new RecentlyCountryDropdown(txt, lblId)
                    {
                        PageTitle = PlaceHolder
                    };

                    var convertedList = new List<Country>();
                    // Recent keeps RecentList's order and drops names with no matching country.
                    foreach (var r in RecentList)
                    {
                        var country = list.Where(c => c.name == r).FirstOrDefault();
                        if (country != null)
                            convertedList.Add(country);
                    }

                    modal.Recent = convertedList;
                    // All follows the fetched list's order, not ItemsList's, so ItemsList
                    // ["Spain","Chile"] yields Chile before Spain if the fetch lists it first.
                    modal.All = list.Where(c => ItemsList.Select(r => r).Contains(c.name)).ToList();
                    modal.RecentLbl = RecentLbl;
                    // InitializeData runs after Recent, All and RecentLbl are set.
                    modal.InitializeData();
                    await Navigation.PushModalAsync(modal);
                }
                else
                {
                    await Helpers.Utils.GetAllCountries();
                    var modal = new CountryDropdown(txt, lblId)
                    {
                        PageTitle = PlaceHolder,
                        Items = ItemsList
                    };
                    modal.InitializeData();
                    await Navigation.PushModalAsync(modal);
                }

            }
            catch { }
            // This reset sits after the catch, so a failed fetch or push still re-enables the
            // button.
            ButtonPressed = false;
        }

        public bool IsValid()
        {
            if (string.IsNullOrWhiteSpace(txt.Text))
            {
                // This overwrites any ErrorText set from outside.
                lblError.Text = AppResources.fieldRequired;
                lblError.IsVisible = true;
                return false;
            }
            return true;
        }


        #endregion
    }
}
