/*
 * Shows a list of DataItem entries as GeneralItem rows in a modal page and reports the entry the
 * user taps. The caller sets ItemsList, and optionally subList and OnSelectionChanged. Tapping a
 * row whose id is "grouping" replaces the rows with that group's subList entries. Any other tap
 * stores SelectedId, passes the matching item to the callback and closes the modal.
 */
using ValdaVex.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectionDailog : ContentPage
    {
        /// <summary>
        /// Searched only when a "grouping" row is tapped; if it is unset then, the lookup throws
        /// and the catch swallows the tap.
        /// </summary>
        public List<DataItem> subList;
        private List<DataItem> items;
        public string SelectedId { set; get; } = "";
        /// <summary>
        /// Copied into each row when ItemsList is assigned, so it must be set before ItemsList.
        /// </summary>
        public string DefaultImage { set; get; } = "defaultdoc.svg";

        public string PageTitle
        {
            set
            {
                lblCaption.Text = value;
            }
        }

        public delegate void OnSelectionChangedDelegate(DataItem item);
        public OnSelectionChangedDelegate OnSelectionChanged { set; get; }

        public SelectionDailog()
        {
            InitializeComponent();

            btnClose.Clicked += async (s, e) =>
            {
                try
                {
                    IsEnabled = false;
                    await Navigation.PopModalAsync();
                }
                catch (Exception) { }
                IsEnabled = true;
            };
        }

        public List<DataItem> ItemsList
        {
            set
            {
                try
                {
                    items = value;
                    // An empty or null list leaves no rows and clears SelectedId.
                    stack.Children.Clear();
                    if (value != null && value.Count > 0)
                    {
                        foreach (var item in value)
                        {
                            stack.Children.Add(new GeneralItem
                            {
                                SelectedId = item.id,
                                Text = item.name,
                                Image = item.icon,
                                Clicked = Item_Clicked,
                                HasEdit = false,
                                DefaultImage = DefaultImage,
                            });
                        }

                    }
                    else
                    {
                        SelectedId = "";
                    }
                }
                catch (Exception)
                {
                    // Reassigning null clears the rows and resets SelectedId.
                    ItemsList = null;
                }
            }
        }

        async void Item_Clicked(object sender, EventArgs e)
        {
            try
            {
                var b = (Xamarin.Forms.Button)sender;
                // The button's grandparent is taken as the tapped row.
                var selectedItem = (GeneralItem)b.Parent.Parent;
                await selectedItem.ScaleTo(1.02, 250, Easing.SinIn);
                await selectedItem.ScaleTo(1, 250, Easing.SinIn);
                if (selectedItem.SelectedId == "grouping")
                {
                    PageTitle = selectedItem.Text;
                    ItemsList = subList.Where(i => i.group == selectedItem.Text).ToList();
                    return;
                }

                SelectedId = selectedItem.SelectedId;
                // Searches items, the list currently shown, so after opening a group this returns
                // the subList entry; returns null when no id matches.
                OnSelectionChanged?.Invoke(items.Where(i => i.id == SelectedId).FirstOrDefault());
                await Navigation.PopModalAsync();
            }
            catch (Exception) { }
        }
    }
}
