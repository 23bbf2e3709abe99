// Stands in for android.widget.Toast: a toast shown on the stand-in phone is printed on standard
// output ("[toast] text") and recorded in Toast.Shown.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;

namespace Android.Widget
{
	public enum ToastLength
	{
		Short = 0,
		Long = 1,
	}

	[Register ("android/widget/Toast", DoNotGenerateAcw = true)]
	public class Toast : Java.Lang.Object
	{
		static readonly List<string> shown = new List<string> ();

		Toast (Context context, string text, ToastLength duration)
		{
			Context = context;
			Text = text;
			Duration = duration;
		}

		protected Toast (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>The texts of every toast shown, oldest first.</summary>
		public static IReadOnlyList<string> Shown {
			get { lock (shown) return shown.ToArray (); }
		}

		/// <summary>Forgets the toasts shown so far.</summary>
		public static void ClearShown ()
		{
			lock (shown)
				shown.Clear ();
		}

		public Context Context { get; }

		public string Text { get; }

		public ToastLength Duration { get; set; }

		public static Toast MakeText (Context context, string text, ToastLength duration)
		{
			return new Toast (context, text, duration);
		}

		public virtual void Show ()
		{
			lock (shown)
				shown.Add (Text);
			Console.WriteLine ("[toast] " + Text);
		}
	}
}
