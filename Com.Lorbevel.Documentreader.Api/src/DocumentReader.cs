/*
 * Wraps a Java document-reader object so C# code can drive it through JNI. The static Instance
 * method returns the wrapper, and each other property and method forwards to the Java field or
 * method named in its Register attribute. All of them share one static peer-member table,
 * _members, which resolves a Java member from a key made of its name and JNI signature and then
 * makes the call. Object arguments cross as their Handle, or zero for null. Strings, byte arrays
 * and lists become temporary Java local references, which a finally block deletes, and every
 * managed argument is kept alive until the Java call returns. Returned references are taken over
 * and released by GetObject, GetString or FromJniHandle, and many void methods hand the caller's
 * completion object to Java instead of returning a value.
 */
using System;
using System.Collections.Generic;
using Com.Lorbevel.Documentreader.Api.Completions;
using Com.Lorbevel.Documentreader.Api.Enums;
using Com.Lorbevel.Documentreader.Api.Errors;
using Com.Lorbevel.Documentreader.Api.Nfc;
using Com.Lorbevel.Documentreader.Api.Params;
using Com.Lorbevel.Documentreader.Api.Params.Rfid;
using Com.Lorbevel.Documentreader.Api.Results;
using Java.Interop;
using Android.Runtime;

namespace Com.Lorbevel.Documentreader.Api {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']"
	[global::Android.Runtime.Register ("com/lorbevel/documentreader/api/DocumentReader", DoNotGenerateAcw=true)]
	public sealed class DocumentReader : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/field[@name='availableScenarios']"
		[Register ("availableScenarios")]
		public global::System.Collections.IList AvailableScenarios {
			// Reads the Java field as a local reference and wraps it as a non-generic IList.
			// TransferLocalRef gives that reference to the wrapper, so this getter has no
			// DeleteLocalRef of its own. A Java null in the field arrives as a zero handle, and
			// FromJniHandle then yields null.
			get {
				// The key is the Java field name, a dot, and its JNI type descriptor. The
				// descriptor has to match the Java declaration exactly or the field cannot be
				// resolved at run time. The setter below repeats the same key, so both must change
				// together.
				const string __id = "availableScenarios.Ljava/util/List;";
				// GetObjectValue performs a fresh JNI field read on every access, so callers
				// always see the field's current Java value. Nothing is cached on the managed
				// side.
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// Each read wraps the handle anew. Holding on to the returned IList means holding
				// a view of the Java list that was in the field at that moment.
				return global::Android.Runtime.JavaList.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Stores a managed list into the Java field. The Java field keeps its own reference to
			// the stored list, so deleting the temporary local reference afterwards does not clear
			// the field.
			set {
				const string __id = "availableScenarios.Ljava/util/List;";
				// Converts the managed list into a Java list local reference. A null value gives a
				// zero handle, which stores Java null into the field.
				IntPtr native_value = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					// JniObjectReference wraps the raw handle only for the duration of this call.
					// Ownership of the handle stays with native_value, which the finally block
					// releases.
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					// Local references count against a limited per-thread table. Deleting here
					// stops repeated assignments from filling it, and putting the delete in
					// finally means it still happens when SetValue throws.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/field[@name='version']"
		[Register ("version")]
		public global::Com.Lorbevel.Documentreader.Api.Results.DocReaderVersion Version {
			// Same pattern as AvailableScenarios, but for a single Java object. The result is a
			// DocReaderVersion wrapper, or null when the Java field is null.
			get {
				// The descriptor names the Java class of the field, so it must be kept in step
				// with the type of this property.
				const string __id = "version.Lcom/lorbevel/documentreader/api/results/DocReaderVersion;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// GetObject takes ownership of the local reference through TransferLocalRef. It
				// may reuse an existing managed wrapper for the same Java object rather than
				// create a new one.
				return global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.Results.DocReaderVersion> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Writes a DocReaderVersion into the Java field. Only the Java object behind the
			// wrapper is stored, and no managed state is copied over.
			set {
				const string __id = "version.Lcom/lorbevel/documentreader/api/results/DocReaderVersion;";
				// Makes a new local reference to the wrapper's Java object, or zero for null. The
				// reference is independent of the wrapper's own handle, so deleting it below
				// leaves the wrapper usable.
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					// The delete runs in finally so a failed SetValue does not leak the local
					// reference.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Gives the raw JNI class handle of the bound Java class. The shared peer table owns this
		/// handle, so callers must use it without deleting it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				// Reading through _members means the class is resolved once, when the table is
				// created, and reused for every request.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Hands base-class code the same shared table used by every member here, so field and
			// method lookups go through one cache.
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Mirroring Android Java API")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:Mark members as static", Justification = "Release builds replace this with a static field")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Reports this binding's own Java class. The Java.Lang.Object base compares it with
			// the instance's actual class when it decides how to treat the object.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Mirroring Android Java API")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Reports the managed type that pairs with the Java class above. Together the two
			// values let the base tell this exact binding type apart from a managed subclass.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Lets the runtime wrap a Java instance it already holds. transfer tells the base whether
		/// the wrapper takes over, duplicates or leaves the given reference. Because the
		/// constructor is internal, outside code gets a DocumentReader from Instance rather than by
		/// constructing one.
		/// </summary>
		internal DocumentReader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Built once when the type initializes and shared by all instances. The JNI class name
		/// must match the Java class exactly, since every member lookup below resolves against it,
		/// and resolved field and method IDs are cached here after their first use.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/lorbevel/documentreader/api/DocumentReader", typeof (DocumentReader));

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/field[@name='CAPTURE_ACTIVITY']"
		[Register ("CAPTURE_ACTIVITY")]
		public const int CaptureActivity = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/field[@name='DOCUMENT_READER_CALLBACK']"
		[Register ("DOCUMENT_READER_CALLBACK")]
		public const string DocumentReaderCallback = "documentReaderCallback";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/field[@name='DOC_READER_ACTION']"
		[Register ("DOC_READER_ACTION")]
		public const string DocReaderAction = "docReaderAction";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/field[@name='DOC_READER_ERROR_MSG']"
		[Register ("DOC_READER_ERROR_MSG")]
		public const string DocReaderErrorMsg = "docReaderErrorMsg";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/field[@name='FACE_DETECT_ACTIVITY']"
		[Register ("FACE_DETECT_ACTIVITY")]
		public const int FaceDetectActivity = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/field[@name='PROCESS_PARAM']"
		[Register ("PROCESS_PARAM")]
		public const string ProcessParam = "processParam";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/field[@name='RESOURCES_FOLDER_NAME']"
		[Register ("RESOURCES_FOLDER_NAME")]
		public const string ResourcesFolderName = "Lorbevel";

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='getDocumentReaderIsReady' and count(parameter)=0]"
		public unsafe bool DocumentReaderIsReady {
			// The Register attribute is on the getter because this property maps to the Java
			// method getDocumentReaderIsReady, not to a field.
			[Register ("getDocumentReaderIsReady", "()Z", "")]
			get {
				const string __id = "getDocumentReaderIsReady.()Z";
				// Each read makes a new JNI call, so the flag reflects the Java object's state at
				// that moment. The null argument block means the Java method takes no parameters.
				bool __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				// The JNI boolean is returned unchanged, with no managed caching or defaulting.
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='getDocumentReaderStatus' and count(parameter)=0]"
		public unsafe string DocumentReaderStatus {
			[Register ("getDocumentReaderStatus", "()Ljava/lang/String;", "")]
			get {
				// The key must repeat the signature in the Register attribute above,
				// "()Ljava/lang/String;". A mismatch makes the method lookup fail when the
				// property is first read.
				const string __id = "getDocumentReaderStatus.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// GetString converts the returned Java string to a .NET string and releases the
				// local reference. A Java null becomes a C# null, so callers should allow for
				// null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='isAuthenticatorAvailableForUse' and count(parameter)=0]"
		public unsafe bool IsAuthenticatorAvailableForUse {
			[Register ("isAuthenticatorAvailableForUse", "()Z", "")]
			get {
				const string __id = "isAuthenticatorAvailableForUse.()Z";
				// Invoked through the Java object's own class on every read, so the answer is
				// never cached on this side.
				bool __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				// Passed straight back to the caller with no further checks.
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='isRFIDAvailableForUse' and count(parameter)=0]"
		public unsafe bool IsRFIDAvailableForUse {
			[Register ("isRFIDAvailableForUse", "()Z", "")]
			get {
				const string __id = "isRFIDAvailableForUse.()Z";
				// Same pattern as IsAuthenticatorAvailableForUse. A fresh JNI call on each read
				// returns the Java boolean as it is.
				bool __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='getVideoCaptureSessionId' and count(parameter)=0]"
		public unsafe string VideoCaptureSessionId {
			[Register ("getVideoCaptureSessionId", "()Ljava/lang/String;", "")]
			get {
				// Like DocumentReaderStatus, this property maps to a Java getter method, not a
				// field.
				const string __id = "getVideoCaptureSessionId.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// A Java null session id comes back as null, and a non-null one as a new .NET
				// string on each read.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='Instance' and count(parameter)=0]"
		[Register ("Instance", "()Lcom/lorbevel/documentreader/api/DocumentReader;", "")]
		public static unsafe global::Com.Lorbevel.Documentreader.Api.DocumentReader Instance ()
		{
			// The static method is looked up through StaticMethods, so the key resolves against
			// the class and not against an instance.
			const string __id = "Instance.()Lcom/lorbevel/documentreader/api/DocumentReader;";
			// No target object is passed because the Java method is static, and the null argument
			// block matches its empty parameter list.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// GetObject takes over the returned local reference. It may hand back an existing
			// managed wrapper for the same Java object, so separate calls need not yield distinct
			// C# objects. A Java null return gives null.
			return global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.DocumentReader> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='addPKDCertificates' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.lorbevel.documentreader.api.params.rfid.PKDCertificate&gt;']]"
		[Register ("addPKDCertificates", "(Ljava/util/List;)V", "")]
		public unsafe void AddPKDCertificates (global::System.Collections.Generic.IList<global::Com.Lorbevel.Documentreader.Api.Params.Rfid.PKDCertificate> certificates)
		{
			// The Java parameter is a java.util.List, so the JNI signature names only List and not
			// its element type.
			const string __id = "addPKDCertificates.(Ljava/util/List;)V";
			// Turns the managed list into a Java list local reference that the Java method can
			// read. A null certificates list becomes a zero handle, and Java receives null.
			IntPtr native_certificates = global::Android.Runtime.JavaList<global::Com.Lorbevel.Documentreader.Api.Params.Rfid.PKDCertificate>.ToLocalJniHandle (certificates);
			try {
				// stackalloc places the one-slot argument block on this method's stack. It stays
				// valid only while this frame runs, which is why the invoke happens right here.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_certificates);
				// If the Java method throws, the invoke surfaces it as a managed exception. The
				// finally block still runs and releases the temporary list reference.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Releases the temporary Java list. Whatever Java kept from it holds its own
				// references, so this delete does not affect them.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_certificates);
				// Keeps the managed list, and so its elements, reachable until the Java call has
				// finished with the handle built from them.
				global::System.GC.KeepAlive (certificates);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='cancelDBUpdate' and count(parameter)=0]"
		[Register ("cancelDBUpdate", "()Z", "")]
		public unsafe bool CancelDBUpdate ()
		{
			const string __id = "cancelDBUpdate.()Z";
			// The Java boolean result is returned as is. What true or false means is decided on
			// the Java side.
			bool __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='clearPKDCertificates' and count(parameter)=0]"
		[Register ("clearPKDCertificates", "()V", "")]
		public unsafe void ClearPKDCertificates ()
		{
			const string __id = "clearPKDCertificates.()V";
			// Takes no arguments and returns nothing, so there is nothing to marshal or release
			// around the call.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='customization' and count(parameter)=0]"
		[Register ("customization", "()Lcom/lorbevel/documentreader/api/params/ParamsCustomization;", "")]
		public unsafe global::Com.Lorbevel.Documentreader.Api.Params.ParamsCustomization Customization ()
		{
			// The signature names the ParamsCustomization class, which must match the return type
			// of the Java method.
			const string __id = "customization.()Lcom/lorbevel/documentreader/api/params/ParamsCustomization;";
			// The result comes back as a local reference, which the next line hands to GetObject.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// The wrapper refers to the Java object Java returned, so settings read or written
			// through it act on that object and not on a managed copy.
			return global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.Params.ParamsCustomization> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='deinitializeReader' and count(parameter)=0]"
		[Register ("deinitializeReader", "()V", "")]
		public unsafe void DeinitializeReader ()
		{
			const string __id = "deinitializeReader.()V";
			// Forwards to the Java instance method with no arguments. Any Java exception surfaces
			// as a managed exception from this call.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='functionality' and count(parameter)=0]"
		[Register ("functionality", "()Lcom/lorbevel/documentreader/api/params/Functionality;", "")]
		public unsafe global::Com.Lorbevel.Documentreader.Api.Params.Functionality Functionality ()
		{
			const string __id = "functionality.()Lcom/lorbevel/documentreader/api/params/Functionality;";
			// Dispatches through the instance's own Java class and returns a local reference to a
			// Functionality object.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// GetObject owns and releases the local reference and returns null if Java returned
			// null.
			return global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.Params.Functionality> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='getProcessParams' and count(parameter)=1 and parameter[1][@type='com.lorbevel.documentreader.api.params.ImageInputParam']]"
		[Register ("getProcessParams", "(Lcom/lorbevel/documentreader/api/params/ImageInputParam;)Ljava/lang/String;", "")]
		unsafe string GetProcessParams (global::Com.Lorbevel.Documentreader.Api.Params.ImageInputParam imageInputParam)
		{
			// The method has no access modifier, so it is private and reachable only from inside
			// this class.
			const string __id = "getProcessParams.(Lcom/lorbevel/documentreader/api/params/ImageInputParam;)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null imageInputParam is sent as a zero handle, which Java sees as null.
				// Otherwise the wrapper's existing handle is passed, and no new reference is
				// created that would need deleting.
				__args [0] = new JniArgumentValue (imageInputParam == null ? IntPtr.Zero : ((global::Java.Lang.Object) imageInputParam).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The Java string result is converted and its local reference released inside the
				// try. The finally block still runs after the return value has been computed.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps imageInputParam reachable while Java uses its raw handle. Without this,
				// the collector could finalize the wrapper in the middle of the call and release
				// the Java object it points to.
				global::System.GC.KeepAlive (imageInputParam);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='getScenario' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getScenario", "(Ljava/lang/String;)Lcom/lorbevel/documentreader/api/results/DocumentReaderScenarioFull;", "")]
		public unsafe global::Com.Lorbevel.Documentreader.Api.Results.DocumentReaderScenarioFull GetScenario (string scenarioName)
		{
			const string __id = "getScenario.(Ljava/lang/String;)Lcom/lorbevel/documentreader/api/results/DocumentReaderScenarioFull;";
			// NewString copies scenarioName into a new Java string local reference. A null name
			// gives a zero handle, and deleting a zero handle below does nothing.
			IntPtr native_scenarioName = JNIEnv.NewString (scenarioName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_scenarioName);
				// Java receives the scenario name as a java.lang.String and returns a
				// DocumentReaderScenarioFull, or null.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// GetObject takes over the returned reference. The temporary name string is
				// released separately in finally.
				return global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.Results.DocumentReaderScenarioFull> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the string created above is deleted. There is no managed object here that
				// needs a KeepAlive, because scenarioName's value already lives in the Java
				// string.
				JNIEnv.DeleteLocalRef (native_scenarioName);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='initApplicationPath' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("initApplicationPath", "(Landroid/content/Context;)V", "")]
		unsafe void InitApplicationPath (global::Android.Content.Context context)
		{
			// Private helper taking only a Context. Like the other private methods, it is
			// reachable only from within this class.
			const string __id = "initApplicationPath.(Landroid/content/Context;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The Context is passed by its existing handle, or zero for null. Context derives
				// from Java.Lang.Object, so the cast always succeeds.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the Context wrapper alive across the JNI call so its handle cannot be
				// released before Java returns.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='initializeReader' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]'] and parameter[4][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderInitCompletion']]"
		[Register ("initializeReader", "(Landroid/content/Context;[B[BLcom/lorbevel/documentreader/api/completions/IDocumentReaderInitCompletion;)V", "")]
		public unsafe void InitializeReader (global::Android.Content.Context context, byte[] license, byte[] customDb, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderInitCompletion completion)
		{
			// The descriptor "[B" stands for a Java byte array. There are two of them here,
			// license then customDb, and their order in the arguments must follow the signature.
			const string __id = "initializeReader.(Landroid/content/Context;[B[BLcom/lorbevel/documentreader/api/completions/IDocumentReaderInitCompletion;)V";
			// Each byte array is copied into a new Java byte[] local reference. A null array
			// yields a zero handle, so Java receives null for that parameter.
			IntPtr native_license = JNIEnv.NewArray (license);
			IntPtr native_customDb = JNIEnv.NewArray (customDb);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// All four arguments go into one stack block in the order of the Java signature.
				// Swapping license and customDb would pass each array to the wrong parameter
				// without any error here.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_license);
				__args [2] = new JniArgumentValue (native_customDb);
				// The completion is cast to Java.Lang.Object to reach its handle. A completion
				// implemented by a class that does not derive from Java.Lang.Object fails this
				// cast with InvalidCastException before Java is called.
				__args [3] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				// The call returns once Java returns. Anything reported later comes through the
				// completion object, which is why it must be a live Java peer.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// After the call, the Java array's contents are copied back into license, and then
				// the temporary reference is deleted. For example, a 3-byte license {1,2,3}
				// becomes a 3-element Java byte[]; if Java rewrote element 0 to 9, license reads
				// {9,2,3} afterwards. The step is skipped for null because no Java array was
				// created.
				if (license != null) {
					if (license != null)
						JNIEnv.CopyArray (native_license, license);
					JNIEnv.DeleteLocalRef (native_license);
				}
				// Same copy-back and delete as for license, applied to the second array
				// independently. A null customDb does not stop license from being handled.
				if (customDb != null) {
					if (customDb != null)
						JNIEnv.CopyArray (native_customDb, customDb);
					JNIEnv.DeleteLocalRef (native_customDb);
				}
				// All four managed arguments stay reachable until this point, after the JNI call
				// and the copy-back, so none of their handles can be released mid-call.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (license);
				global::System.GC.KeepAlive (customDb);
				global::System.GC.KeepAlive (completion);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='initializeReader' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='byte[]'] and parameter[3][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderInitCompletion']]"
		[Register ("initializeReader", "(Landroid/content/Context;[BLcom/lorbevel/documentreader/api/completions/IDocumentReaderInitCompletion;)V", "")]
		public unsafe void InitializeReader (global::Android.Content.Context context, byte[] license, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderInitCompletion completion)
		{
			// The three-argument overload has no customDb. Its signature has one "[B" between the
			// Context and the completion.
			const string __id = "initializeReader.(Landroid/content/Context;[BLcom/lorbevel/documentreader/api/completions/IDocumentReaderInitCompletion;)V";
			// The license bytes are copied into a new Java byte[]. For example, a 256-byte license
			// becomes a 256-element Java array, and a null license becomes Java null.
			IntPtr native_license = JNIEnv.NewArray (license);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_license);
				// As in the four-argument overload, a completion that is not a Java.Lang.Object
				// subclass raises InvalidCastException here, and the finally block then still
				// runs.
				__args [2] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Copies any Java-side changes back into license and frees the temporary array.
				// This is skipped when license is null, since no Java array exists then.
				if (license != null) {
					if (license != null)
						JNIEnv.CopyArray (native_license, license);
					JNIEnv.DeleteLocalRef (native_license);
				}
				// Keeps the Context, the license array and the completion alive until the Java
				// call and the copy-back have both finished.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (license);
				global::System.GC.KeepAlive (completion);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='license' and count(parameter)=0]"
		[Register ("license", "()Lcom/lorbevel/documentreader/api/License;", "")]
		public unsafe global::Com.Lorbevel.Documentreader.Api.License License ()
		{
			// The returned Java object is a License from this library's api package, not a .NET
			// type. The descriptor must match that class.
			const string __id = "license.()Lcom/lorbevel/documentreader/api/License;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// Wraps the returned License object and releases the local reference, giving null if
			// Java returned null.
			return global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.License> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='notifyClient' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.lorbevel.documentreader.api.errors.DocumentReaderException']]"
		[Register ("notifyClient", "(ILcom/lorbevel/documentreader/api/errors/DocumentReaderException;)V", "")]
		unsafe void NotifyClient ([global::Android.Runtime.IntDefAttribute (Type="Com.Lorbevel.Documentreader.Api.Enums.DocReaderAction", Fields = new string[] {"Complete", "Process", "Cancel", "Error", "Notification", "ProcessWhiteUvImages", "MorePagesAvailable", "ProcessWhiteFlashlight", "ProcessIrFrame"})] int action, global::Com.Lorbevel.Documentreader.Api.Errors.DocumentReaderException error)
		{
			// Private. The int comes first and the exception second, matching the "(ILcom/...;)V"
			// signature.
			const string __id = "notifyClient.(ILcom/lorbevel/documentreader/api/errors/DocumentReaderException;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The action int is passed unchanged. The IntDef annotation only lists the
				// DocReaderAction constant names it is meant to come from, and nothing here checks
				// the range.
				__args [0] = new JniArgumentValue (action);
				// DocumentReaderException is a Java throwable type, so its handle is taken through
				// a Java.Lang.Throwable cast. A null error is sent as a zero handle, meaning no
				// error.
				__args [1] = new JniArgumentValue (error == null ? IntPtr.Zero : ((global::Java.Lang.Throwable) error).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Only error needs to be kept alive, because action is a plain value copied into
				// the argument block.
				global::System.GC.KeepAlive (error);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='notifyClient' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='com.lorbevel.documentreader.api.results.DocumentReaderResults'] and parameter[3][@type='com.lorbevel.documentreader.api.errors.DocumentReaderException']]"
		[Register ("notifyClient", "(ILcom/lorbevel/documentreader/api/results/DocumentReaderResults;Lcom/lorbevel/documentreader/api/errors/DocumentReaderException;)V", "")]
		unsafe void NotifyClient ([global::Android.Runtime.IntDefAttribute (Type="Com.Lorbevel.Documentreader.Api.Enums.DocReaderAction", Fields = new string[] {"Complete", "Process", "Cancel", "Error", "Notification", "ProcessWhiteUvImages", "MorePagesAvailable", "ProcessWhiteFlashlight", "ProcessIrFrame"})] int action, global::Com.Lorbevel.Documentreader.Api.Results.DocumentReaderResults documentReaderResults, global::Com.Lorbevel.Documentreader.Api.Errors.DocumentReaderException error)
		{
			// Adds a results object between the action and the error. The three-part signature
			// must list the results class before the exception class.
			const string __id = "notifyClient.(ILcom/lorbevel/documentreader/api/results/DocumentReaderResults;Lcom/lorbevel/documentreader/api/errors/DocumentReaderException;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (action);
				// A null documentReaderResults is passed as Java null. A non-null one is passed by
				// its existing handle, so Java works on the same results object the caller holds.
				__args [1] = new JniArgumentValue (documentReaderResults == null ? IntPtr.Zero : ((global::Java.Lang.Object) documentReaderResults).Handle);
				__args [2] = new JniArgumentValue (error == null ? IntPtr.Zero : ((global::Java.Lang.Throwable) error).Handle);
				// Both reference arguments are borrowed handles and not new local references, so
				// nothing needs deleting afterwards, only keeping alive.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps both wrappers reachable until Java returns so their underlying Java
				// objects stay valid throughout the call.
				global::System.GC.KeepAlive (documentReaderResults);
				global::System.GC.KeepAlive (error);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='notifyRfidClient' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='com.lorbevel.documentreader.api.results.DocumentReaderResults'] and parameter[3][@type='com.lorbevel.documentreader.api.errors.DocumentReaderException']]"
		[Register ("notifyRfidClient", "(ILcom/lorbevel/documentreader/api/results/DocumentReaderResults;Lcom/lorbevel/documentreader/api/errors/DocumentReaderException;)V", "")]
		unsafe void NotifyRfidClient ([global::Android.Runtime.IntDefAttribute (Type="Com.Lorbevel.Documentreader.Api.Enums.DocReaderAction", Fields = new string[] {"Complete", "Process", "Cancel", "Error", "Notification", "ProcessWhiteUvImages", "MorePagesAvailable", "ProcessWhiteFlashlight", "ProcessIrFrame"})] int action, global::Com.Lorbevel.Documentreader.Api.Results.DocumentReaderResults documentReaderResults, global::Com.Lorbevel.Documentreader.Api.Errors.DocumentReaderException error)
		{
			// Same argument layout as the three-argument NotifyClient, but dispatched to the Java
			// method notifyRfidClient.
			const string __id = "notifyRfidClient.(ILcom/lorbevel/documentreader/api/results/DocumentReaderResults;Lcom/lorbevel/documentreader/api/errors/DocumentReaderException;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// The action code crosses as a raw int. Its IntDef annotation names the same
				// DocReaderAction constants as NotifyClient.
				__args [0] = new JniArgumentValue (action);
				__args [1] = new JniArgumentValue (documentReaderResults == null ? IntPtr.Zero : ((global::Java.Lang.Object) documentReaderResults).Handle);
				__args [2] = new JniArgumentValue (error == null ? IntPtr.Zero : ((global::Java.Lang.Throwable) error).Handle);
				// Invoked through the Java object's own class. A Java exception thrown here
				// surfaces in C# after the finally block has run.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the results and error wrappers alive for the duration of the JNI call.
				global::System.GC.KeepAlive (documentReaderResults);
				global::System.GC.KeepAlive (error);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='prepareDatabase' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderPrepareCompletion']]"
		[Register ("prepareDatabase", "(Landroid/content/Context;Ljava/lang/String;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderPrepareCompletion;)V", "")]
		public unsafe void PrepareDatabase (global::Android.Content.Context context, string databaseID, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderPrepareCompletion completion)
		{
			// databaseID is the only value that needs conversion. The Context and the completion
			// pass their existing handles.
			const string __id = "prepareDatabase.(Landroid/content/Context;Ljava/lang/String;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderPrepareCompletion;)V";
			// Creates a Java string for databaseID. A null id becomes a zero handle, so Java
			// receives null and the later delete does nothing.
			IntPtr native_databaseID = JNIEnv.NewString (databaseID);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_databaseID);
				__args [2] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				// Returns when the Java method returns. The completion's handle is what Java holds
				// on to for any later reporting.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Deletes only the string this method created, then keeps the borrowed Context and
				// completion alive until this point.
				JNIEnv.DeleteLocalRef (native_databaseID);
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (completion);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='process' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='com.lorbevel.documentreader.api.params.ImageInputParam'] and parameter[3][@type='int']]"
		[Register ("process", "([BLcom/lorbevel/documentreader/api/params/ImageInputParam;I)Ljava/lang/String;", "")]
		unsafe string Process (byte[] frame, global::Com.Lorbevel.Documentreader.Api.Params.ImageInputParam imageInputParam, [global::Android.Runtime.IntDefAttribute (Type="Com.Lorbevel.Documentreader.Api.Enums.EProcessGLCommands", Fields = new string[] {"EPCProcMgrSetLicense", "EPCProcMgrProcess", "EPCProcMgrProcessAsync", "EPCProcMgrInit", "EPCProcMgrProcessImage", "EPCProcMgrStartNewDocument", "EPCProcMgrStartNewPage", "EPCProcMgrUnload", "EPCProcMgrCheckDatabase", "EPCProcMgrComparePortraits"})] [global::Android.Runtime.IntDefAttribute (Type="Com.Lorbevel.Documentreader.Api.Enums.EProcessGLCommands", Fields = new string[] {"EPCProcMgrSetLicense", "EPCProcMgrProcess", "EPCProcMgrProcessAsync", "EPCProcMgrInit", "EPCProcMgrProcessImage", "EPCProcMgrStartNewDocument", "EPCProcMgrStartNewPage", "EPCProcMgrUnload", "EPCProcMgrCheckDatabase", "EPCProcMgrComparePortraits"})] int command)
		{
			// Private. The method takes a raw frame buffer, an optional ImageInputParam and an int
			// command, and returns a Java string.
			const string __id = "process.([BLcom/lorbevel/documentreader/api/params/ImageInputParam;I)Ljava/lang/String;";
			// The whole frame is copied into a new Java byte[] before the call. For example, a
			// 3,000,000-byte frame is copied in here and copied back again in finally.
			IntPtr native_frame = JNIEnv.NewArray (frame);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_frame);
				__args [1] = new JniArgumentValue (imageInputParam == null ? IntPtr.Zero : ((global::Java.Lang.Object) imageInputParam).Handle);
				// command is passed as a plain int. Its IntDef annotation names the
				// EProcessGLCommands constants, but nothing here checks the value.
				__args [2] = new JniArgumentValue (command);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The string result is converted and released before finally runs, so the
				// copy-back below does not affect the returned value.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Copies the Java buffer back over frame so any in-place change Java made is
				// visible to the caller, then frees the temporary array. This is skipped when
				// frame is null.
				if (frame != null) {
					if (frame != null)
						JNIEnv.CopyArray (native_frame, frame);
					JNIEnv.DeleteLocalRef (native_frame);
				}
				// frame and imageInputParam stay reachable until after the copy-back, so neither
				// can be collected while Java or CopyArray still uses it.
				global::System.GC.KeepAlive (frame);
				global::System.GC.KeepAlive (imageInputParam);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='processParams' and count(parameter)=0]"
		[Register ("processParams", "()Lcom/lorbevel/documentreader/api/params/ProcessParam;", "")]
		public unsafe global::Com.Lorbevel.Documentreader.Api.Params.ProcessParam ProcessParams ()
		{
			const string __id = "processParams.()Lcom/lorbevel/documentreader/api/params/ProcessParam;";
			// No arguments. Each call asks Java for its ProcessParam object again.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// The wrapper points at the Java ProcessParam object, so settings changed through it
			// act on that Java object directly.
			return global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.Params.ProcessParam> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='readRFID' and count(parameter)=2 and parameter[1][@type='android.nfc.tech.IsoDep'] and parameter[2][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderCompletion']]"
		[Register ("readRFID", "(Landroid/nfc/tech/IsoDep;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V", "")]
		public unsafe void ReadRFID (global::Android.Nfc.Tech.IsoDep tag, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletion completion)
		{
			// First of four ReadRFID overloads. They differ by tag type, IsoDep or
			// IUniversalNfcTag, and by whether an IRfidReaderRequest is supplied.
			const string __id = "readRFID.(Landroid/nfc/tech/IsoDep;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// IsoDep is an Android Java type, so the cast to Java.Lang.Object always succeeds.
				// A null tag is sent as Java null.
				__args [0] = new JniArgumentValue (tag == null ? IntPtr.Zero : ((global::Java.Lang.Object) tag).Handle);
				__args [1] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				// Both arguments are borrowed handles and nothing is allocated for the call, so
				// the finally block only keeps the wrappers alive.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the tag and the completion reachable until Java returns, because Java
				// received only their raw handles.
				global::System.GC.KeepAlive (tag);
				global::System.GC.KeepAlive (completion);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='readRFID' and count(parameter)=3 and parameter[1][@type='android.nfc.tech.IsoDep'] and parameter[2][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderCompletion'] and parameter[3][@type='com.lorbevel.documentreader.api.completions.IRfidReaderRequest']]"
		[Register ("readRFID", "(Landroid/nfc/tech/IsoDep;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;Lcom/lorbevel/documentreader/api/completions/IRfidReaderRequest;)V", "")]
		public unsafe void ReadRFID (global::Android.Nfc.Tech.IsoDep tag, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletion completion, global::Com.Lorbevel.Documentreader.Api.Completions.IRfidReaderRequest request)
		{
			// Adds an IRfidReaderRequest as the third argument. The signature must list it after
			// the completion.
			const string __id = "readRFID.(Landroid/nfc/tech/IsoDep;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;Lcom/lorbevel/documentreader/api/completions/IRfidReaderRequest;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (tag == null ? IntPtr.Zero : ((global::Java.Lang.Object) tag).Handle);
				__args [1] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				// request is an interface, so an implementation that does not derive from
				// Java.Lang.Object raises InvalidCastException here. A null request is sent as
				// Java null.
				__args [2] = new JniArgumentValue (request == null ? IntPtr.Zero : ((global::Java.Lang.Object) request).Handle);
				// The Java overload is chosen by the exact signature in the key, not by managed
				// overload resolution. The key must therefore match the three-parameter Java
				// method.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// All three wrappers are kept alive to the end of the call.
				global::System.GC.KeepAlive (tag);
				global::System.GC.KeepAlive (completion);
				global::System.GC.KeepAlive (request);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='readRFID' and count(parameter)=2 and parameter[1][@type='com.lorbevel.documentreader.api.nfc.IUniversalNfcTag'] and parameter[2][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderCompletion']]"
		[Register ("readRFID", "(Lcom/lorbevel/documentreader/api/nfc/IUniversalNfcTag;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V", "")]
		public unsafe void ReadRFID (global::Com.Lorbevel.Documentreader.Api.Nfc.IUniversalNfcTag tag, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletion completion)
		{
			// Same as the first ReadRFID, but the tag is this library's IUniversalNfcTag interface
			// instead of Android's IsoDep.
			const string __id = "readRFID.(Lcom/lorbevel/documentreader/api/nfc/IUniversalNfcTag;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Unlike IsoDep, the tag here is an interface, so an implementation that is not a
				// Java.Lang.Object subclass makes this cast throw InvalidCastException.
				__args [0] = new JniArgumentValue (tag == null ? IntPtr.Zero : ((global::Java.Lang.Object) tag).Handle);
				__args [1] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				// Returns after Java returns, and the caller's completion receives whatever Java
				// reports through it.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// The tag and the completion stay reachable until the JNI call has finished with
				// their handles.
				global::System.GC.KeepAlive (tag);
				global::System.GC.KeepAlive (completion);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='readRFID' and count(parameter)=3 and parameter[1][@type='com.lorbevel.documentreader.api.nfc.IUniversalNfcTag'] and parameter[2][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderCompletion'] and parameter[3][@type='com.lorbevel.documentreader.api.completions.IRfidReaderRequest']]"
		[Register ("readRFID", "(Lcom/lorbevel/documentreader/api/nfc/IUniversalNfcTag;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;Lcom/lorbevel/documentreader/api/completions/IRfidReaderRequest;)V", "")]
		public unsafe void ReadRFID (global::Com.Lorbevel.Documentreader.Api.Nfc.IUniversalNfcTag tag, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletion completion, global::Com.Lorbevel.Documentreader.Api.Completions.IRfidReaderRequest request)
		{
			// The IUniversalNfcTag form with a request. The argument order in the signature is
			// tag, completion, request.
			const string __id = "readRFID.(Lcom/lorbevel/documentreader/api/nfc/IUniversalNfcTag;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;Lcom/lorbevel/documentreader/api/completions/IRfidReaderRequest;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Each of the three interface arguments is converted the same way: zero for null,
				// otherwise its Java handle through a Java.Lang.Object cast.
				__args [0] = new JniArgumentValue (tag == null ? IntPtr.Zero : ((global::Java.Lang.Object) tag).Handle);
				__args [1] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				__args [2] = new JniArgumentValue (request == null ? IntPtr.Zero : ((global::Java.Lang.Object) request).Handle);
				// A Java exception from the read surfaces as a managed exception after the finally
				// block has run.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps tag, completion and request alive across the call.
				global::System.GC.KeepAlive (tag);
				global::System.GC.KeepAlive (completion);
				global::System.GC.KeepAlive (request);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='recognizeImage' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderCompletion']]"
		[Register ("recognizeImage", "(Landroid/content/Context;Landroid/graphics/Bitmap;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V", "")]
		public unsafe void RecognizeImage (global::Android.Content.Context context, global::Android.Graphics.Bitmap bitmap, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletion completion)
		{
			// The Context form of RecognizeImage. The Context comes first in the Java signature,
			// ahead of the Bitmap and the completion.
			const string __id = "recognizeImage.(Landroid/content/Context;Landroid/graphics/Bitmap;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Bitmap is an Android Java type, so its handle is passed directly. The pixel data
				// stays in the Java Bitmap and is not copied into the argument block.
				__args [1] = new JniArgumentValue (bitmap == null ? IntPtr.Zero : ((global::Java.Lang.Object) bitmap).Handle);
				__args [2] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				// Java receives references to the caller's Bitmap and completion and returns. The
				// Bitmap must therefore stay valid for as long as Java may still use it.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Prevents the collector from finalizing the Bitmap wrapper, and with it the Java
				// reference, while Java is still inside the call.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (bitmap);
				global::System.GC.KeepAlive (completion);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='recognizeImage' and count(parameter)=2 and parameter[1][@type='android.graphics.Bitmap'] and parameter[2][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderCompletion']]"
		[Register ("recognizeImage", "(Landroid/graphics/Bitmap;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V", "")]
		public unsafe void RecognizeImage (global::Android.Graphics.Bitmap bitmap, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletion completion)
		{
			const string __id = "recognizeImage.(Landroid/graphics/Bitmap;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Same as the Context overload, but without a Context argument.
				__args [0] = new JniArgumentValue (bitmap == null ? IntPtr.Zero : ((global::Java.Lang.Object) bitmap).Handle);
				__args [1] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the Bitmap and the completion alive until the Java call returns.
				global::System.GC.KeepAlive (bitmap);
				global::System.GC.KeepAlive (completion);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='recognizeImage' and count(parameter)=3 and parameter[1][@type='android.graphics.Bitmap'] and parameter[2][@type='com.lorbevel.documentreader.api.params.ImageInputParam'] and parameter[3][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderCompletion']]"
		[Register ("recognizeImage", "(Landroid/graphics/Bitmap;Lcom/lorbevel/documentreader/api/params/ImageInputParam;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V", "")]
		public unsafe void RecognizeImage (global::Android.Graphics.Bitmap bitmap, global::Com.Lorbevel.Documentreader.Api.Params.ImageInputParam @params, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletion completion)
		{
			// @params is escaped because params is a C# keyword. It carries the ImageInputParam
			// for this image.
			const string __id = "recognizeImage.(Landroid/graphics/Bitmap;Lcom/lorbevel/documentreader/api/params/ImageInputParam;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// The three handles are ordered Bitmap, ImageInputParam, completion, matching the
				// signature in the key above.
				__args [0] = new JniArgumentValue (bitmap == null ? IntPtr.Zero : ((global::Java.Lang.Object) bitmap).Handle);
				__args [1] = new JniArgumentValue (@params == null ? IntPtr.Zero : ((global::Java.Lang.Object) @params).Handle);
				__args [2] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps all three wrappers reachable until the JNI call has finished.
				global::System.GC.KeepAlive (bitmap);
				global::System.GC.KeepAlive (@params);
				global::System.GC.KeepAlive (completion);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='recognizeImageFrame' and count(parameter)=3 and parameter[1][@type='android.graphics.Bitmap'] and parameter[2][@type='com.lorbevel.documentreader.api.params.ImageInputParam'] and parameter[3][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderCompletion']]"
		[Register ("recognizeImageFrame", "(Landroid/graphics/Bitmap;Lcom/lorbevel/documentreader/api/params/ImageInputParam;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)Z", "")]
		public unsafe bool RecognizeImageFrame (global::Android.Graphics.Bitmap bitmap, global::Com.Lorbevel.Documentreader.Api.Params.ImageInputParam @params, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletion completion)
		{
			// Unlike RecognizeImage, the Java method returns a boolean, marked by the trailing Z
			// in the signature.
			const string __id = "recognizeImageFrame.(Landroid/graphics/Bitmap;Lcom/lorbevel/documentreader/api/params/ImageInputParam;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (bitmap == null ? IntPtr.Zero : ((global::Java.Lang.Object) bitmap).Handle);
				__args [1] = new JniArgumentValue (@params == null ? IntPtr.Zero : ((global::Java.Lang.Object) @params).Handle);
				__args [2] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				// The Java boolean is returned once the call completes. The finally block still
				// runs afterwards to keep the arguments alive up to that point.
				bool __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps the Bitmap, the params and the completion alive until after the result has
				// been read.
				global::System.GC.KeepAlive (bitmap);
				global::System.GC.KeepAlive (@params);
				global::System.GC.KeepAlive (completion);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='recognizeImages' and count(parameter)=2 and parameter[1][@type='android.graphics.Bitmap[]'] and parameter[2][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderCompletion']]"
		[Register ("recognizeImages", "([Landroid/graphics/Bitmap;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V", "")]
		public unsafe void RecognizeImages (global::Android.Graphics.Bitmap[] bitmaps, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletion completion)
		{
			// The descriptor "[Landroid/graphics/Bitmap;" means a Java array of Bitmap objects.
			const string __id = "recognizeImages.([Landroid/graphics/Bitmap;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V";
			// Builds a Java Bitmap[] holding each bitmap's Java reference. For example, a
			// 2-element array gives a Java array of length 2 with the same two Java Bitmap
			// objects, and a null array becomes Java null.
			IntPtr native_bitmaps = JNIEnv.NewArray (bitmaps);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_bitmaps);
				__args [1] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				// Java gets the temporary array handle. The Bitmap objects inside it are the
				// caller's own, not copies.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Reads each element of the Java array back into bitmaps, then frees the temporary
				// array. This is skipped for null because no Java array was made.
				if (bitmaps != null) {
					if (bitmaps != null)
						JNIEnv.CopyArray (native_bitmaps, bitmaps);
					JNIEnv.DeleteLocalRef (native_bitmaps);
				}
				// Keeps the managed array alive past the copy-back so its element wrappers are not
				// collected while Java still uses their handles.
				global::System.GC.KeepAlive (bitmaps);
				global::System.GC.KeepAlive (completion);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='recognizeVideoFrame' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='com.lorbevel.documentreader.api.params.ImageInputParam'] and parameter[3][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderCompletion']]"
		[Register ("recognizeVideoFrame", "([BLcom/lorbevel/documentreader/api/params/ImageInputParam;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V", "")]
		public unsafe void RecognizeVideoFrame (byte[] frame, global::Com.Lorbevel.Documentreader.Api.Params.ImageInputParam @params, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletion completion)
		{
			// The raw-frame counterpart of RecognizeImageFrame. It passes a byte buffer instead of
			// a Bitmap, and returns nothing.
			const string __id = "recognizeVideoFrame.([BLcom/lorbevel/documentreader/api/params/ImageInputParam;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V";
			// The frame is copied into a new Java byte[]. For a 1,000,000-byte frame, the method
			// copies about 1 MB in and the same amount back out per call.
			IntPtr native_frame = JNIEnv.NewArray (frame);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_frame);
				__args [1] = new JniArgumentValue (@params == null ? IntPtr.Zero : ((global::Java.Lang.Object) @params).Handle);
				__args [2] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				// Returns when Java returns. Any result is delivered through the completion, since
				// the method itself is void.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Copies Java's view of the buffer back into frame and frees the temporary array.
				// A null frame skips both steps.
				if (frame != null) {
					if (frame != null)
						JNIEnv.CopyArray (native_frame, frame);
					JNIEnv.DeleteLocalRef (native_frame);
				}
				// Keeps frame, @params and completion reachable until after the copy-back.
				global::System.GC.KeepAlive (frame);
				global::System.GC.KeepAlive (@params);
				global::System.GC.KeepAlive (completion);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='removeDatabase' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("removeDatabase", "(Landroid/content/Context;)Z", "")]
		public unsafe bool RemoveDatabase (global::Android.Content.Context context)
		{
			// Takes only a Context and returns the Java boolean as is.
			const string __id = "removeDatabase.(Landroid/content/Context;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The boolean is read before finally runs, and the Context stays alive until then.
				bool __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='removeVideoEncoderCompletion' and count(parameter)=0]"
		[Register ("removeVideoEncoderCompletion", "()V", "")]
		public unsafe void RemoveVideoEncoderCompletion ()
		{
			// Takes no arguments. Its effect is entirely on the Java side.
			const string __id = "removeVideoEncoderCompletion.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='resetConfiguration' and count(parameter)=0]"
		[Register ("resetConfiguration", "()V", "")]
		public unsafe void ResetConfiguration ()
		{
			// A plain void call on the Java instance, with nothing marshalled or released.
			const string __id = "resetConfiguration.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='rfidScenario' and count(parameter)=0]"
		[Register ("rfidScenario", "()Lcom/lorbevel/documentreader/api/params/RfidScenario;", "")]
		public unsafe global::Com.Lorbevel.Documentreader.Api.Params.RfidScenario RfidScenario ()
		{
			// Returns the Java RfidScenario object through a wrapper, or null.
			const string __id = "rfidScenario.()Lcom/lorbevel/documentreader/api/params/RfidScenario;";
			// The returned local reference is passed straight to GetObject on the next line, which
			// owns and frees it.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.Params.RfidScenario> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='runAutoUpdate' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderPrepareCompletion']]"
		[Register ("runAutoUpdate", "(Landroid/content/Context;Ljava/lang/String;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderPrepareCompletion;)V", "")]
		public unsafe void RunAutoUpdate (global::Android.Content.Context context, string databaseID, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderPrepareCompletion completion)
		{
			// Same parameter types and marshalling as PrepareDatabase, but forwarded to the Java
			// method runAutoUpdate.
			const string __id = "runAutoUpdate.(Landroid/content/Context;Ljava/lang/String;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderPrepareCompletion;)V";
			// A null databaseID gives a zero handle and therefore Java null, and deleting it later
			// has no effect.
			IntPtr native_databaseID = JNIEnv.NewString (databaseID);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_databaseID);
				__args [2] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Frees the temporary Java string first, then keeps the borrowed Context and
				// completion alive to the end of the call.
				JNIEnv.DeleteLocalRef (native_databaseID);
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (completion);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='sendRfidNotification' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='android.os.Bundle']]"
		[Register ("sendRfidNotification", "(ILandroid/os/Bundle;)V", "")]
		unsafe void SendRfidNotification (int rfidNotificationType, global::Android.OS.Bundle value)
		{
			// Private. The notification type is sent as a raw int together with an Android Bundle.
			const string __id = "sendRfidNotification.(ILandroid/os/Bundle;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// rfidNotificationType is passed unchanged, and no IntDef annotation limits it
				// here.
				__args [0] = new JniArgumentValue (rfidNotificationType);
				// The Bundle is passed by its handle, or zero for null. Java sees the same Bundle
				// object the caller holds.
				__args [1] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the Bundle wrapper alive until Java returns.
				global::System.GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='setEnableCoreLogs' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setEnableCoreLogs", "(Z)V", "")]
		public unsafe void SetEnableCoreLogs (bool enableLogs)
		{
			// With only a bool argument there is no reference to create, delete or keep alive, so
			// no try/finally is needed.
			const string __id = "setEnableCoreLogs.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The bool is stored as a JNI boolean in the single stack slot.
			__args [0] = new JniArgumentValue (enableLogs);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='setVideoEncoderCompletion' and count(parameter)=1 and parameter[1][@type='com.lorbevel.documentreader.api.completions.IVideoEncoderCompletion']]"
		[Register ("setVideoEncoderCompletion", "(Lcom/lorbevel/documentreader/api/completions/IVideoEncoderCompletion;)V", "")]
		public unsafe void SetVideoEncoderCompletion (global::Com.Lorbevel.Documentreader.Api.Completions.IVideoEncoderCompletion completion)
		{
			// Passes the caller's IVideoEncoderCompletion to Java.
			const string __id = "setVideoEncoderCompletion.(Lcom/lorbevel/documentreader/api/completions/IVideoEncoderCompletion;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// An implementation of the completion that is not a Java.Lang.Object subclass
				// throws InvalidCastException here. A null completion is passed as Java null.
				__args [0] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the completion wrapper alive until the JNI call returns.
				global::System.GC.KeepAlive (completion);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='showScanner' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderCompletion']]"
		[Register ("showScanner", "(Landroid/content/Context;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V", "")]
		public unsafe void ShowScanner (global::Android.Content.Context context, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletion completion)
		{
			// Two-argument form of ShowScanner, taking a Context and a completion.
			const string __id = "showScanner.(Landroid/content/Context;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Both arguments are borrowed handles, so nothing is allocated that would need
				// deleting.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the Context and the completion alive until Java returns.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (completion);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='showScanner' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='int'] and parameter[3][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderCompletion']]"
		[Register ("showScanner", "(Landroid/content/Context;ILcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V", "")]
		public unsafe void ShowScanner (global::Android.Content.Context context, int cameraId, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletion completion)
		{
			// Adds cameraId as an int between the Context and the completion. The "I" in the
			// signature fixes that position.
			const string __id = "showScanner.(Landroid/content/Context;ILcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// cameraId is passed unchanged. No range check or mapping is done here, so an id
				// the Java side does not expect goes through as it is.
				__args [1] = new JniArgumentValue (cameraId);
				__args [2] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Only the reference arguments need KeepAlive, because cameraId is a value copied
				// into the argument block.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (completion);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='startNewPage' and count(parameter)=0]"
		[Register ("startNewPage", "()V", "")]
		public unsafe void StartNewPage ()
		{
			// No arguments and no return value.
			const string __id = "startNewPage.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='startNewSession' and count(parameter)=0]"
		[Register ("startNewSession", "()V", "")]
		public unsafe void StartNewSession ()
		{
			// Like StartNewPage, a plain void call with nothing to marshal.
			const string __id = "startNewSession.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='startRFIDReader' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderCompletion']]"
		[Register ("startRFIDReader", "(Landroid/content/Context;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V", "")]
		public unsafe void StartRFIDReader (global::Android.Content.Context context, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletion completion)
		{
			// The simplest StartRFIDReader form, taking a Context and a completion.
			const string __id = "startRFIDReader.(Landroid/content/Context;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null Context or completion is sent as Java null, and otherwise each existing
				// handle is passed.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps both wrappers alive until Java returns.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (completion);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='startRFIDReader' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderCompletion'] and parameter[3][@type='com.lorbevel.documentreader.api.completions.IRfidReaderRequest']]"
		[Register ("startRFIDReader", "(Landroid/content/Context;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;Lcom/lorbevel/documentreader/api/completions/IRfidReaderRequest;)V", "")]
		public unsafe void StartRFIDReader (global::Android.Content.Context context, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletion completion, global::Com.Lorbevel.Documentreader.Api.Completions.IRfidReaderRequest request)
		{
			// Adds an IRfidReaderRequest as the third argument.
			const string __id = "startRFIDReader.(Landroid/content/Context;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;Lcom/lorbevel/documentreader/api/completions/IRfidReaderRequest;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				// request must derive from Java.Lang.Object, or this cast throws
				// InvalidCastException before Java is called.
				__args [2] = new JniArgumentValue (request == null ? IntPtr.Zero : ((global::Java.Lang.Object) request).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the Context, the completion and the request alive to the end of the call.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (completion);
				global::System.GC.KeepAlive (request);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='startRFIDReader' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.lorbevel.documentreader.api.completions.IDocumentReaderCompletion'] and parameter[3][@type='com.lorbevel.documentreader.api.completions.IRfidReaderRequest'] and parameter[4][@type='com.lorbevel.documentreader.api.completions.IRfidNotificationCompletion']]"
		[Register ("startRFIDReader", "(Landroid/content/Context;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;Lcom/lorbevel/documentreader/api/completions/IRfidReaderRequest;Lcom/lorbevel/documentreader/api/completions/IRfidNotificationCompletion;)V", "")]
		public unsafe void StartRFIDReader (global::Android.Content.Context context, global::Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletion completion, global::Com.Lorbevel.Documentreader.Api.Completions.IRfidReaderRequest request, global::Com.Lorbevel.Documentreader.Api.Completions.IRfidNotificationCompletion notificationCompletion)
		{
			// The fullest form. It also passes an IRfidNotificationCompletion, fourth in the
			// signature.
			const string __id = "startRFIDReader.(Landroid/content/Context;Lcom/lorbevel/documentreader/api/completions/IDocumentReaderCompletion;Lcom/lorbevel/documentreader/api/completions/IRfidReaderRequest;Lcom/lorbevel/documentreader/api/completions/IRfidNotificationCompletion;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (completion == null ? IntPtr.Zero : ((global::Java.Lang.Object) completion).Handle);
				__args [2] = new JniArgumentValue (request == null ? IntPtr.Zero : ((global::Java.Lang.Object) request).Handle);
				// As with the other interface arguments, a notificationCompletion that is not a
				// Java.Lang.Object subclass makes this cast throw InvalidCastException.
				__args [3] = new JniArgumentValue (notificationCompletion == null ? IntPtr.Zero : ((global::Java.Lang.Object) notificationCompletion).Handle);
				// A Java exception surfaces as a managed exception, and the finally block below
				// still keeps all four wrappers alive until then.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (completion);
				global::System.GC.KeepAlive (request);
				global::System.GC.KeepAlive (notificationCompletion);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='stopRFIDReader' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("stopRFIDReader", "(Landroid/content/Context;)V", "")]
		public unsafe void StopRFIDReader (global::Android.Content.Context context)
		{
			// Takes a Context and returns nothing.
			const string __id = "stopRFIDReader.(Landroid/content/Context;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The Context is passed by its existing handle, or zero for null.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the Context alive until the JNI call returns.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='DocumentReader']/method[@name='stopScanner' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("stopScanner", "(Landroid/content/Context;)V", "")]
		public unsafe void StopScanner (global::Android.Content.Context context)
		{
			// Same shape as StopRFIDReader, forwarded to the Java method stopScanner.
			const string __id = "stopScanner.(Landroid/content/Context;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Dispatches through the instance's own Java class with the single Context
				// argument.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the Context wrapper reachable until Java has returned.
				global::System.GC.KeepAlive (context);
			}
		}

	}
}
