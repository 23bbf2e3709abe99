/*
 * Wraps the Java DocumentReaderException so that errors from the reader reach managed code as
 * objects. It derives from Java.Lang.Throwable, which makes it both a System.Exception and a Java
 * object. MainActivity's completions receive it and read error?.Message.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Lorbevel.Documentreader.Api.Errors {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.lorbevel.documentreader.api.errors']/class[@name='DocumentReaderException']"
	[global::Android.Runtime.Register ("com/lorbevel/documentreader/api/errors/DocumentReaderException", DoNotGenerateAcw=true)]
	public class DocumentReaderException : global::Java.Lang.Throwable {
		/// <summary>
		/// There is one static table for the type, shared by every wrapped exception, and it
		/// resolves this Java class's methods. Its JNI class name must name the same class as the
		/// Register attribute above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/lorbevel/documentreader/api/errors/DocumentReaderException", typeof (DocumentReaderException));

		/// <summary>
		/// Hands the base Throwable this type's table instead of its own, so lookups made through
		/// the property use this Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The JNI class handle, taken from the shared table rather than asked of the instance, so
		/// it is the same for every exception of this type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports exactly this managed type. A managed subclass would differ, and the runtime
		/// compares the two to decide how to dispatch calls.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object the engine hands over; no other constructor is
		/// bound, because the app never creates one itself.
		/// </summary>
		protected DocumentReaderException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
