// Stands in for android.net.Uri: an address parsed from its text, which it keeps (the data of a VIEW
// intent).
using System;
using Android.Runtime;

namespace Android.Net
{
	[Register ("android/net/Uri", DoNotGenerateAcw = true)]
	public class Uri : Java.Lang.Object
	{
		readonly string text;

		Uri (string text)
		{
			this.text = text;
		}

		public static Uri Parse (string uriString) => new Uri (uriString ?? throw new ArgumentNullException (nameof (uriString)));

		public override string ToString () => text;
	}
}
