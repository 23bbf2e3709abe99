// Stands in for android.view.inputmethod.InputMethodManager: the soft keyboard of the stand-in
// phone, shown for a focused text view and hidden through the window token of a focused view.
using System;
using Android.OS;
using Android.Runtime;

namespace Android.Views.InputMethods
{
	[Flags]
	public enum HideSoftInputFlags
	{
		None = 0,
		ImplicitOnly = 1,
		NotAlways = 2,
	}

	[Flags]
	public enum ShowFlags
	{
		Implicit = 1,
		Forced = 2,
	}

	[Register ("android/view/inputmethod/InputMethodManager", DoNotGenerateAcw = true)]
	public sealed class InputMethodManager : Java.Lang.Object
	{
		static readonly object Sync = new object ();
		static InputMethodManager instance;

		InputMethodManager ()
		{
		}

		internal static InputMethodManager Instance {
			get {
				lock (Sync)
					return instance ?? (instance = new InputMethodManager ());
			}
		}

		/// <summary>True while the soft keyboard is up for a text view.</summary>
		public bool IsAcceptingText { get; private set; }

		public bool ShowSoftInput (View view, ShowFlags flags)
		{
			if (view?.WindowToken == null)
				return false;
			if (!IsAcceptingText)
				Console.WriteLine ("[keyboard] shown");
			IsAcceptingText = true;
			return true;
		}

		public bool HideSoftInputFromWindow (IBinder windowToken, HideSoftInputFlags flags)
		{
			if (windowToken == null || !IsAcceptingText)
				return false;
			IsAcceptingText = false;
			Console.WriteLine ("[keyboard] hidden");
			return true;
		}
	}
}
