/*
 * Builds a single-choice list of PayoutMethodItem children in `grid` from a list of DataItem, and
 * keeps the chosen item's text in Text. A user click goes through Item_Clicked, which checks one
 * item, unchecks the rest and raises OnSelectionChanged. Setting SelectedItem from code does the
 * same marking but raises no event. IsValid then treats an empty Text as a missing choice.
 */
using ValdaVex.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PayoutMethods : StackLayout
    {
        public delegate void OnSelectionChangedDelegate(object sender, EventArgs e);

        public string Text { get; set; } = "";
        public OnSelectionChangedDelegate OnSelectionChanged { get; set; }
        public PayoutMethods()
        {
            InitializeComponent();
        }

        private void Item_Clicked(object sender, EventArgs e)
        {
            // Assumes the clicked Button sits directly inside a PayoutMethodItem; any other parent
            // makes this cast throw.
            var methodItem = (PayoutMethodItem)((Button)sender).Parent;
            // Clicking the item that is already selected does nothing and raises no event.
            if (!Text.Equals(methodItem.Text))
            {
                Text = methodItem.Text;
                var selectedItems = grid.Children.Where(x => ((PayoutMethodItem)x).IsChecked).ToList();
                foreach (PayoutMethodItem item in selectedItems)
                {
                    // Items whose text equals the new choice stay checked, so duplicate texts can
                    // end up checked together.
                    if (!methodItem.Text.Equals(item.Text))
                        item.IsChecked = false;
                }
                methodItem.IsChecked = true;
                OnSelectionChanged?.Invoke(sender, e);
            }
        }

        public bool HasItems { get; set; }
        public List<DataItem> ItemsList
        {
            set
            {
                try
                {
                    if (value != null && value.Count > 0)
                    {
                        grid.Children.Clear();
                        foreach (var item in value)
                        {
                            // Every item routes its clicks back to Item_Clicked, which is how the
                            // selection is tracked.
                            grid.Children.Add(new PayoutMethodItem { Item = item, OnClicked = Item_Clicked });
                        }
                        HasItems = true;
                    }
                    else
                    {
                        // A null or empty list clears the choice and shows one placeholder item
                        // whose BindingContext is true.
                        Text = "";
                        grid.Children.Clear();
                        grid.Children.Add(new PayoutMethodItem
                        {
                            BindingContext = true
                        });
                        HasItems = false;
                    }
                }
                catch
                {
                    // Any exception while building leaves the grid empty; HasItems keeps its old
                    // value.
                    Text = "";
                    grid.Children.Clear();
                }
            }
        }

        public string SelectedItem
        {
            set
            {
                try
                {
                    if (!Text.Equals(value))
                    {
                        var SelectedItem = (PayoutMethodItem)grid.Children.Where(x => ((PayoutMethodItem)x).Text == value).FirstOrDefault();
                        Text = value ?? "";
                        var selectedItems = grid.Children.Where(x => ((PayoutMethodItem)x).IsChecked).ToList();
                        foreach (PayoutMethodItem item in selectedItems)
                        {
                            if (!Text.Equals(item.Text))
                                item.IsChecked = false;
                        }
                        // If no item has this text, SelectedItem is null here. Text is already set
                        // and the others are unchecked, and the exception is swallowed below.
                        SelectedItem.IsChecked = true;
                    }
                }
                catch
                {

                }
            }
        }

        public bool IsValid()
        {
            // A hidden control always passes; a passing check does not hide an error label shown
            // earlier.
            if (string.IsNullOrWhiteSpace(Text) && this.IsVisible)
            {
                lblError.Text = AppResources.fieldRequired;
                lblError.IsVisible = true;
                return false;
            }
            return true;
        }
    }
}
