// Stands in for android.view.View and ViewGroup (with LayoutParams / MarginLayoutParams): a view
// keeps its context, background, layout parameters, padding, focus and children, so code that
// styles native views (renderers, effects) has real state to change and tests can read.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;

namespace Android.Views
{
	public enum StatusBarVisibility
	{
		Visible = 0,
	}

	[Flags]
	public enum SystemUiFlags
	{
		LightStatusBar = 8192,
	}

	[Flags]
	public enum GravityFlags
	{
		CenterHorizontal = 1,
	}

	public interface IViewParent : IJavaObject
	{
	}

	[Register ("android/view/View", DoNotGenerateAcw = true)]
	public class View : Java.Lang.Object
	{
		public View (Context context)
		{
			Context = context;
		}

		protected View (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		public Context Context { get; }

		public IViewParent Parent { get; internal set; }

		public Drawable Background { get; set; }

		public ViewGroup.LayoutParams LayoutParameters { get; set; }

		public int PaddingLeft { get; private set; }
		public int PaddingTop { get; private set; }
		public int PaddingRight { get; private set; }
		public int PaddingBottom { get; private set; }

		public void SetPadding (int left, int top, int right, int bottom)
		{
			PaddingLeft = left;
			PaddingTop = top;
			PaddingRight = right;
			PaddingBottom = bottom;
		}

		[Obsolete ("deprecated: use WindowInsetsController instead")]
		public StatusBarVisibility SystemUiVisibility { get; set; }

		Window AttachedWindow => (Context as Android.App.Activity)?.Window;

		/// <summary>The token of the window the view is attached to (its activity's), or null.</summary>
		public IBinder WindowToken {
			// Any view whose context is a live activity gets that window's token here, even one
			// never added to the window; on Android a detached view gives null.
			get {
				var a = Context as Android.App.Activity;
				return a == null || a.IsDestroyed ? null : a.Window.Token;
			}
		}

		public bool IsFocused => AttachedWindow?.CurrentFocus == this;

		/// <summary>
		/// Only the view itself counts here, while Android's hasFocus is also true for a ViewGroup
		/// whose descendant holds focus.
		/// </summary>
		public bool HasFocus => IsFocused;

		public virtual bool Focusable { get; set; }

		public bool RequestFocus ()
		{
			var w = AttachedWindow;
			if (w == null || !Focusable)
				return false;
			w.CurrentFocus = this;
			return true;
		}

		public void ClearFocus ()
		{
			var w = AttachedWindow;
			if (w != null && w.CurrentFocus == this)
				w.CurrentFocus = null;
		}
	}

	[Register ("android/view/ViewGroup", DoNotGenerateAcw = true)]
	public class ViewGroup : View, IViewParent
	{
		readonly List<View> children = new List<View> ();

		public ViewGroup (Context context)
			: base (context)
		{
		}

		protected ViewGroup (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		public void AddView (View child)
		{
			// These are .NET exceptions, while Android throws IllegalArgumentException for a null
			// child and IllegalStateException for a child that already has a parent.
			if (child == null)
				throw new ArgumentNullException (nameof (child));
			if (child.Parent != null)
				throw new InvalidOperationException ("The specified child already has a parent. You must call removeView() on the child's parent first.");
			if (child.LayoutParameters == null)
				child.LayoutParameters = new LayoutParams (LayoutParams.WrapContent, LayoutParams.WrapContent);
			children.Add (child);
			child.Parent = this;
		}

		public void RemoveView (View view)
		{
			if (children.Remove (view))
				view.Parent = null;
		}

		public void RemoveAllViews ()
		{
			foreach (var c in children)
				c.Parent = null;
			children.Clear ();
		}

		[Register ("android/view/ViewGroup$LayoutParams", DoNotGenerateAcw = true)]
		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams (int width, int height)
			{
				Width = width;
				Height = height;
			}

			public LayoutParams (LayoutParams source)
			{
				Width = source.Width;
				Height = source.Height;
			}

			protected LayoutParams (IntPtr javaReference, JniHandleOwnership transfer)
				: base (javaReference, transfer)
			{
			}

			public int Width { get; set; }
			public int Height { get; set; }
		}

		[Register ("android/view/ViewGroup$MarginLayoutParams", DoNotGenerateAcw = true)]
		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams (int width, int height)
				: base (width, height)
			{
			}

			public MarginLayoutParams (LayoutParams source)
				: base (source)
			{
				if (source is MarginLayoutParams m)
					SetMargins (m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
			}

			protected MarginLayoutParams (IntPtr javaReference, JniHandleOwnership transfer)
				: base (javaReference, transfer)
			{
			}

			public int LeftMargin { get; set; }
			public int TopMargin { get; set; }
			public int RightMargin { get; set; }
			public int BottomMargin { get; set; }

			public void SetMargins (int left, int top, int right, int bottom)
			{
				LeftMargin = left;
				TopMargin = top;
				RightMargin = right;
				BottomMargin = bottom;
			}
		}
	}

	[Register ("android/view/InputEvent", DoNotGenerateAcw = true)]
	public abstract class InputEvent : Java.Lang.Object
	{
		protected InputEvent (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}

	[Register ("android/view/MotionEvent", DoNotGenerateAcw = true)]
	public sealed class MotionEvent : InputEvent
	{
		MotionEvent (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}
}
