/*
 * Managed peer for the Java class OnEmailResult, which implements iOnEmailResult and can be
 * subclassed in managed code. A managed call to OnResult invokes the Java onResult method. When
 * Java calls onResult on an instance, the handler named in the Register attribute supplies the n_
 * callback, which finds the managed peer and calls its OnResult. An override in a managed subclass
 * therefore receives results sent from Java.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Dorrazo.FraudEngine.Results;

namespace Com.Dorrazo.FraudEngine.Interfaces {
	[Register ("com/dorrazo/FraudEngine/Interfaces/OnEmailResult", DoNotGenerateAcw = true)]
	public class OnEmailResult : Java.Lang.Object, IOnEmailResult {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/dorrazo/FraudEngine/Interfaces/OnEmailResult", typeof (OnEmailResult));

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
		/// Used by the runtime to wrap an existing Java instance; transfer tells it whether the
		/// peer takes over the reference.
		/// </summary>
		protected OnEmailResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe OnEmailResult () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Nonzero when Java constructed the object first and this peer is being created for
			// it, so no second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate cb_onResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_;

		static Delegate GetOnResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_Handler ()
		{
			// Built once and kept in a static field, which also keeps the delegate reachable while
			// Java may still call it.
			if (cb_onResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_ == null)
				cb_onResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_));
			return cb_onResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_;
		}

		static void n_OnResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_result)
		{
			// Finds the managed peer, which may be a managed subclass, so the virtual OnResult
			// below dispatches to any override.
			var __this = GetObject<OnEmailResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var result = GetObject<EmailResult> (native_result, JniHandleOwnership.DoNotTransfer);
			__this.OnResult (result);
		}

		[Register ("onResult", "(Lcom/dorrazo/FraudEngine/Results/EmailResult;)V", "GetOnResult_Lcom_dorrazo_FraudEngine_Results_EmailResult_Handler")]
		public virtual unsafe void OnResult (EmailResult result)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (result == null ? IntPtr.Zero : result.Handle);
			// InvokeVirtualVoidMethod compares the runtime type with ThresholdType. For a plain
			// OnEmailResult it makes a normal virtual Java call, but when a managed subclass calls
			// base.OnResult it calls the Java method non-virtually, so the call does not route
			// back into the override and recurse.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onResult.(Lcom/dorrazo/FraudEngine/Results/EmailResult;)V", this, __args);
			// Keeps result alive until Java has finished using its handle.
			GC.KeepAlive (result);
		}
	}
}
