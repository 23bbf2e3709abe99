/*
 * Shows payment methods as PayinMethodItem children of the stack element and keeps one of them
 * selected. ItemsList builds the items from PaymentMethod data, turning each method's
 * notifications into one text block. A click or the SelectedItem setter updates SelectedId and
 * Text, clears the flag on the previously selected item and raises OnSelectionChanged. IsValid
 * checks that a method was chosen while the view is visible. Exceptions in these members are
 * caught and not rethrown.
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
    public partial class PayinMethodView : StackLayout
    {
        #region EventsHandler
        public delegate void OnSelectionChangedDelegate(object sender, EventArgs e);
        /// <summary>
        /// Raised after the selection changes. A click passes the button and its event args, while
        /// the SelectedItem setter passes null for both.
        /// </summary>
        public OnSelectionChangedDelegate OnSelectionChanged { get; set; }
        #endregion

        #region Variable's Space
        /// <summary>
        /// Id of the current selection, or empty when none. Both selection paths compare against
        /// it, so choosing the same id again does nothing.
        /// </summary>
        public string SelectedId { get; set; } = "";
        /// <summary>
        /// Display text of the selected method. IsValid treats blank text as no selection.
        /// </summary>
        public string Text { get; set; } = "";
        #endregion

        #region Constructor
        public PayinMethodView()
        {
            InitializeComponent();
        }
        #endregion

        #region Control Events
        private void Item_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The cast expects the clicked Button to sit two levels below its PayinMethodItem.
                // Any other layout throws, and the catch below ignores the click.
                var item = (PayinMethodItem)((Button)sender).Parent.Parent;
                if (this.SelectedId != item.SelectedId)
                {
                    this.Text = item.Text;
                    this.SelectedId = item.SelectedId;
                    // Only items already marked as selected are visited, and the clicked one is
                    // skipped, so just the previous choice is cleared.
                    foreach (var child in this.stack.Children.Where(x => ((PayinMethodItem)x).IsSelected))
                    {
                        if (item.SelectedId != ((PayinMethodItem)child).SelectedId)
                        {
                            ((PayinMethodItem)child).IsSelected = false;
                        }
                    }
                    item.IsSelected = true;

                    this.OnSelectionChanged?.Invoke(sender, e);
                }
            }
            catch
            {

            }
        }
        #endregion

        #region Binding Property

        public List<PaymentMethod> ItemsList
        {
            set
            {
                try
                {
                    // A non-empty list is appended to any items already present and keeps the
                    // current selection. A null or empty list clears the items and the selection.
                    if (value != null && value.Count > 0)
                    {
                        foreach (PaymentMethod obj in value)
                        {
                            // Each item's Description puts the guideline's specific text and the
                            // suggestion on separate lines.
                            this.stack.Children.Add(new PayinMethodItem()
                            {
                                SelectedId = obj.id,
                                Text = obj.payment_method,
                                Notification = this.GetNotificationMsg(obj.notification),
                                Description = obj.guideline.specific + "\n" + obj.suggestion,                                
                                Clicked = new EventHandler(Item_Clicked)
                            });
                        }
                    }
                    else
                    {
                        this.Text = "";
                        this.SelectedId = "";
                        this.stack.Children.Clear();
                    }
                }
                catch
                {
                    this.Text = "";
                    this.SelectedId = "";
                    this.stack.Children.Clear();
                }
            }
        }

        /// <summary>
        /// Builds one block per Notify: the title, then numbered, tab-indented descriptions, with
        /// blank lines between blocks. For example, title A with descriptions x and y gives
        /// "A\n\t1. x\n\t2. y" once the trailing newlines are trimmed. Null input gives an empty
        /// string, and an exception returns the text built up to that point.
        /// </summary>
        public string GetNotificationMsg(List<Notify> notification)
        {
            String msg = "";
            try
            {
                if (notification != null)
                {
                    foreach (Notify notify in notification)
                    {
                        msg += notify.title + "\n";
                        for (int i = 0; i < notify.description.Count; i++)
                        {
                            msg += string.Format("\t{0}. {1}\n", i + 1, notify.description[i]);
                        }
                        msg += "\n";
                    }
                }
            }
            catch
            {

            }
            return msg.Trim();
        }

        public string SelectedItem
        {
            set
            {
                try
                {
                    if (this.SelectedId != value)
                    {
                        // When no child has this id, a new blank item that is not in the list is
                        // used. Text and SelectedId then become empty, and every selected child is
                        // cleared.
                        var item = (PayinMethodItem)this.stack.Children.Where(x => ((PayinMethodItem)x).SelectedId == value)?.FirstOrDefault() ?? new PayinMethodItem() { Text = "", SelectedId = "" };
                        this.Text = item.Text;
                        this.SelectedId = item.SelectedId;
                        foreach (var child in this.stack.Children.Where(x => ((PayinMethodItem)x).IsSelected))
                        {
                            if (this.SelectedId != ((PayinMethodItem)child).SelectedId)
                            {
                                ((PayinMethodItem)child).IsSelected = false;
                            }
                        }
                        item.IsSelected = true;

                        if (item != null)
                        {
                            // The sender and args are null, so handlers must read SelectedId or
                            // Text instead.
                            this.OnSelectionChanged?.Invoke(null, null);
                        }
                    }
                }
                catch
                {

                }
            }
        }

        public bool IsValid()
        {
            // A hidden view always passes. A visible one passes only when Text is not blank.
            if (String.IsNullOrWhiteSpace(Text) && this.IsVisible)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion
    }
}
