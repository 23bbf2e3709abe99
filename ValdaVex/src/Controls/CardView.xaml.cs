/*
 * Presents one CardData item as a selectable card: IsSelected highlights it, clears and shows the
 * CVV entry and focuses it shortly after, while IconConfig swaps the button for a tappable bin
 * image.
 */
using ValdaVex.Models;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardView : Frame
    {
        public int CardId { get; set; }
        public MaterialEntry CVVEntry { get; set; }
        public CardView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Write-only: each assignment adds one more handler to the button's Clicked event, and
        /// none is ever removed here.
        /// </summary>
        public EventHandler OnClicked
        {
            set
            {
                btn.Clicked += value;
            }
        }

        private bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                txtCVV.IsVisible = isSelected;
                BackgroundColor = isSelected ? Color.FromHex("#FFFFDC") : Color.Transparent;
                // The CVV is cleared on every change, so deselecting and reselecting discards
                // typed text.
                txtCVV.Text = "";
                if (isSelected)
                    FocusCVV();
            }
        }

        private async void FocusCVV()
        {
            // Focus waits 200 ms after the entry was made visible.
            await Task.Delay(200);
            txtCVV.IsTextFocused = true;
        }
        public CardData Item
        {
            set
            {
                try
                {
                    // Same reference_id skips rebinding; a null value gives CardId != null as
                    // true, then throws on value.reference_id, swallowed by the catch.
                    if(CardId != value?.reference_id)
                    {
                        CardId = value.reference_id;
                        this.BindingContext = value;
                        CVVEntry = txtCVV;
                    }
                }
                catch { }
            }
        }

        public void IconConfig(EventHandler tappedHandler)
        {
            try
            {
                this.img.Source = "bin.svg";
                this.btn.IsVisible = false;
                this.img.HeightRequest = img.WidthRequest = 28;
                TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += tappedHandler;
                this.img.GestureRecognizers.Add(tapGestureRecognizer);
            }
            catch { }
        }
    }
}
