/*
 * Lets managed code call onResult on a Java object that implements iOnEmailResult but has no
 * managed implementation of its own. The constructor first validates the handle, then holds a
 * global reference to the object's runtime class in class_ref. OnResult looks up its method ID
 * against that class on first use, and Dispose releases the reference. The static n_ callback
 * works in the other direction, turning a Java onResult call into a call on the managed peer.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Dorrazo.FraudEngine.Results;

namespace Com.Dorrazo.FraudEngine.Interfaces {
	[Register ("com/dorrazo/FraudEngine/Interfaces/iOnEmailResult", DoNotGenerateAcw = true)]
	internal class IOnEmailResultInvoker : Java.Lang.Object, IOnEmailResult {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/dorrazo/FraudEngine/Interfaces/iOnEmailResult", typeof (IOnEmailResultInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's own class, not to the interface; ThresholdClass
		/// returns it and Dispose deletes it.
		/// </summary>
		IntPtr class_ref;

		public static IOnEmailResult GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return GetObject<IOnEmailResult> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs before the base constructor, so a handle of the wrong type throws
			// InvalidCastException before the peer takes ownership of it.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dorrazo.FraudEngine.Interfaces.iOnEmailResult"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			// Zeroing the field makes a repeated Dispose skip the delete instead of freeing the
			// same global reference twice.
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IOnEmailResultInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference is promoted to a global one because local references stop
			// being valid when the current native frame returns; the local copy is then freed.
			IntPtr localRef = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (localRef);
			JNIEnv.DeleteLocalRef (localRef);
		}

		static Delegate cb_onResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_;

		static Delegate GetOnResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_Handler ()
		{
			// The delegate is created once and kept in a static field, which also keeps it from
			// being collected while native code may still call it.
			if (cb_onResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_ == null)
				cb_onResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_));
			return cb_onResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_;
		}

		static void n_OnResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer is used because both references belong to the calling Java frame, so
			// the wrappers must not delete them.
			var __this = GetObject<IOnEmailResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = GetObject<EmailResult> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnResult (p0);
		}

		IntPtr id_onResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_;

		public unsafe void OnResult (EmailResult p0)
		{
			// The method ID is resolved against this instance's class on the first call, then
			// reused for every later call.
			if (id_onResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_ == IntPtr.Zero)
				id_onResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_ = JNIEnv.GetMethodID (class_ref, "onResult", "(Lcom/dorrazo/FraudEngine/Results/EmailResult;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
			JNIEnv.CallVoidMethod (Handle, id_onResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_, __args);
		}
	}
}
