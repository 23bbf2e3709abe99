// Stands in for android.view.Window of an activity: its window flags, status bar color, decor view
// (whose system UI visibility effects set), content view, focused view and window token.
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;

namespace Android.Views
{
	[Flags]
	public enum WindowManagerFlags
	{
		Fullscreen = 1024,
		NotFullscreen = 2048,
	}

	[Register ("android/view/WindowManager$LayoutParams", DoNotGenerateAcw = true)]
	public sealed class WindowManagerLayoutParams : ViewGroup.LayoutParams
	{
		internal WindowManagerLayoutParams ()
			: base (MatchParent, MatchParent)
		{
		}

		public WindowManagerFlags Flags { get; set; }
	}

	[Register ("android/view/Window", DoNotGenerateAcw = true)]
	public class Window : Java.Lang.Object
	{
		View decorView;

		internal Window (Context context)
		{
			Context = context;
		}

		protected Window (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		public Context Context { get; }

		internal IBinder Token { get; } = new Binder ();

		public WindowManagerLayoutParams Attributes { get; } = new WindowManagerLayoutParams ();

		/// <summary>The color of the status bar (ARGB).</summary>
		public Color StatusBarColor { get; private set; } = Color.Black;

		public View CurrentFocus { get; internal set; }

		public View DecorView => decorView ?? (decorView = new ViewGroup (Context));

		public void SetStatusBarColor (Color color)
		{
			StatusBarColor = color;
		}

		/// <summary>Sets the window flags selected by <paramref name="mask"/> to those in <paramref name="flags"/>.</summary>
		public void SetFlags (WindowManagerFlags flags, WindowManagerFlags mask)
		{
			Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);
		}

		public void SetContentView (View view)
		{
			var decor = (ViewGroup) DecorView;
			decor.RemoveAllViews ();
			if (view != null)
				decor.AddView (view);
		}
	}
}
