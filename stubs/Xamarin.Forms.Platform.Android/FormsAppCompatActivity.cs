// Stands in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity: the Android activity that hosts
// a Forms application. LoadApplication makes the app current and puts its pages on the stand-in
// screen; the activity's lifecycle drives the app's as Forms does (OnCreate + OnStart: OnStart of
// the app; OnStop: OnSleep; OnRestart + OnStart: OnResume); the back key goes to the pages first;
// the address of a VIEW intent (the activity created with one, or given one in OnNewIntent) goes to
// the app's OnAppLinkRequestReceived.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Xamarin.Forms.Platform.Android
{
	public class FormsAppCompatActivity : Activity
	{
		Xamarin.Forms.Application application;
		bool started, restarting, resumed;

		internal bool LifecycleStateIsResumed => resumed;

		public FormsAppCompatActivity ()
		{
		}

		protected FormsAppCompatActivity (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		protected void LoadApplication (Xamarin.Forms.Application application)
		{
			if (application == null)
				throw new ArgumentNullException (nameof (application));
			if (!Forms.IsInitialized)
				throw new InvalidOperationException ("Call Forms.Init (Activity, Bundle) before LoadApplication.");
			this.application = application;
			Xamarin.Forms.Application.Current = application;
			Screen.Attach (this, application);
			if (resumed)
				Screen.Refresh ();
			CheckForAppLink (Intent);
		}

		protected override void OnNewIntent (Intent intent)
		{
			base.OnNewIntent (intent);
			CheckForAppLink (intent);
		}

		// An activity opened by a link (a VIEW intent with its address) hands the address to the app.
		void CheckForAppLink (Intent intent)
		{
			if (application == null || intent?.Action != Intent.ActionView || intent.Data == null)
				return;
			application.SendOnAppLinkRequestReceived (new Uri (intent.DataString));
		}

		protected override void OnStart ()
		{
			base.OnStart ();
			if (application == null)
				return;
			if (!started) {
				started = true;
				application.SendStart ();
			} else if (restarting) {
				restarting = false;
				application.SendResume ();
			}
		}

		protected override void OnRestart ()
		{
			base.OnRestart ();
			restarting = true;
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			resumed = true;
			if (application != null)
				Screen.Refresh ();
		}

		protected override void OnPause ()
		{
			resumed = false;
			base.OnPause ();
		}

		protected override void OnStop ()
		{
			base.OnStop ();
			application?.SendSleep ();
		}

		protected override void OnDestroy ()
		{
			Screen.Detach (this);
			base.OnDestroy ();
		}

		public override void OnBackPressed ()
		{
			if (application != null && Screen.SendBackButtonPressed ())
				return;
			base.OnBackPressed ();
		}
	}
}
