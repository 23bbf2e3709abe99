// Stands in for android.app.Application: the process-wide application context
// (Application.Context).
using System;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
	[Register ("android/app/Application", DoNotGenerateAcw = true)]
	public class Application : ContextWrapper
	{
		public Application ()
		{
		}

		protected Application (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>The application context of the process.</summary>
		public static Context Context => ActivityThread.Application;

		public override Context ApplicationContext => this;
	}

	/// <summary>Declares an activity (what the manifest would list).</summary>
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public bool Exported { get; set; }
		public string Name { get; set; }
		public Android.Content.PM.LaunchMode LaunchMode { get; set; }
	}

	/// <summary>Declares the intents a component receives.</summary>
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute (string [] actions)
		{
			Actions = actions ?? throw new ArgumentNullException (nameof (actions));
		}

		public string [] Actions { get; }
		public string [] Categories { get; set; }
		public int Priority { get; set; }
		public string DataScheme { get; set; }
		public string DataHost { get; set; }
		public string [] DataPathPrefixes { get; set; }
	}
}

namespace Android.Content.PM
{
	/// <summary>How an activity is started: a single-task (or single-top) activity that is running gets
	/// a new intent in OnNewIntent instead of a second instance.</summary>
	public enum LaunchMode
	{
		Multiple = 0,
		SingleTop = 1,
		SingleTask = 2,
		SingleInstance = 3,
	}
}
