/*
 * Lets managed code deliver a MobileTrackerResult to a Java object that implements
 * iOnMobileTrackerResult without a managed implementation. Construction checks that the handle
 * really implements the interface, then keeps a global reference to the object's concrete class.
 * OnResult resolves the onResult method ID from that class on first use and then calls it with
 * JNI. Disposal frees the class reference, and the static n_ callback carries calls from Java back
 * into the managed peer's OnResult.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Dorrazo.FraudEngine.Results;

namespace Com.Dorrazo.FraudEngine.Interfaces {
	[Register ("com/dorrazo/FraudEngine/Interfaces/iOnMobileTrackerResult", DoNotGenerateAcw = true)]
	internal class IOnMobileTrackerResultInvoker : Java.Lang.Object, IOnMobileTrackerResult {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/dorrazo/FraudEngine/Interfaces/iOnMobileTrackerResult", typeof (IOnMobileTrackerResultInvoker));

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
		/// Holds the concrete Java class of the wrapped object as a global reference; it is zero
		/// before construction finishes and after Dispose.
		/// </summary>
		IntPtr class_ref;

		public static IOnMobileTrackerResult GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return GetObject<IOnMobileTrackerResult> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// An object that does not implement the interface fails here with InvalidCastException
			// naming its actual Java class, before the base constructor ever sees the handle.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dorrazo.FraudEngine.Interfaces.iOnMobileTrackerResult"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			// Reset after deletion so a second Dispose call does not delete an already freed
			// reference.
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IOnMobileTrackerResultInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that would become invalid after this native
			// frame, so it is copied to a global reference and the local one released.
			IntPtr localRef = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (localRef);
			JNIEnv.DeleteLocalRef (localRef);
		}

		static Delegate cb_onResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_;

		static Delegate GetOnResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_Handler ()
		{
			// Built on first request and cached statically, so every lookup returns the same
			// delegate, which stays reachable for native callers.
			if (cb_onResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_ == null)
				cb_onResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_));
			return cb_onResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_;
		}

		static void n_OnResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// The runtime finds or wraps the managed peer for the Java receiver without taking
			// ownership of the caller's references.
			var __this = GetObject<IOnMobileTrackerResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = GetObject<MobileTrackerResult> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnResult (p0);
		}

		IntPtr id_onResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_;

		public unsafe void OnResult (MobileTrackerResult p0)
		{
			// Lookup happens once per invoker instance, using the object's concrete class rather
			// than the interface.
			if (id_onResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_ == IntPtr.Zero)
				id_onResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_ = JNIEnv.GetMethodID (class_ref, "onResult", "(Lcom/dorrazo/FraudEngine/Results/MobileTrackerResult;)V");
			JValue* __args = stackalloc JValue [1];
			// A null result reaches Java as a null reference.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
			JNIEnv.CallVoidMethod (Handle, id_onResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_, __args);
		}
	}
}
