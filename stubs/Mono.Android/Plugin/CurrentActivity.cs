// Stands in for the Plugin.CurrentActivity package (its Android part): it follows the activity the
// host resumes, once Init has been called from an activity.
using System;
using Android.App;
using Android.Content;
using Android.OS;

namespace Plugin.CurrentActivity
{
	public interface ICurrentActivity
	{
		Activity Activity { get; set; }

		Context AppContext { get; }

		void Init (Activity activity, Bundle bundle);

		void Init (Application application);
	}

	public static class CrossCurrentActivity
	{
		static readonly Lazy<ICurrentActivity> implementation = new Lazy<ICurrentActivity> (() => new CurrentActivityImplementation ());

		public static ICurrentActivity Current => implementation.Value;
	}

	sealed class CurrentActivityImplementation : ICurrentActivity
	{
		bool following;
		WeakReference<Activity> activity;

		public Activity Activity {
			get => activity != null && activity.TryGetTarget (out var a) ? a : null;
			set => activity = value == null ? null : new WeakReference<Activity> (value);
		}

		public Context AppContext => Application.Context;

		public void Init (Activity activity, Bundle bundle)
		{
			Follow ();
			Activity = activity;
		}

		/// <summary>
		/// The application argument is unused: the stub follows ActivityThread's events, whereas
		/// the plugin registers lifecycle callbacks on the application.
		/// </summary>
		public void Init (Application application)
		{
			Follow ();
		}

		void Follow ()
		{
			if (following)
				return;
			following = true;
			ActivityThread.ActivityCreated += a => Activity = a;
			ActivityThread.ActivityResumed += a => Activity = a;
			ActivityThread.ActivityDestroyed += a => {
				if (Activity == a)
					Activity = null;
			};
		}
	}
}
