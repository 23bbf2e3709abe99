// Stands in for Android types that the bindings and the head only name (parameter and return types,
// imported namespaces): android.text.SpannableString, android.text.method, android.location,
// android.util.Log, android.nfc.tech.IsoDep and the Bluetooth GATT classes.
using System;
using Android.Runtime;

namespace Android.Text
{
	[Register ("android/text/SpannableString", DoNotGenerateAcw = true)]
	public class SpannableString : Java.Lang.Object
	{
		/// <summary>
		/// Keeps only the text and offers no span methods, unlike android.text.SpannableString,
		/// which implements Spannable.
		/// </summary>
		public SpannableString (string source)
			: base (JavaStandInsAccess.NewString (source), JniHandleOwnership.TransferLocalRef)
		{
		}

		protected SpannableString (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}

	static class JavaStandInsAccess
	{
		/// <summary>
		/// A null source becomes an empty string here, where Android's SpannableString constructor
		/// throws a NullPointerException.
		/// </summary>
		public static IntPtr NewString (string s) => Java.Interop.JavaStandIns.NewString (s ?? "");
	}
}

namespace Android.Text.Method
{
	[Register ("android/text/method/PasswordTransformationMethod", DoNotGenerateAcw = true)]
	public class PasswordTransformationMethod : Java.Lang.Object
	{
		protected PasswordTransformationMethod (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}
}

namespace Android.Locations
{
	[Register ("android/location/Location", DoNotGenerateAcw = true)]
	public class Location : Java.Lang.Object
	{
		protected Location (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}
}

namespace Android.Util
{
	/// <summary>android.util.Log: log lines go to standard error ("D/tag: message").</summary>
	public static class Log
	{
		public static int Debug (string tag, string msg) => Write ("D", tag, msg);
		public static int Info (string tag, string msg) => Write ("I", tag, msg);
		public static int Warn (string tag, string msg) => Write ("W", tag, msg);
		public static int Error (string tag, string msg) => Write ("E", tag, msg);

		/// <summary>
		/// Lines go to standard error rather than logcat, and the result is the length of this
		/// line, not the byte count Android's Log returns.
		/// </summary>
		static int Write (string level, string tag, string msg)
		{
			var line = $"{level}/{tag}: {msg}";
			Console.Error.WriteLine (line);
			return line.Length;
		}
	}
}

namespace Android.Nfc.Tech
{
	[Register ("android/nfc/tech/IsoDep", DoNotGenerateAcw = true)]
	public sealed class IsoDep : Java.Lang.Object
	{
		IsoDep (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}
}

namespace Android.Bluetooth
{
	[Register ("android/bluetooth/BluetoothDevice", DoNotGenerateAcw = true)]
	public sealed class BluetoothDevice : Java.Lang.Object
	{
		BluetoothDevice (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}

	[Register ("android/bluetooth/BluetoothGatt", DoNotGenerateAcw = true)]
	public sealed class BluetoothGatt : Java.Lang.Object
	{
		BluetoothGatt (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}

	[Register ("android/bluetooth/BluetoothGattCharacteristic", DoNotGenerateAcw = true)]
	public class BluetoothGattCharacteristic : Java.Lang.Object
	{
		protected BluetoothGattCharacteristic (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}
}
