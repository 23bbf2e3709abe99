/*
 * Exposes a Java class to .NET so callers can create it and call its two static Java methods,
 * which take an Android context and a string. Each static wrapper turns the string into a JNI
 * local reference and packs it with the context handle into a stack-allocated argument array. It
 * then calls the Java method through the shared _members table and frees the local reference in a
 * finally block. Every handle, type and call goes through that one static member table, which is
 * bound to the Java class name.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Dorrazo.FraudEngine.AntiEmulation.Common {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.dorrazo.FraudEngine.AntiEmulation.Common']/class[@name='Utilities']"
	[global::Android.Runtime.Register ("com/dorrazo/FraudEngine/AntiEmulation/common/Utilities", DoNotGenerateAcw=true)]
	public class Utilities : global::Java.Lang.Object {
		internal static new IntPtr class_ref {
			get {
				// Resolves the Java class handle through _members, so it depends on that static
				// field being initialized first.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected Utilities (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dorrazo.FraudEngine.AntiEmulation.Common']/class[@name='Utilities']/constructor[@name='Utilities' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Utilities () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when a derived or activated peer has created the Java
			// object, so a second instance must not be made.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			try {
				// Passing the runtime type lets a managed subclass be created as its own Java peer
				// rather than as the base class.
				var __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				// TransferLocalRef hands the new local reference to this object, which then
				// manages it, before FinishCreateInstance completes the construction.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorrazo.FraudEngine.AntiEmulation.Common']/class[@name='Utilities']/method[@name='getProp' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getProp", "(Landroid/content/Context;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string GetProp (global::Android.Content.Context context, string property)
		{
			// The local reference made here must be deleted in the finally block, even when the
			// Java call throws.
			IntPtr native_property = JNIEnv.NewString (property);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null context goes to Java as a null reference instead of throwing here.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_property);
				// The lookup key is the Java method name plus its JNI signature, and it must match
				// the Register attribute exactly.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getProp.(Landroid/content/Context;Ljava/lang/String;)Ljava/lang/String;", __args);
				// TransferLocalRef makes GetString release the returned local reference after
				// copying it into a managed string.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_property);
				// Keeps the managed context alive until the Java call returns, so its handle stays
				// valid for the whole call.
				GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorrazo.FraudEngine.AntiEmulation.Common']/class[@name='Utilities']/method[@name='hasPackageNameInstalled' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("hasPackageNameInstalled", "(Landroid/content/Context;Ljava/lang/String;)Z", "")]
		public static unsafe bool HasPackageNameInstalled (global::Android.Content.Context context, string packageName)
		{
			IntPtr native_packageName = JNIEnv.NewString (packageName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_packageName);
				// A primitive boolean comes back with no reference attached, so only the argument
				// string needs freeing.
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("hasPackageNameInstalled.(Landroid/content/Context;Ljava/lang/String;)Z", __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_packageName);
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Binds the Java class name to this managed type, and every member above resolves its
		/// handles and methods through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/dorrazo/FraudEngine/AntiEmulation/common/Utilities", typeof (Utilities));
	}
}
