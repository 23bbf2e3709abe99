// Stands in for Android.Runtime's JNI bridge types: IJavaObject, JniHandleOwnership, JValue,
// JNINativeWrapper and XAPeerMembers, on top of the in-process Java stand-in (Java.Interop.JavaStandIns).
using System;
using System.Runtime.InteropServices;
using Java.Interop;

namespace Android.Runtime
{
	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	[Flags]
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2,
		DoNotRegister = 16,
	}

	[StructLayout (LayoutKind.Explicit, Size = 8)]
	public struct JValue
	{
		[FieldOffset (0)] readonly bool z;
		[FieldOffset (0)] readonly int i;
		[FieldOffset (0)] readonly IntPtr l;

		public JValue (bool value) : this () { z = value; }
		public JValue (int value) : this () { i = value; }
		public JValue (IntPtr value) : this () { l = value; }
	}

	public static class JNINativeWrapper
	{
		/// <summary>Returns the marshalling delegate that Java calls (here: as is; the stand-in calls managed
		/// methods directly, see JavaStandIns.CallManaged).</summary>
		public static Delegate CreateDelegate (Delegate dlg)
		{
			if (dlg == null)
				throw new ArgumentNullException (nameof (dlg));
			return dlg;
		}
	}

	public class XAPeerMembers : JniPeerMembers
	{
		public XAPeerMembers (string jniPeerTypeName, Type managedPeerType)
			: base (jniPeerTypeName, managedPeerType)
		{
		}
	}
}
