// Stands in for the Android system side that a phone runs for an app process: it creates
// activities and drives their lifecycle (OnCreate, OnStart, OnResume, OnPause, OnStop, OnRestart,
// OnDestroy) through the main thread queue, keeps the task's activity stack, delivers results
// (StartActivityForResult -> OnActivityResult of the caller when the started activity finishes),
// and "hands over" intents that no activity of the app handles (another app would open: they are
// printed and recorded).
//
// The host (launcher, test) starts the app with ActivityThread.Launch (new MainActivity ()) and then
// pumps Looper.MainLooper.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;

namespace Android.App
{
	public static class ActivityThread
	{
		internal enum State
		{
			Initialized,
			Created,
			Started,
			Resumed,
			Paused,
			Stopped,
			Destroyed,
		}

		static readonly object Sync = new object ();
		static readonly List<Activity> stack = new List<Activity> ();
		static readonly List<Intent> external = new List<Intent> ();
		static Application application;

		/// <summary>The package name of the app (the launched activity's assembly name).</summary>
		public static string PackageName { get; private set; } = "app";

		/// <summary>The application object of the process.</summary>
		public static Application Application {
			get {
				lock (Sync)
					return application ?? (application = new Application ());
			}
		}

		/// <summary>The activities of the task, bottom first.</summary>
		public static IReadOnlyList<Activity> Activities {
			get { lock (Sync) return stack.ToArray (); }
		}

		/// <summary>The resumed (foreground) activity, or null.</summary>
		public static Activity ResumedActivity {
			get { lock (Sync) return stack.LastOrDefault (a => a.LifecycleState == State.Resumed); }
		}

		/// <summary>Intents handed to other apps (no activity of this app handles them).</summary>
		public static IReadOnlyList<Intent> ExternalIntents {
			get { lock (external) return external.ToArray (); }
		}

		public static event Action<Activity> ActivityCreated;
		public static event Action<Activity> ActivityResumed;
		public static event Action<Activity> ActivityDestroyed;

		/// <summary>Starts <paramref name="activity"/> as the root of the app's task, as the launcher does
		/// when the user opens the app: OnCreate (null), OnStart and OnResume run on the main queue.</summary>
		public static T Launch<T> (T activity, Intent intent = null) where T : Activity
		{
			if (activity == null)
				throw new ArgumentNullException (nameof (activity));
			PackageName = activity.GetType ().Assembly.GetName ().Name;
			activity.Intent = intent ?? new Intent (Intent.ActionMain);
			Looper.MainLooper.Post (() => {
				var previous = ResumedActivity;
				Create (activity);
				if (previous != null && previous != activity)
					Stop (previous);
			});
			return activity;
		}

		/// <summary>Delivers <paramref name="intent"/> to the running <paramref name="activity"/>, as
		/// Android does for a single-task activity: paused, OnNewIntent, resumed (restarted first
		/// when stopped).</summary>
		public static void NewIntent (Activity activity, Intent intent)
		{
			Looper.MainLooper.Post (() => {
				Pause (activity);
				Restart (activity);
				activity.PerformNewIntent (intent);
				Resume (activity);
			});
		}

		static void Create (Activity activity)
		{
			lock (Sync)
				stack.Add (activity);
			activity.PerformCreate (null);
			activity.LifecycleState = State.Created;
			ActivityCreated?.Invoke (activity);
			if (activity.IsFinishing)
				return;
			activity.PerformStart ();
			activity.LifecycleState = State.Started;
			if (activity.IsFinishing)
				return;
			Resume (activity);
		}

		// A stopped activity coming back: OnRestart, OnStart.
		static void Restart (Activity activity)
		{
			if (activity.LifecycleState != State.Stopped)
				return;
			activity.PerformRestart ();
			activity.PerformStart ();
			activity.LifecycleState = State.Started;
		}

		static void Resume (Activity activity)
		{
			activity.PerformResume ();
			activity.LifecycleState = State.Resumed;
			ActivityResumed?.Invoke (activity);
		}

		static void Pause (Activity activity)
		{
			if (activity.LifecycleState != State.Resumed)
				return;
			activity.PerformPause ();
			activity.LifecycleState = State.Paused;
		}

		static void Stop (Activity activity)
		{
			Pause (activity);
			if (activity.LifecycleState != State.Paused && activity.LifecycleState != State.Started)
				return;
			activity.PerformStop ();
			activity.LifecycleState = State.Stopped;
		}

		internal static void StartActivity (Context from, Intent intent, int requestCode)
		{
			if (intent == null)
				throw new ArgumentNullException (nameof (intent));
			var type = intent.ComponentType;
			if (type == null || !typeof (Activity).IsAssignableFrom (type)) {
				lock (external)
					external.Add (intent);
				Console.WriteLine ("[android] starting " + intent + " (handled by another app)");
				return;
			}
			var caller = from as Activity;
			Looper.MainLooper.Post (() => {
				var target = (Activity) Activator.CreateInstance (type);
				target.Intent = intent;
				if (requestCode >= 0 && caller != null) {
					target.Caller = caller;
					target.RequestCode = requestCode;
				}
				var previous = ResumedActivity;
				if (previous != null)
					Pause (previous);
				Create (target);
				if (previous != null && !target.IsFinishing)
					Stop (previous);
			});
		}

		internal static ComponentName StartService (Context from, Intent service)
		{
			// No service of the app matches (a service component would have to be declared as one):
			// Android returns null then.
			return null;
		}

		internal static void Finish (Activity activity)
		{
			if (activity.IsFinishing)
				return;
			activity.IsFinishing = true;
			Looper.MainLooper.Post (() => {
				bool wasTop;
				lock (Sync)
					wasTop = stack.LastOrDefault () == activity;
				Pause (activity);
				Activity next;
				lock (Sync) {
					stack.Remove (activity);
					next = wasTop ? stack.LastOrDefault () : null;
				}
				var caller = activity.Caller;
				if (caller != null && !caller.IsDestroyed)
					caller.PerformActivityResult (activity.RequestCode, activity.ResultCode, activity.ResultData);
				if (next != null && !next.IsFinishing) {
					Restart (next);
					if (next.LifecycleState != State.Resumed)
						Resume (next);
				}
				Stop (activity);
				activity.PerformDestroy ();
				activity.LifecycleState = State.Destroyed;
				activity.IsDestroyed = true;
				ActivityDestroyed?.Invoke (activity);
			});
		}
	}
}
