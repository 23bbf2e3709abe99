/*
 * Replaces the default renderer for every Xamarin.Forms Editor, removing the native background and
 * zeroing margins and padding on both the native control and the renderer's own view so the text
 * sits flush with its layout.
 */
using System.ComponentModel;
using Android.Content;
using ValdaVex.Droid.Renderers;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Editor), typeof(BorderlessEditorRenderer))]


namespace ValdaVex.Droid.Renderers
{
    public class BorderlessEditorRenderer : EditorRenderer
    {
        public BorderlessEditorRenderer(Context context) : base(context)
        {

        }

        public new static void Init()
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);

            // Styling runs only when the renderer gets its first element, not when one element is
            // swapped for another.
            if (e.OldElement == null)
            {
                Control.Background = null;

                // Copying the current parameters keeps width and height; only the margins change.
                var lp = new ViewGroup.MarginLayoutParams(Control.LayoutParameters);
                lp.SetMargins(0, 0, 0, 0);

                LayoutParameters = lp;
                Control.LayoutParameters = lp;

                Control.SetPadding(0, 0, 0, 0);
                // The renderer's own padding is cleared too, since it wraps the native control.
                SetPadding(0, 0, 0, 0);
            }
        }
    }
}
