/*
 * A tappable dropdown field that opens one shared GeneralDialog page to pick an item, then shows
 * the pick in its own labels. The constructor builds the dialog once and wires its selection
 * callback back into SelectedItem, Text and SelectedId, and it forwards OnSelectionChanged only
 * when the id changes. Type and PlaceHolder are copied into the dialog before each use by
 * ResetDialog, Dailog_Tapped and SelectItem. Changing Param1 or Param2 clears the field and resets
 * the dialog before the new value is stored.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DialogDropdown : StackLayout
    {
        public delegate void OnAddEditDelegate(string id);
        public OnAddEditDelegate OnAddEditClicked { get; set; }
        public delegate void OnSelectionChangedDelegate(string id, string text);
        public OnSelectionChangedDelegate OnSelectionChanged { get; set; }

        private string param1 = "";
        private string param2 = "";

        private GeneralDialog page;


        public DialogDropdown()
        {
            InitializeComponent();
            // The dialog is created once and reused on every tap, so its state carries over
            // between openings.
            page = new GeneralDialog()
            {
                OnSelectionChanged = (string id, string text, string subText, object item) =>
                {
                    try
                    {
                        SelectedItem = item;

                        this.Text = text;

                        // A non-blank subText goes on its own line under the main text, and a
                        // blank one clears the sub label.
                        if (!string.IsNullOrWhiteSpace(subText))
                        {
                            lblSub.Text = "\n" + subText;
                        }
                        else
                        {
                            lblSub.Text = "";
                        }

                        // If id "5" is picked twice in a row, OnSelectionChanged fires only the
                        // first time, but SelectedItem and Text are still updated both times.
                        if (SelectedId != id)
                        {
                            SelectedId = id;
                            OnSelectionChanged?.Invoke(id, text);
                        }

                    }
                    catch { }
                },
                OnAddEditClicked = (string id) =>
                {
                    OnAddEditClicked?.Invoke(id);
                }
            };



            try
            {
                // Sets a colour replacement map on img. Any exception is swallowed so that
                // building the control still completes.
                img.ReplaceStringMap = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "#34a853", "#C0C0C0" }
                };

            }
            catch { }


        }

        public object SelectedItem { get; set; }
        public string SelectedId { get; set; }

        public string Text
        {
            get { return txt.Text; }
            set
            {
                txt.Text = value;


                // Blank text puts the field back in its placeholder state and clears SelectedId,
                // so the next pick of any id counts as a change.
                if (string.IsNullOrWhiteSpace(value))
                {
                    SelectedId = "";
                    lblSub.Text = "";
                    img.IsVisible = false;
                    lblPlaceHolder.IsVisible = true;
                    lblCaption.IsVisible = lbl.IsVisible = false;
                    frame.BackgroundColor = Color.Transparent;
                }
                else
                {
                    // Only Type 2 sets and shows the image. For other types img keeps its current
                    // visibility.
                    if (Type == 2) //set IMG
                    {
                        img.Source = "bank.svg";
                        img.IsVisible = true;
                    }

                    lblError.IsVisible = false;
                    lblPlaceHolder.IsVisible = false;
                    lblCaption.IsVisible = lbl.IsVisible = true;
                    frame.BackgroundColor = Color.White;
                }

            }
        }

        public int Type { get; set; }
        /// <summary>
        /// Null is treated as "", so setting null while the value is empty does nothing. On a real
        /// change, the field and the dialog are cleared first.
        /// </summary>
        public string Param1 { get { return param1; } set { if ((value ?? "") != param1) { Text = ""; page.ResetDialog(null, ""); param1 = value ?? ""; } } }

        public void ResetDialog(object data, string selectedId = "")
        {
            page.Type = Type;
            page.PageTitle = PlaceHolder;

            page.ResetDialog(data, selectedId);
        }

        public string Param2 { get { return param2; } set { if ((value ?? "") != param2) { Text = ""; page.ResetDialog(null, ""); param2 = value ?? ""; } } }

        public void CloseDialog()
        {
            try
            {
                // Any exception from removing the page, such as when it is not on the navigation
                // stack, is ignored.
                Navigation.RemovePage(page);
            }
            catch { }
        }

        public string Caption { set { this.lblCaption.Text = value; } }
        public string PlaceHolder { get { return this.lblPlaceHolder.Text; } set { this.lblPlaceHolder.Text = value; } }

        public object GetData { get { return page.GetData; } }

        /// <summary>
        /// Plays a short scale pulse on the frame, then pushes the dialog loaded with the current
        /// Param1 and Param2 and no preselected id.
        /// </summary>
        async void Dailog_Tapped(object sender, EventArgs e)
        {
            try
            {
                await frame.ScaleTo(1.02, 250, Easing.SinIn);
                await frame.ScaleTo(1, 250, Easing.SinIn);

                page.Type = Type;
                page.PageTitle = PlaceHolder;
                page.InitializeData(Param1, Param2, null);
                await Navigation.PushAsync(page);
            }
            catch { }
        }

        /// <summary>
        /// Loads the dialog with a preselected id without pushing it onto the navigation stack.
        /// </summary>
        public void SelectItem(string selectedId)
        {
            page.Type = Type;
            page.PageTitle = PlaceHolder;
            page.InitializeData(Param1, Param2, selectedId);
        }

        public bool IsValid()
        {
            // A hidden field always passes, so only a visible, empty field shows the required
            // error.
            if (string.IsNullOrWhiteSpace(txt.Text) && this.IsVisible)
            {
                lblError.Text = AppResources.fieldRequired;
                lblError.IsVisible = true;
                return false;
            }

            lblError.IsVisible = false;
            return true;
        }


    }
}
