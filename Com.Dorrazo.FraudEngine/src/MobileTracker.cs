using System;
using Android.Runtime;
using Java.Interop;
using Com.Dorrazo.FraudEngine.Interfaces;

namespace Com.Dorrazo.FraudEngine {
	/// <summary>
	/// Binding for the Java MobileTracker class: the static entry points of the fraud check. Custom
	/// variables are added first and go with the next check; the check reports back through the
	/// iOnMobileTrackerResult passed to it.
	/// </summary>
	[Register ("com/dorrazo/FraudEngine/MobileTracker", DoNotGenerateAcw = true)]
	public class MobileTracker : Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/dorrazo/FraudEngine/MobileTracker", typeof (MobileTracker));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected MobileTracker (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register ("addCustomVariable", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void AddCustomVariable (string key, string value)
		{
			// Both strings are copied into Java strings for the call; the finally block frees the
			// two local references whether or not the call throws.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				_members.StaticMethods.InvokeVoidMethod ("addCustomVariable.(Ljava/lang/String;Ljava/lang/String;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("performFraudCheck", "(Lcom/dorrazo/FraudEngine/Interfaces/iOnMobileTrackerResult;)V", "")]
		public static unsafe void PerformFraudCheck (IOnMobileTrackerResult listener)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Only the listener's handle is passed; the result arrives later through its onResult.
			__args [0] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((Java.Lang.Object) listener).Handle);
			_members.StaticMethods.InvokeVoidMethod ("performFraudCheck.(Lcom/dorrazo/FraudEngine/Interfaces/iOnMobileTrackerResult;)V", __args);
			// Keeps the listener alive until the Java call returns, since only its raw handle was
			// passed.
			GC.KeepAlive (listener);
		}
	}
}
