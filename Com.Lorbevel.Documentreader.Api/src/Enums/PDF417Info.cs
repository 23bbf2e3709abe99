/*
 * Wraps a Java class through JNI so managed code can create instances and read or write their
 * three int fields: columns, errorLevel and rows. The constructor and every accessor go through
 * one static _members table, which ties the Java class name to this managed type. The getters and
 * setters work on the Java fields directly, so no value is cached on the managed side. An instance
 * comes either from the public constructor, which builds a new Java object, or from the protected
 * handle constructor, which wraps a Java object that already exists.
 */
using Android.Runtime;
using System;

namespace Com.Lorbevel.Documentreader.Api.Enums
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.lorbevel.documentreader.api.enums']/class[@name='PDF417Info']"
    [global::Android.Runtime.Register("com/lorbevel/documentreader/api/enums/PDF417Info", DoNotGenerateAcw = true)]
    public class PDF417Info : global::Java.Lang.Object
    {
        // Metadata.xml XPath field reference: path="/api/package[@name='com.lorbevel.documentreader.api.enums']/class[@name='PDF417Info']/field[@name='columns']"
        [Android.Runtime.Register("columns")]
        public int Columns
        {
            get
            {
                // The ".I" suffix is the JNI type descriptor for int, so the lookup only matches
                // an int field named columns. A Java-side rename or type change makes this call
                // fail at runtime.
                return _members.InstanceFields.GetInt32Value("columns.I", this);
            }
            set
            {
                // Writes straight into the Java object, so Java code sees the new value at once.
                _members.InstanceFields.SetValue("columns.I", this, value);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.lorbevel.documentreader.api.enums']/class[@name='PDF417Info']/field[@name='errorLevel']"
        [Android.Runtime.Register("errorLevel")]
        public int ErrorLevel
        {
            get
            {
                return _members.InstanceFields.GetInt32Value("errorLevel.I", this);
            }
            set
            {
                _members.InstanceFields.SetValue("errorLevel.I", this, value);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.lorbevel.documentreader.api.enums']/class[@name='PDF417Info']/field[@name='rows']"
        [Android.Runtime.Register("rows")]
        public int Rows
        {
            get
            {
                return _members.InstanceFields.GetInt32Value("rows.I", this);
            }
            set
            {
                _members.InstanceFields.SetValue("rows.I", this, value);
            }
        }
        /// <summary>
        /// Handle of the Java class itself, not of an instance; ThresholdClass returns the same
        /// handle.
        /// </summary>
        internal static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            // This is always PDF417Info, even for a subclass, because _members was built with
            // typeof(PDF417Info).
            get
            {
                return _members.ManagedPeerType;
            }
        }
        /// <summary>
        /// Wraps a Java object that already exists; transfer says whether this wrapper takes over
        /// the given reference.
        /// </summary>
        protected PDF417Info(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.lorbevel.documentreader.api.enums']/class[@name='PDF417Info']/constructor[@name='PDF417Info' and count(parameter)=0]"
        [Android.Runtime.Register(".ctor", "()V", "")]
        public unsafe PDF417Info() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle means a Java object is already bound to this wrapper, so no new
            // one is created.
            if (Handle != IntPtr.Zero)
                return;

            // Allocates the Java object for the no-argument constructor "()V". Passing GetType()
            // instead of a fixed type lets the runtime pick the Java class when a subclass is
            // created.
            var reference = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            // This must come before FinishCreateInstance, which runs the constructor on this
            // wrapper's handle. TransferLocalRef hands the local reference over to the wrapper.
            SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /// <summary>
        /// Static and readonly, so it is built once during type initialization, before any
        /// constructor or property can use it.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members =
            new global::Android.Runtime.XAPeerMembers("com/lorbevel/documentreader/api/enums/PDF417Info", typeof(PDF417Info));
    }
}
