// Stands in for the java.lang value classes that bindings name (String, Boolean, Integer, Float),
// java.lang.Throwable (a System.Exception that is also a Java peer, as in Xamarin.Android) and
// java.io.File. Their values live in the in-process Java stand-in's objects.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	[Register ("java/lang/String", DoNotGenerateAcw = true)]
	public sealed class String : Object
	{
		public String (string value)
			: base (JavaStandIns.NewString (value ?? throw new ArgumentNullException (nameof (value))), JniHandleOwnership.TransferLocalRef)
		{
		}

		internal String (IntPtr handle, JniHandleOwnership transfer)
			: base (handle, transfer)
		{
		}
	}

	[Register ("java/lang/Boolean", DoNotGenerateAcw = true)]
	public sealed class Boolean : Object
	{
		internal Boolean (IntPtr handle, JniHandleOwnership transfer)
			: base (handle, transfer)
		{
		}
	}

	[Register ("java/lang/Integer", DoNotGenerateAcw = true)]
	public sealed class Integer : Object
	{
		/// <summary>
		/// Only the handle constructor is present, so an Integer can be wrapped but not made from a
		/// value, unlike Mono.Android, whose Integer also has Integer(int) and IntValue().
		/// </summary>
		internal Integer (IntPtr handle, JniHandleOwnership transfer)
			: base (handle, transfer)
		{
		}
	}

	[Register ("java/lang/Float", DoNotGenerateAcw = true)]
	public sealed class Float : Object
	{
		internal Float (IntPtr handle, JniHandleOwnership transfer)
			: base (handle, transfer)
		{
		}

	}

	/// <summary>java.lang.Throwable: a managed exception whose message is Java's getMessage().</summary>
	[Register ("java/lang/Throwable", DoNotGenerateAcw = true)]
	public class Throwable : System.Exception, IJavaObject, IJavaPeerable
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Throwable", typeof (Throwable));

		IntPtr handle;

		/// <summary>
		/// InnerException is never set from Java's getCause() here, unlike Mono.Android's
		/// Throwable, whose handle constructor passes the cause on as the inner exception.
		/// </summary>
		public Throwable (IntPtr handle, JniHandleOwnership transfer)
		{
			SetHandle (handle, transfer);
		}

		public IntPtr Handle => handle;

		public JniObjectReference PeerReference => new JniObjectReference (handle);

		public virtual JniPeerMembers JniPeerMembers => _members;

		protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected virtual Type ThresholdType => _members.ManagedPeerType;

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			if (handle != IntPtr.Zero)
				JavaStandIns.Unbind (this, handle);
			handle = JavaStandIns.Bind (this, value, transfer);
		}

		/// <summary>Java's getMessage(): the "detailMessage" field or a registered getMessage stand-in.</summary>
		public override string Message {
			get {
				if (handle == IntPtr.Zero)
					return base.Message;
				var cls = JavaStandIns.GetClassName (handle);
				if (JavaStandIns.IsRegistered (cls, "getMessage", "()Ljava/lang/String;"))
					return JavaStandIns.GetString ((IntPtr) JavaStandIns.Call (handle, "getMessage", "()Ljava/lang/String;"));
				var detail = JavaStandIns.GetField (handle, "detailMessage");
				return detail is IntPtr h && h != IntPtr.Zero ? JavaStandIns.GetString (h) : null;
			}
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
	}
}

namespace Java.IO
{
	[Register ("java/io/File", DoNotGenerateAcw = true)]
	public class File : Java.Lang.Object
	{
		protected File (IntPtr handle, JniHandleOwnership transfer)
			: base (handle, transfer)
		{
		}
	}
}
