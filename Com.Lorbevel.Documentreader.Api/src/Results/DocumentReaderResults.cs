/*
 * Wraps the Java DocumentReaderResults object that the reader passes to OnCompleted, and binds one
 * getter, getRawResult, as the RawResult property. MainActivity's completion forwards that string,
 * and ScanDocument parses it with Json.NET into a RegulaResultContainer.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Lorbevel.Documentreader.Api.Results {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.lorbevel.documentreader.api.results']/class[@name='DocumentReaderResults']"
	[global::Android.Runtime.Register ("com/lorbevel/documentreader/api/results/DocumentReaderResults", DoNotGenerateAcw=true)]
	public class DocumentReaderResults : global::Java.Lang.Object {
		/// <summary>
		/// Static table shared by every results wrapper. RawResult looks up and caches its Java
		/// method through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/lorbevel/documentreader/api/results/DocumentReaderResults", typeof (DocumentReaderResults));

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
		protected DocumentReaderResults (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.results']/class[@name='DocumentReaderResults']/method[@name='getRawResult' and count(parameter)=0]"
		public unsafe string RawResult {
			// Binds the getter to the Java method getRawResult, which takes no arguments and
			// returns a java.lang.String.
			[Register ("getRawResult", "()Ljava/lang/String;", "")]
			get {
				// Method key made of the name plus the JNI signature. The table caches the method
				// ID under this key, so it must match the Register signature exactly.
				const string __id = "getRawResult.()Ljava/lang/String;";
				// Calls the method on this instance with no arguments. The result is a JNI local
				// reference to the Java string, or a null reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Copies the Java string into a .NET string and, through TransferLocalRef, deletes
				// the local reference. A null Java result comes back as null, which the completion
				// passes on so that ScanDocument returns null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
