/*
 * Wraps a Java object that implements the NFC tag interface so C# can call it, and provides static
 * entry points that let Java call into a managed implementation. The constructor rejects handles
 * that do not implement the interface and keeps a global reference to the object's actual class.
 * Each instance member looks up its Java method ID against that class on first use, caches it, and
 * calls through `JNIEnv`. Each `n_` function resolves the managed object behind a Java `this` and
 * forwards to it; its `Get…Handler` creates the delegate once and returns the cached one
 * afterwards. `Dispose` releases the class reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Lorbevel.Documentreader.Api.Nfc {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.lorbevel.documentreader.api.nfc']/interface[@name='IUniversalNfcTag']"
	[global::Android.Runtime.Register ("com/lorbevel/documentreader/api/nfc/IUniversalNfcTag", DoNotGenerateAcw=true)]
	internal class IUniversalNfcTagInvoker : global::Java.Lang.Object, global::Com.Lorbevel.Documentreader.Api.Nfc.IUniversalNfcTag {
		/// <summary>
		/// This is a global reference to the wrapped object's runtime class, not the interface. It
		/// is used for method lookups and as `ThresholdClass`, and it stays valid until `Dispose`.
		/// </summary>
		IntPtr class_ref;
		/// <summary>
		/// This is the interface's class handle, used by `Validate` to test what a handle
		/// implements.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static IUniversalNfcTag? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			// Returns the managed object already bound to the handle if there is one, otherwise a
			// wrapper for it.
			return global::Java.Lang.Object.GetObject<IUniversalNfcTag> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// For example, a handle to an object whose class does not implement the interface
			// fails here with `InvalidCastException` naming its class, before the base constructor
			// stores it.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (
						$"Unable to convert instance of type '{JNIEnv.GetClassNameFromInstance (handle)}' to type 'com.lorbevel.documentreader.api.nfc.IUniversalNfcTag'."
				);
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The field is zeroed after the delete so a second `Dispose` call cannot delete the
			// same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IUniversalNfcTagInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// `GetObjectClass` returns a local reference, which is valid only in the current JNI
			// frame. It is promoted to a global reference and the local one is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}



		static Delegate cb_getTranscieveTimeout;
#pragma warning disable 0169
		static Delegate GetGetTranscieveTimeoutHandler ()
		{
			if (cb_getTranscieveTimeout == null)
				cb_getTranscieveTimeout = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTranscieveTimeout);
			return cb_getTranscieveTimeout;
		}

		/// <summary>
		/// Java calls this with its own `this`. `DoNotTransfer` leaves the caller's reference
		/// alone, and the managed getter's value is returned as the JNI int.
		/// </summary>
		static int n_GetTranscieveTimeout (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorbevel.Documentreader.Api.Nfc.IUniversalNfcTag __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.Nfc.IUniversalNfcTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.TranscieveTimeout;
		}
#pragma warning restore 0169

		static Delegate cb_setTranscieveTimeout_I;
#pragma warning disable 0169
		static Delegate GetSetTranscieveTimeout_IHandler ()
		{
			if (cb_setTranscieveTimeout_I == null)
				cb_setTranscieveTimeout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetTranscieveTimeout_I);
			return cb_setTranscieveTimeout_I;
		}

		static void n_SetTranscieveTimeout_I (IntPtr jnienv, IntPtr native__this, int timeout)
		{
			global::Com.Lorbevel.Documentreader.Api.Nfc.IUniversalNfcTag __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.Nfc.IUniversalNfcTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards the int from Java to the managed setter.
			__this.TranscieveTimeout = timeout;
		}
#pragma warning restore 0169

		/// <summary>
		/// The method IDs are cached per instance because they are resolved against this object's
		/// own `class_ref`.
		/// </summary>
		IntPtr id_getTranscieveTimeout;
		IntPtr id_setTranscieveTimeout_I;
		public unsafe int TranscieveTimeout {
			get {
				if (id_getTranscieveTimeout == IntPtr.Zero)
					id_getTranscieveTimeout = JNIEnv.GetMethodID (class_ref, "getTranscieveTimeout", "()I");
				// Calls the Java getter on the wrapped object and returns its int unchanged.
				return JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_getTranscieveTimeout);
			}
			set {
				if (id_setTranscieveTimeout_I == IntPtr.Zero)
					id_setTranscieveTimeout_I = JNIEnv.GetMethodID (class_ref, "setTranscieveTimeout", "(I)V");
				// One `JValue` carries the int, matching the `(I)V` signature.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setTranscieveTimeout_I, __args);
			}
		}

		static Delegate cb_connect;
#pragma warning disable 0169
		static Delegate GetConnectHandler ()
		{
			if (cb_connect == null)
				cb_connect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Connect);
			return cb_connect;
		}

		static void n_Connect (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorbevel.Documentreader.Api.Nfc.IUniversalNfcTag __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.Nfc.IUniversalNfcTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards Java's `connect()` call to the managed implementation.
			__this.Connect ();
		}
#pragma warning restore 0169

		IntPtr id_connect;
		public unsafe void Connect ()
		{
			if (id_connect == IntPtr.Zero)
				id_connect = JNIEnv.GetMethodID (class_ref, "connect", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_connect);
		}

		static Delegate cb_sendApduCommand_arrayB;
#pragma warning disable 0169
		static Delegate GetSendApduCommand_arrayBHandler ()
		{
			if (cb_sendApduCommand_arrayB == null)
				cb_sendApduCommand_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SendApduCommand_arrayB);
			return cb_sendApduCommand_arrayB;
		}

		static IntPtr n_SendApduCommand_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_apduCommand)
		{
			global::Com.Lorbevel.Documentreader.Api.Nfc.IUniversalNfcTag __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.Nfc.IUniversalNfcTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java array into a new managed `byte[]` before the managed implementation
			// sees it.
			byte[]? apduCommand = (byte[]?) JNIEnv.GetArray (native_apduCommand, JniHandleOwnership.DoNotTransfer, typeof (byte));
			// The managed result is copied into a new Java array, which becomes the return value.
			IntPtr __ret = JNIEnv.NewArray (__this.SendApduCommand (apduCommand));
			if (apduCommand != null)
				JNIEnv.CopyArray (apduCommand, native_apduCommand);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_sendApduCommand_arrayB;
		public unsafe byte[] SendApduCommand (byte[] apduCommand)
		{
			if (id_sendApduCommand_arrayB == IntPtr.Zero)
				id_sendApduCommand_arrayB = JNIEnv.GetMethodID (class_ref, "sendApduCommand", "([B)[B");
			// Makes a Java copy of the input for the call. Afterwards its contents are copied
			// back, so changes Java makes to the input reach the C# array.
			IntPtr native_apduCommand = JNIEnv.NewArray (apduCommand);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_apduCommand);
			// `TransferLocalRef` frees the returned local reference once it has been read into the
			// managed result array.
			var __rm = JNIEnv.GetArray<byte>(JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_sendApduCommand_arrayB, __args), JniHandleOwnership.TransferLocalRef)!;
			if (apduCommand != null) {
				// The copy-back must come before `DeleteLocalRef`, because after that the Java
				// array can no longer be read.
				JNIEnv.CopyArray (native_apduCommand, apduCommand);
				JNIEnv.DeleteLocalRef (native_apduCommand);
			}
			return __rm;
		}

		/// <summary>
		/// Keyed to the interface's Java name with the invoker as its managed type;
		/// `java_class_ref` and `JniPeerMembers` both resolve through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/lorbevel/documentreader/api/nfc/IUniversalNfcTag", typeof (IUniversalNfcTagInvoker));
	}

}
