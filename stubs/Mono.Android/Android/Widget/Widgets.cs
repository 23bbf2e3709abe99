// Stands in for android.widget TextView, EditText and ImageView: a text view keeps its text and
// gravity; a text field starts with the platform's framed underline background and the padding it
// brings, which styling code can clear.
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
	[Register ("android/widget/TextView", DoNotGenerateAcw = true)]
	public class TextView : View
	{
		public TextView (Context context)
			: base (context)
		{
		}

		protected TextView (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		public string Text { get; set; } = "";

		public GravityFlags Gravity { get; set; }
	}

	[Register ("android/widget/EditText", DoNotGenerateAcw = true)]
	public class EditText : TextView
	{
		// The default background of a text field (an inset underline) and the padding it implies, in pixels.
		internal const int DefaultHorizontalPadding = 11;
		internal const int DefaultVerticalPadding = 26;

		public EditText (Context context)
			: base (context)
		{
			Background = new InsetDrawable ();
			SetPadding (DefaultHorizontalPadding, DefaultVerticalPadding, DefaultHorizontalPadding, DefaultVerticalPadding);
			Focusable = true;
		}

		protected EditText (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}

	[Register ("android/widget/ImageView", DoNotGenerateAcw = true)]
	public class ImageView : View
	{
		public ImageView (Context context)
			: base (context)
		{
		}

		protected ImageView (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		[Register ("android/widget/ImageView$ScaleType", DoNotGenerateAcw = true)]
		public sealed class ScaleType : Java.Lang.Object
		{
			ScaleType (IntPtr javaReference, JniHandleOwnership transfer)
				: base (javaReference, transfer)
			{
			}
		}
	}
}
