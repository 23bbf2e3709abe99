/*
 * A framed check box with an image and a label: the Image prefix and the IsChecked setter together
 * choose the colors and the "Check.png" or "Uncheck.png" icon, and a tap flips the state. Text is
 * write-only and goes straight to the label.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageCheck : Frame
    {
        bool isChecked = false;

        public string Text
        {
            set { lbl.Text = value; }
        }

        string src = "";
        public ImageCheck()
        {
            InitializeComponent();
        }

        public string Image
        {
            set 
            {
                src = value;
                // Reassigns the current state to rerun the setter so the icon picks up the new
                // prefix; e.g. "Blue" gives "BlueUncheck.png".
                IsChecked = isChecked;
            }
        }

        public bool IsChecked
        {
            get {  return this.isChecked; }
            set
            {
                if (value == true)
                {
                    frame.BackgroundColor = Color.White;
                    frame.BorderColor = Color.FromHex("#5186ec");
                    img.Source = src + "Check.png";
                }
                else
                {
                    frame.BackgroundColor = Color.Transparent;
                    frame.BorderColor = Color.FromHex("#e9e9e9");
                    img.Source = src + "Uncheck.png";
                }
                this.isChecked = value;
            }
        }

        /// <summary>
        /// Toggles through the property so colors and icon follow the new state.
        /// </summary>
        void Image_Tapped(System.Object sender, System.EventArgs e)
        {
            IsChecked = !isChecked;
        }
    }
}
