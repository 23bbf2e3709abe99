/*
 * A five-star rating control in which tapping the Nth star sets Rating to N and hands the shared
 * colour map to stars 1 through N while clearing it on the others. The filled stars therefore
 * always form a run from the first star. Every tap also hides the error label. IsValid reports
 * whether a star has been chosen and shows a required-field message if none has.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeebackControl : StackLayout
    {
        public int Rating { get; set; }
        /// <summary>
        /// This is a single map instance shared by every filled star. It maps the two grey hex
        /// colours to one green.
        /// </summary>
        Dictionary<string, string> dist = new Dictionary<string, string>
        {
            { "#ccc", "#34a853" },
            { "#e5e5e5", "#34a853" }
        };
        public FeebackControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These properties expose the label directly, so callers can set their own message or
        /// visibility apart from IsValid.
        /// </summary>
        public string ErrorText
        {
            get
            {
                return lblError.Text;
            }
            set
            {
                lblError.Text = value;
            }
        }

        public bool IsErrorVisible
        {
            get
            {
                return lblError.IsVisible;
            }
            set
            {
                lblError.IsVisible = value;
            }
        }

        private void Rate1_Tapped(object sender, EventArgs e)
        {
            try
            {
                rate1.ReplaceStringMap = dist;
                // Stars above the tapped one are set to null so that lowering the rating unfills
                // them. For example, tapping star 1 after star 4 clears stars 2 to 4.
                rate2.ReplaceStringMap = rate3.ReplaceStringMap = rate4.ReplaceStringMap = rate5.ReplaceStringMap = null;
                Rating = 1;
                // Hiding the label removes a message left by an earlier failed IsValid call.
                lblError.IsVisible = false;
            }
            catch
            {

            }
        }

        private void Rate2_Tapped(object sender, EventArgs e)
        {
            try
            {
                rate1.ReplaceStringMap = rate2.ReplaceStringMap = dist;
                rate3.ReplaceStringMap = rate4.ReplaceStringMap = rate5.ReplaceStringMap = null;
                Rating = 2;
                lblError.IsVisible = false;
            }
            catch
            {

            }
        }

        private void Rate3_Tapped(object sender, EventArgs e)
        {
            try
            {
                rate1.ReplaceStringMap = rate2.ReplaceStringMap = rate3.ReplaceStringMap = dist;
                rate4.ReplaceStringMap = rate5.ReplaceStringMap = null;
                Rating = 3;
                lblError.IsVisible = false;
            }
            catch
            {

            }
        }

        private void Rate4_Tapped(object sender, EventArgs e)
        {
            try
            {
                rate1.ReplaceStringMap = rate2.ReplaceStringMap = rate3.ReplaceStringMap = rate4.ReplaceStringMap = dist;
                rate5.ReplaceStringMap = null;
                Rating = 4;
                lblError.IsVisible = false;
            }
            catch
            {

            }
        }

        private void Rate5_Tapped(object sender, EventArgs e)
        {
            try
            {
                rate1.ReplaceStringMap = rate2.ReplaceStringMap = rate3.ReplaceStringMap = rate4.ReplaceStringMap = rate5.ReplaceStringMap = dist;
                Rating = 5;
                lblError.IsVisible = false;
            }
            catch
            {

            }
        }

        public bool IsValid()
        {
            // A Rating of 0 means no star has been tapped yet, since the tap handlers only set
            // values from 1 to 5.
            if (Rating == 0)
            {
                lblError.Text = AppResources.fieldRequired;
                lblError.IsVisible = true;
                return false;
            }
            // The label is hidden on success too, so a stale message disappears once the rating is
            // valid.
            lblError.IsVisible = false;

            return true;
        }
    }
}
