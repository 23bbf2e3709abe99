/*
 * Wraps a Java ProxyRequest object so C# code can read and change it through JNI, and lets Java
 * calls reach C# overrides of its members. The single-letter properties A through H read and write
 * the Java instance fields directly by name and type signature. The named properties and SetCustom
 * instead call the Java getter and setter methods. The static n_ callbacks, built on demand from
 * cached delegates, carry calls from Java into overridden managed members. Every member resolves
 * its Java class, fields and methods through the one static _members, and each JNI local reference
 * it creates is released before the call returns.
 */
using System;
using Android.Runtime;
using Java.Interop;
using System.Collections.Generic;

namespace Com.Dorrazo.FraudEngine.Requests {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']"
	[global::Android.Runtime.Register ("com/dorrazo/FraudEngine/Requests/ProxyRequest", DoNotGenerateAcw=true)]
	public class ProxyRequest : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']/field[@name='a']"
		[Register ("a")]
		public string A {
			// Reads the Java String field "a" directly, with no Java method involved;
			// GetObjectValue yields a local reference, and TransferLocalRef lets GetString free it
			// once the text is copied into a managed string.
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("a.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Builds a new Java string from value, stores it in field "a", then deletes the
			// temporary local reference in finally so it is freed even if SetValue throws; the
			// field keeps its own reference, so this delete does not clear it.
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("a.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']/field[@name='b']"
		[Register ("b")]
		public string B {
			// Same direct field access as A, against the String field "b".
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("b.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Same create, store and delete sequence as A's setter, against field "b".
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("b.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']/field[@name='c']"
		[Register ("c")]
		public Java.Lang.Boolean C {
			// Field "c" holds a boxed java.lang.Boolean, so the value can be true, false or null;
			// GetObject wraps the returned local reference and takes ownership of it.
			get {
				return Java.Lang.Object.GetObject<Java.Lang.Boolean> (_members.InstanceFields.GetObjectValue ("c.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// ToLocalJniHandle makes a fresh local reference to the wrapper's Java object for
				// the store, and finally deletes it whether or not SetValue succeeds.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("c.Ljava/lang/Boolean;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']/field[@name='d']"
		[Register ("d")]
		public Java.Lang.Boolean D {
			// Same boxed Boolean access as C, against field "d".
			get {
				return Java.Lang.Object.GetObject<Java.Lang.Boolean> (_members.InstanceFields.GetObjectValue ("d.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("d.Ljava/lang/Boolean;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']/field[@name='e']"
		[Register ("e")]
		public Java.Lang.Boolean E {
			// Same boxed Boolean access as C, against field "e".
			get {
				return Java.Lang.Object.GetObject<Java.Lang.Boolean> (_members.InstanceFields.GetObjectValue ("e.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("e.Ljava/lang/Boolean;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']/field[@name='f']"
		[Register ("f")]
		public Java.Lang.Integer F {
			// Field "f" holds a boxed java.lang.Integer, so it can be null, not only a number;
			// callers must check for null before reading its value.
			get {
				return Java.Lang.Object.GetObject<Java.Lang.Integer> (_members.InstanceFields.GetObjectValue ("f.Ljava/lang/Integer;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("f.Ljava/lang/Integer;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']/field[@name='g']"
		[Register ("g")]
		public string G {
			// Same direct String field access as A, against field "g".
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("g.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("g.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']/field[@name='h']"
		[Register ("h")]
		public System.Collections.IDictionary H {
			// Field "h" is declared in Java as java.util.HashMap; JavaDictionary wraps the
			// returned reference as a non-generic IDictionary, and keys and values come back as
			// Java objects, not converted to strings as Custom's are.
			get {
				return JavaDictionary.FromJniHandle (_members.InstanceFields.GetObjectValue ("h.Ljava/util/HashMap;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// JavaDictionary.ToLocalJniHandle turns the managed dictionary into a local Java
				// map reference for the store; finally deletes that reference afterward.
				IntPtr native_value = JavaDictionary.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("h.Ljava/util/HashMap;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Gives the JNI handle of the Java class resolved by _members; new hides the base class
		/// member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning the shared static _members makes base-class code resolve fields and methods
		/// against this Java class rather than a parent's.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this type's Java class and managed type to the
		/// base Java.Lang.Object; both come from _members, so they match JniPeerMembers.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the given reference, and GetObject uses this constructor when it must make a managed
		/// wrapper for a Java ProxyRequest, as the n_ callbacks do.
		/// </summary>
		protected ProxyRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']/constructor[@name='ProxyRequest' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ProxyRequest () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java instance is already attached to this wrapper, and
			// making another would leave this wrapper tied to the wrong object, so the constructor
			// stops here.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniObjectReference o;
			// The runtime type is passed in, not typeof(ProxyRequest), so a managed subclass gets
			// a Java instance of its own peer class.
			o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			// SetHandle attaches the new Java object to this wrapper and takes ownership of its
			// local reference; it comes before FinishCreateInstance so the handle is already in
			// place while the Java "()V" constructor completes.
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Holds the delegate for the getAllowPublicAccessPoints callback; keeping it in a static
		/// field keeps it reachable, so the GC does not collect a delegate that native code may
		/// still call.
		/// </summary>
		static Delegate cb_getAllowPublicAccessPoints;
#pragma warning disable 0169
		/// <summary>
		/// The getter's Register attribute names this handler; when a managed subclass overrides
		/// AllowPublicAccessPoints, the runtime asks for it to get the native entry point for
		/// Java's getAllowPublicAccessPoints, and the delegate is built on the first request and
		/// reused after that.
		/// </summary>
		static Delegate GetGetAllowPublicAccessPointsHandler ()
		{
			if (cb_getAllowPublicAccessPoints == null)
				cb_getAllowPublicAccessPoints = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAllowPublicAccessPoints);
			return cb_getAllowPublicAccessPoints;
		}

		/// <summary>
		/// Runs when Java calls getAllowPublicAccessPoints on an object whose managed type
		/// overrides it. It finds the managed peer with DoNotTransfer, because native__this belongs
		/// to the JNI call frame. It then reads the virtual property and returns a new local
		/// reference for Java to take over.
		/// </summary>
		static IntPtr n_GetAllowPublicAccessPoints (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AllowPublicAccessPoints);
		}
#pragma warning restore 0169

		static Delegate cb_setAllowPublicAccessPoints_Ljava_lang_Boolean_;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy, cached delegate creation as the getter handler, for the setter's callback.
		/// </summary>
		static Delegate GetSetAllowPublicAccessPoints_Ljava_lang_Boolean_Handler ()
		{
			if (cb_setAllowPublicAccessPoints_Ljava_lang_Boolean_ == null)
				cb_setAllowPublicAccessPoints_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetAllowPublicAccessPoints_Ljava_lang_Boolean_);
			return cb_setAllowPublicAccessPoints_Ljava_lang_Boolean_;
		}

		/// <summary>
		/// Both incoming references are borrowed with DoNotTransfer, because JNI frees them when
		/// the native method returns; the Boolean argument is wrapped and handed to the virtual
		/// setter, so a managed override sees the call.
		/// </summary>
		static void n_SetAllowPublicAccessPoints_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pap)
		{
			global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Boolean pap = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_pap, JniHandleOwnership.DoNotTransfer);
			__this.AllowPublicAccessPoints = pap;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']/method[@name='getAllowPublicAccessPoints' and count(parameter)=0]"
		public virtual unsafe global::Java.Lang.Boolean AllowPublicAccessPoints {
			[Register ("getAllowPublicAccessPoints", "()Ljava/lang/Boolean;", "GetGetAllowPublicAccessPointsHandler")]
			get {
				// __id joins the Java method name and its JNI signature; _members uses it to find
				// the method to invoke.
				const string __id = "getAllowPublicAccessPoints.()Ljava/lang/Boolean;";
				try {
					// The returned local reference passes to the new Boolean wrapper via
					// TransferLocalRef, so nothing else has to delete it.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setAllowPublicAccessPoints", "(Ljava/lang/Boolean;)V", "GetSetAllowPublicAccessPoints_Ljava_lang_Boolean_Handler")]
			set {
				const string __id = "setAllowPublicAccessPoints.(Ljava/lang/Boolean;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null value becomes IntPtr.Zero, so Java's setter receives null and not false;
				// otherwise the wrapper's existing handle is passed without making a new
				// reference.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				// Keeps value reachable until the Java call has returned, so a finalizer cannot
				// release the handle held in __args[0] while Java is still using it.
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Custom has only a getter in C#, so one callback delegate is cached here and no setter
		/// callback exists.
		/// </summary>
		static Delegate cb_getCustom;
#pragma warning disable 0169
		static Delegate GetGetCustomHandler ()
		{
			if (cb_getCustom == null)
				cb_getCustom = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCustom);
			return cb_getCustom;
		}

		/// <summary>
		/// Converts the dictionary returned by a managed override into a new local Java map
		/// reference, which Java takes over when the native method returns.
		/// </summary>
		static IntPtr n_GetCustom (IntPtr jnienv, IntPtr native__this)
		{
			return JavaDictionary<string, string>.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Custom);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']/method[@name='getCustom' and count(parameter)=0]"
		public virtual unsafe System.Collections.Generic.IDictionary<string, string> Custom {
			[Register ("getCustom", "()Ljava/util/HashMap;", "GetGetCustomHandler")]
			get {
				const string __id = "getCustom.()Ljava/util/HashMap;";
				try {
					// The Java getter's HashMap is wrapped as an IDictionary of string keys and
					// string values; entries are added on the Java side through SetCustom.
					return JavaDictionary<string, string>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Fast is read-only from C#: one getter callback, cached the same way as the others.
		/// </summary>
		static Delegate cb_getFast;
#pragma warning disable 0169
		static Delegate GetGetFastHandler ()
		{
			if (cb_getFast == null)
				cb_getFast = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFast);
			return cb_getFast;
		}

		/// <summary>
		/// Routes Java's getFast to a managed override and returns a new local reference to the
		/// boxed Boolean.
		/// </summary>
		static IntPtr n_GetFast (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Fast);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']/method[@name='getFast' and count(parameter)=0]"
		public virtual unsafe global::Java.Lang.Boolean Fast {
			[Register ("getFast", "()Ljava/lang/Boolean;", "GetGetFastHandler")]
			get {
				const string __id = "getFast.()Ljava/lang/Boolean;";
				try {
					// Returns the boxed Boolean from Java's getFast; a null Java result comes back
					// as null, not false.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Caches the delegate for Java's getIP when a managed override exists.
		/// </summary>
		static Delegate cb_getIP;
#pragma warning disable 0169
		static Delegate GetGetIPHandler ()
		{
			if (cb_getIP == null)
				cb_getIP = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetIP);
			return cb_getIP;
		}

		static IntPtr n_GetIP (IntPtr jnienv, IntPtr native__this)
		{
			// NewString builds a fresh Java string from the managed override's result; the local
			// reference goes back to Java as the return value.
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IP);
		}
#pragma warning restore 0169

		static Delegate cb_setIP_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetIP_Ljava_lang_String_Handler ()
		{
			if (cb_setIP_Ljava_lang_String_ == null)
				cb_setIP_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetIP_Ljava_lang_String_);
			return cb_setIP_Ljava_lang_String_;
		}

		/// <summary>
		/// String setter callback: the Java string is copied into a managed string and passed to
		/// the virtual IP setter.
		/// </summary>
		static void n_SetIP_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ip)
		{
			global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer copies the text without deleting the caller's reference, which JNI
			// frees itself after the call.
			string ip = JNIEnv.GetString (native_ip, JniHandleOwnership.DoNotTransfer);
			__this.IP = ip;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']/method[@name='getIP' and count(parameter)=0]"
		public virtual unsafe string IP {
			[Register ("getIP", "()Ljava/lang/String;", "GetGetIPHandler")]
			get {
				const string __id = "getIP.()Ljava/lang/String;";
				try {
					// TransferLocalRef lets GetString free the returned local reference once the
					// text is copied.
					return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setIP", "(Ljava/lang/String;)V", "GetSetIP_Ljava_lang_String_Handler")]
			set {
				const string __id = "setIP.(Ljava/lang/String;)V";
				// A string needs a new Java object, unlike the Boolean setters that borrow an
				// existing handle; it is deleted in finally even if Java throws, and no
				// GC.KeepAlive is needed because no managed wrapper's handle is borrowed.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// LighterPenalties follows the same getter and setter callback pattern as
		/// AllowPublicAccessPoints.
		/// </summary>
		static Delegate cb_getLighterPenalties;
#pragma warning disable 0169
		static Delegate GetGetLighterPenaltiesHandler ()
		{
			if (cb_getLighterPenalties == null)
				cb_getLighterPenalties = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLighterPenalties);
			return cb_getLighterPenalties;
		}

		static IntPtr n_GetLighterPenalties (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).LighterPenalties);
		}
#pragma warning restore 0169

		static Delegate cb_setLighterPenalties_Ljava_lang_Boolean_;
#pragma warning disable 0169
		static Delegate GetSetLighterPenalties_Ljava_lang_Boolean_Handler ()
		{
			if (cb_setLighterPenalties_Ljava_lang_Boolean_ == null)
				cb_setLighterPenalties_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetLighterPenalties_Ljava_lang_Boolean_);
			return cb_setLighterPenalties_Ljava_lang_Boolean_;
		}

		/// <summary>
		/// Borrows both references, wraps the Boolean argument, and calls the virtual
		/// LighterPenalties setter.
		/// </summary>
		static void n_SetLighterPenalties_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_lighterpenalties)
		{
			global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Boolean lighterpenalties = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_lighterpenalties, JniHandleOwnership.DoNotTransfer);
			__this.LighterPenalties = lighterpenalties;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']/method[@name='getLighterPenalties' and count(parameter)=0]"
		public virtual unsafe global::Java.Lang.Boolean LighterPenalties {
			[Register ("getLighterPenalties", "()Ljava/lang/Boolean;", "GetGetLighterPenaltiesHandler")]
			get {
				const string __id = "getLighterPenalties.()Ljava/lang/Boolean;";
				try {
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setLighterPenalties", "(Ljava/lang/Boolean;)V", "GetSetLighterPenalties_Ljava_lang_Boolean_Handler")]
			set {
				const string __id = "setLighterPenalties.(Ljava/lang/Boolean;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null value is sent as IntPtr.Zero, so Java stores null, not false.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				// Keeps the argument wrapper alive until setLighterPenalties returns, so its
				// handle stays valid during the call.
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Mobile uses the same boxed Boolean callback and property pattern as the properties
		/// above.
		/// </summary>
		static Delegate cb_getMobile;
#pragma warning disable 0169
		static Delegate GetGetMobileHandler ()
		{
			if (cb_getMobile == null)
				cb_getMobile = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetMobile);
			return cb_getMobile;
		}

		static IntPtr n_GetMobile (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Mobile);
		}
#pragma warning restore 0169

		static Delegate cb_setMobile_Ljava_lang_Boolean_;
#pragma warning disable 0169
		static Delegate GetSetMobile_Ljava_lang_Boolean_Handler ()
		{
			if (cb_setMobile_Ljava_lang_Boolean_ == null)
				cb_setMobile_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetMobile_Ljava_lang_Boolean_);
			return cb_setMobile_Ljava_lang_Boolean_;
		}

		static void n_SetMobile_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mobile)
		{
			global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Boolean mobile = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_mobile, JniHandleOwnership.DoNotTransfer);
			__this.Mobile = mobile;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']/method[@name='getMobile' and count(parameter)=0]"
		public virtual unsafe global::Java.Lang.Boolean Mobile {
			[Register ("getMobile", "()Ljava/lang/Boolean;", "GetGetMobileHandler")]
			get {
				const string __id = "getMobile.()Ljava/lang/Boolean;";
				try {
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setMobile", "(Ljava/lang/Boolean;)V", "GetSetMobile_Ljava_lang_Boolean_Handler")]
			set {
				const string __id = "setMobile.(Ljava/lang/Boolean;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// For example, Mobile = null passes IntPtr.Zero, while Mobile =
				// Java.Lang.Boolean.True passes that wrapper's handle unchanged.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// TransactionStrictness carries a boxed java.lang.Integer, so its callbacks move a
		/// nullable object, not a primitive int.
		/// </summary>
		static Delegate cb_getTransactionStrictness;
#pragma warning disable 0169
		static Delegate GetGetTransactionStrictnessHandler ()
		{
			if (cb_getTransactionStrictness == null)
				cb_getTransactionStrictness = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTransactionStrictness);
			return cb_getTransactionStrictness;
		}

		static IntPtr n_GetTransactionStrictness (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).TransactionStrictness);
		}
#pragma warning restore 0169

		static Delegate cb_setTransactionStrictness_Ljava_lang_Integer_;
#pragma warning disable 0169
		static Delegate GetSetTransactionStrictness_Ljava_lang_Integer_Handler ()
		{
			if (cb_setTransactionStrictness_Ljava_lang_Integer_ == null)
				cb_setTransactionStrictness_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetTransactionStrictness_Ljava_lang_Integer_);
			return cb_setTransactionStrictness_Ljava_lang_Integer_;
		}

		static void n_SetTransactionStrictness_Ljava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_transactionstrictness)
		{
			global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Integer argument is borrowed with DoNotTransfer and wrapped before it goes to
			// the virtual setter.
			global::Java.Lang.Integer transactionstrictness = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (native_transactionstrictness, JniHandleOwnership.DoNotTransfer);
			__this.TransactionStrictness = transactionstrictness;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']/method[@name='getTransactionStrictness' and count(parameter)=0]"
		public virtual unsafe global::Java.Lang.Integer TransactionStrictness {
			[Register ("getTransactionStrictness", "()Ljava/lang/Integer;", "GetGetTransactionStrictnessHandler")]
			get {
				const string __id = "getTransactionStrictness.()Ljava/lang/Integer;";
				try {
					// A null Java result stays null here; callers must check before reading the
					// number.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setTransactionStrictness", "(Ljava/lang/Integer;)V", "GetSetTransactionStrictness_Ljava_lang_Integer_Handler")]
			set {
				const string __id = "setTransactionStrictness.(Ljava/lang/Integer;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// For example, TransactionStrictness = null sends IntPtr.Zero, so Java's setter
				// receives null rather than 0.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// UserAgent uses the same String callback and property pattern as IP.
		/// </summary>
		static Delegate cb_getUserAgent;
#pragma warning disable 0169
		static Delegate GetGetUserAgentHandler ()
		{
			if (cb_getUserAgent == null)
				cb_getUserAgent = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUserAgent);
			return cb_getUserAgent;
		}

		static IntPtr n_GetUserAgent (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).UserAgent);
		}
#pragma warning restore 0169

		static Delegate cb_setUserAgent_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetUserAgent_Ljava_lang_String_Handler ()
		{
			if (cb_setUserAgent_Ljava_lang_String_ == null)
				cb_setUserAgent_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetUserAgent_Ljava_lang_String_);
			return cb_setUserAgent_Ljava_lang_String_;
		}

		static void n_SetUserAgent_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_useragent)
		{
			global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string argument into a managed string without taking over its
			// reference.
			string useragent = JNIEnv.GetString (native_useragent, JniHandleOwnership.DoNotTransfer);
			__this.UserAgent = useragent;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']/method[@name='getUserAgent' and count(parameter)=0]"
		public virtual unsafe string UserAgent {
			[Register ("getUserAgent", "()Ljava/lang/String;", "GetGetUserAgentHandler")]
			get {
				const string __id = "getUserAgent.()Ljava/lang/String;";
				try {
					return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setUserAgent", "(Ljava/lang/String;)V", "GetSetUserAgent_Ljava_lang_String_Handler")]
			set {
				const string __id = "setUserAgent.(Ljava/lang/String;)V";
				// The new Java string is freed in finally whether setUserAgent succeeds or throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// UserLanguage uses the same String callback and property pattern as IP and UserAgent.
		/// </summary>
		static Delegate cb_getUserLanguage;
#pragma warning disable 0169
		static Delegate GetGetUserLanguageHandler ()
		{
			if (cb_getUserLanguage == null)
				cb_getUserLanguage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUserLanguage);
			return cb_getUserLanguage;
		}

		static IntPtr n_GetUserLanguage (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).UserLanguage);
		}
#pragma warning restore 0169

		static Delegate cb_setUserLanguage_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetUserLanguage_Ljava_lang_String_Handler ()
		{
			if (cb_setUserLanguage_Ljava_lang_String_ == null)
				cb_setUserLanguage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetUserLanguage_Ljava_lang_String_);
			return cb_setUserLanguage_Ljava_lang_String_;
		}

		static void n_SetUserLanguage_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_userlanguage)
		{
			global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string userlanguage = JNIEnv.GetString (native_userlanguage, JniHandleOwnership.DoNotTransfer);
			__this.UserLanguage = userlanguage;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']/method[@name='getUserLanguage' and count(parameter)=0]"
		public virtual unsafe string UserLanguage {
			[Register ("getUserLanguage", "()Ljava/lang/String;", "GetGetUserLanguageHandler")]
			get {
				const string __id = "getUserLanguage.()Ljava/lang/String;";
				try {
					return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setUserLanguage", "(Ljava/lang/String;)V", "GetSetUserLanguage_Ljava_lang_String_Handler")]
			set {
				const string __id = "setUserLanguage.(Ljava/lang/String;)V";
				// The new Java string is freed in finally whether setUserLanguage succeeds or
				// throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Holds the delegate for the two-argument setCustom callback, which uses a marshal type
		/// taking two object references.
		/// </summary>
		static Delegate cb_setCustom_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetCustom_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_setCustom_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_setCustom_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SetCustom_Ljava_lang_String_Ljava_lang_String_);
			return cb_setCustom_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both string arguments are copied with DoNotTransfer, and then the virtual SetCustom
		/// runs, so a managed override also sees calls that start in Java.
		/// </summary>
		static void n_SetCustom_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key, IntPtr native_value)
		{
			global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Requests.ProxyRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
			string value = JNIEnv.GetString (native_value, JniHandleOwnership.DoNotTransfer);
			__this.SetCustom (key, value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorrazo.FraudEngine.Requests']/class[@name='ProxyRequest']/method[@name='setCustom' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("setCustom", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSetCustom_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void SetCustom (string key, string value)
		{
			const string __id = "setCustom.(Ljava/lang/String;Ljava/lang/String;)V";
			// Each argument gets its own Java string; for example, SetCustom("k", "v") makes two
			// local references, placed in __args[0] and __args[1] to match the signature's
			// key-then-value order.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both local references are deleted in finally, whether or not the Java call
				// throws.
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Binds the Java class name to typeof(ProxyRequest); as a static readonly field it is set
		/// before any member uses it, and every field access, method call, constructor and
		/// threshold lookup above goes through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/dorrazo/FraudEngine/Requests/ProxyRequest", typeof (ProxyRequest));
	}
}
