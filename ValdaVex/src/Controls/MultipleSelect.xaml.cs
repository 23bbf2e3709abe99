/*
 * A modal page for picking several entries: each item's Image string switches between
 * "unCheck.svg" and "check.svg", and the OK button writes the names of the checked items into the
 * Entry passed to the constructor. Tapping a row toggles that one item, and clicking the header
 * toggles the whole list. The isAllChecked flag and the header image are kept in step with the
 * items. Items should be set before the handlers run, since they read the list through
 * ItemsSource. Exceptions in every handler are swallowed by empty catch blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValdaVex.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultipleSelect : ContentPage
    {
        /// <summary>
        /// True while the header shows the all-checked image; the header click flips it.
        /// </summary>
        private bool isAllChecked = false;
        public MultipleSelect(Entry lbl)
        {
            InitializeComponent();
            list.ItemSelected += (s, e) =>
            {
                try
                {
                    if(list.SelectedItem != null || e.SelectedItem != null)
                    {
                        var sel = (ValdaVex.Models.MultipleSelection)list.SelectedItem;
                        (s as ListView).SelectedItem = null;
                        if (sel.Image.Equals("unCheck.svg"))
                        {
                            sel.Image = "check.svg";
                            // Once no unchecked item is left, the header also switches to checked.
                            if (Items.Where(i => i.Image.Equals("unCheck.svg")).Any() == false)
                            {
                                txtTitle.ItemImage = "check.svg";
                                isAllChecked = true;
                            }
                        }
                        else
                        {
                            sel.Image = "unCheck.svg";
                            // Unchecking any one item means the list is no longer all checked.
                            if (isAllChecked == true)
                            {
                                isAllChecked = false;
                                txtTitle.ItemImage = "unCheck.svg";
                            }
                        }
                    }
                }
                catch { }
            };
            btnOk.Clicked += async (s, e) =>
            {
                try
                {
                    if (this.Navigation.ModalStack.Count != 0)
                    {
                        var items = list.ItemsSource as List<ValdaVex.Models.MultipleSelection>;
                        // For example, if only "A" and "C" are checked, the Entry gets "A, C".
                        lbl.Text = String.Join(", ", (items.Where(i => i.Image.Equals("check.svg")).Select(n => n.Name).ToList()));
                        await this.Navigation.PopModalAsync();
                    }
                }
                catch { }
            };
            txtTitle.ItemClicked = new EventHandler((s, e) =>
            {
                try
                {
                    // The new flag value decides which image the loop below and the header
                    // receive.
                    this.isAllChecked = !this.isAllChecked;
                    var img = "unCheck.svg";
                    if (this.isAllChecked == true)
                        img = "check.svg";
                    foreach (var n in Items.Where(i => !i.Equals(img)))
                    {
                        n.Image = img;
                    }
                    txtTitle.ItemImage = img;
                }
                catch { }
            });
        }

        public string PageTitle { set { txtTitle.Text = value; } }

        public List<ValdaVex.Models.MultipleSelection> Items
        {
            get
            {
                return (List<ValdaVex.Models.MultipleSelection>)list.ItemsSource;
            }
            set
            {
                try
                {
                    list.ItemsSource = value;
                    // A list with no unchecked items, including an empty one, starts in the
                    // all-checked state.
                    if (value.Where(i => i.Image.Equals("unCheck.svg")).Any() == false)
                    {
                        txtTitle.ItemImage = "check.svg";
                        this.isAllChecked = true;
                    }
                }
                catch { }
            }
        }
    }
}
