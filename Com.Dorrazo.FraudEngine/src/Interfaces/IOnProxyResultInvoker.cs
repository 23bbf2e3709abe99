/*
 * Wraps a Java object that implements iOnProxyResult so managed code can call its onResult with a
 * ProxyResult. The handle is validated before the peer takes it, and the object's runtime class is
 * then held as a global reference in class_ref. OnResult uses that class to find its method ID
 * once and invokes it through JNI. Dispose releases the class reference, and the static n_
 * callback routes Java calls to onResult into the managed OnResult.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Dorrazo.FraudEngine.Results;

namespace Com.Dorrazo.FraudEngine.Interfaces {
	[Register ("com/dorrazo/FraudEngine/Interfaces/iOnProxyResult", DoNotGenerateAcw = true)]
	internal class IOnProxyResultInvoker : Java.Lang.Object, IOnProxyResult {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/dorrazo/FraudEngine/Interfaces/iOnProxyResult", typeof (IOnProxyResultInvoker));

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
		/// Per-instance global reference to the object's runtime class; OnResult resolves its
		/// method ID against it, and Dispose deletes it.
		/// </summary>
		IntPtr class_ref;

		public static IOnProxyResult GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return GetObject<IOnProxyResult> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Called inside the base constructor call, so a mismatched object is rejected before
			// this wrapper owns its handle.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dorrazo.FraudEngine.Interfaces.iOnProxyResult"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			// Cleared so that repeated disposal cannot delete the same global reference twice.
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IOnProxyResultInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// Local references die with the current native frame, so the class reference is
			// promoted to a global one before the local copy is deleted.
			IntPtr localRef = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (localRef);
			JNIEnv.DeleteLocalRef (localRef);
		}

		static Delegate cb_onResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_;

		static Delegate GetOnResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_Handler ()
		{
			// Created lazily and cached statically; the static field also keeps the delegate alive
			// for native callers.
			if (cb_onResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_ == null)
				cb_onResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_));
			return cb_onResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_;
		}

		static void n_OnResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Both references are owned by the Java caller, so DoNotTransfer keeps the wrappers
			// from deleting them.
			var __this = GetObject<IOnProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = GetObject<ProxyResult> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnResult (p0);
		}

		IntPtr id_onResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_;

		public unsafe void OnResult (ProxyResult p0)
		{
			// The first call resolves the method ID from this object's class, and later calls
			// reuse the cached value.
			if (id_onResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_ == IntPtr.Zero)
				id_onResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_ = JNIEnv.GetMethodID (class_ref, "onResult", "(Lcom/dorrazo/FraudEngine/Results/ProxyResult;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
			JNIEnv.CallVoidMethod (Handle, id_onResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_, __args);
		}
	}
}
