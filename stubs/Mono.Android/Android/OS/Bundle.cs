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

		public ICollection<string> KeySet () => new List<string> (values.Keys);

		public bool ContainsKey (string key) => values.ContainsKey (key);

		public bool IsEmpty => values.Count == 0;

		public int Size () => values.Count;

		public void Remove (string key) => values.Remove (key);

		public Java.Lang.Object Get (string key) => key != null && values.TryGetValue (key, out var v) ? v : null;

		public void PutString (string key, string value) => values [key] = value == null ? null : new Java.Lang.String (value);

		public string GetString (string key) => Get (key)?.ToString ();

		public void PutInt (string key, int value) => values [key] = new Java.Lang.Integer (value);

		public int GetInt (string key) => Get (key) is Java.Lang.Integer i ? i.IntValue () : 0;

		public void PutBoolean (string key, bool value) => values [key] = new Java.Lang.Boolean (value);

		public bool GetBoolean (string key) => Get (key) is Java.Lang.Boolean b && b.BooleanValue ();

		public void PutParcelable (string key, IParcelable value) => values [key] = (Java.Lang.Object) value;

		public void PutAll (Bundle bundle)
		{
			foreach (var kv in bundle.values)
				values [kv.Key] = kv.Value;
		}
	}
}
