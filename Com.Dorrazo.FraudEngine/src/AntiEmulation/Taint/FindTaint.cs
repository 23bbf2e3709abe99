/*
 * Exposes the Java FindTaint class to managed code. Its two static boolean properties and its
 * Context-taking method each forward directly to a static Java method through the shared _members
 * table, which looks up each method by name and JNI signature on first use and reuses that ID
 * afterwards. None of these probes needs an instance, so the constructor is independent of them.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Dorrazo.FraudEngine.AntiEmulation.Taint {
	/// <summary>
	/// DoNotGenerateAcw tells the build that the Java class already exists, so no Java wrapper
	/// class is emitted for this type.
	/// </summary>
	[Register ("com/dorrazo/FraudEngine/AntiEmulation/taint/FindTaint", DoNotGenerateAcw = true)]
	public class FindTaint : Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/dorrazo/FraudEngine/AntiEmulation/taint/FindTaint", typeof (FindTaint));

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

		protected FindTaint (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe FindTaint () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// StartCreateInstance allocates the Java object for the actual runtime type, SetHandle
			// lets this peer take over its local reference, and FinishCreateInstance then runs the
			// Java constructor, so the three calls must stay in this order.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		public static unsafe bool HasTaintClass {
			[Register ("hasTaintClass", "()Z", "")]
			get {
				// Each read of the property makes a fresh Java call, and the result is not cached
				// on the managed side.
				return _members.StaticMethods.InvokeBooleanMethod ("hasTaintClass.()Z", null);
			}
		}

		public static unsafe bool HasTaintMemberVariables {
			[Register ("hasTaintMemberVariables", "()Z", "")]
			get {
				return _members.StaticMethods.InvokeBooleanMethod ("hasTaintMemberVariables.()Z", null);
			}
		}

		[Register ("hasAppAnalysisPackage", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool HasAppAnalysisPackage (Android.Content.Context context)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null context is passed to Java as a null reference instead of failing here.
			__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : context.Handle);
			bool __result = _members.StaticMethods.InvokeBooleanMethod ("hasAppAnalysisPackage.(Landroid/content/Context;)Z", __args);
			// Keeps context reachable until the Java call returns, so its handle cannot be
			// released while Java is still using it.
			GC.KeepAlive (context);
			return __result;
		}
	}
}
