/*
 * Wraps the Java class com/dorrazo/FraudEngine/AntiEmulation/DetectEmulation as a managed peer
 * that exposes only its no-argument constructor. The shared _members table resolves the Java class
 * and its constructor once, and every instance reuses them.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Dorrazo.FraudEngine.AntiEmulation {
	[Register ("com/dorrazo/FraudEngine/AntiEmulation/DetectEmulation", DoNotGenerateAcw = true)]
	public class DetectEmulation : Java.Lang.Object {
		/// <summary>
		/// Caches the Java class lookup and member IDs, keyed by name plus JNI signature such as
		/// "()V".
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/dorrazo/FraudEngine/AntiEmulation/DetectEmulation", typeof (DetectEmulation));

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

		protected DetectEmulation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe DetectEmulation () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java object already exists and this peer is being created
			// for it, so a second Java instance is not made.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
	}
}
