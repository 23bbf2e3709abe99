// Stands in for android.os.Bundle (a key/value map that keeps what is put in it), IParcelable,
// IBinder and Binder (a window token).
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.OS
{
	public interface IParcelable : IJavaObject
	{
	}

	public interface IBinder : IJavaObject
	{
	}

	[Register ("android/os/Binder", DoNotGenerateAcw = true)]
	public class Binder : Java.Lang.Object, IBinder
	{
	}

	[Register ("android/os/Bundle", DoNotGenerateAcw = true)]
	public sealed class Bundle : Java.Lang.Object, IParcelable
	{
		readonly Dictionary<string, Java.Lang.Object> values = new Dictionary<string, Java.Lang.Object> ();

		public Bundle ()
		{
		}

		public Bundle (Bundle b)
		{
			if (b != null)
				foreach (var kv in b.values)
					values [kv.Key] = kv.Value;
		}

		public bool ContainsKey (string key) => values.ContainsKey (key);

		public Java.Lang.Object Get (string key) => key != null && values.TryGetValue (key, out var v) ? v : null;

		public void PutString (string key, string value) => values [key] = value == null ? null : new Java.Lang.String (value);

		/// <summary>
		/// Any stored object gives its text in this stub; Android returns null when the value under
		/// the key is not a string.
		/// </summary>
		public string GetString (string key) => Get (key)?.ToString ();

		public void PutParcelable (string key, IParcelable value) => values [key] = (Java.Lang.Object) value;

		public void PutAll (Bundle bundle)
		{
			foreach (var kv in bundle.values)
				values [kv.Key] = kv.Value;
		}
	}
}
