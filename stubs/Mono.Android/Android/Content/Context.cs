// Stands in for android.content.Context / ContextWrapper: starting activities and services,
// system services (the input method manager) and resources (colors from the app's values xml).
using System;
using Android.App;
using Android.Content.Res;
using Android.Runtime;
using Android.Views.InputMethods;

namespace Android.Content
{
	[Register ("android/content/Context", DoNotGenerateAcw = true)]
	public abstract class Context : Java.Lang.Object
	{
		public const string InputMethodService = "input_method";

		protected Context ()
		{
		}

		protected Context (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		public virtual Resources Resources => Resources.ForContext (this);

		public virtual Context ApplicationContext => Application.Context;

		public virtual string PackageName => ActivityThread.PackageName;

		/// <summary>The color (ARGB) of a color resource id.</summary>
		public int GetColor (int id) => Resources.GetColor (id, null);

		public virtual void StartActivity (Intent intent)
		{
			ActivityThread.StartActivity (this, intent, -1);
		}

		public virtual ComponentName StartService (Intent service)
		{
			return ActivityThread.StartService (this, service);
		}

		public virtual Java.Lang.Object GetSystemService (string name)
		{
			// Every name except input_method gives null in this stub, unlike Android, which
			// returns a manager for each system service it knows, such as the clipboard or
			// connectivity service.
			switch (name) {
			case InputMethodService:
				return InputMethodManager.Instance;
			default:
				return null;
			}
		}
	}

	[Register ("android/content/ContextWrapper", DoNotGenerateAcw = true)]
	public class ContextWrapper : Context
	{
		public ContextWrapper ()
		{
		}

		protected ContextWrapper (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}

	[Register ("android/content/ComponentName", DoNotGenerateAcw = true)]
	public sealed class ComponentName : Java.Lang.Object
	{
		public ComponentName (string pkg, string cls)
		{
			// A null package or class name is kept in this stub, unlike Android, whose
			// ComponentName constructor throws a NullPointerException for either.
			PackageName = pkg;
			ClassName = cls;
		}

		public string PackageName { get; }
		public string ClassName { get; }

		public override string ToString () => $"ComponentInfo{{{PackageName}/{ClassName}}}";
	}

	[Register ("android/content/BroadcastReceiver", DoNotGenerateAcw = true)]
	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		protected BroadcastReceiver ()
		{
		}

		protected BroadcastReceiver (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		public abstract void OnReceive (Context context, Intent intent);
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class BroadcastReceiverAttribute : Attribute
	{
		public bool Enabled { get; set; } = true;
		public bool Exported { get; set; }
		public string Label { get; set; }
		public string Name { get; set; }
		public string Permission { get; set; }
	}
}
