/*
 * A bordered dropdown control that keeps the selected item's id in lblId and its display name in
 * txt, and mirrors that name into lbl. Tapping the button calls the OnClicked delegate when no
 * ItemsList is set. Otherwise it pushes a modal SelectionPage that is given txt, lblId and the
 * list. When ItemsList is assigned a single item and AddOnly is false, that item is selected
 * automatically and the arrow image is hidden. IsValid fails only while the control is visible and
 * no id is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValdaVex.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BorderedDropdown : Grid
    {
        public delegate void OnClickedDelegate(object sender, EventArgs e);
        public OnClickedDelegate OnClicked { get; set; }
        public delegate void OnSelectionChangedDelegate(object sender, EventArgs e);
        public OnSelectionChangedDelegate OnSelectionChanged { get; set; }

        public BorderedDropdown()
        {
            InitializeComponent();

            // lbl always mirrors txt, but OnSelectionChanged runs only for non-blank text, so
            // clearing the selection raises no event.
            txt.TextChanged += ((s, e) => 
            {
                lbl.Text = e.NewTextValue;
                if (!string.IsNullOrWhiteSpace(txt.Text))
                {
                    if (items.Count == 1)
                        imgArrow.IsVisible = false;
                    OnSelectionChanged?.Invoke(s, e);
                }
            });

            btn.Clicked += (async (s, e) =>
            {
                try
                {
                    // The control is disabled while the page is pushed, so repeated taps cannot
                    // open more than one page. It is re-enabled after the await, or after an
                    // exception that the empty catch swallows.
                    IsEnabled = false;
                    if (ItemsList == null)
                    {
                        OnClicked?.Invoke(s, e);
                    }
                    else
                    {
                        // With exactly one item already shown, a tap does nothing. The picker
                        // opens when there are several items or nothing is selected yet.
                        if (ItemsList.Count > 1 || string.IsNullOrWhiteSpace(Text))
                        {
                            SelectionPage p = new SelectionPage(txt, lblId);
                            p.Items = this.ItemsList;
                            await this.Navigation.PushModalAsync(p);
                        }
                    }
                }
                catch { }

                IsEnabled = true;
            });
        }

        public string SelectedValue
        {
            get { return lblId.Text; }
            set
            {
                // A non-blank id that matches an item fills both labels, and an unknown id clears
                // them. A blank value also clears them and shows the arrow again.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    var item = ItemsList.Where(i => i.id == value).FirstOrDefault();
                    if (item != null)
                    {
                        lblId.Text = item.id;
                        txt.Text = item.name;
                        if (items.Count == 1)
                            imgArrow.IsVisible = false;
                    }
                    else
                    {
                        lblId.Text = "";
                        txt.Text = "";
                    }
                }
                else
                {
                    lblId.Text = "";
                    txt.Text = "";
                    if (!imgArrow.IsVisible)
                        imgArrow.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// This is read only when ItemsList is assigned, so it must be set before the list to stop
        /// a single item from being auto-selected.
        /// </summary>
        public bool AddOnly { get; set; }


        List<DataItem> items;
        public List<DataItem> ItemsList
        {
            get { return items; }
            set
            {
                try
                {
                    items = value;
                    // For example, a one-item list with AddOnly false selects that item's id and
                    // name at once. An empty or longer list just shows the arrow.
                    if (items.Count == 1 && !AddOnly)
                    {
                        SelectedValue = items[0].id;
                        imgArrow.IsVisible = false;
                    }
                    else
                        imgArrow.IsVisible = true;
                }
                catch { }
            }
        }

        public string Text
        {
            get { return txt.Text; }
        }

        public string Placeholder
        {
            get { return txt.Placeholder; }
            set { txt.Placeholder = value; }
        }

        /// <summary>
        /// The control is valid when an id is selected or when the control is hidden.
        /// </summary>
        public bool IsValid()
        {
            if (string.IsNullOrWhiteSpace(lblId.Text) && IsVisible)
                return false;

            return true;
        }
    }
}
