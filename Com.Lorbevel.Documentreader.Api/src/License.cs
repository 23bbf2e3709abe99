using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Lorbevel.Documentreader.Api {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='License']"
	[global::Android.Runtime.Register ("com/lorbevel/documentreader/api/License", DoNotGenerateAcw=true)]
	public class License : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/lorbevel/documentreader/api/License", typeof (License));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object the engine hands over; no other constructor is
		/// bound, because the app never creates one itself.
		/// </summary>
		protected License (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
