/*
 * A tappable list row that displays one place prediction through its binding context and passes
 * that prediction's place_id to the SelectedItemChanged handler.
 */
using ValdaVex.Models;

using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace ValdaVex.Controls

{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class GListItem : StackLayout
    {
        public delegate void SelectedItemChangedDelegate(object sender, string placeId);

        public SelectedItemChangedDelegate SelectedItemChanged { get; set; }



        public GooglePrediction PlaceItem

        {

            set
            {
                BindingContext = value;
                // A null prediction hides the row instead of leaving it blank.
                IsVisible = (value == null ? false : true);
            }
        }



        public GListItem()

        {

            InitializeComponent();

        }



        void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            try
            {
                var item = BindingContext as GooglePrediction;
                // With no handler attached nothing is called. If the context is not a
                // GooglePrediction, item is null and the empty catch absorbs the resulting
                // exception.
                SelectedItemChanged?.Invoke(sender, item.place_id);
            }
            catch
            {
            }
        }
    }
}
