/*
 * Wraps a Java result object so that .NET code can read and change it through JNI, and lets Java
 * call back into .NET overrides of its accessors. The single-letter properties reach Java instance
 * fields directly, by field name and type descriptor. The named properties call Java getter and
 * setter methods, by method name and signature. Every lookup goes through one static peer-members
 * table keyed by the Java class name, which caches field, method and constructor IDs after first
 * use. For each named accessor, a static handler getter builds and caches a delegate to a static
 * callback, which Java invokes when a managed subclass overrides that accessor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Dorrazo.FraudEngine.Results {
	/// <summary>
	/// The JNI class name here must match the one given to _members at the end of the class, or the
	/// two would describe different Java classes. DoNotGenerateAcw stops a Java wrapper class from
	/// being emitted for this type, because the Java class already exists and this type only binds
	/// to it.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/dorrazo/FraudEngine/Results/ProxyResult", DoNotGenerateAcw=true)]
	public class ProxyResult : global::Java.Lang.Object {

		/// <summary>
		/// A reads and writes Java instance field A directly, without any Java getter, so the
		/// access is not virtual and a managed subclass cannot intercept it. Its lookup uses
		/// upper-case A, while B onward use lower-case names. Each lookup string must match the
		/// Java field's exact case and declared type, or the field ID lookup fails at run time.
		/// </summary>
		[Register ("A")]
		public string A {
			get {
				// GetObjectValue returns a new local reference to the field's java.lang.String.
				// GetString with TransferLocalRef copies the characters into a .NET string and
				// then deletes that local reference, so repeated reads do not pile up references.
				// A Java null in the field comes back as a .NET null.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("A.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// NewString builds a new java.lang.String from the .NET text and returns a local
				// reference that this setter owns until the finally block runs.
				IntPtr value_jnistring = JNIEnv.NewString (value);
				try {
					// The key is the field name, a dot, then the JNI type descriptor; a field
					// declared as String in Java has the descriptor Ljava/lang/String; including
					// the trailing semicolon. Once SetValue stores the object, the Java field
					// holds it independently of the local reference.
					_members.InstanceFields.SetValue ("A.Ljava/lang/String;", this, new JniObjectReference (value_jnistring));
				} finally {
					// Deleting in finally releases the local reference even when SetValue throws,
					// because a JNI frame can hold only a limited number of local references. The
					// delete does not affect the object already stored in the field.
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// B targets Java field b, declared as the boxed java.lang.Boolean rather than the
		/// primitive boolean. It can therefore hold null as well as true and false, and a null
		/// field reads back as a null wrapper, not as false.
		/// </summary>
		[Register ("b")]
		public global::Java.Lang.Boolean B {
			get {
				// GetObject with TransferLocalRef takes over the local reference from
				// GetObjectValue and returns a managed Java.Lang.Boolean for it, or null when the
				// field holds Java null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (_members.InstanceFields.GetObjectValue ("b.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// ToLocalJniHandle makes a second, local reference to the Java object behind
				// value, so the finally block can delete it without touching the handle that value
				// keeps for itself.
				IntPtr value_jnistring = JNIEnv.ToLocalJniHandle (value);
				try {
					// The descriptor names the class java.lang.Boolean, not the primitive Z,
					// because the Java field is declared with the object type. A descriptor that
					// disagrees with the declaration makes the lookup fail.
					_members.InstanceFields.SetValue ("b.Ljava/lang/Boolean;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// C follows the same direct string-field pattern as A, against Java field c: each read
		/// copies the current Java text into a new .NET string, and each write creates and then
		/// releases one temporary Java string.
		/// </summary>
		[Register ("c")]
		public string C {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("c.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("c.Ljava/lang/String;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// D reads and writes Java field d of type java.lang.Boolean in the same way as B. A
		/// wrapper returned by the getter points at whichever Boolean object the field held at the
		/// time of the read, so a later write through D replaces the field's object but leaves
		/// wrappers already handed out unchanged.
		/// </summary>
		[Register ("d")]
		public global::Java.Lang.Boolean D {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (_members.InstanceFields.GetObjectValue ("d.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("d.Ljava/lang/Boolean;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// E reaches Java field e as a String. Like every string property in this class, E returns
		/// a new .NET string copied from Java on each call, so two reads should be compared by
		/// string equality, not by reference.
		/// </summary>
		[Register ("e")]
		public string E {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("e.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// If NewString throws, the try block has not been entered yet, and the finally
				// never runs with a reference that was never created.
				IntPtr value_jnistring = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("e.Ljava/lang/String;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// F accesses Java field f with the String descriptor. Its order of steps matches the other
		/// string setters: create the Java string, store it inside try, delete the local reference
		/// in finally.
		/// </summary>
		[Register ("f")]
		public string F {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("f.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("f.Ljava/lang/String;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// G is the only single-letter property with the java.lang.Integer descriptor. It reads and
		/// writes Java field g as a boxed Integer wrapper, so a null field reads as null instead of
		/// 0.
		/// </summary>
		[Register ("g")]
		public global::Java.Lang.Integer G {
			get {
				// TransferLocalRef hands the local reference to the new or existing managed
				// wrapper, so no local reference is left behind when the getter returns.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.InstanceFields.GetObjectValue ("g.Ljava/lang/Integer;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// The local handle refers to the same Java Integer object as value, so the field
				// ends up holding that object itself, not a copy of its number.
				IntPtr value_jnistring = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("g.Ljava/lang/Integer;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// H uses Java field h with the String descriptor, following the same read-copy and
		/// write-then-release steps as A.
		/// </summary>
		[Register ("h")]
		public string H {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("h.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("h.Ljava/lang/String;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		[Register ("i")]
		public string I {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("i.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("i.Ljava/lang/String;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// J reads and writes Java field j of type String. The field ID is cached in _members under
		/// the key j.Ljava/lang/String; after its first use.
		/// </summary>
		[Register ("j")]
		public string J {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("j.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("j.Ljava/lang/String;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// K accesses Java field k with the String descriptor, in the same way as the other string
		/// fields.
		/// </summary>
		[Register ("k")]
		public string K {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("k.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("k.Ljava/lang/String;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// L reads and writes Java field l of type java.lang.Boolean, so it has three possible
		/// states: true, false, and a null wrapper for a Java null.
		/// </summary>
		[Register ("l")]
		public global::Java.Lang.Boolean L {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (_members.InstanceFields.GetObjectValue ("l.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("l.Ljava/lang/Boolean;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// M uses Java field m as a String, going directly to the field without passing through any
		/// Java method.
		/// </summary>
		[Register ("m")]
		public string M {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("m.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("m.Ljava/lang/String;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// N reads and writes Java field n, declared as the boxed java.lang.Float. Getting a float
		/// out requires unwrapping the returned Java.Lang.Float, which is null when the field is
		/// unset.
		/// </summary>
		[Register ("n")]
		public global::Java.Lang.Float N {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float> (_members.InstanceFields.GetObjectValue ("n.Ljava/lang/Float;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("n.Ljava/lang/Float;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// O is a second java.lang.Float field, o. Its accessors are identical to N's except for
		/// the field key.
		/// </summary>
		[Register ("o")]
		public global::Java.Lang.Float O {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float> (_members.InstanceFields.GetObjectValue ("o.Ljava/lang/Float;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("o.Ljava/lang/Float;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// P uses Java field p with the String descriptor.
		/// </summary>
		[Register ("p")]
		public string P {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("p.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("p.Ljava/lang/String;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// Q through U are five consecutive java.lang.Boolean fields, q to u. Each one has its own
		/// key, so _members looks up and caches five separate field IDs on first use.
		/// </summary>
		[Register ("q")]
		public global::Java.Lang.Boolean Q {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (_members.InstanceFields.GetObjectValue ("q.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("q.Ljava/lang/Boolean;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// R reads and writes Java field r as a java.lang.Boolean.
		/// </summary>
		[Register ("r")]
		public global::Java.Lang.Boolean R {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (_members.InstanceFields.GetObjectValue ("r.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("r.Ljava/lang/Boolean;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// S reads and writes Java field s as a java.lang.Boolean.
		/// </summary>
		[Register ("s")]
		public global::Java.Lang.Boolean S {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (_members.InstanceFields.GetObjectValue ("s.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("s.Ljava/lang/Boolean;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// T reads and writes Java field t as a java.lang.Boolean.
		/// </summary>
		[Register ("t")]
		public global::Java.Lang.Boolean T {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (_members.InstanceFields.GetObjectValue ("t.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("t.Ljava/lang/Boolean;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// U reads and writes Java field u as a java.lang.Boolean.
		/// </summary>
		[Register ("u")]
		public global::Java.Lang.Boolean U {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (_members.InstanceFields.GetObjectValue ("u.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("u.Ljava/lang/Boolean;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// V is the last java.lang.Float field, v, and behaves like N and O.
		/// </summary>
		[Register ("v")]
		public global::Java.Lang.Float V {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float> (_members.InstanceFields.GetObjectValue ("v.Ljava/lang/Float;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("v.Ljava/lang/Float;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// W, X, Y and Z are the last four direct String fields, w to z. Each one reads and writes
		/// through the field ID cached under its own key.
		/// </summary>
		[Register ("w")]
		public string W {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("w.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("w.Ljava/lang/String;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		[Register ("x")]
		public string X {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("x.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("x.Ljava/lang/String;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		[Register ("y")]
		public string Y {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("y.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("y.Ljava/lang/String;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// Z ends the direct field accessors. Everything after this point works through Java
		/// methods and constructors rather than fields.
		/// </summary>
		[Register ("z")]
		public string Z {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("z.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr value_jnistring = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("z.Ljava/lang/String;", this, new JniObjectReference (value_jnistring));
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}
		/// <summary>
		/// class_ref gives the JNI reference to the bound Java class as resolved by _members. That
		/// reference is owned by _members' peer type, so callers use it without deleting it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning the shared static _members lets the base Java.Lang.Object code use the same
		/// cached class and member IDs as the accessors in this class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the runtime this binding's Java class and managed
		/// type. It compares them with an instance's actual type to tell whether the instance is
		/// exactly ProxyResult or a managed subclass of it.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// ManagedPeerType is the typeof(ProxyResult) passed to _members, so this reports
		/// ProxyResult even on an instance of a subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// This constructor wraps a Java object that already exists instead of creating one.
		/// transfer decides whether the new wrapper takes over the given reference or leaves it
		/// with the caller.
		/// </summary>
		protected ProxyResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The public constructor creates a new Java instance through the Java no-argument
		/// constructor; the signature ()V means no parameters and a void return.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe ProxyResult () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call starts with no handle, so Handle is normally zero here. A non-zero
			// Handle means a Java object is already attached to this managed instance, and the
			// constructor returns rather than create a second one.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing the runtime type lets StartCreateInstance choose which Java class to
				// allocate: ProxyResult's own Java class when the type is exactly ProxyResult, or
				// the Java wrapper class of a managed subclass. Java calls on a subclass instance
				// can then reach its overrides.
				JniObjectReference result = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// SetHandle with TransferLocalRef turns the local reference into the handle this
				// instance keeps, so the Java object stays tied to this instance after the current
				// JNI frame ends.
				SetHandle (result.Handle, JniHandleOwnership.TransferLocalRef);
				// Start and finish are split so that, for a managed subclass, the Java object can
				// be allocated and tied to this instance by SetHandle before its Java constructor
				// runs. Calls made during construction into overridden methods can then find the
				// managed instance.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// cb_getASN caches the delegate for n_GetASN. It stays null until the runtime first asks
		/// for this handler.
		/// </summary>
		static Delegate cb_getASN;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this method through the third argument of the getter's Register
		/// attribute, and calls it when it binds the native getASN of a managed subclass's Java
		/// wrapper. The delegate is built on the first call and reused afterwards; the static field
		/// keeps it reachable so it is not collected while Java can still call it.
		/// </summary>
		static Delegate GetGetASNHandler ()
		{
			if (cb_getASN == null)
				cb_getASN = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetASN);
			return cb_getASN;
		}

		/// <summary>
		/// Java reaches this callback when getASN is called on a Java object whose managed peer is
		/// a subclass of ProxyResult. It finds the peer, reads its ASN property, which dispatches
		/// to the override, and returns a JNI reference to the result.
		/// </summary>
		static IntPtr n_GetASN (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves native__this owned by the JNI caller, so GetObject only looks
			// up or creates the managed peer. The ! asserts that a peer exists, because Java only
			// calls in on an object that has one.
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle creates a local reference that becomes this native method's return
			// value, and Java receives it as the Integer result.
			return JNIEnv.ToLocalJniHandle (__this.ASN);
		}
#pragma warning restore 0169

		static Delegate cb_setASN_Ljava_lang_Integer_;
#pragma warning disable 0169
		/// <summary>
		/// The cast fixes the delegate to n_SetASN_Ljava_lang_Integer_'s shape: JNI environment,
		/// receiver, one reference argument and no return value. The name of this method matches
		/// the third argument of the setter's Register attribute.
		/// </summary>
		static Delegate GetSetASN_Ljava_lang_Integer_Handler ()
		{
			if (cb_setASN_Ljava_lang_Integer_ == null)
				cb_setASN_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetASN_Ljava_lang_Integer_);
			return cb_setASN_Ljava_lang_Integer_;
		}

		/// <summary>
		/// Java passes the new value as native_asn. The callback wraps it and assigns ASN, so the
		/// managed override's setter receives it.
		/// </summary>
		static void n_SetASN_Ljava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_asn)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// DoNotTransfer again, because the argument reference belongs to the Java caller and
			// the wrapper must not delete it.
			global::Java.Lang.Integer? asn = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (native_asn, JniHandleOwnership.DoNotTransfer);
			__this.ASN = asn;
		}
#pragma warning restore 0169

		/// <summary>
		/// ASN is virtual so a managed subclass may override it. Through the Register attributes on
		/// its accessors, Java calls to getASN or setASN on such a subclass reach the override
		/// through the callbacks above, while .NET calls on a plain ProxyResult go to the Java
		/// methods.
		/// </summary>
		public virtual unsafe global::Java.Lang.Integer? ASN {
			[global::Android.Runtime.Register ("getASN", "()Ljava/lang/Integer;", "GetGetASNHandler")]
			get {
				// A method key is the name, a dot, then the JNI signature.
				// getASN.()Ljava/lang/Integer; reads as getASN taking nothing and returning
				// java.lang.Integer, and _members caches the method ID under this key after the
				// first lookup.
				const string __id = "getASN.()Ljava/lang/Integer;";

				// When this object's runtime type is exactly ProxyResult, this is an ordinary
				// virtual JNI call. For a managed subclass the Java method is called non-virtually
				// on ProxyResult's class, so an override that calls base.ASN reaches the Java
				// getter instead of recursing into itself.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The returned reference is handed to the wrapper with TransferLocalRef, and a
				// Java null comes back as a managed null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setASN", "(Ljava/lang/Integer;)V", "GetSetASN_Ljava_lang_Integer_Handler")]
			set {
				const string __id = "setASN.(Ljava/lang/Integer;)V";

				// One argument slot on the stack avoids a heap allocation on every call;
				// stackalloc is why the property is marked unsafe.
				var __args = stackalloc JniArgumentValue [1];
				// value's own handle is passed as is, with no new local reference, so there is
				// nothing to delete afterwards. A null value becomes the JNI null reference, which
				// the Java setter receives as null.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				// Only the raw handle was put into __args. Without KeepAlive, the managed value
				// could be collected and its handle released while the Java call is still using
				// it.
				GC.KeepAlive (value);
			}
		}

		static Delegate cb_getBotStatus;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy pattern as the ASN handlers: the first request builds the delegate for
		/// n_GetBotStatus, and later requests return the cached one.
		/// </summary>
		static Delegate GetGetBotStatusHandler ()
		{
			if (cb_getBotStatus == null)
				cb_getBotStatus = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBotStatus);
			return cb_getBotStatus;
		}

		static IntPtr n_GetBotStatus (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// If the override returns null, the Java caller gets null rather than Boolean.FALSE,
			// and Java code that unboxes that result would throw.
			return JNIEnv.ToLocalJniHandle (__this.BotStatus);
		}
#pragma warning restore 0169

		static Delegate cb_setBotStatus_Ljava_lang_Boolean_;
#pragma warning disable 0169
		static Delegate GetSetBotStatus_Ljava_lang_Boolean_Handler ()
		{
			if (cb_setBotStatus_Ljava_lang_Boolean_ == null)
				cb_setBotStatus_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetBotStatus_Ljava_lang_Boolean_);
			return cb_setBotStatus_Ljava_lang_Boolean_;
		}

		static void n_SetBotStatus_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_botstatus)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The incoming Boolean is wrapped without taking ownership, since the reference stays
			// with the Java frame that made the call.
			global::Java.Lang.Boolean? botstatus = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_botstatus, JniHandleOwnership.DoNotTransfer);
			__this.BotStatus = botstatus;
		}
#pragma warning restore 0169

		/// <summary>
		/// BotStatus binds to getBotStatus and setBotStatus. The getter's signature
		/// ()Ljava/lang/Boolean; means no parameters and a boxed Boolean result, and the setter's
		/// (Ljava/lang/Boolean;)V means one Boolean parameter and a void return.
		/// </summary>
		public virtual unsafe global::Java.Lang.Boolean? BotStatus {
			[global::Android.Runtime.Register ("getBotStatus", "()Ljava/lang/Boolean;", "GetGetBotStatusHandler")]
			get {
				const string __id = "getBotStatus.()Ljava/lang/Boolean;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setBotStatus", "(Ljava/lang/Boolean;)V", "GetSetBotStatus_Ljava_lang_Boolean_Handler")]
			set {
				const string __id = "setBotStatus.(Ljava/lang/Boolean;)V";

				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				// Keeps the managed Boolean alive until after the Java setter returns, for the
				// same reason as in the ASN setter.
				GC.KeepAlive (value);
			}
		}

		static Delegate cb_getBrowser;
#pragma warning disable 0169
		static Delegate GetGetBrowserHandler ()
		{
			if (cb_getBrowser == null)
				cb_getBrowser = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBrowser);
			return cb_getBrowser;
		}

		static IntPtr n_GetBrowser (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// String callbacks return through NewString, which copies the .NET text into a new
			// Java string and returns a local reference for Java to receive as the method result.
			return JNIEnv.NewString (__this.Browser);
		}
#pragma warning restore 0169

		static Delegate cb_setBrowser_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetBrowser_Ljava_lang_String_Handler ()
		{
			if (cb_setBrowser_Ljava_lang_String_ == null)
				cb_setBrowser_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetBrowser_Ljava_lang_String_);
			return cb_setBrowser_Ljava_lang_String_;
		}

		static void n_SetBrowser_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_browser)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetString with DoNotTransfer copies the text but leaves the argument reference for
			// the Java caller to release.
			string? browser = JNIEnv.GetString (native_browser, JniHandleOwnership.DoNotTransfer);
			__this.Browser = browser;
		}
#pragma warning restore 0169

		/// <summary>
		/// Browser calls getBrowser and setBrowser. It is the first named string accessor, and
		/// every later string property repeats its pattern with a different method name.
		/// </summary>
		public virtual unsafe string? Browser {
			[global::Android.Runtime.Register ("getBrowser", "()Ljava/lang/String;", "GetGetBrowserHandler")]
			get {
				const string __id = "getBrowser.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The result is copied into a .NET string and the local reference is then freed; a
				// Java null becomes a .NET null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setBrowser", "(Ljava/lang/String;)V", "GetSetBrowser_Ljava_lang_String_Handler")]
			set {
				const string __id = "setBrowser.(Ljava/lang/String;)V";

				// Unlike a boxed Java value, a .NET string has no Java handle of its own, so one
				// is created here and must be deleted after the call.
				IntPtr value_jnistring = JNIEnv.NewString (value);
				var __args = stackalloc JniArgumentValue [1];
				// The argument slot is filled before try, and the try covers only the call, so the
				// delete in finally runs whether or not the Java setter throws.
				__args [0] = new JniArgumentValue (value_jnistring);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		static Delegate cb_getCity;
#pragma warning disable 0169
		static Delegate GetGetCityHandler ()
		{
			if (cb_getCity == null)
				cb_getCity = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCity);
			return cb_getCity;
		}

		static IntPtr n_GetCity (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A managed override of City has its result copied into a new Java string on every
			// call from Java. Java never shares the .NET string itself.
			return JNIEnv.NewString (__this.City);
		}
#pragma warning restore 0169

		static Delegate cb_setCity_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetCity_Ljava_lang_String_Handler ()
		{
			if (cb_setCity_Ljava_lang_String_ == null)
				cb_setCity_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCity_Ljava_lang_String_);
			return cb_setCity_Ljava_lang_String_;
		}

		static void n_SetCity_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_city)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? city = JNIEnv.GetString (native_city, JniHandleOwnership.DoNotTransfer);
			__this.City = city;
		}
#pragma warning restore 0169

		/// <summary>
		/// City binds to getCity and setCity, with the same string handling as Browser.
		/// </summary>
		public virtual unsafe string? City {
			[global::Android.Runtime.Register ("getCity", "()Ljava/lang/String;", "GetGetCityHandler")]
			get {
				const string __id = "getCity.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setCity", "(Ljava/lang/String;)V", "GetSetCity_Ljava_lang_String_Handler")]
			set {
				const string __id = "setCity.(Ljava/lang/String;)V";

				IntPtr value_jnistring = JNIEnv.NewString (value);
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value_jnistring);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		static Delegate cb_getConnectionType;
#pragma warning disable 0169
		static Delegate GetGetConnectionTypeHandler ()
		{
			if (cb_getConnectionType == null)
				cb_getConnectionType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetConnectionType);
			return cb_getConnectionType;
		}

		static IntPtr n_GetConnectionType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Each call from Java to getConnectionType on a subclass instance produces a new Java
			// string built from the override's result.
			return JNIEnv.NewString (__this.ConnectionType);
		}
#pragma warning restore 0169

		static Delegate cb_setConnectionType_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetConnectionType_Ljava_lang_String_Handler ()
		{
			if (cb_setConnectionType_Ljava_lang_String_ == null)
				cb_setConnectionType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetConnectionType_Ljava_lang_String_);
			return cb_setConnectionType_Ljava_lang_String_;
		}

		static void n_SetConnectionType_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ct)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? ct = JNIEnv.GetString (native_ct, JniHandleOwnership.DoNotTransfer);
			__this.ConnectionType = ct;
		}
#pragma warning restore 0169

		/// <summary>
		/// ConnectionType binds to getConnectionType and setConnectionType; the setter's signature
		/// (Ljava/lang/String;)V takes one String and returns nothing.
		/// </summary>
		public virtual unsafe string? ConnectionType {
			[global::Android.Runtime.Register ("getConnectionType", "()Ljava/lang/String;", "GetGetConnectionTypeHandler")]
			get {
				const string __id = "getConnectionType.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setConnectionType", "(Ljava/lang/String;)V", "GetSetConnectionType_Ljava_lang_String_Handler")]
			set {
				const string __id = "setConnectionType.(Ljava/lang/String;)V";

				IntPtr value_jnistring = JNIEnv.NewString (value);
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value_jnistring);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		static Delegate cb_getCountryCode;
#pragma warning disable 0169
		static Delegate GetGetCountryCodeHandler ()
		{
			if (cb_getCountryCode == null)
				cb_getCountryCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCountryCode);
			return cb_getCountryCode;
		}

		static IntPtr n_GetCountryCode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.CountryCode);
		}
#pragma warning restore 0169

		static Delegate cb_setCountryCode_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetCountryCode_Ljava_lang_String_Handler ()
		{
			if (cb_setCountryCode_Ljava_lang_String_ == null)
				cb_setCountryCode_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCountryCode_Ljava_lang_String_);
			return cb_setCountryCode_Ljava_lang_String_;
		}

		static void n_SetCountryCode_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cc)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? cc = JNIEnv.GetString (native_cc, JniHandleOwnership.DoNotTransfer);
			__this.CountryCode = cc;
		}
#pragma warning restore 0169

		/// <summary>
		/// CountryCode binds to getCountryCode and setCountryCode. As with every string setter
		/// here, one temporary Java string is created per assignment and released before the setter
		/// returns.
		/// </summary>
		public virtual unsafe string? CountryCode {
			[global::Android.Runtime.Register ("getCountryCode", "()Ljava/lang/String;", "GetGetCountryCodeHandler")]
			get {
				const string __id = "getCountryCode.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setCountryCode", "(Ljava/lang/String;)V", "GetSetCountryCode_Ljava_lang_String_Handler")]
			set {
				const string __id = "setCountryCode.(Ljava/lang/String;)V";

				// This local reference exists only for the duration of the setter call; the Java
				// setter keeps whatever it stores through its own references.
				IntPtr value_jnistring = JNIEnv.NewString (value);
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value_jnistring);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		static Delegate cb_getDeviceBrand;
#pragma warning disable 0169
		static Delegate GetGetDeviceBrandHandler ()
		{
			if (cb_getDeviceBrand == null)
				cb_getDeviceBrand = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDeviceBrand);
			return cb_getDeviceBrand;
		}

		static IntPtr n_GetDeviceBrand (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.DeviceBrand);
		}
#pragma warning restore 0169

		static Delegate cb_setDeviceBrand_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetDeviceBrand_Ljava_lang_String_Handler ()
		{
			if (cb_setDeviceBrand_Ljava_lang_String_ == null)
				cb_setDeviceBrand_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDeviceBrand_Ljava_lang_String_);
			return cb_setDeviceBrand_Ljava_lang_String_;
		}

		static void n_SetDeviceBrand_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_deviceBrand)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? deviceBrand = JNIEnv.GetString (native_deviceBrand, JniHandleOwnership.DoNotTransfer);
			__this.DeviceBrand = deviceBrand;
		}
#pragma warning restore 0169

		/// <summary>
		/// DeviceBrand binds to getDeviceBrand and setDeviceBrand and uses the same string
		/// marshalling as Browser.
		/// </summary>
		public virtual unsafe string? DeviceBrand {
			[global::Android.Runtime.Register ("getDeviceBrand", "()Ljava/lang/String;", "GetGetDeviceBrandHandler")]
			get {
				const string __id = "getDeviceBrand.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setDeviceBrand", "(Ljava/lang/String;)V", "GetSetDeviceBrand_Ljava_lang_String_Handler")]
			set {
				const string __id = "setDeviceBrand.(Ljava/lang/String;)V";

				IntPtr value_jnistring = JNIEnv.NewString (value);
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value_jnistring);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		static Delegate cb_getDeviceModel;
#pragma warning disable 0169
		static Delegate GetGetDeviceModelHandler ()
		{
			if (cb_getDeviceModel == null)
				cb_getDeviceModel = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDeviceModel);
			return cb_getDeviceModel;
		}

		static IntPtr n_GetDeviceModel (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.DeviceModel);
		}
#pragma warning restore 0169

		static Delegate cb_setDeviceModel_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetDeviceModel_Ljava_lang_String_Handler ()
		{
			if (cb_setDeviceModel_Ljava_lang_String_ == null)
				cb_setDeviceModel_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDeviceModel_Ljava_lang_String_);
			return cb_setDeviceModel_Ljava_lang_String_;
		}

		static void n_SetDeviceModel_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_deviceModel)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? deviceModel = JNIEnv.GetString (native_deviceModel, JniHandleOwnership.DoNotTransfer);
			__this.DeviceModel = deviceModel;
		}
#pragma warning restore 0169

		/// <summary>
		/// DeviceModel binds to getDeviceModel and setDeviceModel; the key
		/// getDeviceModel.()Ljava/lang/String; must match the Java declaration exactly, or the
		/// method lookup fails at run time.
		/// </summary>
		public virtual unsafe string? DeviceModel {
			[global::Android.Runtime.Register ("getDeviceModel", "()Ljava/lang/String;", "GetGetDeviceModelHandler")]
			get {
				const string __id = "getDeviceModel.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setDeviceModel", "(Ljava/lang/String;)V", "GetSetDeviceModel_Ljava_lang_String_Handler")]
			set {
				const string __id = "setDeviceModel.(Ljava/lang/String;)V";

				IntPtr value_jnistring = JNIEnv.NewString (value);
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value_jnistring);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		static Delegate cb_getFraudScore;
#pragma warning disable 0169
		static Delegate GetGetFraudScoreHandler ()
		{
			if (cb_getFraudScore == null)
				cb_getFraudScore = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFraudScore);
			return cb_getFraudScore;
		}

		static IntPtr n_GetFraudScore (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The callback returns a new local reference to the override's Float, which Java takes
			// as the return value of getFraudScore.
			return JNIEnv.ToLocalJniHandle (__this.FraudScore);
		}
#pragma warning restore 0169

		static Delegate cb_setFraudScore_Ljava_lang_Float_;
#pragma warning disable 0169
		static Delegate GetSetFraudScore_Ljava_lang_Float_Handler ()
		{
			if (cb_setFraudScore_Ljava_lang_Float_ == null)
				cb_setFraudScore_Ljava_lang_Float_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetFraudScore_Ljava_lang_Float_);
			return cb_setFraudScore_Ljava_lang_Float_;
		}

		static void n_SetFraudScore_Ljava_lang_Float_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fraudScore)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Float? fraudScore = global::Java.Lang.Object.GetObject<global::Java.Lang.Float> (native_fraudScore, JniHandleOwnership.DoNotTransfer);
			__this.FraudScore = fraudScore;
		}
#pragma warning restore 0169

		/// <summary>
		/// FraudScore binds to getFraudScore and setFraudScore with the boxed java.lang.Float.
		/// Reading it yields a Java.Lang.Float wrapper, or null when Java returns null, so a
		/// numeric value needs an extra unwrap step.
		/// </summary>
		public virtual unsafe global::Java.Lang.Float? FraudScore {
			[global::Android.Runtime.Register ("getFraudScore", "()Ljava/lang/Float;", "GetGetFraudScoreHandler")]
			get {
				const string __id = "getFraudScore.()Ljava/lang/Float;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setFraudScore", "(Ljava/lang/Float;)V", "GetSetFraudScore_Ljava_lang_Float_Handler")]
			set {
				const string __id = "setFraudScore.(Ljava/lang/Float;)V";

				var __args = stackalloc JniArgumentValue [1];
				// A null score is passed to Java as a null reference, not as 0; the Java setter
				// receives null.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				GC.KeepAlive (value);
			}
		}

		static Delegate cb_getHost;
#pragma warning disable 0169
		static Delegate GetGetHostHandler ()
		{
			if (cb_getHost == null)
				cb_getHost = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetHost);
			return cb_getHost;
		}

		static IntPtr n_GetHost (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Host);
		}
#pragma warning restore 0169

		static Delegate cb_setHost_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetHost_Ljava_lang_String_Handler ()
		{
			if (cb_setHost_Ljava_lang_String_ == null)
				cb_setHost_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetHost_Ljava_lang_String_);
			return cb_setHost_Ljava_lang_String_;
		}

		static void n_SetHost_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_host)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? host = JNIEnv.GetString (native_host, JniHandleOwnership.DoNotTransfer);
			__this.Host = host;
		}
#pragma warning restore 0169

		/// <summary>
		/// Host binds to getHost and setHost with String marshalling. Each read makes one Java call
		/// plus one copy of the text.
		/// </summary>
		public virtual unsafe string? Host {
			[global::Android.Runtime.Register ("getHost", "()Ljava/lang/String;", "GetGetHostHandler")]
			get {
				const string __id = "getHost.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setHost", "(Ljava/lang/String;)V", "GetSetHost_Ljava_lang_String_Handler")]
			set {
				const string __id = "setHost.(Ljava/lang/String;)V";

				IntPtr value_jnistring = JNIEnv.NewString (value);
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value_jnistring);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		static Delegate cb_getISP;
#pragma warning disable 0169
		static Delegate GetGetISPHandler ()
		{
			if (cb_getISP == null)
				cb_getISP = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetISP);
			return cb_getISP;
		}

		static IntPtr n_GetISP (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.ISP);
		}
#pragma warning restore 0169

		static Delegate cb_setISP_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetISP_Ljava_lang_String_Handler ()
		{
			if (cb_setISP_Ljava_lang_String_ == null)
				cb_setISP_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetISP_Ljava_lang_String_);
			return cb_setISP_Ljava_lang_String_;
		}

		static void n_SetISP_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_isp)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? isp = JNIEnv.GetString (native_isp, JniHandleOwnership.DoNotTransfer);
			__this.ISP = isp;
		}
#pragma warning restore 0169

		/// <summary>
		/// ISP binds to getISP and setISP. The key getISP.()Ljava/lang/String; keeps the Java
		/// method's upper-case name exactly.
		/// </summary>
		public virtual unsafe string? ISP {
			[global::Android.Runtime.Register ("getISP", "()Ljava/lang/String;", "GetGetISPHandler")]
			get {
				const string __id = "getISP.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setISP", "(Ljava/lang/String;)V", "GetSetISP_Ljava_lang_String_Handler")]
			set {
				const string __id = "setISP.(Ljava/lang/String;)V";

				IntPtr value_jnistring = JNIEnv.NewString (value);
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value_jnistring);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		static Delegate cb_getIsCrawler;
#pragma warning disable 0169
		static Delegate GetGetIsCrawlerHandler ()
		{
			if (cb_getIsCrawler == null)
				cb_getIsCrawler = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetIsCrawler);
			return cb_getIsCrawler;
		}

		static IntPtr n_GetIsCrawler (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The override's Boolean is returned to Java as a new local reference, following the
			// same path as n_GetBotStatus.
			return JNIEnv.ToLocalJniHandle (__this.IsCrawler);
		}
#pragma warning restore 0169

		static Delegate cb_setIsCrawler_Ljava_lang_Boolean_;
#pragma warning disable 0169
		static Delegate GetSetIsCrawler_Ljava_lang_Boolean_Handler ()
		{
			if (cb_setIsCrawler_Ljava_lang_Boolean_ == null)
				cb_setIsCrawler_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetIsCrawler_Ljava_lang_Boolean_);
			return cb_setIsCrawler_Ljava_lang_Boolean_;
		}

		static void n_SetIsCrawler_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_crawler)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Boolean? crawler = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_crawler, JniHandleOwnership.DoNotTransfer);
			__this.IsCrawler = crawler;
		}
#pragma warning restore 0169

		/// <summary>
		/// IsCrawler binds to getIsCrawler and setIsCrawler. Its Java signatures use
		/// java.lang.Boolean, so three states reach .NET: true, false and null.
		/// </summary>
		public virtual unsafe global::Java.Lang.Boolean? IsCrawler {
			[global::Android.Runtime.Register ("getIsCrawler", "()Ljava/lang/Boolean;", "GetGetIsCrawlerHandler")]
			get {
				const string __id = "getIsCrawler.()Ljava/lang/Boolean;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setIsCrawler", "(Ljava/lang/Boolean;)V", "GetSetIsCrawler_Ljava_lang_Boolean_Handler")]
			set {
				const string __id = "setIsCrawler.(Ljava/lang/Boolean;)V";

				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				GC.KeepAlive (value);
			}
		}

		static Delegate cb_getIsProxy;
#pragma warning disable 0169
		static Delegate GetGetIsProxyHandler ()
		{
			if (cb_getIsProxy == null)
				cb_getIsProxy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetIsProxy);
			return cb_getIsProxy;
		}

		static IntPtr n_GetIsProxy (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.IsProxy);
		}
#pragma warning restore 0169

		static Delegate cb_setIsProxy_Ljava_lang_Boolean_;
#pragma warning disable 0169
		static Delegate GetSetIsProxy_Ljava_lang_Boolean_Handler ()
		{
			if (cb_setIsProxy_Ljava_lang_Boolean_ == null)
				cb_setIsProxy_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetIsProxy_Ljava_lang_Boolean_);
			return cb_setIsProxy_Ljava_lang_Boolean_;
		}

		static void n_SetIsProxy_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_proxy)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Boolean? proxy = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_proxy, JniHandleOwnership.DoNotTransfer);
			__this.IsProxy = proxy;
		}
#pragma warning restore 0169

		/// <summary>
		/// IsProxy binds to getIsProxy and setIsProxy with the boxed Boolean; passing a null
		/// wrapper to the setter stores null on the Java side, not false.
		/// </summary>
		public virtual unsafe global::Java.Lang.Boolean? IsProxy {
			[global::Android.Runtime.Register ("getIsProxy", "()Ljava/lang/Boolean;", "GetGetIsProxyHandler")]
			get {
				const string __id = "getIsProxy.()Ljava/lang/Boolean;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setIsProxy", "(Ljava/lang/Boolean;)V", "GetSetIsProxy_Ljava_lang_Boolean_Handler")]
			set {
				const string __id = "setIsProxy.(Ljava/lang/Boolean;)V";

				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				GC.KeepAlive (value);
			}
		}

		static Delegate cb_getIsTOR;
#pragma warning disable 0169
		static Delegate GetGetIsTORHandler ()
		{
			if (cb_getIsTOR == null)
				cb_getIsTOR = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetIsTOR);
			return cb_getIsTOR;
		}

		static IntPtr n_GetIsTOR (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.IsTOR);
		}
#pragma warning restore 0169

		static Delegate cb_setIsTOR_Ljava_lang_Boolean_;
#pragma warning disable 0169
		static Delegate GetSetIsTOR_Ljava_lang_Boolean_Handler ()
		{
			if (cb_setIsTOR_Ljava_lang_Boolean_ == null)
				cb_setIsTOR_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetIsTOR_Ljava_lang_Boolean_);
			return cb_setIsTOR_Ljava_lang_Boolean_;
		}

		static void n_SetIsTOR_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_tor)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Boolean? tor = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_tor, JniHandleOwnership.DoNotTransfer);
			__this.IsTOR = tor;
		}
#pragma warning restore 0169

		/// <summary>
		/// IsTOR binds to getIsTOR and setIsTOR. The upper-case part of the name must match the
		/// Java method name exactly in both method keys.
		/// </summary>
		public virtual unsafe global::Java.Lang.Boolean? IsTOR {
			[global::Android.Runtime.Register ("getIsTOR", "()Ljava/lang/Boolean;", "GetGetIsTORHandler")]
			get {
				const string __id = "getIsTOR.()Ljava/lang/Boolean;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setIsTOR", "(Ljava/lang/Boolean;)V", "GetSetIsTOR_Ljava_lang_Boolean_Handler")]
			set {
				const string __id = "setIsTOR.(Ljava/lang/Boolean;)V";

				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				GC.KeepAlive (value);
			}
		}

		static Delegate cb_getIsVPN;
#pragma warning disable 0169
		static Delegate GetGetIsVPNHandler ()
		{
			if (cb_getIsVPN == null)
				cb_getIsVPN = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetIsVPN);
			return cb_getIsVPN;
		}

		static IntPtr n_GetIsVPN (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.IsVPN);
		}
#pragma warning restore 0169

		static Delegate cb_setIsVPN_Ljava_lang_Boolean_;
#pragma warning disable 0169
		static Delegate GetSetIsVPN_Ljava_lang_Boolean_Handler ()
		{
			if (cb_setIsVPN_Ljava_lang_Boolean_ == null)
				cb_setIsVPN_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetIsVPN_Ljava_lang_Boolean_);
			return cb_setIsVPN_Ljava_lang_Boolean_;
		}

		static void n_SetIsVPN_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_vpn)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Boolean? vpn = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_vpn, JniHandleOwnership.DoNotTransfer);
			__this.IsVPN = vpn;
		}
#pragma warning restore 0169

		/// <summary>
		/// IsVPN binds to getIsVPN and setIsVPN, using the Boolean marshalling shared by all the Is
		/// properties.
		/// </summary>
		public virtual unsafe global::Java.Lang.Boolean? IsVPN {
			[global::Android.Runtime.Register ("getIsVPN", "()Ljava/lang/Boolean;", "GetGetIsVPNHandler")]
			get {
				const string __id = "getIsVPN.()Ljava/lang/Boolean;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setIsVPN", "(Ljava/lang/Boolean;)V", "GetSetIsVPN_Ljava_lang_Boolean_Handler")]
			set {
				const string __id = "setIsVPN.(Ljava/lang/Boolean;)V";

				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				// Same KeepAlive rule: the managed Boolean must outlive the Java call that uses
				// its handle.
				GC.KeepAlive (value);
			}
		}

		static Delegate cb_getLatitude;
#pragma warning disable 0169
		static Delegate GetGetLatitudeHandler ()
		{
			if (cb_getLatitude == null)
				cb_getLatitude = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLatitude);
			return cb_getLatitude;
		}

		static IntPtr n_GetLatitude (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Latitude);
		}
#pragma warning restore 0169

		static Delegate cb_setLatitude_Ljava_lang_Float_;
#pragma warning disable 0169
		static Delegate GetSetLatitude_Ljava_lang_Float_Handler ()
		{
			if (cb_setLatitude_Ljava_lang_Float_ == null)
				cb_setLatitude_Ljava_lang_Float_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetLatitude_Ljava_lang_Float_);
			return cb_setLatitude_Ljava_lang_Float_;
		}

		static void n_SetLatitude_Ljava_lang_Float_ (IntPtr jnienv, IntPtr native__this, IntPtr native_latitude)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Float? latitude = global::Java.Lang.Object.GetObject<global::Java.Lang.Float> (native_latitude, JniHandleOwnership.DoNotTransfer);
			__this.Latitude = latitude;
		}
#pragma warning restore 0169

		/// <summary>
		/// Latitude binds to getLatitude and setLatitude as a boxed java.lang.Float. A null
		/// Latitude and a Latitude of 0 are different values, and code that treats them alike has
		/// to check for null first.
		/// </summary>
		public virtual unsafe global::Java.Lang.Float? Latitude {
			[global::Android.Runtime.Register ("getLatitude", "()Ljava/lang/Float;", "GetGetLatitudeHandler")]
			get {
				const string __id = "getLatitude.()Ljava/lang/Float;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setLatitude", "(Ljava/lang/Float;)V", "GetSetLatitude_Ljava_lang_Float_Handler")]
			set {
				const string __id = "setLatitude.(Ljava/lang/Float;)V";

				var __args = stackalloc JniArgumentValue [1];
				// A non-null Float is passed by its existing handle, so no extra local reference
				// is created for this setter.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				GC.KeepAlive (value);
			}
		}

		static Delegate cb_getLongitude;
#pragma warning disable 0169
		static Delegate GetGetLongitudeHandler ()
		{
			if (cb_getLongitude == null)
				cb_getLongitude = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLongitude);
			return cb_getLongitude;
		}

		static IntPtr n_GetLongitude (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Longitude);
		}
#pragma warning restore 0169

		static Delegate cb_setLongitude_Ljava_lang_Float_;
#pragma warning disable 0169
		static Delegate GetSetLongitude_Ljava_lang_Float_Handler ()
		{
			if (cb_setLongitude_Ljava_lang_Float_ == null)
				cb_setLongitude_Ljava_lang_Float_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetLongitude_Ljava_lang_Float_);
			return cb_setLongitude_Ljava_lang_Float_;
		}

		static void n_SetLongitude_Ljava_lang_Float_ (IntPtr jnienv, IntPtr native__this, IntPtr native_longitude)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Float? longitude = global::Java.Lang.Object.GetObject<global::Java.Lang.Float> (native_longitude, JniHandleOwnership.DoNotTransfer);
			__this.Longitude = longitude;
		}
#pragma warning restore 0169

		/// <summary>
		/// Longitude binds to getLongitude and setLongitude and is marshalled exactly like
		/// Latitude.
		/// </summary>
		public virtual unsafe global::Java.Lang.Float? Longitude {
			[global::Android.Runtime.Register ("getLongitude", "()Ljava/lang/Float;", "GetGetLongitudeHandler")]
			get {
				const string __id = "getLongitude.()Ljava/lang/Float;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setLongitude", "(Ljava/lang/Float;)V", "GetSetLongitude_Ljava_lang_Float_Handler")]
			set {
				const string __id = "setLongitude.(Ljava/lang/Float;)V";

				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				GC.KeepAlive (value);
			}
		}

		static Delegate cb_getMessage;
#pragma warning disable 0169
		static Delegate GetGetMessageHandler ()
		{
			if (cb_getMessage == null)
				cb_getMessage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetMessage);
			return cb_getMessage;
		}

		static IntPtr n_GetMessage (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Message);
		}
#pragma warning restore 0169

		static Delegate cb_setMessage_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetMessage_Ljava_lang_String_Handler ()
		{
			if (cb_setMessage_Ljava_lang_String_ == null)
				cb_setMessage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetMessage_Ljava_lang_String_);
			return cb_setMessage_Ljava_lang_String_;
		}

		static void n_SetMessage_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_message)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? message = JNIEnv.GetString (native_message, JniHandleOwnership.DoNotTransfer);
			__this.Message = message;
		}
#pragma warning restore 0169

		/// <summary>
		/// Message binds to getMessage and setMessage, with String marshalling in both directions.
		/// </summary>
		public virtual unsafe string? Message {
			[global::Android.Runtime.Register ("getMessage", "()Ljava/lang/String;", "GetGetMessageHandler")]
			get {
				const string __id = "getMessage.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setMessage", "(Ljava/lang/String;)V", "GetSetMessage_Ljava_lang_String_Handler")]
			set {
				const string __id = "setMessage.(Ljava/lang/String;)V";

				// One temporary Java string is created for the message text and released in
				// finally once the Java setter returns.
				IntPtr value_jnistring = JNIEnv.NewString (value);
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value_jnistring);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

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
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Mobile);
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
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Boolean? mobile = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_mobile, JniHandleOwnership.DoNotTransfer);
			__this.Mobile = mobile;
		}
#pragma warning restore 0169

		/// <summary>
		/// Mobile binds to getMobile and setMobile with java.lang.Boolean, following the same
		/// pattern as IsProxy.
		/// </summary>
		public virtual unsafe global::Java.Lang.Boolean? Mobile {
			[global::Android.Runtime.Register ("getMobile", "()Ljava/lang/Boolean;", "GetGetMobileHandler")]
			get {
				const string __id = "getMobile.()Ljava/lang/Boolean;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setMobile", "(Ljava/lang/Boolean;)V", "GetSetMobile_Ljava_lang_Boolean_Handler")]
			set {
				const string __id = "setMobile.(Ljava/lang/Boolean;)V";

				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				GC.KeepAlive (value);
			}
		}

		static Delegate cb_getOperatingSystem;
#pragma warning disable 0169
		static Delegate GetGetOperatingSystemHandler ()
		{
			if (cb_getOperatingSystem == null)
				cb_getOperatingSystem = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetOperatingSystem);
			return cb_getOperatingSystem;
		}

		static IntPtr n_GetOperatingSystem (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.OperatingSystem);
		}
#pragma warning restore 0169

		static Delegate cb_setOperatingSystem_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetOperatingSystem_Ljava_lang_String_Handler ()
		{
			if (cb_setOperatingSystem_Ljava_lang_String_ == null)
				cb_setOperatingSystem_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetOperatingSystem_Ljava_lang_String_);
			return cb_setOperatingSystem_Ljava_lang_String_;
		}

		static void n_SetOperatingSystem_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_operatingSystem)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? operatingSystem = JNIEnv.GetString (native_operatingSystem, JniHandleOwnership.DoNotTransfer);
			__this.OperatingSystem = operatingSystem;
		}
#pragma warning restore 0169

		/// <summary>
		/// OperatingSystem binds to getOperatingSystem and setOperatingSystem with String
		/// marshalling.
		/// </summary>
		public virtual unsafe string? OperatingSystem {
			[global::Android.Runtime.Register ("getOperatingSystem", "()Ljava/lang/String;", "GetGetOperatingSystemHandler")]
			get {
				const string __id = "getOperatingSystem.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setOperatingSystem", "(Ljava/lang/String;)V", "GetSetOperatingSystem_Ljava_lang_String_Handler")]
			set {
				const string __id = "setOperatingSystem.(Ljava/lang/String;)V";

				IntPtr value_jnistring = JNIEnv.NewString (value);
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value_jnistring);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		static Delegate cb_getOrganization;
#pragma warning disable 0169
		static Delegate GetGetOrganizationHandler ()
		{
			if (cb_getOrganization == null)
				cb_getOrganization = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetOrganization);
			return cb_getOrganization;
		}

		static IntPtr n_GetOrganization (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Organization);
		}
#pragma warning restore 0169

		static Delegate cb_setOrganization_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetOrganization_Ljava_lang_String_Handler ()
		{
			if (cb_setOrganization_Ljava_lang_String_ == null)
				cb_setOrganization_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetOrganization_Ljava_lang_String_);
			return cb_setOrganization_Ljava_lang_String_;
		}

		static void n_SetOrganization_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_org)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? org = JNIEnv.GetString (native_org, JniHandleOwnership.DoNotTransfer);
			__this.Organization = org;
		}
#pragma warning restore 0169

		/// <summary>
		/// Organization binds to getOrganization and setOrganization; the handler names in its
		/// Register attributes must match the static methods above.
		/// </summary>
		public virtual unsafe string? Organization {
			[global::Android.Runtime.Register ("getOrganization", "()Ljava/lang/String;", "GetGetOrganizationHandler")]
			get {
				const string __id = "getOrganization.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setOrganization", "(Ljava/lang/String;)V", "GetSetOrganization_Ljava_lang_String_Handler")]
			set {
				const string __id = "setOrganization.(Ljava/lang/String;)V";

				IntPtr value_jnistring = JNIEnv.NewString (value);
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value_jnistring);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		static Delegate cb_getRaw;
#pragma warning disable 0169
		static Delegate GetGetRawHandler ()
		{
			if (cb_getRaw == null)
				cb_getRaw = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRaw);
			return cb_getRaw;
		}

		static IntPtr n_GetRaw (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Raw);
		}
#pragma warning restore 0169

		static Delegate cb_setRaw_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetRaw_Ljava_lang_String_Handler ()
		{
			if (cb_setRaw_Ljava_lang_String_ == null)
				cb_setRaw_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetRaw_Ljava_lang_String_);
			return cb_setRaw_Ljava_lang_String_;
		}

		static void n_SetRaw_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_raw)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? raw = JNIEnv.GetString (native_raw, JniHandleOwnership.DoNotTransfer);
			__this.Raw = raw;
		}
#pragma warning restore 0169

		/// <summary>
		/// Raw binds to getRaw and setRaw. The whole string is copied across JNI on each read and
		/// each write, so the cost grows with its length.
		/// </summary>
		public virtual unsafe string? Raw {
			[global::Android.Runtime.Register ("getRaw", "()Ljava/lang/String;", "GetGetRawHandler")]
			get {
				const string __id = "getRaw.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setRaw", "(Ljava/lang/String;)V", "GetSetRaw_Ljava_lang_String_Handler")]
			set {
				const string __id = "setRaw.(Ljava/lang/String;)V";

				// A long text is copied once into a new Java string here, and that copy's local
				// reference is released in finally.
				IntPtr value_jnistring = JNIEnv.NewString (value);
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value_jnistring);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		static Delegate cb_getRecentAbuse;
#pragma warning disable 0169
		static Delegate GetGetRecentAbuseHandler ()
		{
			if (cb_getRecentAbuse == null)
				cb_getRecentAbuse = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRecentAbuse);
			return cb_getRecentAbuse;
		}

		static IntPtr n_GetRecentAbuse (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.RecentAbuse);
		}
#pragma warning restore 0169

		static Delegate cb_setRecentAbuse_Ljava_lang_Boolean_;
#pragma warning disable 0169
		static Delegate GetSetRecentAbuse_Ljava_lang_Boolean_Handler ()
		{
			if (cb_setRecentAbuse_Ljava_lang_Boolean_ == null)
				cb_setRecentAbuse_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetRecentAbuse_Ljava_lang_Boolean_);
			return cb_setRecentAbuse_Ljava_lang_Boolean_;
		}

		static void n_SetRecentAbuse_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ra)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Boolean? ra = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_ra, JniHandleOwnership.DoNotTransfer);
			__this.RecentAbuse = ra;
		}
#pragma warning restore 0169

		/// <summary>
		/// RecentAbuse binds to getRecentAbuse and setRecentAbuse with the boxed Boolean, so null
		/// remains a possible value.
		/// </summary>
		public virtual unsafe global::Java.Lang.Boolean? RecentAbuse {
			[global::Android.Runtime.Register ("getRecentAbuse", "()Ljava/lang/Boolean;", "GetGetRecentAbuseHandler")]
			get {
				const string __id = "getRecentAbuse.()Ljava/lang/Boolean;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setRecentAbuse", "(Ljava/lang/Boolean;)V", "GetSetRecentAbuse_Ljava_lang_Boolean_Handler")]
			set {
				const string __id = "setRecentAbuse.(Ljava/lang/Boolean;)V";

				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				GC.KeepAlive (value);
			}
		}

		static Delegate cb_getRegion;
#pragma warning disable 0169
		static Delegate GetGetRegionHandler ()
		{
			if (cb_getRegion == null)
				cb_getRegion = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRegion);
			return cb_getRegion;
		}

		static IntPtr n_GetRegion (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Region);
		}
#pragma warning restore 0169

		static Delegate cb_setRegion_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetRegion_Ljava_lang_String_Handler ()
		{
			if (cb_setRegion_Ljava_lang_String_ == null)
				cb_setRegion_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetRegion_Ljava_lang_String_);
			return cb_setRegion_Ljava_lang_String_;
		}

		static void n_SetRegion_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_region)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? region = JNIEnv.GetString (native_region, JniHandleOwnership.DoNotTransfer);
			__this.Region = region;
		}
#pragma warning restore 0169

		/// <summary>
		/// Region binds to getRegion and setRegion with String marshalling.
		/// </summary>
		public virtual unsafe string? Region {
			[global::Android.Runtime.Register ("getRegion", "()Ljava/lang/String;", "GetGetRegionHandler")]
			get {
				const string __id = "getRegion.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setRegion", "(Ljava/lang/String;)V", "GetSetRegion_Ljava_lang_String_Handler")]
			set {
				const string __id = "setRegion.(Ljava/lang/String;)V";

				IntPtr value_jnistring = JNIEnv.NewString (value);
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value_jnistring);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		static Delegate cb_getRequestID;
#pragma warning disable 0169
		static Delegate GetGetRequestIDHandler ()
		{
			if (cb_getRequestID == null)
				cb_getRequestID = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRequestID);
			return cb_getRequestID;
		}

		static IntPtr n_GetRequestID (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.RequestID);
		}
#pragma warning restore 0169

		static Delegate cb_setRequestID_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetRequestID_Ljava_lang_String_Handler ()
		{
			if (cb_setRequestID_Ljava_lang_String_ == null)
				cb_setRequestID_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetRequestID_Ljava_lang_String_);
			return cb_setRequestID_Ljava_lang_String_;
		}

		static void n_SetRequestID_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_requestID)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? requestID = JNIEnv.GetString (native_requestID, JniHandleOwnership.DoNotTransfer);
			__this.RequestID = requestID;
		}
#pragma warning restore 0169

		/// <summary>
		/// RequestID binds to getRequestID and setRequestID. Its keys keep the upper-case ID
		/// exactly as the Java method is named.
		/// </summary>
		public virtual unsafe string? RequestID {
			[global::Android.Runtime.Register ("getRequestID", "()Ljava/lang/String;", "GetGetRequestIDHandler")]
			get {
				const string __id = "getRequestID.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setRequestID", "(Ljava/lang/String;)V", "GetSetRequestID_Ljava_lang_String_Handler")]
			set {
				const string __id = "setRequestID.(Ljava/lang/String;)V";

				IntPtr value_jnistring = JNIEnv.NewString (value);
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value_jnistring);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		static Delegate cb_getSuccess;
#pragma warning disable 0169
		static Delegate GetGetSuccessHandler ()
		{
			if (cb_getSuccess == null)
				cb_getSuccess = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSuccess);
			return cb_getSuccess;
		}

		static IntPtr n_GetSuccess (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Success);
		}
#pragma warning restore 0169

		static Delegate cb_setSuccess_Ljava_lang_Boolean_;
#pragma warning disable 0169
		static Delegate GetSetSuccess_Ljava_lang_Boolean_Handler ()
		{
			if (cb_setSuccess_Ljava_lang_Boolean_ == null)
				cb_setSuccess_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSuccess_Ljava_lang_Boolean_);
			return cb_setSuccess_Ljava_lang_Boolean_;
		}

		static void n_SetSuccess_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_success)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Boolean? success = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_success, JniHandleOwnership.DoNotTransfer);
			__this.Success = success;
		}
#pragma warning restore 0169

		/// <summary>
		/// Success binds to getSuccess and setSuccess as a boxed Boolean. A null result is neither
		/// true nor false, so callers need to check for null before they unbox it.
		/// </summary>
		public virtual unsafe global::Java.Lang.Boolean? Success {
			[global::Android.Runtime.Register ("getSuccess", "()Ljava/lang/Boolean;", "GetGetSuccessHandler")]
			get {
				const string __id = "getSuccess.()Ljava/lang/Boolean;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setSuccess", "(Ljava/lang/Boolean;)V", "GetSetSuccess_Ljava_lang_Boolean_Handler")]
			set {
				const string __id = "setSuccess.(Ljava/lang/Boolean;)V";

				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				// Keeps the Success wrapper reachable until the Java setter has returned.
				GC.KeepAlive (value);
			}
		}

		static Delegate cb_getTimezone;
#pragma warning disable 0169
		static Delegate GetGetTimezoneHandler ()
		{
			if (cb_getTimezone == null)
				cb_getTimezone = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTimezone);
			return cb_getTimezone;
		}

		static IntPtr n_GetTimezone (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Timezone);
		}
#pragma warning restore 0169

		static Delegate cb_setTimezone_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetTimezone_Ljava_lang_String_Handler ()
		{
			if (cb_setTimezone_Ljava_lang_String_ == null)
				cb_setTimezone_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetTimezone_Ljava_lang_String_);
			return cb_setTimezone_Ljava_lang_String_;
		}

		static void n_SetTimezone_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_timezone)
		{
			global::Com.Dorrazo.FraudEngine.Results.ProxyResult __this = global::Java.Lang.Object.GetObject<global::Com.Dorrazo.FraudEngine.Results.ProxyResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? timezone = JNIEnv.GetString (native_timezone, JniHandleOwnership.DoNotTransfer);
			__this.Timezone = timezone;
		}
#pragma warning restore 0169

		/// <summary>
		/// Timezone binds to getTimezone and setTimezone. It is the last accessor pair and uses the
		/// same String marshalling as the others.
		/// </summary>
		public virtual unsafe string? Timezone {
			[global::Android.Runtime.Register ("getTimezone", "()Ljava/lang/String;", "GetGetTimezoneHandler")]
			get {
				const string __id = "getTimezone.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setTimezone", "(Ljava/lang/String;)V", "GetSetTimezone_Ljava_lang_String_Handler")]
			set {
				const string __id = "setTimezone.(Ljava/lang/String;)V";

				// As in the other string setters, the temporary Java string is created before try
				// so the finally block only deletes a reference that exists.
				IntPtr value_jnistring = JNIEnv.NewString (value);
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value_jnistring);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (value_jnistring);
				}
			}
		}

		/// <summary>
		/// _members is keyed by the Java class's JNI name and typeof(ProxyResult); every field,
		/// method and constructor lookup above goes through it and caches its ID on first use.
		/// Declaring it last does not matter, because static field initializers run before any
		/// static member of the class is used.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/dorrazo/FraudEngine/Results/ProxyResult", typeof (ProxyResult));
	}
}
