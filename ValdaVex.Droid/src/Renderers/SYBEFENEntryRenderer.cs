/*
 * Replaces the default renderer for every Xamarin.Forms Entry, dropping the native background and
 * zeroing margins and padding so the field sits flush. It also maps a centered
 * HorizontalTextAlignment onto native gravity at that point.
 */
using ValdaVex.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Content;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Content.Res;
using Android.Locations;

[assembly: ExportRenderer(typeof(Entry), typeof(SYBEFENEntryRenderer))]

namespace ValdaVex.Droid.Renderers
{
    public class SYBEFENEntryRenderer : EntryRenderer
    {

#pragma warning disable CS0114 // Member hides inherited member; missing override keyword
        public SYBEFENEntryRenderer(Context context) : base(context)
        {

		}

        public new static void Init()
        {
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement == null)
            {
                // A null background removes the native underline along with the padding that
                // background supplied.
                this.Control.Background = null;

                // Copying the current parameters keeps width and height; the same object is then
                // assigned to both the renderer and the control.
                var lp = new ViewGroup.MarginLayoutParams(Control.LayoutParameters);
                lp.SetMargins(0, 0, 0, 0);

                LayoutParameters = lp;
                Control.LayoutParameters = lp;

                Control.SetPadding(0, 0, 0, 0);
                // Only Center is mapped; other alignments keep the gravity the base renderer set.
                if (e.NewElement.HorizontalTextAlignment == Xamarin.Forms.TextAlignment.Center)
                {
                    // Assigning CenterHorizontal replaces the whole gravity value, so any vertical
                    // gravity flags set earlier are dropped.
                    Control.Gravity = GravityFlags.CenterHorizontal;
                }

                // The renderer's own padding is cleared as well as the control's, since the
                // renderer wraps it.
                SetPadding(0, 0, 0, 0);
            }
        }
    }
}
