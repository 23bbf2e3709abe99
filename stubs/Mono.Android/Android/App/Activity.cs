// Stands in for android.app.Activity: the lifecycle callbacks the host drives (see ActivityThread),
// results between activities (SetResult / StartActivityForResult / OnActivityResult), its Window
// and the focused view.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	public enum Result
	{
		Canceled = 0,
		FirstUser = 1,
		Ok = -1,
	}

	[Register ("android/app/Activity", DoNotGenerateAcw = true)]
	public class Activity : ContextWrapper
	{
		Window window;

		public Activity ()
		{
		}

		protected Activity (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		public Intent Intent { get; set; }

		public Application Application => ActivityThread.Application;

		public Window Window => window ?? (window = new Window (this));

		/// <summary>The view that has the focus in this activity's window, or null.</summary>
		public View CurrentFocus => Window.CurrentFocus;

		public bool IsFinishing { get; internal set; }

		public bool IsDestroyed { get; internal set; }

		internal ActivityThread.State LifecycleState { get; set; }
		internal Activity Caller { get; set; }
		internal int RequestCode { get; set; } = -1;
		internal Result ResultCode { get; private set; } = Result.Canceled;
		internal Intent ResultData { get; private set; }

		internal void PerformCreate (Bundle savedInstanceState) => OnCreate (savedInstanceState);
		internal void PerformStart () => OnStart ();
		internal void PerformRestart () => OnRestart ();
		internal void PerformResume () => OnResume ();
		internal void PerformPause () => OnPause ();
		internal void PerformStop () => OnStop ();
		internal void PerformDestroy () => OnDestroy ();
		internal void PerformActivityResult (int requestCode, Result resultCode, Intent data) => OnActivityResult (requestCode, resultCode, data);
		internal void PerformNewIntent (Intent intent) => OnNewIntent (intent);

		/// <summary>
		/// An override of this or any other lifecycle callback here may skip the base call without
		/// error, unlike Android, which throws SuperNotCalledException when an override of
		/// OnCreate, OnStart, OnResume and the like does not call it.
		/// </summary>
		protected virtual void OnCreate (Bundle savedInstanceState)
		{
		}

		protected virtual void OnStart ()
		{
		}

		protected virtual void OnRestart ()
		{
		}

		protected virtual void OnResume ()
		{
		}

		protected virtual void OnPause ()
		{
		}

		protected virtual void OnStop ()
		{
		}

		protected virtual void OnDestroy ()
		{
		}

		protected virtual void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
		}

		/// <summary>A new intent for this running (single-task or single-top) activity.</summary>
		protected virtual void OnNewIntent (Intent intent)
		{
		}

		/// <summary>The back key: finishes the activity unless overridden.</summary>
		public virtual void OnBackPressed ()
		{
			Finish ();
		}

		public void SetResult (Result resultCode)
		{
			SetResult (resultCode, null);
		}

		public void SetResult (Result resultCode, Intent data)
		{
			ResultCode = resultCode;
			ResultData = data;
		}

		public virtual void Finish ()
		{
			ActivityThread.Finish (this);
		}

		public virtual void StartActivityForResult (Intent intent, int requestCode)
		{
			ActivityThread.StartActivity (this, intent, requestCode);
		}

		public override void StartActivity (Intent intent)
		{
			ActivityThread.StartActivity (this, intent, -1);
		}

		public virtual void SetContentView (View view)
		{
			Window.SetContentView (view);
		}
	}
}
