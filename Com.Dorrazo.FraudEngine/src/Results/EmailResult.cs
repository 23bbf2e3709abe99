using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Dorrazo.FraudEngine.Results {
	/// <summary>
	/// Managed binding for the Java EmailResult class, the result an email check hands to
	/// iOnEmailResult.onResult. No field or method of it is bound here; the runtime wraps the Java
	/// object through the activation constructor.
	/// </summary>
	[Register ("com/dorrazo/FraudEngine/Results/EmailResult", DoNotGenerateAcw = true)]
	public class EmailResult : Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/dorrazo/FraudEngine/Results/EmailResult", typeof (EmailResult));

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected EmailResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
