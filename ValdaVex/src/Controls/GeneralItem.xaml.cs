/*
 * A list-item frame that shows an optional image, a main label, an optional sub-label, and either
 * an arrow or an edit button. It starts in a loading state that assigning Text ends. Its
 * properties are mostly write-only and act directly on the named child views.
 */
using FFImageLoading.Svg.Forms;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Skeleton;

namespace ValdaVex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeneralItem : Frame
    {
        public GeneralItem()
        {
            InitializeComponent();
            try
            {
                // Every occurrence of the colour string "#34a853" in the loaded SVG markup is
                // replaced with "#C0C0C0", recolouring that fill before rendering.
                var map = new Dictionary<string, string>();
                map.Add("#34a853", "#C0C0C0");
                img.ReplaceStringMap = map;
            }
            catch { }
        }

        public string SelectedId { get; set; }
        public string Image
        {
            set
            {
                img.Source = value;
                img.IsVisible = !String.IsNullOrWhiteSpace(value);
            }
        }

        public string DefaultImage
        {
            set
            {
                img.ErrorPlaceholder = value;
            }
        }

        public string Text
        {
            get { return lblText.Text; }
            // Assigning any value, even null, ends loading and shows the edit button, overriding
            // an earlier HasEdit of false; set HasEdit after Text.
            set
            {
                try
                {
                    lblText.Text = value;
                    loading.IsVisible = false;
                    imgArrow.IsVisible = false;
                    btnEdit.IsVisible = true;
                }
                catch { }
            }
        }
        public string SubText
        {
            get { return lblSub.Text; }
            set
            {
                lblSub.Text = value;
                lblSub.IsVisible = !String.IsNullOrWhiteSpace(value);
            }
        }
        public EventHandler Clicked
        {
            set
            {
                // Each assignment appends a handler rather than replacing earlier ones.
                btn.Clicked += value;
            }
        }
        public EventHandler EditClicked
        {
            set
            {
                btnEdit.Clicked += value;
            }
        }

        public bool HasEdit
        {
            set
            {
                btnEdit.IsVisible = value;
                imgArrow.IsVisible = !value;
            }
        }
    }
}
