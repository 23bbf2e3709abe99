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

	public abstract class EntryRendererBase<TControl> : ViewRenderer<Entry, TControl> where TControl : global::Android.Views.View
	{
		protected EntryRendererBase (Context context)
			: base (context)
		{
		}

		protected abstract TControl CreateNativeControl ();

		protected override void OnElementChanged (ElementChangedEventArgs<Entry> e)
		{
			base.OnElementChanged (e);
			if (e.NewElement == null)
				return;
			if (Control == null)
				SetNativeControl (CreateNativeControl ());
			UpdateText ();
		}

		protected override void OnElementPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged (sender, e);
			if (e.PropertyName == Entry.TextProperty.PropertyName)
				UpdateText ();
		}

		void UpdateText ()
		{
			if (Control is TextView text)
				text.Text = Element?.Text ?? "";
		}
	}

	public class EntryRenderer : EntryRendererBase<FormsEditText>
	{
		public EntryRenderer (Context context)
			: base (context)
		{
		}

		protected override FormsEditText CreateNativeControl () => new FormsEditText (Context);
	}

	public abstract class EditorRendererBase<TControl> : ViewRenderer<Editor, TControl> where TControl : global::Android.Views.View
	{
		protected EditorRendererBase (Context context)
			: base (context)
		{
		}

		protected abstract TControl CreateNativeControl ();

		protected override void OnElementChanged (ElementChangedEventArgs<Editor> e)
		{
			base.OnElementChanged (e);
			if (e.NewElement == null)
				return;
			if (Control == null)
				SetNativeControl (CreateNativeControl ());
			UpdateText ();
		}

		protected override void OnElementPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged (sender, e);
			if (e.PropertyName == Editor.TextProperty.PropertyName)
				UpdateText ();
		}

		void UpdateText ()
		{
			if (Control is TextView text)
				text.Text = Element?.Text ?? "";
		}
	}

	public class EditorRenderer : EditorRendererBase<FormsEditText>
	{
		public EditorRenderer (Context context)
			: base (context)
		{
		}

		protected override FormsEditText CreateNativeControl () => new FormsEditText (Context);
	}
}
