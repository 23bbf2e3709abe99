// Stands in for Xamarin.Forms' Android renderers of Entry and Editor: the native control is a
// FormsEditText (an EditText) whose text follows the element's, with the platform's default
// background and padding until a renderer restyles it.
using System;
using System.ComponentModel;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Xamarin.Forms.Platform.Android
{
	public class FormsEditText : EditText
	{
		public FormsEditText (Context context)
			: base (context)
		{
		}
	}

	/// <summary>The part Entry and Editor renderers share: a FormsEditText showing the element's text.</summary>
	public abstract class InputRenderer<TElement> : ViewRenderer<TElement, FormsEditText> where TElement : InputView
	{
		protected InputRenderer (Context context)
			: base (context)
		{
		}

		protected override void OnElementChanged (ElementChangedEventArgs<TElement> e)
		{
			base.OnElementChanged (e);
			if (e.NewElement == null)
				return;
			if (Control == null)
				SetNativeControl (new FormsEditText (Context));
			UpdateText ();
		}

		protected override void OnElementPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged (sender, e);
			if (e.PropertyName == InputView.TextProperty.PropertyName)
				UpdateText ();
		}

		void UpdateText ()
		{
			Control.Text = Element?.Text ?? "";
		}
	}

	public class EntryRenderer : InputRenderer<Entry>
	{
		public EntryRenderer (Context context)
			: base (context)
		{
		}
	}

	public class EditorRenderer : InputRenderer<Editor>
	{
		public EditorRenderer (Context context)
			: base (context)
		{
		}
	}
}
