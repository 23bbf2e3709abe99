// Stands in for android.content.Intent: an action or an explicit component (the managed activity
// type), a data address, categories, flags and extras that keep their values.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
	[Flags]
	public enum ActivityFlags
	{
		/// <summary>
		/// Only two of the flags in Xamarin.Android's ActivityFlags are here.
		/// </summary>
		ClearTop = 0x04000000,
		NewTask = 0x10000000,
	}

	[Register ("android/content/Intent", DoNotGenerateAcw = true)]
	public class Intent : Java.Lang.Object
	{
		public const string ActionMain = "android.intent.action.MAIN";
		public const string ActionView = "android.intent.action.VIEW";
		public const string CategoryAppEmail = "android.intent.category.APP_EMAIL";
		public const string CategoryDefault = "android.intent.category.DEFAULT";
		public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

		readonly List<string> categories = new List<string> ();
		Bundle extras;

		public Intent ()
		{
		}

		public Intent (string action)
		{
			Action = action;
		}

		public Intent (string action, Android.Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		public Intent (Context packageContext, Type type)
		{
			if (type == null)
				throw new ArgumentNullException (nameof (type));
			ComponentType = type;
			// The class name is the managed full name of the type, unlike Xamarin.Android, where
			// it is the Java name of the type's generated wrapper class; a null context falls back
			// to the app package here, where Android would throw.
			Component = new ComponentName (packageContext?.PackageName ?? ActivityThread.PackageName, type.FullName);
		}

		public string Action { get; set; }

		public ICollection<string> Categories => categories.Count == 0 ? null : categories.ToList ();

		public ActivityFlags Flags { get; set; }

		/// <summary>The address the intent acts on (a VIEW intent's link), or null.</summary>
		public Android.Net.Uri Data { get; private set; }

		public string DataString => Data?.ToString ();

		public Intent SetData (Android.Net.Uri data)
		{
			Data = data;
			return this;
		}

		public ComponentName Component { get; private set; }

		/// <summary>The managed class of an explicit intent (the stand-in's component resolution).</summary>
		internal Type ComponentType { get; private set; }

		public Bundle Extras => extras == null ? null : new Bundle (extras);

		public Intent AddCategory (string category)
		{
			if (!categories.Contains (category))
				categories.Add (category);
			return this;
		}

		public Intent SetFlags (ActivityFlags flags)
		{
			Flags = flags;
			return this;
		}

		Bundle EnsureExtras () => extras ?? (extras = new Bundle ());

		public Intent PutExtra (string name, string value)
		{
			EnsureExtras ().PutString (name, value);
			return this;
		}

		public Intent PutExtras (Bundle extras)
		{
			EnsureExtras ().PutAll (extras);
			return this;
		}

		public string GetStringExtra (string name) => extras?.GetString (name);

		public override string ToString ()
		{
			var parts = new List<string> ();
			if (Action != null)
				parts.Add ("act=" + Action);
			if (categories.Count > 0)
				parts.Add ("cat=[" + string.Join (",", categories) + "]");
			if (Data != null)
				parts.Add ("dat=" + Data);
			if (Flags != 0)
				parts.Add ("flg=0x" + ((int) Flags).ToString ("x"));
			if (Component != null)
				parts.Add ("cmp=" + Component.PackageName + "/" + Component.ClassName);
			if (extras != null)
				parts.Add ("(has extras)");
			return "Intent { " + string.Join (" ", parts) + " }";
		}
	}
}
