/*
 * Exposes a Java class's static validation checks to C# by turning each call into a JNI static
 * boolean call, and lets C# create instances of that Java class. Each static wrapper packs its
 * arguments into a stack array in the order the JNI signature lists them. A Java `null` stands in
 * for a null argument. The wrapper then calls the Java method through the shared `_members` and
 * returns the Java boolean unchanged. Every type lookup, constructor call and static call goes
 * through that single `_members` object, so its class name must match the Java class exactly.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Lorbevel.Documentreader.Api.Helpers {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.lorbevel.documentreader.api.helpers']/class[@name='DocumentReaderValidator']"
	[global::Android.Runtime.Register ("com/lorbevel/documentreader/api/helpers/DocumentReaderValidator", DoNotGenerateAcw=true)]
	public class DocumentReaderValidator : global::Java.Lang.Object {
		/// <summary>
		/// Gives the JNI class handle that `_members` resolves, for code that needs the Java class
		/// object itself.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The runtime reads this to find the Java class and member cache for instances of this
		/// wrapper.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The runtime compares against `ThresholdClass` and `ThresholdType` to choose between
		/// virtual and non-virtual dispatch when a managed subclass calls an overridden Java
		/// method.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; `transfer` tells the wrapper whether it takes over the
		/// given reference or must leave it to the caller.
		/// </summary>
		protected DocumentReaderValidator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe DocumentReaderValidator () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already bound to this wrapper, so creating
			// a second one would leave one of them unreferenced.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Passing the runtime type rather than `DocumentReaderValidator` lets a managed
			// subclass get an instance of its own Java type.
			global::Java.Interop.JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			// The wrapper takes over the local reference returned by creation, so the caller does
			// not delete it.
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			// This must run after `SetHandle`: construction is split in two so the managed wrapper
			// is bound before the Java constructor finishes.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.helpers']/class[@name='DocumentReaderValidator']/method[@name='performActivityStartInputCheck' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderCompletion'] and parameter[3][@type='boolean']]"
		[global::Android.Runtime.Register ("performActivityStartInputCheck", "(Landroid/content/Context;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;Z)Z", "")]
		public unsafe static bool PerformActivityStartInputCheck (global::Android.Content.Context? context, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletion? completion, bool isStartedAlready)
		{
			try {
				// Holds three slots in the order of the `(Context, IDocumentReaderCompletion, Z)`
				// signature; a wrong order or count would hand Java mismatched values.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null managed argument is sent as a zero handle, so the Java method receives
				// `null`.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				__args [2] = new JniArgumentValue (isStartedAlready);
				// The lookup key is the method name, a dot, then the exact JNI signature. Any
				// mismatch with the Java declaration makes the lookup fail at runtime instead of
				// at build time.
				bool __rm = _members.StaticMethods.InvokeBooleanMethod ("performActivityStartInputCheck.(Landroid/content/Context;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;Z)Z", __args);
				return __rm;
			} finally {
				// Only raw handles were passed to Java. `KeepAlive` keeps the managed wrappers,
				// and with them those handles, from being collected before the call returns.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (completion);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.helpers']/class[@name='DocumentReaderValidator']/method[@name='performActivityStartInputCheck' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderCompletion'] and parameter[3][@type='boolean'] and parameter[4][@type='boolean']]"
		[global::Android.Runtime.Register ("performActivityStartInputCheck", "(Landroid/content/Context;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;ZZ)Z", "")]
		public unsafe static bool PerformActivityStartInputCheck (global::Android.Content.Context? context, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletion? completion, bool isStartedAlready, bool isRfid)
		{
			try {
				// Matches the overload that adds a fourth `Z` parameter. The array size, the slot
				// order and the `ZZ` at the end of the signature string must all agree.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				__args [2] = new JniArgumentValue (isStartedAlready);
				// `isRfid` goes last, after `isStartedAlready`, as the Java signature orders them.
				__args [3] = new JniArgumentValue (isRfid);
				bool __rm = _members.StaticMethods.InvokeBooleanMethod ("performActivityStartInputCheck.(Landroid/content/Context;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;ZZ)Z", __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (completion);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.helpers']/class[@name='DocumentReaderValidator']/method[@name='performProcessingInputCheck' and count(parameter)=2 and parameter[1][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderCompletion'] and parameter[2][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("performProcessingInputCheck", "(Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;Ljava/lang/Object;)Z", "")]
		public unsafe static bool PerformProcessingInputCheck (global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletion? completion, global::Java.Lang.Object? notNullInputData)
		{
			try {
				// Two slots: the completion first, then the input data typed as
				// `java.lang.Object`.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				// Despite the parameter's name, a null is not rejected here. It is sent to Java as
				// `null`, and whatever the Java check decides comes back as the result.
				__args [1] = new JniArgumentValue (notNullInputData == null ? IntPtr.Zero : ((global::Java.Lang.Object) notNullInputData).Handle);
				bool __rm = _members.StaticMethods.InvokeBooleanMethod ("performProcessingInputCheck.(Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;Ljava/lang/Object;)Z", __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (completion);
				// Both reference arguments are kept alive because both were passed only as
				// handles.
				global::System.GC.KeepAlive (notNullInputData);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.helpers']/class[@name='DocumentReaderValidator']/method[@name='performProcessingInputCheck' and count(parameter)=3 and parameter[1][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderCompletion'] and parameter[2][@type='java.lang.Object'] and parameter[3][@type='boolean']]"
		[global::Android.Runtime.Register ("performProcessingInputCheck", "(Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;Ljava/lang/Object;Z)Z", "")]
		public unsafe static bool PerformProcessingInputCheck (global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletion? completion, global::Java.Lang.Object? notNullInputData, bool isRfid)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				__args [1] = new JniArgumentValue (notNullInputData == null ? IntPtr.Zero : ((global::Java.Lang.Object) notNullInputData).Handle);
				// `isRfid` is the extra third argument that separates this overload from the
				// two-argument one.
				__args [2] = new JniArgumentValue (isRfid);
				bool __rm = _members.StaticMethods.InvokeBooleanMethod ("performProcessingInputCheck.(Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;Ljava/lang/Object;Z)Z", __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (completion);
				global::System.GC.KeepAlive (notNullInputData);
			}
		}


		/// <summary>
		/// One static instance serves the whole class. The Java class name here is what every
		/// lookup above resolves against.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/lorbevel/documentreader/api/helpers/DocumentReaderValidator", typeof (DocumentReaderValidator));
	}
}
