/*
 * Wraps the Java class com/dorrazo/FraudEngine/Results/MobileTrackerResult so managed code can
 * read and write it through JNI. The single-letter properties A to Z read and write Java instance
 * fields directly by name and type descriptor. The named properties, such as ASN, City or
 * FraudScore, instead call the Java class's getter and setter methods. Each named accessor, plus
 * PrintDebug and SetDebug, also has a static handler and n_ callback pair, which the binding
 * runtime uses to route calls from Java into a managed override. All of these go through the one
 * static _members object, which holds the Java class and caches member lookups by "name.signature"
 * keys.
 */
using Android.Runtime;
using Com.Dorrazo.FraudEngine.Results;
using Java.Interop;
using Java.Lang;

namespace Com.Dorrazo.FraudEngine.Results
{
    /// <summary>
    /// DoNotGenerateAcw = true means no Java callable wrapper is emitted for this type, so the Java
    /// class must already exist under this registered name. The same name string is repeated in
    /// _members and has to match it character for character.
    /// </summary>
    [Register("com/dorrazo/FraudEngine/Results/MobileTrackerResult", DoNotGenerateAcw = true)]
    public class MobileTrackerResult : global::Java.Lang.Object
    {
        /// <summary>
        /// Resolves the Java class by its JNI name and caches field and method IDs under the
        /// "name.signature" keys used throughout the file. Every property, the constructor and the
        /// class_ref and Threshold members share this one instance. A typo in any key string
        /// therefore shows up only as a lookup failure at runtime, never at compile time.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/dorrazo/FraudEngine/Results/MobileTrackerResult", typeof(MobileTrackerResult));

        /// <summary>
        /// Each cb_ field caches the marshaling delegate built by the matching Get...Handler
        /// method. All start null and are filled the first time their handler is asked for. The
        /// field names spell the Java method and its parameter signature, e.g.
        /// cb_setASN_Ljava_lang_Integer_ for setASN taking a java.lang.Integer.
        /// </summary>
        static System.Delegate cb_getASN;
        static System.Delegate cb_setASN_Ljava_lang_Integer_;
        static System.Delegate cb_getBotStatus;
        static System.Delegate cb_setBotStatus_Ljava_lang_Boolean_;
        static System.Delegate cb_getCity;
        static System.Delegate cb_setCity_Ljava_lang_String_;
        static System.Delegate cb_getConnectionType;
        static System.Delegate cb_setConnectionType_Ljava_lang_String_;
        static System.Delegate cb_getCountryCode;
        static System.Delegate cb_setCountryCode_Ljava_lang_String_;
        static System.Delegate cb_getDeviceEmulated;
        static System.Delegate cb_setDeviceEmulated_Ljava_lang_Boolean_;
        static System.Delegate cb_getDeviceID;
        static System.Delegate cb_setDeviceID_Ljava_lang_String_;
        static System.Delegate cb_getDeviceSuspicious;
        static System.Delegate cb_setDeviceSuspicious_Ljava_lang_Boolean_;
        static System.Delegate cb_getFraudScore;
        static System.Delegate cb_setFraudScore_Ljava_lang_Float_;
        static System.Delegate cb_getHost;
        static System.Delegate cb_setHost_Ljava_lang_String_;
        static System.Delegate cb_getISP;
        static System.Delegate cb_setISP_Ljava_lang_String_;
        static System.Delegate cb_getIsCrawler;
        static System.Delegate cb_setIsCrawler_Ljava_lang_Boolean_;
        static System.Delegate cb_getIsProxy;
        static System.Delegate cb_setIsProxy_Ljava_lang_Boolean_;
        static System.Delegate cb_getIsTOR;
        static System.Delegate cb_setIsTOR_Ljava_lang_Boolean_;
        static System.Delegate cb_getIsVPN;
        static System.Delegate cb_setIsVPN_Ljava_lang_Boolean_;
        static System.Delegate cb_getLatitude;
        static System.Delegate cb_setLatitude_Ljava_lang_Float_;
        static System.Delegate cb_getLongitude;
        static System.Delegate cb_setLongitude_Ljava_lang_Float_;
        static System.Delegate cb_getMessage;
        static System.Delegate cb_setMessage_Ljava_lang_String_;
        static System.Delegate cb_getOrganization;
        static System.Delegate cb_setOrganization_Ljava_lang_String_;
        static System.Delegate cb_getRaw;
        static System.Delegate cb_setRaw_Ljava_lang_String_;
        static System.Delegate cb_getRecentAbuse;
        static System.Delegate cb_setRecentAbuse_Ljava_lang_Boolean_;
        static System.Delegate cb_getRegion;
        static System.Delegate cb_setRegion_Ljava_lang_String_;
        static System.Delegate cb_getRequestID;
        static System.Delegate cb_setRequestID_Ljava_lang_String_;
        static System.Delegate cb_getRevision;
        static System.Delegate cb_setRevision_Ljava_lang_Integer_;
        static System.Delegate cb_getSuccess;
        static System.Delegate cb_setSuccess_Ljava_lang_Boolean_;
        static System.Delegate cb_getTimezone;
        static System.Delegate cb_setTimezone_Ljava_lang_String_;
        /// <summary>
        /// These last two cb_ fields serve plain methods rather than accessors: printDebug takes no
        /// arguments, and setDebug takes two Java strings.
        /// </summary>
        static System.Delegate cb_printDebug;
        static System.Delegate cb_setDebug_Ljava_lang_String_Ljava_lang_String_;

        /// <summary>
        /// Binds Java instance field A of type java.lang.String. Unlike the named properties
        /// further down, this reads and writes the field itself, so no Java getter or setter runs
        /// and a Java subclass has no method it could override to intercept the access.
        /// </summary>
        [Register("A")]
        public string A
        {
            // GetObjectValue returns a local reference to the field's current String.
            // TransferLocalRef hands that reference to GetString, which converts it to a managed
            // string and releases it, so reads do not accumulate references. Each read crosses JNI
            // again, so code reading the value repeatedly can keep it in a local variable.
            get { return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("A.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                // NewString copies the managed text into a new Java String and returns a local
                // reference that this setter owns until the finally block below.
                System.IntPtr value2 = JNIEnv.NewString(value);
                try
                {
                    // JniObjectReference only wraps the raw handle; once stored, the Java field
                    // holds the String by itself, independent of the local reference.
                    _members.InstanceFields.SetValue("A.Ljava/lang/String;", this, new JniObjectReference(value2));
                }
                finally
                {
                    // Deleting the local reference in finally stops JNI local references piling up
                    // when the setter runs in a loop or SetValue throws. The String already stored
                    // in field A stays referenced by that field.
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }

        /// <summary>
        /// Same String field pattern as A, bound to Java field B. The key "B.Ljava/lang/String;"
        /// must match the Java field's exact name and descriptor, in both the getter and the
        /// setter, or the lookup fails at runtime.
        /// </summary>
        [Register("B")]
        public string B
        {
            // The Ljava/lang/String; part of the key selects a field of that exact Java type; if
            // the Java field's type changes, this key and the setter's key both have to change
            // with it.
            get { return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("B.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.NewString(value);
                try
                {
                    _members.InstanceFields.SetValue("B.Ljava/lang/String;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }

        /// <summary>
        /// From this property on, the registered Java field names are lowercase letters while the
        /// managed property names stay uppercase. The Register attribute and both key strings carry
        /// the Java spelling, so renaming the C# property does not change which Java field is used.
        /// </summary>
        [Register("c")]
        public string C
        {
            // Reads Java field c, not C; the key's case is what JNI matches against.
            get { return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("c.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.NewString(value);
                try
                {
                    _members.InstanceFields.SetValue("c.Ljava/lang/String;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }

        /// <summary>
        /// String field d, handled with the same copy-in, delete-local-reference cycle as A.
        /// </summary>
        [Register("d")]
        public string D
        {
            // A fresh JNI read happens on every access, so a value changed on the Java side is
            // seen by the next read.
            get { return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("d.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.NewString(value);
                try
                {
                    _members.InstanceFields.SetValue("d.Ljava/lang/String;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }

        /// <summary>
        /// String field e. Its setter leaves the Java String in the field and releases only the
        /// temporary local reference.
        /// </summary>
        [Register("e")]
        public string E
        {
            get { return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("e.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.NewString(value);
                try
                {
                    _members.InstanceFields.SetValue("e.Ljava/lang/String;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }

        /// <summary>
        /// String field f, the last of the first run of six String fields A to F.
        /// </summary>
        [Register("f")]
        public string F
        {
            get { return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("f.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.NewString(value);
                try
                {
                    // The key string must stay identical between getter and setter; the two are
                    // separate literals, and nothing ties them together.
                    _members.InstanceFields.SetValue("f.Ljava/lang/String;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        /// <summary>
        /// Binds Java field g of type java.lang.Integer. Because a Java Integer field can hold
        /// null, the property is a Java.Lang.Integer wrapper rather than an int, and callers check
        /// for null before unboxing.
        /// </summary>
        [Register("g")]
        public Integer G
        {
            // GetObject<Integer> wraps the returned local reference in a managed Integer peer and,
            // through TransferLocalRef, takes ownership of it, so the caller has nothing to
            // delete.
            get { return GetObject<Integer>(_members.InstanceFields.GetObjectValue("g.Ljava/lang/Integer;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                // ToLocalJniHandle makes a new local reference to the Java object behind value.
                // The String properties use NewString instead, because a managed string has no
                // Java peer of its own to reference.
                System.IntPtr value2 = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    // The field keeps the Java Integer alive after the temporary local reference
                    // below is gone.
                    _members.InstanceFields.SetValue("g.Ljava/lang/Integer;", this, new JniObjectReference(value2));
                }
                finally
                {
                    // Releases only the temporary local reference; the caller's managed value and
                    // its own handle stay valid.
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        /// <summary>
        /// Java field h of type java.lang.Float, a boxed float, using the same object path as G.
        /// </summary>
        [Register("h")]
        public Float H
        {
            // The Float descriptor in the key must match the Java field type exactly; a field
            // declared as primitive float would need a different key and accessor.
            get { return GetObject<Float>(_members.InstanceFields.GetObjectValue("h.Ljava/lang/Float;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("h.Ljava/lang/Float;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        [Register("i")]
        public Float I
        {
            get { return GetObject<Float>(_members.InstanceFields.GetObjectValue("i.Ljava/lang/Float;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("i.Ljava/lang/Float;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        /// <summary>
        /// Java field j of type java.lang.Boolean. A boxed Boolean field has three states (true,
        /// false or null), which is why the property is Java.Lang.Boolean and not bool.
        /// </summary>
        [Register("j")]
        public Boolean J
        {
            // The wrapper returned here is a Java object; reading its value needs a further call
            // on it after a null check.
            get { return GetObject<Boolean>(_members.InstanceFields.GetObjectValue("j.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("j.Ljava/lang/Boolean;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        /// <summary>
        /// String field k, back to the string path: NewString on set, GetString with ownership
        /// transfer on get.
        /// </summary>
        [Register("k")]
        public string K
        {
            get { return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("k.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.NewString(value);
                try
                {
                    _members.InstanceFields.SetValue("k.Ljava/lang/String;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        /// <summary>
        /// String field l, with the same key-matching rule as the other field-bound properties.
        /// </summary>
        [Register("l")]
        public string L
        {
            get { return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("l.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.NewString(value);
                try
                {
                    _members.InstanceFields.SetValue("l.Ljava/lang/String;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        /// <summary>
        /// Boolean field m, the first of five Boolean fields in a row, m through q.
        /// </summary>
        [Register("m")]
        public Boolean M
        {
            // Each of these Boolean getters returns a separate wrapper for whatever object the
            // field holds at the moment of the read.
            get { return GetObject<Boolean>(_members.InstanceFields.GetObjectValue("m.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("m.Ljava/lang/Boolean;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        /// <summary>
        /// Boolean field n, bound by the key "n.Ljava/lang/Boolean;".
        /// </summary>
        [Register("n")]
        public Boolean N
        {
            get { return GetObject<Boolean>(_members.InstanceFields.GetObjectValue("n.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                // Passing a null value produces a zero handle here; SetValue then stores it as the
                // field's new reference.
                System.IntPtr value2 = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("n.Ljava/lang/Boolean;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        /// <summary>
        /// Boolean field o, with the same object setter pattern of a temporary local reference
        /// released in finally.
        /// </summary>
        [Register("o")]
        public Boolean O
        {
            get { return GetObject<Boolean>(_members.InstanceFields.GetObjectValue("o.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("o.Ljava/lang/Boolean;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        /// <summary>
        /// Boolean field p, read and written directly on the Java instance with no Java accessor
        /// involved.
        /// </summary>
        [Register("p")]
        public Boolean P
        {
            get { return GetObject<Boolean>(_members.InstanceFields.GetObjectValue("p.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("p.Ljava/lang/Boolean;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        /// <summary>
        /// Boolean field q, the end of the run of five Boolean fields.
        /// </summary>
        [Register("q")]
        public Boolean Q
        {
            get { return GetObject<Boolean>(_members.InstanceFields.GetObjectValue("q.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("q.Ljava/lang/Boolean;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        /// <summary>
        /// String field r, sitting between the Boolean fields.
        /// </summary>
        [Register("r")]
        public string R
        {
            get { return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("r.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.NewString(value);
                try
                {
                    _members.InstanceFields.SetValue("r.Ljava/lang/String;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        /// <summary>
        /// Boolean field s, the first of a pair with t.
        /// </summary>
        [Register("s")]
        public Boolean S
        {
            get { return GetObject<Boolean>(_members.InstanceFields.GetObjectValue("s.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("s.Ljava/lang/Boolean;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        /// <summary>
        /// Boolean field t, bound by its own key. Because s and t share a descriptor, only the name
        /// part of the key separates them.
        /// </summary>
        [Register("t")]
        public Boolean T
        {
            get { return GetObject<Boolean>(_members.InstanceFields.GetObjectValue("t.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("t.Ljava/lang/Boolean;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        /// <summary>
        /// String field u, the first of three consecutive String fields, u to w.
        /// </summary>
        [Register("u")]
        public string U
        {
            get { return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("u.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.NewString(value);
                try
                {
                    _members.InstanceFields.SetValue("u.Ljava/lang/String;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        /// <summary>
        /// String field v, using the same text copy and local reference release as A.
        /// </summary>
        [Register("v")]
        public string V
        {
            get { return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("v.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.NewString(value);
                try
                {
                    _members.InstanceFields.SetValue("v.Ljava/lang/String;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        /// <summary>
        /// String field w.
        /// </summary>
        [Register("w")]
        public string W
        {
            get { return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("w.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.NewString(value);
                try
                {
                    _members.InstanceFields.SetValue("w.Ljava/lang/String;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        /// <summary>
        /// Boolean field x, the last Boolean among the field-bound properties.
        /// </summary>
        [Register("x")]
        public Boolean X
        {
            get { return GetObject<Boolean>(_members.InstanceFields.GetObjectValue("x.Ljava/lang/Boolean;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("x.Ljava/lang/Boolean;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        /// <summary>
        /// Java field y of type java.lang.Integer, handled like G: a boxed value that may be null
        /// and is transferred as an object reference.
        /// </summary>
        [Register("y")]
        public Integer Y
        {
            get { return GetObject<Integer>(_members.InstanceFields.GetObjectValue("y.Ljava/lang/Integer;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("y.Ljava/lang/Integer;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }


        /// <summary>
        /// String field z. It closes the field-bound properties, which number 26 in all: 13 String,
        /// 9 Boolean, 2 Float and 2 Integer fields.
        /// </summary>
        [Register("z")]
        public string Z
        {
            get { return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("z.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
            set
            {
                System.IntPtr value2 = JNIEnv.NewString(value);
                try
                {
                    _members.InstanceFields.SetValue("z.Ljava/lang/String;", this, new JniObjectReference(value2));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(value2);
                }
            }
        }

        /// <summary>
        /// Exposes the raw handle of the Java class to other code in this assembly for JNI calls
        /// that need a jclass. The reference belongs to _members, so callers use it but do not
        /// delete it.
        /// </summary>
        internal static System.IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Hands the shared _members to the Java.Lang.Object base, so base operations resolve
        /// members against this Java class rather than java.lang.Object.
        /// </summary>
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell the base class which Java class and managed type
        /// this binding represents. Both are read from _members, so they stay consistent with
        /// JniPeerMembers.
        /// </summary>
        protected override System.IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wrapping constructor used by the runtime to give an existing Java object a managed peer,
        /// for example when GetObject&lt;MobileTrackerResult&gt; in an n_ callback meets an
        /// instance that has no peer yet. The transfer argument says whether the new peer takes
        /// over the passed reference.
        /// </summary>
        protected MobileTrackerResult(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Maps to Java's no-argument constructor "()V". The base call starts with a zero handle
        /// and DoNotTransfer, so at this point no Java object exists yet.
        /// </summary>
        [Register(".ctor", "()V", "")]
        public unsafe MobileTrackerResult() : base(System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero Handle here means a Java object was already bound before this body ran, as
            // when Java created the instance and the runtime is activating its managed side. The
            // constructor then returns without creating a second one.
            if (Handle != System.IntPtr.Zero)
                return;

            // GetType() is passed so that, for a managed subclass, the runtime can create that
            // subclass's Java type rather than the base class. The returned reference is a local
            // one.
            JniObjectReference peer = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            // SetHandle takes ownership of the local reference and binds it to this instance. It
            // comes before FinishCreateInstance, which operates on this instance's handle.
            SetHandle(peer.Handle, JniHandleOwnership.TransferLocalRef);
            // Completes creation with the same "()V" signature; null means there are no
            // constructor arguments.
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /// <summary>
        /// Named by the string "GetGetASNHandler" in the ASN getter's Register attribute. The
        /// runtime looks it up by that name when registering a managed override, so renaming the
        /// method without updating the attribute breaks the registration.
        /// </summary>
        static System.Delegate GetGetASNHandler()
        {
            // There is no lock: two threads arriving together may each build a delegate, and the
            // later write wins. Both delegates wrap the same n_GetASN, so either one works.
            if (cb_getASN == null)
                cb_getASN = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetASN));
            return cb_getASN;
        }

        /// <summary>
        /// Entry point for Java calls to getASN. jnienv is the calling thread's JNI environment and
        /// native__this the Java object; DoNotTransfer is used because the Java caller still owns
        /// that reference.
        /// </summary>
        static System.IntPtr n_GetASN(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual ASN getter, so a managed override's value is what Java receives.
            // ToLocalJniHandle turns it into a new local reference that becomes the Java return
            // value.
            return JNIEnv.ToLocalJniHandle(self.ASN);
        }

        /// <summary>
        /// Handler for setASN(Integer). It uses the same lazy cache, with a delegate shape taking
        /// one object argument and returning nothing.
        /// </summary>
        static System.Delegate GetSetASN_Ljava_lang_Integer_Handler()
        {
            if (cb_setASN_Ljava_lang_Integer_ == null)
                cb_setASN_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetASN_Ljava_lang_Integer_));
            return cb_setASN_Ljava_lang_Integer_;
        }

        /// <summary>
        /// Entry point for Java calls to setASN. It unwraps both the target and the argument, then
        /// assigns through the virtual property.
        /// </summary>
        static void n_SetASN_Ljava_lang_Integer_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_ASN)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The argument reference belongs to the Java caller's frame, so it is wrapped without
            // taking ownership.
            Integer asn = GetObject<Integer>(native_ASN, JniHandleOwnership.DoNotTransfer);
            self.ASN = asn;
        }

        /// <summary>
        /// ASN maps to the Java method pair getASN/setASN on java.lang.Integer. Both directions
        /// dispatch virtually, so an override in a Java subclass is honored as well.
        /// </summary>
        public virtual unsafe Integer ASN
        {
            // Invokes Java getASN by the key "getASN.()Ljava/lang/Integer;" and wraps the returned
            // local reference, taking ownership of it.
            [Register("getASN", "()Ljava/lang/Integer;", "GetGetASNHandler")]
            get { return GetObject<Integer>(_members.InstanceMethods.InvokeVirtualObjectMethod("getASN.()Ljava/lang/Integer;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setASN", "(Ljava/lang/Integer;)V", "GetSetASN_Ljava_lang_Integer_Handler")]
            set
            {
                // One argument slot, allocated on the stack. It is only read during the call,
                // which is why stackalloc suffices and why the property is marked unsafe.
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                // Passes value's existing handle directly instead of making a new local reference;
                // a null value becomes a zero handle, which Java receives as null.
                args[0] = new JniArgumentValue(value == null ? System.IntPtr.Zero : value.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setASN.(Ljava/lang/Integer;)V", this, args);
                // KeepAlive keeps value reachable until the Java call returns, so the raw handle
                // taken above cannot be released by finalization mid-call. No local reference was
                // created, so unlike the String setters nothing needs deleting.
                System.GC.KeepAlive(value);
            }
        }

        /// <summary>
        /// Handler for getBotStatus, cached in cb_getBotStatus after the first request.
        /// </summary>
        static System.Delegate GetGetBotStatusHandler()
        {
            if (cb_getBotStatus == null)
                cb_getBotStatus = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetBotStatus));
            return cb_getBotStatus;
        }

        /// <summary>
        /// Entry point for Java calls to getBotStatus; it returns whatever the possibly overridden
        /// managed BotStatus getter produces, as a new local reference.
        /// </summary>
        static System.IntPtr n_GetBotStatus(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(self.BotStatus);
        }

        static System.Delegate GetSetBotStatus_Ljava_lang_Boolean_Handler()
        {
            if (cb_setBotStatus_Ljava_lang_Boolean_ == null)
                cb_setBotStatus_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetBotStatus_Ljava_lang_Boolean_));
            return cb_setBotStatus_Ljava_lang_Boolean_;
        }

        /// <summary>
        /// Entry point for Java calls to setBotStatus; a Java null argument arrives here as a zero
        /// handle before the assignment.
        /// </summary>
        static void n_SetBotStatus_Ljava_lang_Boolean_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_botStatus)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Boolean botStatus = GetObject<Boolean>(native_botStatus, JniHandleOwnership.DoNotTransfer);
            self.BotStatus = botStatus;
        }

        /// <summary>
        /// BotStatus maps to getBotStatus/setBotStatus on java.lang.Boolean, a three-state boxed
        /// value.
        /// </summary>
        public virtual unsafe Boolean BotStatus
        {
            [Register("getBotStatus", "()Ljava/lang/Boolean;", "GetGetBotStatusHandler")]
            get { return GetObject<Boolean>(_members.InstanceMethods.InvokeVirtualObjectMethod("getBotStatus.()Ljava/lang/Boolean;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setBotStatus", "(Ljava/lang/Boolean;)V", "GetSetBotStatus_Ljava_lang_Boolean_Handler")]
            set
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                // The wrapper's handle is borrowed for the call, not copied into a new reference.
                args[0] = new JniArgumentValue(value == null ? System.IntPtr.Zero : value.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setBotStatus.(Ljava/lang/Boolean;)V", this, args);
                System.GC.KeepAlive(value);
            }
        }

        /// <summary>
        /// Handler for getCity, the first String-typed accessor. Its delegate shape is the same as
        /// for object getters, because a Java String is also returned as an object reference.
        /// </summary>
        static System.Delegate GetGetCityHandler()
        {
            if (cb_getCity == null)
                cb_getCity = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetCity));
            return cb_getCity;
        }

        /// <summary>
        /// Entry point for Java calls to getCity.
        /// </summary>
        static System.IntPtr n_GetCity(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The managed string has no Java peer, so NewString builds a new Java String; the
            // returned local reference becomes the result Java receives.
            return JNIEnv.NewString(self.City);
        }

        static System.Delegate GetSetCity_Ljava_lang_String_Handler()
        {
            if (cb_setCity_Ljava_lang_String_ == null)
                cb_setCity_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetCity_Ljava_lang_String_));
            return cb_setCity_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point for Java calls to setCity.
        /// </summary>
        static void n_SetCity_Ljava_lang_String_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_city)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Converts the caller's String without taking ownership; the reference stays the Java
            // frame's to release.
            string city = JNIEnv.GetString(native_city, JniHandleOwnership.DoNotTransfer);
            self.City = city;
        }

        /// <summary>
        /// City maps to getCity/setCity. The String accessors differ from the boxed ones only in
        /// how values cross JNI: text is copied rather than passed as a handle.
        /// </summary>
        public virtual unsafe string City
        {
            // Invokes Java getCity and converts the result; TransferLocalRef lets GetString
            // release the returned reference once it has been read.
            [Register("getCity", "()Ljava/lang/String;", "GetGetCityHandler")]
            get { return JNIEnv.GetString(_members.InstanceMethods.InvokeVirtualObjectMethod("getCity.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setCity", "(Ljava/lang/String;)V", "GetSetCity_Ljava_lang_String_Handler")]
            set
            {
                // A new Java String is created for each set, and it is owned here until the
                // finally block.
                System.IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_value);
                    // Java setCity receives the String and may keep it; its own reference outlives
                    // the local one deleted below.
                    _members.InstanceMethods.InvokeVirtualVoidMethod("setCity.(Ljava/lang/String;)V", this, args);
                }
                finally
                {
                    // Runs whether or not setCity throws, so a Java exception surfacing here does
                    // not leave the local reference behind.
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Handler for getConnectionType, built on first use and reused afterwards.
        /// </summary>
        static System.Delegate GetGetConnectionTypeHandler()
        {
            if (cb_getConnectionType == null)
                cb_getConnectionType = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetConnectionType));
            return cb_getConnectionType;
        }

        /// <summary>
        /// Entry point for Java calls to getConnectionType; it forwards to the virtual managed
        /// getter and returns a new Java String.
        /// </summary>
        static System.IntPtr n_GetConnectionType(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(self.ConnectionType);
        }

        static System.Delegate GetSetConnectionType_Ljava_lang_String_Handler()
        {
            if (cb_setConnectionType_Ljava_lang_String_ == null)
                cb_setConnectionType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetConnectionType_Ljava_lang_String_));
            return cb_setConnectionType_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point for Java calls to setConnectionType; it converts the argument to a managed
        /// string and assigns it.
        /// </summary>
        static void n_SetConnectionType_Ljava_lang_String_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_connectionType)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string connectionType = JNIEnv.GetString(native_connectionType, JniHandleOwnership.DoNotTransfer);
            self.ConnectionType = connectionType;
        }

        /// <summary>
        /// ConnectionType maps to getConnectionType/setConnectionType, with the same String
        /// marshaling as City.
        /// </summary>
        public virtual unsafe string ConnectionType
        {
            [Register("getConnectionType", "()Ljava/lang/String;", "GetGetConnectionTypeHandler")]
            get { return JNIEnv.GetString(_members.InstanceMethods.InvokeVirtualObjectMethod("getConnectionType.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setConnectionType", "(Ljava/lang/String;)V", "GetSetConnectionType_Ljava_lang_String_Handler")]
            set
            {
                // A local reference that is released in the finally block below.
                System.IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("setConnectionType.(Ljava/lang/String;)V", this, args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Handler for getCountryCode, named in the getter's Register attribute.
        /// </summary>
        static System.Delegate GetGetCountryCodeHandler()
        {
            if (cb_getCountryCode == null)
                cb_getCountryCode = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetCountryCode));
            return cb_getCountryCode;
        }

        /// <summary>
        /// Entry point for Java calls to getCountryCode.
        /// </summary>
        static System.IntPtr n_GetCountryCode(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(self.CountryCode);
        }

        static System.Delegate GetSetCountryCode_Ljava_lang_String_Handler()
        {
            if (cb_setCountryCode_Ljava_lang_String_ == null)
                cb_setCountryCode_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetCountryCode_Ljava_lang_String_));
            return cb_setCountryCode_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point for Java calls to setCountryCode; the Java argument is borrowed, not owned.
        /// </summary>
        static void n_SetCountryCode_Ljava_lang_String_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_countryCode)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string countryCode = JNIEnv.GetString(native_countryCode, JniHandleOwnership.DoNotTransfer);
            self.CountryCode = countryCode;
        }

        /// <summary>
        /// CountryCode maps to getCountryCode/setCountryCode on java.lang.String.
        /// </summary>
        public virtual unsafe string CountryCode
        {
            [Register("getCountryCode", "()Ljava/lang/String;", "GetGetCountryCodeHandler")]
            get { return JNIEnv.GetString(_members.InstanceMethods.InvokeVirtualObjectMethod("getCountryCode.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setCountryCode", "(Ljava/lang/String;)V", "GetSetCountryCode_Ljava_lang_String_Handler")]
            set
            {
                System.IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("setCountryCode.(Ljava/lang/String;)V", this, args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Handler for getDeviceEmulated, cached in cb_getDeviceEmulated.
        /// </summary>
        static System.Delegate GetGetDeviceEmulatedHandler()
        {
            if (cb_getDeviceEmulated == null)
                cb_getDeviceEmulated = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetDeviceEmulated));
            return cb_getDeviceEmulated;
        }

        /// <summary>
        /// Entry point for Java calls to getDeviceEmulated; it returns the managed getter's Boolean
        /// as a new local reference.
        /// </summary>
        static System.IntPtr n_GetDeviceEmulated(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(self.DeviceEmulated);
        }

        static System.Delegate GetSetDeviceEmulated_Ljava_lang_Boolean_Handler()
        {
            if (cb_setDeviceEmulated_Ljava_lang_Boolean_ == null)
                cb_setDeviceEmulated_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetDeviceEmulated_Ljava_lang_Boolean_));
            return cb_setDeviceEmulated_Ljava_lang_Boolean_;
        }

        /// <summary>
        /// Entry point for Java calls to setDeviceEmulated.
        /// </summary>
        static void n_SetDeviceEmulated_Ljava_lang_Boolean_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_deviceEmulated)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Boolean deviceEmulated = GetObject<Boolean>(native_deviceEmulated, JniHandleOwnership.DoNotTransfer);
            self.DeviceEmulated = deviceEmulated;
        }

        /// <summary>
        /// DeviceEmulated maps to getDeviceEmulated/setDeviceEmulated on java.lang.Boolean.
        /// </summary>
        public virtual unsafe Boolean DeviceEmulated
        {
            [Register("getDeviceEmulated", "()Ljava/lang/Boolean;", "GetGetDeviceEmulatedHandler")]
            get { return GetObject<Boolean>(_members.InstanceMethods.InvokeVirtualObjectMethod("getDeviceEmulated.()Ljava/lang/Boolean;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setDeviceEmulated", "(Ljava/lang/Boolean;)V", "GetSetDeviceEmulated_Ljava_lang_Boolean_Handler")]
            set
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(value == null ? System.IntPtr.Zero : value.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setDeviceEmulated.(Ljava/lang/Boolean;)V", this, args);
                // Keeps the Boolean wrapper reachable through the JNI call that uses its handle.
                System.GC.KeepAlive(value);
            }
        }

        /// <summary>
        /// Handler for getDeviceID.
        /// </summary>
        static System.Delegate GetGetDeviceIDHandler()
        {
            if (cb_getDeviceID == null)
                cb_getDeviceID = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetDeviceID));
            return cb_getDeviceID;
        }

        /// <summary>
        /// Entry point for Java calls to getDeviceID.
        /// </summary>
        static System.IntPtr n_GetDeviceID(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(self.DeviceID);
        }

        static System.Delegate GetSetDeviceID_Ljava_lang_String_Handler()
        {
            if (cb_setDeviceID_Ljava_lang_String_ == null)
                cb_setDeviceID_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetDeviceID_Ljava_lang_String_));
            return cb_setDeviceID_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point for Java calls to setDeviceID; it converts the Java String and assigns it
        /// through the virtual setter.
        /// </summary>
        static void n_SetDeviceID_Ljava_lang_String_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_deviceID)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string deviceID = JNIEnv.GetString(native_deviceID, JniHandleOwnership.DoNotTransfer);
            self.DeviceID = deviceID;
        }

        /// <summary>
        /// DeviceID maps to getDeviceID/setDeviceID. The key strings keep the Java capitalisation
        /// "ID", which JNI matches exactly.
        /// </summary>
        public virtual unsafe string DeviceID
        {
            [Register("getDeviceID", "()Ljava/lang/String;", "GetGetDeviceIDHandler")]
            get { return JNIEnv.GetString(_members.InstanceMethods.InvokeVirtualObjectMethod("getDeviceID.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setDeviceID", "(Ljava/lang/String;)V", "GetSetDeviceID_Ljava_lang_String_Handler")]
            set
            {
                System.IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("setDeviceID.(Ljava/lang/String;)V", this, args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Handler for getDeviceSuspicious.
        /// </summary>
        static System.Delegate GetGetDeviceSuspiciousHandler()
        {
            if (cb_getDeviceSuspicious == null)
                cb_getDeviceSuspicious = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetDeviceSuspicious));
            return cb_getDeviceSuspicious;
        }

        /// <summary>
        /// Entry point for Java calls to getDeviceSuspicious.
        /// </summary>
        static System.IntPtr n_GetDeviceSuspicious(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(self.DeviceSuspicious);
        }

        static System.Delegate GetSetDeviceSuspicious_Ljava_lang_Boolean_Handler()
        {
            if (cb_setDeviceSuspicious_Ljava_lang_Boolean_ == null)
                cb_setDeviceSuspicious_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetDeviceSuspicious_Ljava_lang_Boolean_));
            return cb_setDeviceSuspicious_Ljava_lang_Boolean_;
        }

        /// <summary>
        /// Entry point for Java calls to setDeviceSuspicious; the argument is wrapped with
        /// DoNotTransfer.
        /// </summary>
        static void n_SetDeviceSuspicious_Ljava_lang_Boolean_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_deviceSuspicious)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Boolean deviceSuspicious = GetObject<Boolean>(native_deviceSuspicious, JniHandleOwnership.DoNotTransfer);
            self.DeviceSuspicious = deviceSuspicious;
        }

        /// <summary>
        /// DeviceSuspicious maps to getDeviceSuspicious/setDeviceSuspicious on java.lang.Boolean.
        /// </summary>
        public virtual unsafe Boolean DeviceSuspicious
        {
            [Register("getDeviceSuspicious", "()Ljava/lang/Boolean;", "GetGetDeviceSuspiciousHandler")]
            get { return GetObject<Boolean>(_members.InstanceMethods.InvokeVirtualObjectMethod("getDeviceSuspicious.()Ljava/lang/Boolean;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setDeviceSuspicious", "(Ljava/lang/Boolean;)V", "GetSetDeviceSuspicious_Ljava_lang_Boolean_Handler")]
            set
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(value == null ? System.IntPtr.Zero : value.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setDeviceSuspicious.(Ljava/lang/Boolean;)V", this, args);
                System.GC.KeepAlive(value);
            }
        }

        /// <summary>
        /// Handler for getFraudScore, the first Float-typed accessor.
        /// </summary>
        static System.Delegate GetGetFraudScoreHandler()
        {
            if (cb_getFraudScore == null)
                cb_getFraudScore = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetFraudScore));
            return cb_getFraudScore;
        }

        /// <summary>
        /// Entry point for Java calls to getFraudScore; it returns the managed Float's Java object
        /// as a new local reference.
        /// </summary>
        static System.IntPtr n_GetFraudScore(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(self.FraudScore);
        }

        static System.Delegate GetSetFraudScore_Ljava_lang_Float_Handler()
        {
            if (cb_setFraudScore_Ljava_lang_Float_ == null)
                cb_setFraudScore_Ljava_lang_Float_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetFraudScore_Ljava_lang_Float_));
            return cb_setFraudScore_Ljava_lang_Float_;
        }

        /// <summary>
        /// Entry point for Java calls to setFraudScore.
        /// </summary>
        static void n_SetFraudScore_Ljava_lang_Float_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_fraudScore)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Float fraudScore = GetObject<Float>(native_fraudScore, JniHandleOwnership.DoNotTransfer);
            self.FraudScore = fraudScore;
        }

        /// <summary>
        /// FraudScore maps to getFraudScore/setFraudScore on java.lang.Float, a boxed type, so the
        /// value can also be Java null.
        /// </summary>
        public virtual unsafe Float FraudScore
        {
            // The descriptor ()Ljava/lang/Float; must match the Java method's return type exactly;
            // a primitive float return would need a different key.
            [Register("getFraudScore", "()Ljava/lang/Float;", "GetGetFraudScoreHandler")]
            get { return GetObject<Float>(_members.InstanceMethods.InvokeVirtualObjectMethod("getFraudScore.()Ljava/lang/Float;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setFraudScore", "(Ljava/lang/Float;)V", "GetSetFraudScore_Ljava_lang_Float_Handler")]
            set
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(value == null ? System.IntPtr.Zero : value.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setFraudScore.(Ljava/lang/Float;)V", this, args);
                System.GC.KeepAlive(value);
            }
        }

        /// <summary>
        /// Handler for getHost.
        /// </summary>
        static System.Delegate GetGetHostHandler()
        {
            if (cb_getHost == null)
                cb_getHost = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetHost));
            return cb_getHost;
        }

        /// <summary>
        /// Entry point for Java calls to getHost.
        /// </summary>
        static System.IntPtr n_GetHost(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(self.Host);
        }

        static System.Delegate GetSetHost_Ljava_lang_String_Handler()
        {
            if (cb_setHost_Ljava_lang_String_ == null)
                cb_setHost_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetHost_Ljava_lang_String_));
            return cb_setHost_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point for Java calls to setHost.
        /// </summary>
        static void n_SetHost_Ljava_lang_String_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_host)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string host = JNIEnv.GetString(native_host, JniHandleOwnership.DoNotTransfer);
            self.Host = host;
        }

        /// <summary>
        /// Host maps to getHost/setHost on java.lang.String.
        /// </summary>
        public virtual unsafe string Host
        {
            [Register("getHost", "()Ljava/lang/String;", "GetGetHostHandler")]
            get { return JNIEnv.GetString(_members.InstanceMethods.InvokeVirtualObjectMethod("getHost.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setHost", "(Ljava/lang/String;)V", "GetSetHost_Ljava_lang_String_Handler")]
            set
            {
                System.IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("setHost.(Ljava/lang/String;)V", this, args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Handler for getISP.
        /// </summary>
        static System.Delegate GetGetISPHandler()
        {
            if (cb_getISP == null)
                cb_getISP = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetISP));
            return cb_getISP;
        }

        /// <summary>
        /// Entry point for Java calls to getISP.
        /// </summary>
        static System.IntPtr n_GetISP(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(self.ISP);
        }

        static System.Delegate GetSetISP_Ljava_lang_String_Handler()
        {
            if (cb_setISP_Ljava_lang_String_ == null)
                cb_setISP_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetISP_Ljava_lang_String_));
            return cb_setISP_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point for Java calls to setISP; the parameter name native_ISP follows the Java
        /// spelling.
        /// </summary>
        static void n_SetISP_Ljava_lang_String_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_ISP)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string isp = JNIEnv.GetString(native_ISP, JniHandleOwnership.DoNotTransfer);
            self.ISP = isp;
        }

        /// <summary>
        /// ISP maps to getISP/setISP on java.lang.String.
        /// </summary>
        public virtual unsafe string ISP
        {
            [Register("getISP", "()Ljava/lang/String;", "GetGetISPHandler")]
            get { return JNIEnv.GetString(_members.InstanceMethods.InvokeVirtualObjectMethod("getISP.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setISP", "(Ljava/lang/String;)V", "GetSetISP_Ljava_lang_String_Handler")]
            set
            {
                System.IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("setISP.(Ljava/lang/String;)V", this, args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Handler for getIsCrawler. The Java names keep the Is prefix on both methods,
        /// getIsCrawler and setIsCrawler.
        /// </summary>
        static System.Delegate GetGetIsCrawlerHandler()
        {
            if (cb_getIsCrawler == null)
                cb_getIsCrawler = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetIsCrawler));
            return cb_getIsCrawler;
        }

        /// <summary>
        /// Entry point for Java calls to getIsCrawler.
        /// </summary>
        static System.IntPtr n_GetIsCrawler(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(self.IsCrawler);
        }

        static System.Delegate GetSetIsCrawler_Ljava_lang_Boolean_Handler()
        {
            if (cb_setIsCrawler_Ljava_lang_Boolean_ == null)
                cb_setIsCrawler_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetIsCrawler_Ljava_lang_Boolean_));
            return cb_setIsCrawler_Ljava_lang_Boolean_;
        }

        /// <summary>
        /// Entry point for Java calls to setIsCrawler.
        /// </summary>
        static void n_SetIsCrawler_Ljava_lang_Boolean_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_crawler)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Boolean crawler = GetObject<Boolean>(native_crawler, JniHandleOwnership.DoNotTransfer);
            self.IsCrawler = crawler;
        }

        /// <summary>
        /// IsCrawler maps to getIsCrawler/setIsCrawler on java.lang.Boolean.
        /// </summary>
        public virtual unsafe Boolean IsCrawler
        {
            [Register("getIsCrawler", "()Ljava/lang/Boolean;", "GetGetIsCrawlerHandler")]
            get { return GetObject<Boolean>(_members.InstanceMethods.InvokeVirtualObjectMethod("getIsCrawler.()Ljava/lang/Boolean;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setIsCrawler", "(Ljava/lang/Boolean;)V", "GetSetIsCrawler_Ljava_lang_Boolean_Handler")]
            set
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(value == null ? System.IntPtr.Zero : value.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setIsCrawler.(Ljava/lang/Boolean;)V", this, args);
                System.GC.KeepAlive(value);
            }
        }

        /// <summary>
        /// Handler for getIsProxy.
        /// </summary>
        static System.Delegate GetGetIsProxyHandler()
        {
            if (cb_getIsProxy == null)
                cb_getIsProxy = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetIsProxy));
            return cb_getIsProxy;
        }

        /// <summary>
        /// Entry point for Java calls to getIsProxy.
        /// </summary>
        static System.IntPtr n_GetIsProxy(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(self.IsProxy);
        }

        static System.Delegate GetSetIsProxy_Ljava_lang_Boolean_Handler()
        {
            if (cb_setIsProxy_Ljava_lang_Boolean_ == null)
                cb_setIsProxy_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetIsProxy_Ljava_lang_Boolean_));
            return cb_setIsProxy_Ljava_lang_Boolean_;
        }

        /// <summary>
        /// Entry point for Java calls to setIsProxy.
        /// </summary>
        static void n_SetIsProxy_Ljava_lang_Boolean_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_proxy)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Boolean proxy = GetObject<Boolean>(native_proxy, JniHandleOwnership.DoNotTransfer);
            self.IsProxy = proxy;
        }

        /// <summary>
        /// IsProxy maps to getIsProxy/setIsProxy on java.lang.Boolean.
        /// </summary>
        public virtual unsafe Boolean IsProxy
        {
            [Register("getIsProxy", "()Ljava/lang/Boolean;", "GetGetIsProxyHandler")]
            get { return GetObject<Boolean>(_members.InstanceMethods.InvokeVirtualObjectMethod("getIsProxy.()Ljava/lang/Boolean;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setIsProxy", "(Ljava/lang/Boolean;)V", "GetSetIsProxy_Ljava_lang_Boolean_Handler")]
            set
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(value == null ? System.IntPtr.Zero : value.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setIsProxy.(Ljava/lang/Boolean;)V", this, args);
                System.GC.KeepAlive(value);
            }
        }

        /// <summary>
        /// Handler for getIsTOR.
        /// </summary>
        static System.Delegate GetGetIsTORHandler()
        {
            if (cb_getIsTOR == null)
                cb_getIsTOR = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetIsTOR));
            return cb_getIsTOR;
        }

        /// <summary>
        /// Entry point for Java calls to getIsTOR.
        /// </summary>
        static System.IntPtr n_GetIsTOR(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(self.IsTOR);
        }

        static System.Delegate GetSetIsTOR_Ljava_lang_Boolean_Handler()
        {
            if (cb_setIsTOR_Ljava_lang_Boolean_ == null)
                cb_setIsTOR_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetIsTOR_Ljava_lang_Boolean_));
            return cb_setIsTOR_Ljava_lang_Boolean_;
        }

        /// <summary>
        /// Entry point for Java calls to setIsTOR.
        /// </summary>
        static void n_SetIsTOR_Ljava_lang_Boolean_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_TOR)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Boolean tor = GetObject<Boolean>(native_TOR, JniHandleOwnership.DoNotTransfer);
            self.IsTOR = tor;
        }

        /// <summary>
        /// IsTOR maps to getIsTOR/setIsTOR; the key must keep the uppercase "TOR" that the Java
        /// method uses.
        /// </summary>
        public virtual unsafe Boolean IsTOR
        {
            [Register("getIsTOR", "()Ljava/lang/Boolean;", "GetGetIsTORHandler")]
            get { return GetObject<Boolean>(_members.InstanceMethods.InvokeVirtualObjectMethod("getIsTOR.()Ljava/lang/Boolean;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setIsTOR", "(Ljava/lang/Boolean;)V", "GetSetIsTOR_Ljava_lang_Boolean_Handler")]
            set
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(value == null ? System.IntPtr.Zero : value.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setIsTOR.(Ljava/lang/Boolean;)V", this, args);
                System.GC.KeepAlive(value);
            }
        }

        /// <summary>
        /// Handler for getIsVPN.
        /// </summary>
        static System.Delegate GetGetIsVPNHandler()
        {
            if (cb_getIsVPN == null)
                cb_getIsVPN = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetIsVPN));
            return cb_getIsVPN;
        }

        /// <summary>
        /// Entry point for Java calls to getIsVPN.
        /// </summary>
        static System.IntPtr n_GetIsVPN(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(self.IsVPN);
        }

        static System.Delegate GetSetIsVPN_Ljava_lang_Boolean_Handler()
        {
            if (cb_setIsVPN_Ljava_lang_Boolean_ == null)
                cb_setIsVPN_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetIsVPN_Ljava_lang_Boolean_));
            return cb_setIsVPN_Ljava_lang_Boolean_;
        }

        /// <summary>
        /// Entry point for Java calls to setIsVPN.
        /// </summary>
        static void n_SetIsVPN_Ljava_lang_Boolean_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_VPN)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Boolean vpn = GetObject<Boolean>(native_VPN, JniHandleOwnership.DoNotTransfer);
            self.IsVPN = vpn;
        }

        /// <summary>
        /// IsVPN maps to getIsVPN/setIsVPN on java.lang.Boolean.
        /// </summary>
        public virtual unsafe Boolean IsVPN
        {
            [Register("getIsVPN", "()Ljava/lang/Boolean;", "GetGetIsVPNHandler")]
            get { return GetObject<Boolean>(_members.InstanceMethods.InvokeVirtualObjectMethod("getIsVPN.()Ljava/lang/Boolean;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setIsVPN", "(Ljava/lang/Boolean;)V", "GetSetIsVPN_Ljava_lang_Boolean_Handler")]
            set
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(value == null ? System.IntPtr.Zero : value.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setIsVPN.(Ljava/lang/Boolean;)V", this, args);
                System.GC.KeepAlive(value);
            }
        }

        /// <summary>
        /// Handler for getLatitude.
        /// </summary>
        static System.Delegate GetGetLatitudeHandler()
        {
            if (cb_getLatitude == null)
                cb_getLatitude = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetLatitude));
            return cb_getLatitude;
        }

        /// <summary>
        /// Entry point for Java calls to getLatitude.
        /// </summary>
        static System.IntPtr n_GetLatitude(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(self.Latitude);
        }

        static System.Delegate GetSetLatitude_Ljava_lang_Float_Handler()
        {
            if (cb_setLatitude_Ljava_lang_Float_ == null)
                cb_setLatitude_Ljava_lang_Float_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetLatitude_Ljava_lang_Float_));
            return cb_setLatitude_Ljava_lang_Float_;
        }

        /// <summary>
        /// Entry point for Java calls to setLatitude.
        /// </summary>
        static void n_SetLatitude_Ljava_lang_Float_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_latitude)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Float latitude = GetObject<Float>(native_latitude, JniHandleOwnership.DoNotTransfer);
            self.Latitude = latitude;
        }

        /// <summary>
        /// Latitude maps to getLatitude/setLatitude on java.lang.Float. It shares its type with
        /// Longitude, so a swapped key string would not be caught by any type check.
        /// </summary>
        public virtual unsafe Float Latitude
        {
            [Register("getLatitude", "()Ljava/lang/Float;", "GetGetLatitudeHandler")]
            get { return GetObject<Float>(_members.InstanceMethods.InvokeVirtualObjectMethod("getLatitude.()Ljava/lang/Float;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setLatitude", "(Ljava/lang/Float;)V", "GetSetLatitude_Ljava_lang_Float_Handler")]
            set
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(value == null ? System.IntPtr.Zero : value.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setLatitude.(Ljava/lang/Float;)V", this, args);
                System.GC.KeepAlive(value);
            }
        }

        /// <summary>
        /// Handler for getLongitude.
        /// </summary>
        static System.Delegate GetGetLongitudeHandler()
        {
            if (cb_getLongitude == null)
                cb_getLongitude = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetLongitude));
            return cb_getLongitude;
        }

        /// <summary>
        /// Entry point for Java calls to getLongitude.
        /// </summary>
        static System.IntPtr n_GetLongitude(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(self.Longitude);
        }

        static System.Delegate GetSetLongitude_Ljava_lang_Float_Handler()
        {
            if (cb_setLongitude_Ljava_lang_Float_ == null)
                cb_setLongitude_Ljava_lang_Float_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetLongitude_Ljava_lang_Float_));
            return cb_setLongitude_Ljava_lang_Float_;
        }

        /// <summary>
        /// Entry point for Java calls to setLongitude.
        /// </summary>
        static void n_SetLongitude_Ljava_lang_Float_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_longitude)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Float longitude = GetObject<Float>(native_longitude, JniHandleOwnership.DoNotTransfer);
            self.Longitude = longitude;
        }

        /// <summary>
        /// Longitude maps to getLongitude/setLongitude on java.lang.Float.
        /// </summary>
        public virtual unsafe Float Longitude
        {
            [Register("getLongitude", "()Ljava/lang/Float;", "GetGetLongitudeHandler")]
            get { return GetObject<Float>(_members.InstanceMethods.InvokeVirtualObjectMethod("getLongitude.()Ljava/lang/Float;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setLongitude", "(Ljava/lang/Float;)V", "GetSetLongitude_Ljava_lang_Float_Handler")]
            set
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(value == null ? System.IntPtr.Zero : value.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setLongitude.(Ljava/lang/Float;)V", this, args);
                System.GC.KeepAlive(value);
            }
        }

        /// <summary>
        /// Handler for getMessage.
        /// </summary>
        static System.Delegate GetGetMessageHandler()
        {
            if (cb_getMessage == null)
                cb_getMessage = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetMessage));
            return cb_getMessage;
        }

        /// <summary>
        /// Entry point for Java calls to getMessage.
        /// </summary>
        static System.IntPtr n_GetMessage(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(self.Message);
        }

        static System.Delegate GetSetMessage_Ljava_lang_String_Handler()
        {
            if (cb_setMessage_Ljava_lang_String_ == null)
                cb_setMessage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetMessage_Ljava_lang_String_));
            return cb_setMessage_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point for Java calls to setMessage.
        /// </summary>
        static void n_SetMessage_Ljava_lang_String_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_message)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string message = JNIEnv.GetString(native_message, JniHandleOwnership.DoNotTransfer);
            self.Message = message;
        }

        /// <summary>
        /// Message maps to getMessage/setMessage on java.lang.String.
        /// </summary>
        public virtual unsafe string Message
        {
            [Register("getMessage", "()Ljava/lang/String;", "GetGetMessageHandler")]
            get { return JNIEnv.GetString(_members.InstanceMethods.InvokeVirtualObjectMethod("getMessage.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setMessage", "(Ljava/lang/String;)V", "GetSetMessage_Ljava_lang_String_Handler")]
            set
            {
                System.IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("setMessage.(Ljava/lang/String;)V", this, args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Handler for getOrganization.
        /// </summary>
        static System.Delegate GetGetOrganizationHandler()
        {
            if (cb_getOrganization == null)
                cb_getOrganization = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetOrganization));
            return cb_getOrganization;
        }

        /// <summary>
        /// Entry point for Java calls to getOrganization.
        /// </summary>
        static System.IntPtr n_GetOrganization(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(self.Organization);
        }

        static System.Delegate GetSetOrganization_Ljava_lang_String_Handler()
        {
            if (cb_setOrganization_Ljava_lang_String_ == null)
                cb_setOrganization_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetOrganization_Ljava_lang_String_));
            return cb_setOrganization_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point for Java calls to setOrganization.
        /// </summary>
        static void n_SetOrganization_Ljava_lang_String_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_organization)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string organization = JNIEnv.GetString(native_organization, JniHandleOwnership.DoNotTransfer);
            self.Organization = organization;
        }

        /// <summary>
        /// Organization maps to getOrganization/setOrganization on java.lang.String.
        /// </summary>
        public virtual unsafe string Organization
        {
            [Register("getOrganization", "()Ljava/lang/String;", "GetGetOrganizationHandler")]
            get { return JNIEnv.GetString(_members.InstanceMethods.InvokeVirtualObjectMethod("getOrganization.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setOrganization", "(Ljava/lang/String;)V", "GetSetOrganization_Ljava_lang_String_Handler")]
            set
            {
                System.IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("setOrganization.(Ljava/lang/String;)V", this, args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Handler for getRaw.
        /// </summary>
        static System.Delegate GetGetRawHandler()
        {
            if (cb_getRaw == null)
                cb_getRaw = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetRaw));
            return cb_getRaw;
        }

        /// <summary>
        /// Entry point for Java calls to getRaw. The whole managed string is copied into a new Java
        /// String on each call, so the cost grows with the length of the text.
        /// </summary>
        static System.IntPtr n_GetRaw(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(self.Raw);
        }

        static System.Delegate GetSetRaw_Ljava_lang_String_Handler()
        {
            if (cb_setRaw_Ljava_lang_String_ == null)
                cb_setRaw_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetRaw_Ljava_lang_String_));
            return cb_setRaw_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point for Java calls to setRaw.
        /// </summary>
        static void n_SetRaw_Ljava_lang_String_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_raw)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string raw = JNIEnv.GetString(native_raw, JniHandleOwnership.DoNotTransfer);
            self.Raw = raw;
        }

        /// <summary>
        /// Raw maps to getRaw/setRaw on java.lang.String. Every get and every set copies the full
        /// text across JNI.
        /// </summary>
        public virtual unsafe string Raw
        {
            [Register("getRaw", "()Ljava/lang/String;", "GetGetRawHandler")]
            get { return JNIEnv.GetString(_members.InstanceMethods.InvokeVirtualObjectMethod("getRaw.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setRaw", "(Ljava/lang/String;)V", "GetSetRaw_Ljava_lang_String_Handler")]
            set
            {
                System.IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("setRaw.(Ljava/lang/String;)V", this, args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Handler for getRecentAbuse.
        /// </summary>
        static System.Delegate GetGetRecentAbuseHandler()
        {
            if (cb_getRecentAbuse == null)
                cb_getRecentAbuse = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetRecentAbuse));
            return cb_getRecentAbuse;
        }

        /// <summary>
        /// Entry point for Java calls to getRecentAbuse.
        /// </summary>
        static System.IntPtr n_GetRecentAbuse(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(self.RecentAbuse);
        }

        static System.Delegate GetSetRecentAbuse_Ljava_lang_Boolean_Handler()
        {
            if (cb_setRecentAbuse_Ljava_lang_Boolean_ == null)
                cb_setRecentAbuse_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetRecentAbuse_Ljava_lang_Boolean_));
            return cb_setRecentAbuse_Ljava_lang_Boolean_;
        }

        /// <summary>
        /// Entry point for Java calls to setRecentAbuse.
        /// </summary>
        static void n_SetRecentAbuse_Ljava_lang_Boolean_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_recentAbuse)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Boolean recentAbuse = GetObject<Boolean>(native_recentAbuse, JniHandleOwnership.DoNotTransfer);
            self.RecentAbuse = recentAbuse;
        }

        /// <summary>
        /// RecentAbuse maps to getRecentAbuse/setRecentAbuse on java.lang.Boolean.
        /// </summary>
        public virtual unsafe Boolean RecentAbuse
        {
            [Register("getRecentAbuse", "()Ljava/lang/Boolean;", "GetGetRecentAbuseHandler")]
            get { return GetObject<Boolean>(_members.InstanceMethods.InvokeVirtualObjectMethod("getRecentAbuse.()Ljava/lang/Boolean;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setRecentAbuse", "(Ljava/lang/Boolean;)V", "GetSetRecentAbuse_Ljava_lang_Boolean_Handler")]
            set
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(value == null ? System.IntPtr.Zero : value.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setRecentAbuse.(Ljava/lang/Boolean;)V", this, args);
                System.GC.KeepAlive(value);
            }
        }

        /// <summary>
        /// Handler for getRegion.
        /// </summary>
        static System.Delegate GetGetRegionHandler()
        {
            if (cb_getRegion == null)
                cb_getRegion = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetRegion));
            return cb_getRegion;
        }

        /// <summary>
        /// Entry point for Java calls to getRegion.
        /// </summary>
        static System.IntPtr n_GetRegion(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(self.Region);
        }

        static System.Delegate GetSetRegion_Ljava_lang_String_Handler()
        {
            if (cb_setRegion_Ljava_lang_String_ == null)
                cb_setRegion_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetRegion_Ljava_lang_String_));
            return cb_setRegion_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point for Java calls to setRegion.
        /// </summary>
        static void n_SetRegion_Ljava_lang_String_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_region)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string region = JNIEnv.GetString(native_region, JniHandleOwnership.DoNotTransfer);
            self.Region = region;
        }

        /// <summary>
        /// Region maps to getRegion/setRegion on java.lang.String.
        /// </summary>
        public virtual unsafe string Region
        {
            [Register("getRegion", "()Ljava/lang/String;", "GetGetRegionHandler")]
            get { return JNIEnv.GetString(_members.InstanceMethods.InvokeVirtualObjectMethod("getRegion.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setRegion", "(Ljava/lang/String;)V", "GetSetRegion_Ljava_lang_String_Handler")]
            set
            {
                System.IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("setRegion.(Ljava/lang/String;)V", this, args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Handler for getRequestID.
        /// </summary>
        static System.Delegate GetGetRequestIDHandler()
        {
            if (cb_getRequestID == null)
                cb_getRequestID = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetRequestID));
            return cb_getRequestID;
        }

        /// <summary>
        /// Entry point for Java calls to getRequestID.
        /// </summary>
        static System.IntPtr n_GetRequestID(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(self.RequestID);
        }

        static System.Delegate GetSetRequestID_Ljava_lang_String_Handler()
        {
            if (cb_setRequestID_Ljava_lang_String_ == null)
                cb_setRequestID_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetRequestID_Ljava_lang_String_));
            return cb_setRequestID_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point for Java calls to setRequestID.
        /// </summary>
        static void n_SetRequestID_Ljava_lang_String_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_requestID)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string requestID = JNIEnv.GetString(native_requestID, JniHandleOwnership.DoNotTransfer);
            self.RequestID = requestID;
        }

        /// <summary>
        /// RequestID maps to getRequestID/setRequestID on java.lang.String.
        /// </summary>
        public virtual unsafe string RequestID
        {
            [Register("getRequestID", "()Ljava/lang/String;", "GetGetRequestIDHandler")]
            get { return JNIEnv.GetString(_members.InstanceMethods.InvokeVirtualObjectMethod("getRequestID.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setRequestID", "(Ljava/lang/String;)V", "GetSetRequestID_Ljava_lang_String_Handler")]
            set
            {
                System.IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("setRequestID.(Ljava/lang/String;)V", this, args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Handler for getRevision.
        /// </summary>
        static System.Delegate GetGetRevisionHandler()
        {
            if (cb_getRevision == null)
                cb_getRevision = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetRevision));
            return cb_getRevision;
        }

        /// <summary>
        /// Entry point for Java calls to getRevision.
        /// </summary>
        static System.IntPtr n_GetRevision(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(self.Revision);
        }

        static System.Delegate GetSetRevision_Ljava_lang_Integer_Handler()
        {
            if (cb_setRevision_Ljava_lang_Integer_ == null)
                cb_setRevision_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetRevision_Ljava_lang_Integer_));
            return cb_setRevision_Ljava_lang_Integer_;
        }

        /// <summary>
        /// Entry point for Java calls to setRevision.
        /// </summary>
        static void n_SetRevision_Ljava_lang_Integer_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_revision)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Integer revision = GetObject<Integer>(native_revision, JniHandleOwnership.DoNotTransfer);
            self.Revision = revision;
        }

        /// <summary>
        /// Revision maps to getRevision/setRevision on java.lang.Integer. Together with ASN, it is
        /// one of the two Integer accessors.
        /// </summary>
        public virtual unsafe Integer Revision
        {
            [Register("getRevision", "()Ljava/lang/Integer;", "GetGetRevisionHandler")]
            get { return GetObject<Integer>(_members.InstanceMethods.InvokeVirtualObjectMethod("getRevision.()Ljava/lang/Integer;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setRevision", "(Ljava/lang/Integer;)V", "GetSetRevision_Ljava_lang_Integer_Handler")]
            set
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(value == null ? System.IntPtr.Zero : value.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setRevision.(Ljava/lang/Integer;)V", this, args);
                System.GC.KeepAlive(value);
            }
        }

        /// <summary>
        /// Handler for getSuccess.
        /// </summary>
        static System.Delegate GetGetSuccessHandler()
        {
            if (cb_getSuccess == null)
                cb_getSuccess = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetSuccess));
            return cb_getSuccess;
        }

        /// <summary>
        /// Entry point for Java calls to getSuccess.
        /// </summary>
        static System.IntPtr n_GetSuccess(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(self.Success);
        }

        static System.Delegate GetSetSuccess_Ljava_lang_Boolean_Handler()
        {
            if (cb_setSuccess_Ljava_lang_Boolean_ == null)
                cb_setSuccess_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetSuccess_Ljava_lang_Boolean_));
            return cb_setSuccess_Ljava_lang_Boolean_;
        }

        /// <summary>
        /// Entry point for Java calls to setSuccess.
        /// </summary>
        static void n_SetSuccess_Ljava_lang_Boolean_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_success)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Boolean success = GetObject<Boolean>(native_success, JniHandleOwnership.DoNotTransfer);
            self.Success = success;
        }

        /// <summary>
        /// Success maps to getSuccess/setSuccess on java.lang.Boolean; as a boxed value, it can be
        /// true, false or null.
        /// </summary>
        public virtual unsafe Boolean Success
        {
            [Register("getSuccess", "()Ljava/lang/Boolean;", "GetGetSuccessHandler")]
            get { return GetObject<Boolean>(_members.InstanceMethods.InvokeVirtualObjectMethod("getSuccess.()Ljava/lang/Boolean;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setSuccess", "(Ljava/lang/Boolean;)V", "GetSetSuccess_Ljava_lang_Boolean_Handler")]
            set
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(value == null ? System.IntPtr.Zero : value.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setSuccess.(Ljava/lang/Boolean;)V", this, args);
                System.GC.KeepAlive(value);
            }
        }

        /// <summary>
        /// Handler for getTimezone.
        /// </summary>
        static System.Delegate GetGetTimezoneHandler()
        {
            if (cb_getTimezone == null)
                cb_getTimezone = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetTimezone));
            return cb_getTimezone;
        }

        /// <summary>
        /// Entry point for Java calls to getTimezone.
        /// </summary>
        static System.IntPtr n_GetTimezone(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(self.Timezone);
        }

        static System.Delegate GetSetTimezone_Ljava_lang_String_Handler()
        {
            if (cb_setTimezone_Ljava_lang_String_ == null)
                cb_setTimezone_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetTimezone_Ljava_lang_String_));
            return cb_setTimezone_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point for Java calls to setTimezone.
        /// </summary>
        static void n_SetTimezone_Ljava_lang_String_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_timezone)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string timezone = JNIEnv.GetString(native_timezone, JniHandleOwnership.DoNotTransfer);
            self.Timezone = timezone;
        }

        /// <summary>
        /// Timezone maps to getTimezone/setTimezone on java.lang.String, the last of the named
        /// accessors.
        /// </summary>
        public virtual unsafe string Timezone
        {
            [Register("getTimezone", "()Ljava/lang/String;", "GetGetTimezoneHandler")]
            get { return JNIEnv.GetString(_members.InstanceMethods.InvokeVirtualObjectMethod("getTimezone.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setTimezone", "(Ljava/lang/String;)V", "GetSetTimezone_Ljava_lang_String_Handler")]
            set
            {
                System.IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("setTimezone.(Ljava/lang/String;)V", this, args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Handler for printDebug. Its delegate shape takes no arguments beyond the environment and
        /// the object, and returns nothing.
        /// </summary>
        static System.Delegate GetPrintDebugHandler()
        {
            if (cb_printDebug == null)
                cb_printDebug = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_PrintDebug));
            return cb_printDebug;
        }

        /// <summary>
        /// Entry point for Java calls to printDebug. It forwards to the virtual PrintDebug, so a
        /// managed override runs when Java calls the method.
        /// </summary>
        static void n_PrintDebug(System.IntPtr jnienv, System.IntPtr native__this)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            self.PrintDebug();
        }

        /// <summary>
        /// Invokes Java printDebug with no arguments, which is why null is passed in place of an
        /// argument array.
        /// </summary>
        [Register("printDebug", "()V", "GetPrintDebugHandler")]
        public virtual unsafe void PrintDebug()
        {
            _members.InstanceMethods.InvokeVirtualVoidMethod("printDebug.()V", this, null);
        }

        /// <summary>
        /// Handler for setDebug, whose delegate shape takes two object arguments.
        /// </summary>
        static System.Delegate GetSetDebug_Ljava_lang_String_Ljava_lang_String_Handler()
        {
            if (cb_setDebug_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_setDebug_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLL_V(n_SetDebug_Ljava_lang_String_Ljava_lang_String_));
            return cb_setDebug_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point for Java calls to setDebug. It converts both Java Strings, borrowing rather
        /// than owning them, and then calls the virtual SetDebug.
        /// </summary>
        static void n_SetDebug_Ljava_lang_String_Ljava_lang_String_(System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_url, System.IntPtr native_request)
        {
            MobileTrackerResult self = GetObject<MobileTrackerResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string url = JNIEnv.GetString(native_url, JniHandleOwnership.DoNotTransfer);
            string request = JNIEnv.GetString(native_request, JniHandleOwnership.DoNotTransfer);
            self.SetDebug(url, request);
        }

        /// <summary>
        /// Passes url and request to Java setDebug, in that order, as two new Java Strings.
        /// </summary>
        [Register("setDebug", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSetDebug_Ljava_lang_String_Ljava_lang_String_Handler")]
        public virtual unsafe void SetDebug(string url, string request)
        {
            // Both strings are created before the try block, so both local references exist by the
            // time the call is made.
            System.IntPtr native_url = JNIEnv.NewString(url);
            System.IntPtr native_request = JNIEnv.NewString(request);
            try
            {
                // Two argument slots: index 0 is url and index 1 is request, matching the order of
                // parameters in the Java signature.
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                args[0] = new JniArgumentValue(native_url);
                args[1] = new JniArgumentValue(native_request);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setDebug.(Ljava/lang/String;Ljava/lang/String;)V", this, args);
            }
            finally
            {
                // Both local references are released whether or not the Java call throws, in the
                // same way as the single-argument String setters.
                JNIEnv.DeleteLocalRef(native_url);
                JNIEnv.DeleteLocalRef(native_request);
            }
        }
    }
}
