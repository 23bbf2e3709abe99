// Stands in for Java.Lang.Object, the base of every managed peer of a Java object in Xamarin.Android.
// A managed instance made with the default constructor gets a fresh Java object in the in-process
// Java stand-in (Java.Interop.JavaStandIns); the (IntPtr, JniHandleOwnership) constructor wraps an
// existing one; GetObject<T> returns the peer of a handle (or makes one).
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	[Register ("java/lang/Object", DoNotGenerateAcw = true)]
	public class Object : IJavaObject, IJavaPeerable, IDisposable
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Object", typeof (Object));

		IntPtr handle;

		public Object ()
		{
			handle = JavaStandIns.CreateObjectFor (this);
		}

		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			SetHandle (handle, transfer);
		}

		public IntPtr Handle => handle;

		public JniObjectReference PeerReference => new JniObjectReference (handle);

		public virtual JniPeerMembers JniPeerMembers => _members;

		protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected virtual Type ThresholdType => _members.ManagedPeerType;

		internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			if (handle != IntPtr.Zero)
				JavaStandIns.Unbind (this, handle);
			handle = JavaStandIns.Bind (this, value, transfer);
		}

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			return (T) JavaStandIns.GetObject (handle, transfer, typeof (T));
		}

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			return GetObject<T> (handle, transfer);
		}

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			if (handle != IntPtr.Zero) {
				JavaStandIns.Unbind (this, handle);
				handle = IntPtr.Zero;
			}
		}

		/// <summary>Java's toString() of the object.</summary>
		public override string ToString ()
		{
			if (handle == IntPtr.Zero)
				return base.ToString ();
			return JavaStandIns.ToJavaString (JavaStandIns.Resolve (handle));
		}

		public static explicit operator string (Object value)
		{
			return value?.ToString ();
		}
	}
}
