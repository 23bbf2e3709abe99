/*
 * Managed peer for the Java class OnProxyResult, which implements iOnProxyResult and can be
 * subclassed in managed code. Managed calls to OnResult are forwarded to the Java onResult method.
 * Java calls to onResult reach the n_ callback supplied by the handler named in the Register
 * attribute, and that callback resolves the managed peer and invokes its OnResult. A managed
 * override therefore sees every ProxyResult that Java delivers.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Dorrazo.FraudEngine.Results;

namespace Com.Dorrazo.FraudEngine.Interfaces {
	[Register ("com/dorrazo/FraudEngine/Interfaces/OnProxyResult", DoNotGenerateAcw = true)]
	public class OnProxyResult : Java.Lang.Object, IOnProxyResult {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/dorrazo/FraudEngine/Interfaces/OnProxyResult", typeof (OnProxyResult));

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
		/// Lets the runtime wrap an existing Java instance; transfer decides whether the peer owns
		/// the reference.
		/// </summary>
		protected OnProxyResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe OnProxyResult () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means Java created the object and is attaching this peer, so
			// construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate cb_onResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_;

		static Delegate GetOnResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_Handler ()
		{
			// Cached statically after the first request, keeping a single delegate alive for
			// native callers.
			if (cb_onResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_ == null)
				cb_onResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_));
			return cb_onResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_;
		}

		static void n_OnResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_result)
		{
			// Resolves the peer for the Java receiver, which may be a managed subclass, so the
			// virtual call below reaches any override.
			var __this = GetObject<OnProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var result = GetObject<ProxyResult> (native_result, JniHandleOwnership.DoNotTransfer);
			__this.OnResult (result);
		}

		[Register ("onResult", "(Lcom/dorrazo/FraudEngine/Results/ProxyResult;)V", "GetOnResult_Lcom_dorrazo_FraudEngine_Results_ProxyResult_Handler")]
		public virtual unsafe void OnResult (ProxyResult result)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (result == null ? IntPtr.Zero : result.Handle);
			// The runtime type is checked against ThresholdType. A subclass calling base.OnResult
			// gets a non-virtual call to the Java implementation, which prevents endless re-entry
			// into its own override.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onResult.(Lcom/dorrazo/FraudEngine/Results/ProxyResult;)V", this, __args);
			// Keeps result from being collected until the Java call has used its handle.
			GC.KeepAlive (result);
		}
	}
}
