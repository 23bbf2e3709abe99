/*
 * Managed peer for the Java class OnMobileTrackerResult, an iOnMobileTrackerResult implementation
 * that managed code can subclass to receive MobileTrackerResult values. Calls move in two
 * directions. Managed code calling OnResult reaches the Java onResult method through _members.
 * When Java invokes onResult, the registered handler's n_ callback finds the managed peer and
 * calls OnResult on it, which lands in any managed override.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Dorrazo.FraudEngine.Results;

namespace Com.Dorrazo.FraudEngine.Interfaces {
	[Register ("com/dorrazo/FraudEngine/Interfaces/OnMobileTrackerResult", DoNotGenerateAcw = true)]
	public class OnMobileTrackerResult : Java.Lang.Object, IOnMobileTrackerResult {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/dorrazo/FraudEngine/Interfaces/OnMobileTrackerResult", typeof (OnMobileTrackerResult));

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

		/// <summary>
		/// The runtime calls this to wrap a Java object that already exists, instead of creating a
		/// new one.
		/// </summary>
		protected OnMobileTrackerResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe OnMobileTrackerResult () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when the Java side already made the object and is now building this
			// peer for it.
			if (Handle != IntPtr.Zero)
				return;

			// The actual runtime type is passed, so a managed subclass gets a Java instance of its
			// matching Java class; these three calls must run in this order.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate cb_onResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_;

		static Delegate GetOnResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_Handler ()
		{
			// The delegate is created lazily and cached statically, which also keeps it reachable
			// for native calls.
			if (cb_onResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_ == null)
				cb_onResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_));
			return cb_onResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_;
		}

		static void n_OnResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_result)
		{
			var __this = GetObject<OnMobileTrackerResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer is used because the result reference belongs to the Java caller and
			// must not be deleted by the wrapper.
			var result = GetObject<MobileTrackerResult> (native_result, JniHandleOwnership.DoNotTransfer);
			__this.OnResult (result);
		}

		[Register ("onResult", "(Lcom/dorrazo/FraudEngine/Results/MobileTrackerResult;)V", "GetOnResult_Lcom_dorrazo_FraudEngine_Results_MobileTrackerResult_Handler")]
		public virtual unsafe void OnResult (MobileTrackerResult result)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (result == null ? IntPtr.Zero : result.Handle);
			// For a plain OnMobileTrackerResult this makes a virtual Java call. For a managed
			// subclass calling base.OnResult, ThresholdType differs from the runtime type, so the
			// Java method is called non-virtually instead of looping back into the override.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onResult.(Lcom/dorrazo/FraudEngine/Results/MobileTrackerResult;)V", this, __args);
			// Keeps result reachable until the Java call has returned.
			GC.KeepAlive (result);
		}
	}
}
