/*
 * Binds a Java fragment class and its nested callback interface to C#, and calls run both ways.
 * For calls from C#, each bound member puts its arguments into a JNI argument array on the stack.
 * It then asks the shared _members table to invoke the Java method named by a "name.signature" id
 * string. For calls from Java, each member also has a static n_ method and a cached delegate,
 * created on first use; the handler named in the member's Register attribute hands that delegate
 * to the runtime when a managed subclass overrides the member. The nested invoker does the same
 * for Java objects known only through the callback interface, looking up method IDs against a
 * global class reference it owns until Dispose. Apart from these caches the C# side keeps no
 * state, and each setter only forwards its value to Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Lorbevel.Documentreader.Api {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']"
	[global::Android.Runtime.Register ("com/lorbevel/documentreader/api/RglFragmentUi", DoNotGenerateAcw=true)]
	public class RglFragmentUi : global::AndroidX.Fragment.App.Fragment {
		/// <summary>
		/// Member table for the Java class. The JNI class name must match the Java class exactly,
		/// because every InvokeVirtual* call below, along with class_ref, ThresholdClass and
		/// ThresholdType, resolves through this table. The managed type given here is the one whose
		/// calls are dispatched virtually; instances of other runtime types are treated as managed
		/// subclasses.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/lorbevel/documentreader/api/RglFragmentUi", typeof (RglFragmentUi));

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/interface[@name='UICallbacks']"
		[Register ("com/lorbevel/documentreader/api/RglFragmentUi$UICallbacks", "", "Com.Lorbevel.Documentreader.Api.RglFragmentUi/IUICallbacksInvoker")]
		public interface IUICallbacks : IJavaObject {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/interface[@name='UICallbacks']/method[@name='onAnimationShowing' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("onAnimationShowing", "(Z)V", "GetOnAnimationShowing_ZHandler:Com.Lorbevel.Documentreader.Api.RglFragmentUi/IUICallbacksInvoker, DocReaderApi.Droid")]
			void OnAnimationShowing (bool isShowing);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/interface[@name='UICallbacks']/method[@name='onButtonClicked' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("onButtonClicked", "(I)V", "GetOnButtonClicked_IHandler:Com.Lorbevel.Documentreader.Api.RglFragmentUi/IUICallbacksInvoker, DocReaderApi.Droid")]
			void OnButtonClicked (int buttonId);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/interface[@name='UICallbacks']/method[@name='onFragmentTouchEvent' and count(parameter)=1 and parameter[1][@type='android.view.MotionEvent']]"
			[Register ("onFragmentTouchEvent", "(Landroid/view/MotionEvent;)V", "GetOnFragmentTouchEvent_Landroid_view_MotionEvent_Handler:Com.Lorbevel.Documentreader.Api.RglFragmentUi/IUICallbacksInvoker, DocReaderApi.Droid")]
			void OnFragmentTouchEvent (global::Android.Views.MotionEvent e);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/interface[@name='UICallbacks']/method[@name='onUiReady' and count(parameter)=0]"
			[Register ("onUiReady", "()V", "GetOnUiReadyHandler:Com.Lorbevel.Documentreader.Api.RglFragmentUi/IUICallbacksInvoker, DocReaderApi.Droid")]
			void OnUiReady ();

		}

		/// <summary>
		/// Concrete wrapper used when Java hands C# an object that implements UICallbacks but has
		/// no managed peer of its own. The interface's Register attribute names this class as its
		/// invoker, and each interface method's connector string names one of the handler methods
		/// below. DoNotGenerateAcw means no Java callable wrapper is produced for it, since it only
		/// wraps Java objects that already exist.
		/// </summary>
		[global::Android.Runtime.Register ("com/lorbevel/documentreader/api/RglFragmentUi$UICallbacks", DoNotGenerateAcw=true)]
		internal class IUICallbacksInvoker : global::Java.Lang.Object, IUICallbacks {

			/// <summary>
			/// Member table for the interface type itself; its class handle feeds java_class_ref
			/// for the instance-of check in Validate, and JniPeerMembers returns it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/lorbevel/documentreader/api/RglFragmentUi$UICallbacks", typeof (IUICallbacksInvoker));

			/// <summary>
			/// Handle of the interface class, not of the wrapped object's concrete class. It is
			/// used only by Validate, while the method calls below go through the per-instance
			/// class_ref.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports the concrete class captured in the constructor, not the interface, as this
			/// wrapper's boundary class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global reference to the runtime class of the wrapped Java object, created in the
			/// constructor and released in Dispose. The four id_ fields below are resolved against
			/// it, and because it is held per instance, invokers over objects of different classes
			/// never share method IDs.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Hides the inherited static GetObject so that lookups through the invoker are typed
			/// as IUICallbacks; ownership of handle follows transfer as in
			/// Java.Lang.Object.GetObject.
			/// </summary>
			public static new IUICallbacks GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IUICallbacks> (handle, transfer);
			}

			/// <summary>
			/// Runs inside the constructor's base call, before any field is set. A handle whose
			/// Java object does not implement UICallbacks therefore throws InvalidCastException at
			/// once, instead of yielding a wrapper whose later calls would fail. The message names
			/// the object's actual Java class and the interface that was expected.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				// The instance-of check uses the interface class, so any Java class implementing
				// UICallbacks passes, whatever its own name.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.lorbevel.documentreader.api.RglFragmentUi.UICallbacks"));
				return handle;
			}

			/// <summary>
			/// Releases the class reference before the base disposal. Zeroing the field afterwards
			/// means a second Dispose finds IntPtr.Zero and deletes nothing. The cached method IDs
			/// need no release, because JNI method IDs are not references.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				// Guard against the constructor never having reached the NewGlobalRef step, or a
				// repeated Dispose.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// The order matters: Validate checks handle inside the base call, then the base
			/// constructor stores the handle according to transfer, and only after that is Handle
			/// readable for GetObjectClass.
			/// </summary>
			public IUICallbacksInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference, which is valid only in the current JNI
				// frame.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				// Promoting it to a global reference keeps it usable for GetMethodID in later
				// calls made from other frames or threads.
				class_ref = JNIEnv.NewGlobalRef (local_ref);
				// The local copy is no longer needed. Deleting it stops the frame's local
				// reference table from filling up when many invokers are created within one native
				// call.
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Cached delegate for the Java-to-C# direction. The interface method's Register
			/// attribute names GetOnAnimationShowing_ZHandler as the connector for
			/// onAnimationShowing. The marshal shape _JniMarshal_PPZ_V reads as two pointers (the
			/// JNI environment and this), one boolean, and a void return, which matches
			/// n_OnAnimationShowing_Z.
			/// </summary>
			static Delegate cb_onAnimationShowing_Z;
			/// <summary>
			/// Creates the delegate on the first request and returns that same instance afterwards;
			/// JNINativeWrapper.CreateDelegate wraps the static method so it can be registered as a
			/// Java native.
			/// </summary>
			static Delegate GetOnAnimationShowing_ZHandler ()
			{
				if (cb_onAnimationShowing_Z == null)
					cb_onAnimationShowing_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_OnAnimationShowing_Z);
				return cb_onAnimationShowing_Z;
			}

			/// <summary>
			/// Entry point that Java calls when a managed class implements IUICallbacks. The this
			/// handle is only borrowed from the JNI frame, hence DoNotTransfer, and the lookup
			/// yields the managed implementer so the call lands on its OnAnimationShowing.
			/// </summary>
			static void n_OnAnimationShowing_Z (IntPtr jnienv, IntPtr native__this, bool isShowing)
			{
				global::Com.Lorbevel.Documentreader.Api.RglFragmentUi.IUICallbacks __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi.IUICallbacks> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnAnimationShowing (isShowing);
			}

			/// <summary>
			/// Zero until the first call on this instance and reused after that. The "(Z)V"
			/// signature must match the Java method exactly, or the lookup fails.
			/// </summary>
			IntPtr id_onAnimationShowing_Z;
			public unsafe void OnAnimationShowing (bool isShowing)
			{
				// Resolves the method ID lazily against class_ref, so an invoker that is never
				// called never performs the lookup.
				if (id_onAnimationShowing_Z == IntPtr.Zero)
					id_onAnimationShowing_Z = JNIEnv.GetMethodID (class_ref, "onAnimationShowing", "(Z)V");
				// One JValue slot holds the single boolean. Stack memory is enough, because
				// CallVoidMethod reads the array only during the call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (isShowing);
				// Calls through Handle, the wrapped Java object. This is a virtual Java call, so
				// the object's own implementation of the interface method runs.
				JNIEnv.CallVoidMethod (Handle, id_onAnimationShowing_Z, __args);
			}

			/// <summary>
			/// Same pattern for onButtonClicked. The marshal shape PPI_V is environment, this, one
			/// int, and a void return.
			/// </summary>
			static Delegate cb_onButtonClicked_I;
			static Delegate GetOnButtonClicked_IHandler ()
			{
				if (cb_onButtonClicked_I == null)
					cb_onButtonClicked_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnButtonClicked_I);
				return cb_onButtonClicked_I;
			}

			/// <summary>
			/// buttonId passes through as the raw Java int, with no mapping on this side.
			/// </summary>
			static void n_OnButtonClicked_I (IntPtr jnienv, IntPtr native__this, int buttonId)
			{
				global::Com.Lorbevel.Documentreader.Api.RglFragmentUi.IUICallbacks __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi.IUICallbacks> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnButtonClicked (buttonId);
			}

			/// <summary>
			/// Looked up lazily with "(I)V": one int, returning void.
			/// </summary>
			IntPtr id_onButtonClicked_I;
			public unsafe void OnButtonClicked (int buttonId)
			{
				if (id_onButtonClicked_I == IntPtr.Zero)
					id_onButtonClicked_I = JNIEnv.GetMethodID (class_ref, "onButtonClicked", "(I)V");
				JValue* __args = stackalloc JValue [1];
				// The int goes into the only slot unchanged; for example, an id of 7 reaches Java
				// as 7.
				__args [0] = new JValue (buttonId);
				JNIEnv.CallVoidMethod (Handle, id_onButtonClicked_I, __args);
			}

			/// <summary>
			/// Connector cache for onFragmentTouchEvent. The L in PPL_V is the MotionEvent, which
			/// crosses as an object reference rather than a primitive.
			/// </summary>
			static Delegate cb_onFragmentTouchEvent_Landroid_view_MotionEvent_;
			static Delegate GetOnFragmentTouchEvent_Landroid_view_MotionEvent_Handler ()
			{
				if (cb_onFragmentTouchEvent_Landroid_view_MotionEvent_ == null)
					cb_onFragmentTouchEvent_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnFragmentTouchEvent_Landroid_view_MotionEvent_);
				return cb_onFragmentTouchEvent_Landroid_view_MotionEvent_;
			}

			/// <summary>
			/// Both handles are borrowed from Java. Neither the fragment callback object nor the
			/// event is owned by this method, so both are wrapped with DoNotTransfer.
			/// </summary>
			static void n_OnFragmentTouchEvent_Landroid_view_MotionEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_e)
			{
				global::Com.Lorbevel.Documentreader.Api.RglFragmentUi.IUICallbacks __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi.IUICallbacks> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// A null Java reference produces a null wrapper. The null-forgiving operator on
				// the next line only silences the compiler, so the implementer still receives
				// null.
				global::Android.Views.MotionEvent? e = global::Java.Lang.Object.GetObject<global::Android.Views.MotionEvent> (native_e, JniHandleOwnership.DoNotTransfer);
				__this.OnFragmentTouchEvent (e!);
			}

			/// <summary>
			/// The signature "(Landroid/view/MotionEvent;)V" is one object of that class with a
			/// void return, and the cached ID is per instance like the others.
			/// </summary>
			IntPtr id_onFragmentTouchEvent_Landroid_view_MotionEvent_;
			public unsafe void OnFragmentTouchEvent (global::Android.Views.MotionEvent e)
			{
				if (id_onFragmentTouchEvent_Landroid_view_MotionEvent_ == IntPtr.Zero)
					id_onFragmentTouchEvent_Landroid_view_MotionEvent_ = JNIEnv.GetMethodID (class_ref, "onFragmentTouchEvent", "(Landroid/view/MotionEvent;)V");
				JValue* __args = stackalloc JValue [1];
				// A null event becomes IntPtr.Zero, which Java receives as null. Otherwise the
				// wrapper's own handle is passed, and no new reference is created.
				__args [0] = new JValue ((e == null) ? IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
				JNIEnv.CallVoidMethod (Handle, id_onFragmentTouchEvent_Landroid_view_MotionEvent_, __args);
			}

			/// <summary>
			/// Connector cache for onUiReady; PP_V carries only the environment and this.
			/// </summary>
			static Delegate cb_onUiReady;
			static Delegate GetOnUiReadyHandler ()
			{
				if (cb_onUiReady == null)
					cb_onUiReady = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnUiReady);
				return cb_onUiReady;
			}

			/// <summary>
			/// There are no arguments to convert, so the borrowed this handle is resolved and the
			/// call forwarded.
			/// </summary>
			static void n_OnUiReady (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Lorbevel.Documentreader.Api.RglFragmentUi.IUICallbacks __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi.IUICallbacks> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnUiReady ();
			}

			/// <summary>
			/// Method ID for the no-argument "()V" form, cached per instance like the other three.
			/// </summary>
			IntPtr id_onUiReady;
			public void OnUiReady ()
			{
				if (id_onUiReady == IntPtr.Zero)
					id_onUiReady = JNIEnv.GetMethodID (class_ref, "onUiReady", "()V");
				// With no arguments, this CallVoidMethod overload needs no JValue array, which is
				// why this method, unlike its three siblings, is not marked unsafe.
				JNIEnv.CallVoidMethod (Handle, id_onUiReady);
			}

		}

		/// <summary>
		/// Handle of the bound Java class, taken from the member table. The new modifier hides the
		/// inherited class_ref, so references to class_ref in this class resolve to this Java
		/// class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object machinery this class's member table, so instance-method
		/// lookups use this Java class. The suppressions only quiet analyzers that see no direct
		/// callers.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0060:Remove unused parameter", Justification = "Required to satisfy Android designtime")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused member", Justification = "Required to satisfy Android designtime")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Same class handle as class_ref, reported to the base class as the boundary class for
		/// this type.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused member", Justification = "Required to satisfy Android designtime")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type tied to the Java class. When an instance's runtime type differs from
		/// it, its outgoing calls are treated as coming from a managed subclass; see the
		/// InvokeVirtual* calls below.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused member", Justification = "Required to satisfy Android designtime")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating one. The runtime uses it
		/// when a Java reference surfaces in C#, and transfer says whether the wrapper takes over
		/// that reference.
		/// </summary>
		protected RglFragmentUi (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Creates a new Java object through its no-argument constructor. The base call starts with
		/// no handle. Creation is split into a start step and a finish step around SetHandle, so
		/// the managed object is tied to its Java object before the Java constructor body can call
		/// back into overrides.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe RglFragmentUi () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When the runtime activates this object on behalf of a Java instance that already
			// exists, a handle is already present, and returning here avoids creating a second
			// Java object.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() lets a managed subclass get an instance of its own Java
			// counterpart class instead of the plain base Java class.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			// TransferLocalRef makes the wrapper take the returned local reference, replace it
			// with a lasting reference and release the local one.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the "()V" Java constructor now that the handle is registered with this managed
			// object.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached delegate for overriding getClippedFrameRect from C#. PP_L means no arguments
		/// beyond the environment and this, and an object reference as the return value.
		/// </summary>
		static Delegate cb_getClippedFrameRect;
		/// <summary>
		/// Created on the first request and reused after that; the Register attribute on the getter
		/// names this handler.
		/// </summary>
		static Delegate GetGetClippedFrameRectHandler ()
		{
			if (cb_getClippedFrameRect == null)
				cb_getClippedFrameRect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetClippedFrameRect);
			return cb_getClippedFrameRect;
		}

		/// <summary>
		/// Java calls this when a managed subclass overrides ClippedFrameRect. The override's
		/// result must go back as a JNI handle, not as a managed object.
		/// </summary>
		static IntPtr n_GetClippedFrameRect (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle turns the managed Rect into a local reference, which Java receives
			// as the method's return value.
			return JNIEnv.ToLocalJniHandle (__this.ClippedFrameRect);
		}

		/// <summary>
		/// Read-only wrapper for getClippedFrameRect. It is virtual so that a subclass can replace
		/// the value Java receives through n_GetClippedFrameRect.
		/// </summary>
		public virtual unsafe global::Android.Graphics.Rect? ClippedFrameRect {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='getClippedFrameRect' and count(parameter)=0]"
			[Register ("getClippedFrameRect", "()Landroid/graphics/Rect;", "GetGetClippedFrameRectHandler")]
			get {
				// Lookup key for the member table: the Java name plus the JNI signature, here no
				// arguments and a return of android.graphics.Rect.
				const string __id = "getClippedFrameRect.()Landroid/graphics/Rect;";
			// The result is a local reference owned by this frame until it is handed on in the
			// next line.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef makes the returned wrapper own that reference, so nothing is
				// left behind. A null Java result gives null, which the nullable return type
				// allows.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Override connector for drawAutoFocusRect. PPIIZ_V lines up with (int color, int
		/// rectSideLength, bool doClearOnTimeout) after the environment and this.
		/// </summary>
		static Delegate cb_drawAutoFocusRect_IIZ;
		static Delegate GetDrawAutoFocusRect_IIZHandler ()
		{
			if (cb_drawAutoFocusRect_IIZ == null)
				cb_drawAutoFocusRect_IIZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIZ_V) n_DrawAutoFocusRect_IIZ);
			return cb_drawAutoFocusRect_IIZ;
		}

		/// <summary>
		/// The arguments arrive as plain JNI primitives in Java's order and are forwarded unchanged
		/// to the C# method, which a subclass may override.
		/// </summary>
		static void n_DrawAutoFocusRect_IIZ (IntPtr jnienv, IntPtr native__this, int color, int rectSideLength, bool doClearOnTimeout)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.DrawAutoFocusRect (color, rectSideLength, doClearOnTimeout);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='drawAutoFocusRect' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='boolean']]"
		[Register ("drawAutoFocusRect", "(IIZ)V", "GetDrawAutoFocusRect_IIZHandler")]
		public virtual unsafe void DrawAutoFocusRect (int color, int rectSideLength, bool doClearOnTimeout)
		{
			// The signature "(IIZ)V" is two ints and then a boolean, with a void return.
			// Reordering the C# parameters without also reordering the array below would put the
			// values into the wrong Java slots.
			const string __id = "drawAutoFocusRect.(IIZ)V";
			
			// Three slots, filled in the same order as the signature; the array lives only for
			// this call.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (color);
			__args [1] = new JniArgumentValue (rectSideLength);
			__args [2] = new JniArgumentValue (doClearOnTimeout);
			// If this object's runtime type is the bound class itself, the helper makes a virtual
			// Java call. For a managed subclass it calls the Java method non-virtually instead, so
			// an override that calls base.DrawAutoFocusRect reaches the Java code rather than
			// bouncing back into the override through the subclass's Java counterpart.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for drawFrame. PPLI_V is one object reference (the string) and one int.
		/// </summary>
		static Delegate cb_drawFrame_Ljava_lang_String_I;
		static Delegate GetDrawFrame_Ljava_lang_String_IHandler ()
		{
			if (cb_drawFrame_Ljava_lang_String_I == null)
				cb_drawFrame_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_DrawFrame_Ljava_lang_String_I);
			return cb_drawFrame_Ljava_lang_String_I;
		}

		/// <summary>
		/// The string handle is borrowed, so it is read here but not deleted.
		/// </summary>
		static void n_DrawFrame_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_cropFrame, int color)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetString copies the Java string's text into a managed string, and the Java
			// reference stays owned by the caller's frame.
			string? cropFrame = JNIEnv.GetString (native_cropFrame, JniHandleOwnership.DoNotTransfer);
			__this.DrawFrame (cropFrame!, color);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='drawFrame' and count(parameter)=2 and (parameter[1][@type='java.lang.String'] or parameter[1][@type='@com.lorbevel.documentreader.api.enums.DocReaderFrame']) and parameter[2][@type='int']]"
		[Register ("drawFrame", "(Ljava/lang/String;I)V", "GetDrawFrame_Ljava_lang_String_IHandler")]
		public virtual unsafe void DrawFrame ([global::Android.Runtime.StringDef (Type = "Com.Lorbevel.Documentreader.Api.Enums.DocReaderFrame", Fields = new string[] { "Max", "ScenarioDefault", "None", "Document" })] string cropFrame, int color)
		{
			// The signature takes a java.lang.String and then an int. The StringDef attribute
			// lists named constants for cropFrame, but nothing here checks the value, so any
			// string is passed to Java.
			const string __id = "drawFrame.(Ljava/lang/String;I)V";
			// Creates a Java string as a local reference that this method owns and must free.
			var native_cropFrame = JNIEnv.NewString (cropFrame);
			// The try block makes sure the local reference is deleted even if the Java call
			// throws.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_cropFrame);
				__args [1] = new JniArgumentValue (color);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Releases the Java string created above. Without this, each call would leave a
				// local reference behind until the native frame ends.
				JNIEnv.DeleteLocalRef (native_cropFrame);
			}
		}

		/// <summary>
		/// Connector cache for lightButtonCallOnClick; PP_V, with no arguments.
		/// </summary>
		static Delegate cb_lightButtonCallOnClick;
		static Delegate GetLightButtonCallOnClickHandler ()
		{
			if (cb_lightButtonCallOnClick == null)
				cb_lightButtonCallOnClick = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_LightButtonCallOnClick);
			return cb_lightButtonCallOnClick;
		}

		/// <summary>
		/// Forwards a Java call to the C# method, which a subclass may override.
		/// </summary>
		static void n_LightButtonCallOnClick (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.LightButtonCallOnClick ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='lightButtonCallOnClick' and count(parameter)=0]"
		[Register ("lightButtonCallOnClick", "()V", "GetLightButtonCallOnClickHandler")]
		public virtual unsafe void LightButtonCallOnClick ()
		{
			// A no-argument void method, so null stands in for the argument array.
			const string __id = "lightButtonCallOnClick.()V";
			
			// Makes the same virtual or non-virtual choice as the other calls, so a subclass
			// calling base reaches the Java implementation directly.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Connector cache for setBackgroundMaskAlpha. F is a Java float, matched by the C# float
		/// parameter.
		/// </summary>
		static Delegate cb_setBackgroundMaskAlpha_F;
		static Delegate GetSetBackgroundMaskAlpha_FHandler ()
		{
			if (cb_setBackgroundMaskAlpha_F == null)
				cb_setBackgroundMaskAlpha_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetBackgroundMaskAlpha_F);
			return cb_setBackgroundMaskAlpha_F;
		}

		/// <summary>
		/// The float crosses unchanged, and no range check happens on either side of this bridge.
		/// </summary>
		static void n_SetBackgroundMaskAlpha_F (IntPtr jnienv, IntPtr native__this, float alpha)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetBackgroundMaskAlpha (alpha);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setBackgroundMaskAlpha' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setBackgroundMaskAlpha", "(F)V", "GetSetBackgroundMaskAlpha_FHandler")]
		public virtual unsafe void SetBackgroundMaskAlpha (float alpha)
		{
			// The signature is "(F)V". The alpha value is sent as given, for example 1.5f stays
			// 1.5f, and any clamping is left to the Java method.
			const string __id = "setBackgroundMaskAlpha.(F)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (alpha);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setBatteryVisible; PPZ_V, one boolean.
		/// </summary>
		static Delegate cb_setBatteryVisible_Z;
		static Delegate GetSetBatteryVisible_ZHandler ()
		{
			if (cb_setBatteryVisible_Z == null)
				cb_setBatteryVisible_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetBatteryVisible_Z);
			return cb_setBatteryVisible_Z;
		}

		static void n_SetBatteryVisible_Z (IntPtr jnienv, IntPtr native__this, bool visible)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetBatteryVisible (visible);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setBatteryVisible' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setBatteryVisible", "(Z)V", "GetSetBatteryVisible_ZHandler")]
		public virtual unsafe void SetBatteryVisible (bool visible)
		{
			// A single boolean argument, "(Z)V"; the JniArgumentValue bool constructor writes it
			// as a Java boolean.
			const string __id = "setBatteryVisible.(Z)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (visible);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setBleStateColor; one int through PPI_V.
		/// </summary>
		static Delegate cb_setBleStateColor_I;
		static Delegate GetSetBleStateColor_IHandler ()
		{
			if (cb_setBleStateColor_I == null)
				cb_setBleStateColor_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetBleStateColor_I);
			return cb_setBleStateColor_I;
		}

		static void n_SetBleStateColor_I (IntPtr jnienv, IntPtr native__this, int color)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetBleStateColor (color);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setBleStateColor' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setBleStateColor", "(I)V", "GetSetBleStateColor_IHandler")]
		public virtual unsafe void SetBleStateColor (int color)
		{
			// The int is passed bit for bit. A value with the high bit set, such as 0xFF00FF00
			// cast to int, reaches Java as the same negative int.
			const string __id = "setBleStateColor.(I)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (color);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setBleUiVisible; the same boolean shape as setBatteryVisible.
		/// </summary>
		static Delegate cb_setBleUiVisible_Z;
		static Delegate GetSetBleUiVisible_ZHandler ()
		{
			if (cb_setBleUiVisible_Z == null)
				cb_setBleUiVisible_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetBleUiVisible_Z);
			return cb_setBleUiVisible_Z;
		}

		static void n_SetBleUiVisible_Z (IntPtr jnienv, IntPtr native__this, bool visible)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetBleUiVisible (visible);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setBleUiVisible' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setBleUiVisible", "(Z)V", "GetSetBleUiVisible_ZHandler")]
		public virtual unsafe void SetBleUiVisible (bool visible)
		{
			// Forwards visible to Java through "(Z)V".
			const string __id = "setBleUiVisible.(Z)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (visible);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setBorderBackgroundImage; one Drawable reference, PPL_V.
		/// </summary>
		static Delegate cb_setBorderBackgroundImage_Landroid_graphics_drawable_Drawable_;
		static Delegate GetSetBorderBackgroundImage_Landroid_graphics_drawable_Drawable_Handler ()
		{
			if (cb_setBorderBackgroundImage_Landroid_graphics_drawable_Drawable_ == null)
				cb_setBorderBackgroundImage_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetBorderBackgroundImage_Landroid_graphics_drawable_Drawable_);
			return cb_setBorderBackgroundImage_Landroid_graphics_drawable_Drawable_;
		}

		/// <summary>
		/// The Drawable handle is borrowed from Java and wrapped without taking ownership before it
		/// is forwarded.
		/// </summary>
		static void n_SetBorderBackgroundImage_Landroid_graphics_drawable_Drawable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_borderBackgroundImage)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A null Java reference yields null here, and the null-forgiving operator below does
			// not change that, so an override must expect null.
			global::Android.Graphics.Drawables.Drawable? borderBackgroundImage = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_borderBackgroundImage, JniHandleOwnership.DoNotTransfer);
			__this.SetBorderBackgroundImage (borderBackgroundImage!);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setBorderBackgroundImage' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
		[Register ("setBorderBackgroundImage", "(Landroid/graphics/drawable/Drawable;)V", "GetSetBorderBackgroundImage_Landroid_graphics_drawable_Drawable_Handler")]
		public virtual unsafe void SetBorderBackgroundImage (global::Android.Graphics.Drawables.Drawable borderBackgroundImage)
		{
			// The signature takes android.graphics.drawable.Drawable. Object arguments pass as the
			// wrapper's existing handle, so this method creates and frees no reference.
			const string __id = "setBorderBackgroundImage.(Landroid/graphics/drawable/Drawable;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null drawable becomes IntPtr.Zero, which is a Java null; otherwise the handle
				// is read through the Java.Lang.Object cast.
				__args [0] = new JniArgumentValue ((borderBackgroundImage == null) ? IntPtr.Zero : ((global::Java.Lang.Object) borderBackgroundImage).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the managed wrapper reachable until the Java call has returned. Without
				// it, the collector could finalize the wrapper and release the handle while Java
				// is still using it.
				global::System.GC.KeepAlive (borderBackgroundImage);
			}
		}

		/// <summary>
		/// Connector cache for setCameraFrameBorderWidth; PPI_V.
		/// </summary>
		static Delegate cb_setCameraFrameBorderWidth_I;
		static Delegate GetSetCameraFrameBorderWidth_IHandler ()
		{
			if (cb_setCameraFrameBorderWidth_I == null)
				cb_setCameraFrameBorderWidth_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetCameraFrameBorderWidth_I);
			return cb_setCameraFrameBorderWidth_I;
		}

		static void n_SetCameraFrameBorderWidth_I (IntPtr jnienv, IntPtr native__this, int cameraFrameBorderWidth)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetCameraFrameBorderWidth (cameraFrameBorderWidth);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setCameraFrameBorderWidth' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setCameraFrameBorderWidth", "(I)V", "GetSetCameraFrameBorderWidth_IHandler")]
		public virtual unsafe void SetCameraFrameBorderWidth (int cameraFrameBorderWidth)
		{
			// One int, "(I)V". The width is not validated before it reaches Java, so a value like
			// -3 is passed through.
			const string __id = "setCameraFrameBorderWidth.(I)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (cameraFrameBorderWidth);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setCameraFrameCornerRadius; PPF_V, one float.
		/// </summary>
		static Delegate cb_setCameraFrameCornerRadius_F;
		static Delegate GetSetCameraFrameCornerRadius_FHandler ()
		{
			if (cb_setCameraFrameCornerRadius_F == null)
				cb_setCameraFrameCornerRadius_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetCameraFrameCornerRadius_F);
			return cb_setCameraFrameCornerRadius_F;
		}

		static void n_SetCameraFrameCornerRadius_F (IntPtr jnienv, IntPtr native__this, float cameraFrameCornerRadius)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetCameraFrameCornerRadius (cameraFrameCornerRadius);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setCameraFrameCornerRadius' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setCameraFrameCornerRadius", "(F)V", "GetSetCameraFrameCornerRadius_FHandler")]
		public virtual unsafe void SetCameraFrameCornerRadius (float cameraFrameCornerRadius)
		{
			// The signature is "(F)V"; the radius goes over as a 32-bit float with no conversion.
			const string __id = "setCameraFrameCornerRadius.(F)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (cameraFrameCornerRadius);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setCameraFrameLineCap. The L is a Paint.Cap object, because Java
		/// enum constants cross JNI as object references.
		/// </summary>
		static Delegate cb_setCameraFrameLineCap_Landroid_graphics_Paint_Cap_;
		static Delegate GetSetCameraFrameLineCap_Landroid_graphics_Paint_Cap_Handler ()
		{
			if (cb_setCameraFrameLineCap_Landroid_graphics_Paint_Cap_ == null)
				cb_setCameraFrameLineCap_Landroid_graphics_Paint_Cap_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCameraFrameLineCap_Landroid_graphics_Paint_Cap_);
			return cb_setCameraFrameLineCap_Landroid_graphics_Paint_Cap_;
		}

		/// <summary>
		/// The Cap handle is borrowed and wrapped with DoNotTransfer before being forwarded.
		/// </summary>
		static void n_SetCameraFrameLineCap_Landroid_graphics_Paint_Cap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cap)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Paint.Cap? cap = global::Java.Lang.Object.GetObject<global::Android.Graphics.Paint.Cap> (native_cap, JniHandleOwnership.DoNotTransfer);
			__this.SetCameraFrameLineCap (cap!);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setCameraFrameLineCap' and count(parameter)=1 and parameter[1][@type='android.graphics.Paint.Cap']]"
		[Register ("setCameraFrameLineCap", "(Landroid/graphics/Paint$Cap;)V", "GetSetCameraFrameLineCap_Landroid_graphics_Paint_Cap_Handler")]
		public virtual unsafe void SetCameraFrameLineCap (global::Android.Graphics.Paint.Cap cap)
		{
			// JNI signatures write nested classes with a $, as in Paint$Cap, so the lookup would
			// not find a signature spelled Paint.Cap.
			const string __id = "setCameraFrameLineCap.(Landroid/graphics/Paint$Cap;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null cap sends a Java null; otherwise the enum object's handle is passed.
				__args [0] = new JniArgumentValue ((cap == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cap).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps cap alive for the length of the call, as the drawable setters do.
				global::System.GC.KeepAlive (cap);
			}
		}

		/// <summary>
		/// Connector cache for setCameraFrameLineLength; PPI_V.
		/// </summary>
		static Delegate cb_setCameraFrameLineLength_I;
		static Delegate GetSetCameraFrameLineLength_IHandler ()
		{
			if (cb_setCameraFrameLineLength_I == null)
				cb_setCameraFrameLineLength_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetCameraFrameLineLength_I);
			return cb_setCameraFrameLineLength_I;
		}

		static void n_SetCameraFrameLineLength_I (IntPtr jnienv, IntPtr native__this, int cameraFrameLineLength)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetCameraFrameLineLength (cameraFrameLineLength);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setCameraFrameLineLength' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setCameraFrameLineLength", "(I)V", "GetSetCameraFrameLineLength_IHandler")]
		public virtual unsafe void SetCameraFrameLineLength (int cameraFrameLineLength)
		{
			// The signature is "(I)V", and the length is forwarded unchanged.
			const string __id = "setCameraFrameLineLength.(I)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (cameraFrameLineLength);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setCameraFrameOffsetWidth; one int.
		/// </summary>
		static Delegate cb_setCameraFrameOffsetWidth_I;
		static Delegate GetSetCameraFrameOffsetWidth_IHandler ()
		{
			if (cb_setCameraFrameOffsetWidth_I == null)
				cb_setCameraFrameOffsetWidth_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetCameraFrameOffsetWidth_I);
			return cb_setCameraFrameOffsetWidth_I;
		}

		static void n_SetCameraFrameOffsetWidth_I (IntPtr jnienv, IntPtr native__this, int cameraFrameOffsetWidth)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetCameraFrameOffsetWidth (cameraFrameOffsetWidth);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setCameraFrameOffsetWidth' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setCameraFrameOffsetWidth", "(I)V", "GetSetCameraFrameOffsetWidth_IHandler")]
		public virtual unsafe void SetCameraFrameOffsetWidth (int cameraFrameOffsetWidth)
		{
			// The signature is "(I)V"; the offset is passed as given, including negative values.
			const string __id = "setCameraFrameOffsetWidth.(I)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (cameraFrameOffsetWidth);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setCameraFrameShapeType; PPI_V.
		/// </summary>
		static Delegate cb_setCameraFrameShapeType_I;
		static Delegate GetSetCameraFrameShapeType_IHandler ()
		{
			if (cb_setCameraFrameShapeType_I == null)
				cb_setCameraFrameShapeType_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetCameraFrameShapeType_I);
			return cb_setCameraFrameShapeType_I;
		}

		static void n_SetCameraFrameShapeType_I (IntPtr jnienv, IntPtr native__this, int cameraFrameShapeType)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetCameraFrameShapeType (cameraFrameShapeType);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setCameraFrameShapeType' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setCameraFrameShapeType", "(I)V", "GetSetCameraFrameShapeType_IHandler")]
		public virtual unsafe void SetCameraFrameShapeType (int cameraFrameShapeType)
		{
			// The shape type is a bare int. No IntDef or other check limits it here, so the Java
			// method alone decides which values it accepts.
			const string __id = "setCameraFrameShapeType.(I)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (cameraFrameShapeType);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setCameraFrameVerticalPositionMultiplier; D marks a Java double.
		/// </summary>
		static Delegate cb_setCameraFrameVerticalPositionMultiplier_D;
		static Delegate GetSetCameraFrameVerticalPositionMultiplier_DHandler ()
		{
			if (cb_setCameraFrameVerticalPositionMultiplier_D == null)
				cb_setCameraFrameVerticalPositionMultiplier_D = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPD_V) n_SetCameraFrameVerticalPositionMultiplier_D);
			return cb_setCameraFrameVerticalPositionMultiplier_D;
		}

		/// <summary>
		/// The double arrives as a 64-bit value and is forwarded untouched.
		/// </summary>
		static void n_SetCameraFrameVerticalPositionMultiplier_D (IntPtr jnienv, IntPtr native__this, double cameraFrameVerticalPositionMultiplier)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetCameraFrameVerticalPositionMultiplier (cameraFrameVerticalPositionMultiplier);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setCameraFrameVerticalPositionMultiplier' and count(parameter)=1 and parameter[1][@type='double']]"
		[Register ("setCameraFrameVerticalPositionMultiplier", "(D)V", "GetSetCameraFrameVerticalPositionMultiplier_DHandler")]
		public virtual unsafe void SetCameraFrameVerticalPositionMultiplier (double cameraFrameVerticalPositionMultiplier)
		{
			// The signature is "(D)V"; a double takes one JniArgumentValue slot, like any other
			// argument.
			const string __id = "setCameraFrameVerticalPositionMultiplier.(D)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (cameraFrameVerticalPositionMultiplier);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setCameraPreviewSize; PPIII_V for three ints.
		/// </summary>
		static Delegate cb_setCameraPreviewSize_III;
		static Delegate GetSetCameraPreviewSize_IIIHandler ()
		{
			if (cb_setCameraPreviewSize_III == null)
				cb_setCameraPreviewSize_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_V) n_SetCameraPreviewSize_III);
			return cb_setCameraPreviewSize_III;
		}

		/// <summary>
		/// Java's argument order is orientation, frameWidth, frameHeight, and the forwarded call
		/// keeps that order.
		/// </summary>
		static void n_SetCameraPreviewSize_III (IntPtr jnienv, IntPtr native__this, int orientation, int frameWidth, int frameHeight)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetCameraPreviewSize (orientation, frameWidth, frameHeight);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setCameraPreviewSize' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("setCameraPreviewSize", "(III)V", "GetSetCameraPreviewSize_IIIHandler")]
		public virtual unsafe void SetCameraPreviewSize (int orientation, int frameWidth, int frameHeight)
		{
			// The signature is "(III)V", and the slot order below is what gives each value its
			// meaning on the Java side. Swapping frameWidth and frameHeight here would turn (0,
			// 1920, 1080) into (0, 1080, 1920) at the Java end.
			const string __id = "setCameraPreviewSize.(III)V";
			
			// Three slots, filled in signature order.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (orientation);
			__args [1] = new JniArgumentValue (frameWidth);
			__args [2] = new JniArgumentValue (frameHeight);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setCameraSwapBtnImageDrawable; PPL_V.
		/// </summary>
		static Delegate cb_setCameraSwapBtnImageDrawable_Landroid_graphics_drawable_Drawable_;
		static Delegate GetSetCameraSwapBtnImageDrawable_Landroid_graphics_drawable_Drawable_Handler ()
		{
			if (cb_setCameraSwapBtnImageDrawable_Landroid_graphics_drawable_Drawable_ == null)
				cb_setCameraSwapBtnImageDrawable_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCameraSwapBtnImageDrawable_Landroid_graphics_drawable_Drawable_);
			return cb_setCameraSwapBtnImageDrawable_Landroid_graphics_drawable_Drawable_;
		}

		/// <summary>
		/// The borrowed Drawable handle is wrapped without ownership and passed to the setter,
		/// which a subclass may override.
		/// </summary>
		static void n_SetCameraSwapBtnImageDrawable_Landroid_graphics_drawable_Drawable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cameraSwitchButtonDrawable)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Drawables.Drawable? cameraSwitchButtonDrawable = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_cameraSwitchButtonDrawable, JniHandleOwnership.DoNotTransfer);
			__this.SetCameraSwapBtnImageDrawable (cameraSwitchButtonDrawable!);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setCameraSwapBtnImageDrawable' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
		[Register ("setCameraSwapBtnImageDrawable", "(Landroid/graphics/drawable/Drawable;)V", "GetSetCameraSwapBtnImageDrawable_Landroid_graphics_drawable_Drawable_Handler")]
		public virtual unsafe void SetCameraSwapBtnImageDrawable (global::Android.Graphics.Drawables.Drawable cameraSwitchButtonDrawable)
		{
			// Same drawable marshalling as setBorderBackgroundImage: the handle or IntPtr.Zero,
			// then GC.KeepAlive in the finally block.
			const string __id = "setCameraSwapBtnImageDrawable.(Landroid/graphics/drawable/Drawable;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((cameraSwitchButtonDrawable == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cameraSwitchButtonDrawable).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (cameraSwitchButtonDrawable);
			}
		}

		/// <summary>
		/// Connector cache for setCameraSwapBtnVisible; PPZ_V.
		/// </summary>
		static Delegate cb_setCameraSwapBtnVisible_Z;
		static Delegate GetSetCameraSwapBtnVisible_ZHandler ()
		{
			if (cb_setCameraSwapBtnVisible_Z == null)
				cb_setCameraSwapBtnVisible_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetCameraSwapBtnVisible_Z);
			return cb_setCameraSwapBtnVisible_Z;
		}

		static void n_SetCameraSwapBtnVisible_Z (IntPtr jnienv, IntPtr native__this, bool visible)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetCameraSwapBtnVisible (visible);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setCameraSwapBtnVisible' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setCameraSwapBtnVisible", "(Z)V", "GetSetCameraSwapBtnVisible_ZHandler")]
		public virtual unsafe void SetCameraSwapBtnVisible (bool visible)
		{
			// One boolean, "(Z)V".
			const string __id = "setCameraSwapBtnVisible.(Z)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (visible);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setCaptureBtnEnable; PPZ_V.
		/// </summary>
		static Delegate cb_setCaptureBtnEnable_Z;
		static Delegate GetSetCaptureBtnEnable_ZHandler ()
		{
			if (cb_setCaptureBtnEnable_Z == null)
				cb_setCaptureBtnEnable_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetCaptureBtnEnable_Z);
			return cb_setCaptureBtnEnable_Z;
		}

		static void n_SetCaptureBtnEnable_Z (IntPtr jnienv, IntPtr native__this, bool enable)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetCaptureBtnEnable (enable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setCaptureBtnEnable' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setCaptureBtnEnable", "(Z)V", "GetSetCaptureBtnEnable_ZHandler")]
		public virtual unsafe void SetCaptureBtnEnable (bool enable)
		{
			// Forwards enable as a Java boolean.
			const string __id = "setCaptureBtnEnable.(Z)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (enable);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setCaptureBtnImageDrawable; one Drawable reference.
		/// </summary>
		static Delegate cb_setCaptureBtnImageDrawable_Landroid_graphics_drawable_Drawable_;
		static Delegate GetSetCaptureBtnImageDrawable_Landroid_graphics_drawable_Drawable_Handler ()
		{
			if (cb_setCaptureBtnImageDrawable_Landroid_graphics_drawable_Drawable_ == null)
				cb_setCaptureBtnImageDrawable_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCaptureBtnImageDrawable_Landroid_graphics_drawable_Drawable_);
			return cb_setCaptureBtnImageDrawable_Landroid_graphics_drawable_Drawable_;
		}

		/// <summary>
		/// The handle is borrowed and wrapped with DoNotTransfer, then forwarded to the setter,
		/// which a subclass may override.
		/// </summary>
		static void n_SetCaptureBtnImageDrawable_Landroid_graphics_drawable_Drawable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_captureButtonDrawable)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Drawables.Drawable? captureButtonDrawable = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_captureButtonDrawable, JniHandleOwnership.DoNotTransfer);
			__this.SetCaptureBtnImageDrawable (captureButtonDrawable!);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setCaptureBtnImageDrawable' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
		[Register ("setCaptureBtnImageDrawable", "(Landroid/graphics/drawable/Drawable;)V", "GetSetCaptureBtnImageDrawable_Landroid_graphics_drawable_Drawable_Handler")]
		public virtual unsafe void SetCaptureBtnImageDrawable (global::Android.Graphics.Drawables.Drawable captureButtonDrawable)
		{
			// The drawable is passed by its existing handle. No new JNI reference is created, so
			// the finally block only has to keep the wrapper alive.
			const string __id = "setCaptureBtnImageDrawable.(Landroid/graphics/drawable/Drawable;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((captureButtonDrawable == null) ? IntPtr.Zero : ((global::Java.Lang.Object) captureButtonDrawable).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (captureButtonDrawable);
			}
		}

		/// <summary>
		/// Connector cache for setCaptureBtnVisible.
		/// </summary>
		static Delegate cb_setCaptureBtnVisible_Z;
		static Delegate GetSetCaptureBtnVisible_ZHandler ()
		{
			if (cb_setCaptureBtnVisible_Z == null)
				cb_setCaptureBtnVisible_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetCaptureBtnVisible_Z);
			return cb_setCaptureBtnVisible_Z;
		}

		static void n_SetCaptureBtnVisible_Z (IntPtr jnienv, IntPtr native__this, bool visible)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetCaptureBtnVisible (visible);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setCaptureBtnVisible' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setCaptureBtnVisible", "(Z)V", "GetSetCaptureBtnVisible_ZHandler")]
		public virtual unsafe void SetCaptureBtnVisible (bool visible)
		{
			// The signature is "(Z)V".
			const string __id = "setCaptureBtnVisible.(Z)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (visible);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setChangeFrameBtnImageDrawable; PPL_V.
		/// </summary>
		static Delegate cb_setChangeFrameBtnImageDrawable_Landroid_graphics_drawable_Drawable_;
		static Delegate GetSetChangeFrameBtnImageDrawable_Landroid_graphics_drawable_Drawable_Handler ()
		{
			if (cb_setChangeFrameBtnImageDrawable_Landroid_graphics_drawable_Drawable_ == null)
				cb_setChangeFrameBtnImageDrawable_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetChangeFrameBtnImageDrawable_Landroid_graphics_drawable_Drawable_);
			return cb_setChangeFrameBtnImageDrawable_Landroid_graphics_drawable_Drawable_;
		}

		static void n_SetChangeFrameBtnImageDrawable_Landroid_graphics_drawable_Drawable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_drawable)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Drawables.Drawable? drawable = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_drawable, JniHandleOwnership.DoNotTransfer);
			__this.SetChangeFrameBtnImageDrawable (drawable!);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setChangeFrameBtnImageDrawable' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
		[Register ("setChangeFrameBtnImageDrawable", "(Landroid/graphics/drawable/Drawable;)V", "GetSetChangeFrameBtnImageDrawable_Landroid_graphics_drawable_Drawable_Handler")]
		public virtual unsafe void SetChangeFrameBtnImageDrawable (global::Android.Graphics.Drawables.Drawable drawable)
		{
			// The same marshalling as the other drawable setters: handle or null, kept alive
			// through the call.
			const string __id = "setChangeFrameBtnImageDrawable.(Landroid/graphics/drawable/Drawable;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((drawable == null) ? IntPtr.Zero : ((global::Java.Lang.Object) drawable).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (drawable);
			}
		}

		/// <summary>
		/// Connector cache for setChangeFrameBtnVisible; PPZ_V.
		/// </summary>
		static Delegate cb_setChangeFrameBtnVisible_Z;
		static Delegate GetSetChangeFrameBtnVisible_ZHandler ()
		{
			if (cb_setChangeFrameBtnVisible_Z == null)
				cb_setChangeFrameBtnVisible_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetChangeFrameBtnVisible_Z);
			return cb_setChangeFrameBtnVisible_Z;
		}

		static void n_SetChangeFrameBtnVisible_Z (IntPtr jnienv, IntPtr native__this, bool visible)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetChangeFrameBtnVisible (visible);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setChangeFrameBtnVisible' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setChangeFrameBtnVisible", "(Z)V", "GetSetChangeFrameBtnVisible_ZHandler")]
		public virtual unsafe void SetChangeFrameBtnVisible (bool visible)
		{
			// Forwards visible through "(Z)V".
			const string __id = "setChangeFrameBtnVisible.(Z)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (visible);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setCloseBtnImageDrawable.
		/// </summary>
		static Delegate cb_setCloseBtnImageDrawable_Landroid_graphics_drawable_Drawable_;
		static Delegate GetSetCloseBtnImageDrawable_Landroid_graphics_drawable_Drawable_Handler ()
		{
			if (cb_setCloseBtnImageDrawable_Landroid_graphics_drawable_Drawable_ == null)
				cb_setCloseBtnImageDrawable_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCloseBtnImageDrawable_Landroid_graphics_drawable_Drawable_);
			return cb_setCloseBtnImageDrawable_Landroid_graphics_drawable_Drawable_;
		}

		/// <summary>
		/// Wraps the borrowed Drawable and forwards it.
		/// </summary>
		static void n_SetCloseBtnImageDrawable_Landroid_graphics_drawable_Drawable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_closeButtonDrawable)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Drawables.Drawable? closeButtonDrawable = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_closeButtonDrawable, JniHandleOwnership.DoNotTransfer);
			__this.SetCloseBtnImageDrawable (closeButtonDrawable!);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setCloseBtnImageDrawable' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
		[Register ("setCloseBtnImageDrawable", "(Landroid/graphics/drawable/Drawable;)V", "GetSetCloseBtnImageDrawable_Landroid_graphics_drawable_Drawable_Handler")]
		public virtual unsafe void SetCloseBtnImageDrawable (global::Android.Graphics.Drawables.Drawable closeButtonDrawable)
		{
			// Passes the drawable handle or a Java null, and keeps the wrapper alive until the
			// call returns.
			const string __id = "setCloseBtnImageDrawable.(Landroid/graphics/drawable/Drawable;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((closeButtonDrawable == null) ? IntPtr.Zero : ((global::Java.Lang.Object) closeButtonDrawable).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (closeButtonDrawable);
			}
		}

		/// <summary>
		/// Connector cache for setCloseBtnVisible.
		/// </summary>
		static Delegate cb_setCloseBtnVisible_Z;
		static Delegate GetSetCloseBtnVisible_ZHandler ()
		{
			if (cb_setCloseBtnVisible_Z == null)
				cb_setCloseBtnVisible_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetCloseBtnVisible_Z);
			return cb_setCloseBtnVisible_Z;
		}

		static void n_SetCloseBtnVisible_Z (IntPtr jnienv, IntPtr native__this, bool visible)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetCloseBtnVisible (visible);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setCloseBtnVisible' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setCloseBtnVisible", "(Z)V", "GetSetCloseBtnVisible_ZHandler")]
		public virtual unsafe void SetCloseBtnVisible (bool visible)
		{
			// One boolean argument.
			const string __id = "setCloseBtnVisible.(Z)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (visible);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setCloseButtonEnable. The Java name spells out Button, unlike
		/// setCloseBtnVisible, and both the id string and the Register name must match it exactly.
		/// </summary>
		static Delegate cb_setCloseButtonEnable_Z;
		static Delegate GetSetCloseButtonEnable_ZHandler ()
		{
			if (cb_setCloseButtonEnable_Z == null)
				cb_setCloseButtonEnable_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetCloseButtonEnable_Z);
			return cb_setCloseButtonEnable_Z;
		}

		static void n_SetCloseButtonEnable_Z (IntPtr jnienv, IntPtr native__this, bool enable)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetCloseButtonEnable (enable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setCloseButtonEnable' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setCloseButtonEnable", "(Z)V", "GetSetCloseButtonEnable_ZHandler")]
		public virtual unsafe void SetCloseButtonEnable (bool enable)
		{
			// The signature is "(Z)V" under the exact Java name setCloseButtonEnable.
			const string __id = "setCloseButtonEnable.(Z)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (enable);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setCustomStatusPositionMultiplier; PPD_V, one double.
		/// </summary>
		static Delegate cb_setCustomStatusPositionMultiplier_D;
		static Delegate GetSetCustomStatusPositionMultiplier_DHandler ()
		{
			if (cb_setCustomStatusPositionMultiplier_D == null)
				cb_setCustomStatusPositionMultiplier_D = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPD_V) n_SetCustomStatusPositionMultiplier_D);
			return cb_setCustomStatusPositionMultiplier_D;
		}

		static void n_SetCustomStatusPositionMultiplier_D (IntPtr jnienv, IntPtr native__this, double customStatusPositionMultiplier)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetCustomStatusPositionMultiplier (customStatusPositionMultiplier);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setCustomStatusPositionMultiplier' and count(parameter)=1 and parameter[1][@type='double']]"
		[Register ("setCustomStatusPositionMultiplier", "(D)V", "GetSetCustomStatusPositionMultiplier_DHandler")]
		public virtual unsafe void SetCustomStatusPositionMultiplier (double customStatusPositionMultiplier)
		{
			// The double is forwarded unchanged through "(D)V".
			const string __id = "setCustomStatusPositionMultiplier.(D)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (customStatusPositionMultiplier);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setCustomStatusText; the L is an android.text.SpannableString.
		/// </summary>
		static Delegate cb_setCustomStatusText_Landroid_text_SpannableString_;
		static Delegate GetSetCustomStatusText_Landroid_text_SpannableString_Handler ()
		{
			if (cb_setCustomStatusText_Landroid_text_SpannableString_ == null)
				cb_setCustomStatusText_Landroid_text_SpannableString_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCustomStatusText_Landroid_text_SpannableString_);
			return cb_setCustomStatusText_Landroid_text_SpannableString_;
		}

		static void n_SetCustomStatusText_Landroid_text_SpannableString_ (IntPtr jnienv, IntPtr native__this, IntPtr native__string)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The SpannableString stays a Java object wrapped by reference, rather than being
			// copied into a C# string as the java.lang.String parameters elsewhere are.
			global::Android.Text.SpannableString? @string = global::Java.Lang.Object.GetObject<global::Android.Text.SpannableString> (native__string, JniHandleOwnership.DoNotTransfer);
			__this.SetCustomStatusText (@string!);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setCustomStatusText' and count(parameter)=1 and parameter[1][@type='android.text.SpannableString']]"
		[Register ("setCustomStatusText", "(Landroid/text/SpannableString;)V", "GetSetCustomStatusText_Landroid_text_SpannableString_Handler")]
		public virtual unsafe void SetCustomStatusText (global::Android.Text.SpannableString @string)
		{
			// Because this takes a SpannableString object and not a java.lang.String, no NewString
			// and DeleteLocalRef pair is needed; the wrapper's handle is passed directly.
			const string __id = "setCustomStatusText.(Landroid/text/SpannableString;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((@string == null) ? IntPtr.Zero : ((global::Java.Lang.Object) @string).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (@string);
			}
		}

		/// <summary>
		/// Connector cache for setDoublePageSpread; PPZ_V.
		/// </summary>
		static Delegate cb_setDoublePageSpread_Z;
		static Delegate GetSetDoublePageSpread_ZHandler ()
		{
			if (cb_setDoublePageSpread_Z == null)
				cb_setDoublePageSpread_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetDoublePageSpread_Z);
			return cb_setDoublePageSpread_Z;
		}

		static void n_SetDoublePageSpread_Z (IntPtr jnienv, IntPtr native__this, bool isDoublePageSpread)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetDoublePageSpread (isDoublePageSpread);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setDoublePageSpread' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setDoublePageSpread", "(Z)V", "GetSetDoublePageSpread_ZHandler")]
		public virtual unsafe void SetDoublePageSpread (bool isDoublePageSpread)
		{
			// One boolean, "(Z)V".
			const string __id = "setDoublePageSpread.(Z)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (isDoublePageSpread);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setIsFullScreenPreview; PPZ_V.
		/// </summary>
		static Delegate cb_setIsFullScreenPreview_Z;
		static Delegate GetSetIsFullScreenPreview_ZHandler ()
		{
			if (cb_setIsFullScreenPreview_Z == null)
				cb_setIsFullScreenPreview_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetIsFullScreenPreview_Z);
			return cb_setIsFullScreenPreview_Z;
		}

		static void n_SetIsFullScreenPreview_Z (IntPtr jnienv, IntPtr native__this, bool isFullScreenPreview)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetIsFullScreenPreview (isFullScreenPreview);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setIsFullScreenPreview' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setIsFullScreenPreview", "(Z)V", "GetSetIsFullScreenPreview_ZHandler")]
		public virtual unsafe void SetIsFullScreenPreview (bool isFullScreenPreview)
		{
			// Forwards isFullScreenPreview as a Java boolean.
			const string __id = "setIsFullScreenPreview.(Z)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (isFullScreenPreview);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setLightBtnImageDrawable, whose Java parameter is named
		/// torchImageOnDrawable.
		/// </summary>
		static Delegate cb_setLightBtnImageDrawable_Landroid_graphics_drawable_Drawable_;
		static Delegate GetSetLightBtnImageDrawable_Landroid_graphics_drawable_Drawable_Handler ()
		{
			if (cb_setLightBtnImageDrawable_Landroid_graphics_drawable_Drawable_ == null)
				cb_setLightBtnImageDrawable_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetLightBtnImageDrawable_Landroid_graphics_drawable_Drawable_);
			return cb_setLightBtnImageDrawable_Landroid_graphics_drawable_Drawable_;
		}

		/// <summary>
		/// The borrowed Drawable is wrapped and forwarded.
		/// </summary>
		static void n_SetLightBtnImageDrawable_Landroid_graphics_drawable_Drawable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_torchImageOnDrawable)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Drawables.Drawable? torchImageOnDrawable = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_torchImageOnDrawable, JniHandleOwnership.DoNotTransfer);
			__this.SetLightBtnImageDrawable (torchImageOnDrawable!);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setLightBtnImageDrawable' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
		[Register ("setLightBtnImageDrawable", "(Landroid/graphics/drawable/Drawable;)V", "GetSetLightBtnImageDrawable_Landroid_graphics_drawable_Drawable_Handler")]
		public virtual unsafe void SetLightBtnImageDrawable (global::Android.Graphics.Drawables.Drawable torchImageOnDrawable)
		{
			// Passes the drawable handle or a Java null, and keeps the wrapper alive until Java
			// returns.
			const string __id = "setLightBtnImageDrawable.(Landroid/graphics/drawable/Drawable;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((torchImageOnDrawable == null) ? IntPtr.Zero : ((global::Java.Lang.Object) torchImageOnDrawable).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (torchImageOnDrawable);
			}
		}

		/// <summary>
		/// Connector cache for setLightBtnVisible.
		/// </summary>
		static Delegate cb_setLightBtnVisible_Z;
		static Delegate GetSetLightBtnVisible_ZHandler ()
		{
			if (cb_setLightBtnVisible_Z == null)
				cb_setLightBtnVisible_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetLightBtnVisible_Z);
			return cb_setLightBtnVisible_Z;
		}

		static void n_SetLightBtnVisible_Z (IntPtr jnienv, IntPtr native__this, bool visible)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetLightBtnVisible (visible);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setLightBtnVisible' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setLightBtnVisible", "(Z)V", "GetSetLightBtnVisible_ZHandler")]
		public virtual unsafe void SetLightBtnVisible (bool visible)
		{
			// One boolean.
			const string __id = "setLightBtnVisible.(Z)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (visible);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setLightButtonEnable.
		/// </summary>
		static Delegate cb_setLightButtonEnable_Z;
		static Delegate GetSetLightButtonEnable_ZHandler ()
		{
			if (cb_setLightButtonEnable_Z == null)
				cb_setLightButtonEnable_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetLightButtonEnable_Z);
			return cb_setLightButtonEnable_Z;
		}

		static void n_SetLightButtonEnable_Z (IntPtr jnienv, IntPtr native__this, bool enable)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetLightButtonEnable (enable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setLightButtonEnable' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setLightButtonEnable", "(Z)V", "GetSetLightButtonEnable_ZHandler")]
		public virtual unsafe void SetLightButtonEnable (bool enable)
		{
			// Forwards enable through "(Z)V".
			const string __id = "setLightButtonEnable.(Z)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (enable);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setMessageBackColor. PPZI_V is a boolean followed by an int, a shape
		/// shared by setMessageBackColor, setMessageColor, setMessageSize and setMessageVisibility.
		/// </summary>
		static Delegate cb_setMessageBackColor_ZI;
		static Delegate GetSetMessageBackColor_ZIHandler ()
		{
			if (cb_setMessageBackColor_ZI == null)
				cb_setMessageBackColor_ZI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZI_V) n_SetMessageBackColor_ZI);
			return cb_setMessageBackColor_ZI;
		}

		/// <summary>
		/// isMain and color arrive in Java order and are passed on unchanged.
		/// </summary>
		static void n_SetMessageBackColor_ZI (IntPtr jnienv, IntPtr native__this, bool isMain, int color)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetMessageBackColor (isMain, color);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setMessageBackColor' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='int']]"
		[Register ("setMessageBackColor", "(ZI)V", "GetSetMessageBackColor_ZIHandler")]
		public virtual unsafe void SetMessageBackColor (bool isMain, int color)
		{
			// The signature "(ZI)V" puts the boolean first and the int second, and the slots below
			// follow that order.
			const string __id = "setMessageBackColor.(ZI)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (isMain);
			__args [1] = new JniArgumentValue (color);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setMessageColor; the same ZI shape.
		/// </summary>
		static Delegate cb_setMessageColor_ZI;
		static Delegate GetSetMessageColor_ZIHandler ()
		{
			if (cb_setMessageColor_ZI == null)
				cb_setMessageColor_ZI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZI_V) n_SetMessageColor_ZI);
			return cb_setMessageColor_ZI;
		}

		static void n_SetMessageColor_ZI (IntPtr jnienv, IntPtr native__this, bool isMain, int color)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetMessageColor (isMain, color);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setMessageColor' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='int']]"
		[Register ("setMessageColor", "(ZI)V", "GetSetMessageColor_ZIHandler")]
		public virtual unsafe void SetMessageColor (bool isMain, int color)
		{
			// Boolean then int, as in setMessageBackColor.
			const string __id = "setMessageColor.(ZI)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (isMain);
			__args [1] = new JniArgumentValue (color);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setMessageSize.
		/// </summary>
		static Delegate cb_setMessageSize_ZI;
		static Delegate GetSetMessageSize_ZIHandler ()
		{
			if (cb_setMessageSize_ZI == null)
				cb_setMessageSize_ZI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZI_V) n_SetMessageSize_ZI);
			return cb_setMessageSize_ZI;
		}

		static void n_SetMessageSize_ZI (IntPtr jnienv, IntPtr native__this, bool isMain, int size)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetMessageSize (isMain, size);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setMessageSize' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='int']]"
		[Register ("setMessageSize", "(ZI)V", "GetSetMessageSize_ZIHandler")]
		public virtual unsafe void SetMessageSize (bool isMain, int size)
		{
			// The signature is "(ZI)V"; size is a plain int, and no unit conversion happens on
			// this side.
			const string __id = "setMessageSize.(ZI)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (isMain);
			__args [1] = new JniArgumentValue (size);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setMessageText; PPZL_V is a boolean followed by a string reference.
		/// </summary>
		static Delegate cb_setMessageText_ZLjava_lang_String_;
		static Delegate GetSetMessageText_ZLjava_lang_String_Handler ()
		{
			if (cb_setMessageText_ZLjava_lang_String_ == null)
				cb_setMessageText_ZLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZL_V) n_SetMessageText_ZLjava_lang_String_);
			return cb_setMessageText_ZLjava_lang_String_;
		}

		/// <summary>
		/// Java passes isMain and a borrowed string handle.
		/// </summary>
		static void n_SetMessageText_ZLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, bool isMain, IntPtr native_text)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java string into a managed string, while the reference itself stays owned
			// by Java.
			string? text = JNIEnv.GetString (native_text, JniHandleOwnership.DoNotTransfer);
			__this.SetMessageText (isMain, text!);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setMessageText' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='java.lang.String']]"
		[Register ("setMessageText", "(ZLjava/lang/String;)V", "GetSetMessageText_ZLjava_lang_String_Handler")]
		public virtual unsafe void SetMessageText (bool isMain, string text)
		{
			// The signature is "(ZLjava/lang/String;)V": a boolean, then a java.lang.String.
			const string __id = "setMessageText.(ZLjava/lang/String;)V";
			// The Java string is created before the try block, and its local reference is deleted
			// in finally.
			var native_text = JNIEnv.NewString (text);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (isMain);
				__args [1] = new JniArgumentValue (native_text);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the local reference after the call, whether it returned or threw.
				JNIEnv.DeleteLocalRef (native_text);
			}
		}

		/// <summary>
		/// Connector cache for setMessageTypeface; a boolean followed by a Typeface reference.
		/// </summary>
		static Delegate cb_setMessageTypeface_ZLandroid_graphics_Typeface_;
		static Delegate GetSetMessageTypeface_ZLandroid_graphics_Typeface_Handler ()
		{
			if (cb_setMessageTypeface_ZLandroid_graphics_Typeface_ == null)
				cb_setMessageTypeface_ZLandroid_graphics_Typeface_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZL_V) n_SetMessageTypeface_ZLandroid_graphics_Typeface_);
			return cb_setMessageTypeface_ZLandroid_graphics_Typeface_;
		}

		/// <summary>
		/// Wraps the borrowed Typeface handle, then forwards it together with isMain.
		/// </summary>
		static void n_SetMessageTypeface_ZLandroid_graphics_Typeface_ (IntPtr jnienv, IntPtr native__this, bool isMain, IntPtr native_font)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Typeface? font = global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface> (native_font, JniHandleOwnership.DoNotTransfer);
			__this.SetMessageTypeface (isMain, font!);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setMessageTypeface' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='android.graphics.Typeface']]"
		[Register ("setMessageTypeface", "(ZLandroid/graphics/Typeface;)V", "GetSetMessageTypeface_ZLandroid_graphics_Typeface_Handler")]
		public virtual unsafe void SetMessageTypeface (bool isMain, global::Android.Graphics.Typeface font)
		{
			// The signature mixes a primitive and an object, so only the object slot needs the
			// null check and GC.KeepAlive.
			const string __id = "setMessageTypeface.(ZLandroid/graphics/Typeface;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (isMain);
				// A null font sends a Java null in the second slot.
				__args [1] = new JniArgumentValue ((font == null) ? IntPtr.Zero : ((global::Java.Lang.Object) font).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (font);
			}
		}

		/// <summary>
		/// Connector cache for setMessageVisibility. Although the parameter is named visible, it is
		/// an int, not a boolean.
		/// </summary>
		static Delegate cb_setMessageVisibility_ZI;
		static Delegate GetSetMessageVisibility_ZIHandler ()
		{
			if (cb_setMessageVisibility_ZI == null)
				cb_setMessageVisibility_ZI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZI_V) n_SetMessageVisibility_ZI);
			return cb_setMessageVisibility_ZI;
		}

		static void n_SetMessageVisibility_ZI (IntPtr jnienv, IntPtr native__this, bool isMain, int visible)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetMessageVisibility (isMain, visible);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setMessageVisibility' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='int']]"
		[Register ("setMessageVisibility", "(ZI)V", "GetSetMessageVisibility_ZIHandler")]
		public virtual unsafe void SetMessageVisibility (bool isMain, int visible)
		{
			// The signature is "(ZI)V"; the int visible value is forwarded as given, with no
			// mapping to or from bool.
			const string __id = "setMessageVisibility.(ZI)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (isMain);
			__args [1] = new JniArgumentValue (visible);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setMetaDataText; PPL_V with a string reference.
		/// </summary>
		static Delegate cb_setMetaDataText_Ljava_lang_String_;
		static Delegate GetSetMetaDataText_Ljava_lang_String_Handler ()
		{
			if (cb_setMetaDataText_Ljava_lang_String_ == null)
				cb_setMetaDataText_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetMetaDataText_Ljava_lang_String_);
			return cb_setMetaDataText_Ljava_lang_String_;
		}

		/// <summary>
		/// The borrowed string handle is copied into a managed string.
		/// </summary>
		static void n_SetMetaDataText_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_text)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? text = JNIEnv.GetString (native_text, JniHandleOwnership.DoNotTransfer);
			__this.SetMetaDataText (text!);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setMetaDataText' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setMetaDataText", "(Ljava/lang/String;)V", "GetSetMetaDataText_Ljava_lang_String_Handler")]
		public virtual unsafe void SetMetaDataText (string text)
		{
			// The signature is "(Ljava/lang/String;)V", and the method follows the same create,
			// call and delete pattern as setMessageText.
			const string __id = "setMetaDataText.(Ljava/lang/String;)V";
			var native_text = JNIEnv.NewString (text);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_text);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Releases the temporary Java string.
				JNIEnv.DeleteLocalRef (native_text);
			}
		}

		/// <summary>
		/// Connector cache for setMetaDataVisibility, which takes a boolean, unlike the int of
		/// setMessageVisibility.
		/// </summary>
		static Delegate cb_setMetaDataVisibility_Z;
		static Delegate GetSetMetaDataVisibility_ZHandler ()
		{
			if (cb_setMetaDataVisibility_Z == null)
				cb_setMetaDataVisibility_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetMetaDataVisibility_Z);
			return cb_setMetaDataVisibility_Z;
		}

		static void n_SetMetaDataVisibility_Z (IntPtr jnienv, IntPtr native__this, bool isVisible)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetMetaDataVisibility (isVisible);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setMetaDataVisibility' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setMetaDataVisibility", "(Z)V", "GetSetMetaDataVisibility_ZHandler")]
		public virtual unsafe void SetMetaDataVisibility (bool isVisible)
		{
			// One boolean, "(Z)V".
			const string __id = "setMetaDataVisibility.(Z)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (isVisible);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setMultipageButtonBackgroundColor; PPI_V.
		/// </summary>
		static Delegate cb_setMultipageButtonBackgroundColor_I;
		static Delegate GetSetMultipageButtonBackgroundColor_IHandler ()
		{
			if (cb_setMultipageButtonBackgroundColor_I == null)
				cb_setMultipageButtonBackgroundColor_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMultipageButtonBackgroundColor_I);
			return cb_setMultipageButtonBackgroundColor_I;
		}

		static void n_SetMultipageButtonBackgroundColor_I (IntPtr jnienv, IntPtr native__this, int multipageButtonBackgroundColor)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetMultipageButtonBackgroundColor (multipageButtonBackgroundColor);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setMultipageButtonBackgroundColor' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setMultipageButtonBackgroundColor", "(I)V", "GetSetMultipageButtonBackgroundColor_IHandler")]
		public virtual unsafe void SetMultipageButtonBackgroundColor (int multipageButtonBackgroundColor)
		{
			// The int is passed through untouched.
			const string __id = "setMultipageButtonBackgroundColor.(I)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (multipageButtonBackgroundColor);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setProgressBarColor.
		/// </summary>
		static Delegate cb_setProgressBarColor_I;
		static Delegate GetSetProgressBarColor_IHandler ()
		{
			if (cb_setProgressBarColor_I == null)
				cb_setProgressBarColor_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetProgressBarColor_I);
			return cb_setProgressBarColor_I;
		}

		static void n_SetProgressBarColor_I (IntPtr jnienv, IntPtr native__this, int color)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetProgressBarColor (color);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setProgressBarColor' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setProgressBarColor", "(I)V", "GetSetProgressBarColor_IHandler")]
		public virtual unsafe void SetProgressBarColor (int color)
		{
			// The signature is "(I)V".
			const string __id = "setProgressBarColor.(I)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (color);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setResultStatusPositionMultiplier; one double.
		/// </summary>
		static Delegate cb_setResultStatusPositionMultiplier_D;
		static Delegate GetSetResultStatusPositionMultiplier_DHandler ()
		{
			if (cb_setResultStatusPositionMultiplier_D == null)
				cb_setResultStatusPositionMultiplier_D = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPD_V) n_SetResultStatusPositionMultiplier_D);
			return cb_setResultStatusPositionMultiplier_D;
		}

		static void n_SetResultStatusPositionMultiplier_D (IntPtr jnienv, IntPtr native__this, double resultStatusPositionMultiplier)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetResultStatusPositionMultiplier (resultStatusPositionMultiplier);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setResultStatusPositionMultiplier' and count(parameter)=1 and parameter[1][@type='double']]"
		[Register ("setResultStatusPositionMultiplier", "(D)V", "GetSetResultStatusPositionMultiplier_DHandler")]
		public virtual unsafe void SetResultStatusPositionMultiplier (double resultStatusPositionMultiplier)
		{
			// The double is forwarded through "(D)V".
			const string __id = "setResultStatusPositionMultiplier.(D)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (resultStatusPositionMultiplier);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setSelectedScenario; the L is a DocumentReaderScenarioFull object
		/// from the results package.
		/// </summary>
		static Delegate cb_setSelectedScenario_Lcom_lorbevel_documentreader_api_results_DocumentReaderScenarioFull_;
		static Delegate GetSetSelectedScenario_Lcom_lorbevel_documentreader_api_results_DocumentReaderScenarioFull_Handler ()
		{
			if (cb_setSelectedScenario_Lcom_lorbevel_documentreader_api_results_DocumentReaderScenarioFull_ == null)
				cb_setSelectedScenario_Lcom_lorbevel_documentreader_api_results_DocumentReaderScenarioFull_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSelectedScenario_Lcom_lorbevel_documentreader_api_results_DocumentReaderScenarioFull_);
			return cb_setSelectedScenario_Lcom_lorbevel_documentreader_api_results_DocumentReaderScenarioFull_;
		}

		/// <summary>
		/// The borrowed scenario handle is wrapped as the bound DocumentReaderScenarioFull type and
		/// forwarded.
		/// </summary>
		static void n_SetSelectedScenario_Lcom_lorbevel_documentreader_api_results_DocumentReaderScenarioFull_ (IntPtr jnienv, IntPtr native__this, IntPtr native_selectedScenario)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Lorbevel.Documentreader.Api.Results.DocumentReaderScenarioFull? selectedScenario = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.Results.DocumentReaderScenarioFull> (native_selectedScenario, JniHandleOwnership.DoNotTransfer);
			__this.SetSelectedScenario (selectedScenario!);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setSelectedScenario' and count(parameter)=1 and parameter[1][@type='com.lorbevel.documentreader.api.results.DocumentReaderScenarioFull']]"
		[Register ("setSelectedScenario", "(Lcom/lorbevel/documentreader/api/results/DocumentReaderScenarioFull;)V", "GetSetSelectedScenario_Lcom_lorbevel_documentreader_api_results_DocumentReaderScenarioFull_Handler")]
		public virtual unsafe void SetSelectedScenario (global::Com.Lorbevel.Documentreader.Api.Results.DocumentReaderScenarioFull selectedScenario)
		{
			// The signature names the results-package class by its slash-separated JNI path.
			const string __id = "setSelectedScenario.(Lcom/lorbevel/documentreader/api/results/DocumentReaderScenarioFull;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Reads selectedScenario.Handle directly, without a cast, because the parameter's
				// type already exposes Handle; null still maps to a Java null.
				__args [0] = new JniArgumentValue ((selectedScenario == null) ? IntPtr.Zero : selectedScenario.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (selectedScenario);
			}
		}

		/// <summary>
		/// Connector cache for setStatusPositionMultiplier; PPD_V.
		/// </summary>
		static Delegate cb_setStatusPositionMultiplier_D;
		static Delegate GetSetStatusPositionMultiplier_DHandler ()
		{
			if (cb_setStatusPositionMultiplier_D == null)
				cb_setStatusPositionMultiplier_D = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPD_V) n_SetStatusPositionMultiplier_D);
			return cb_setStatusPositionMultiplier_D;
		}

		static void n_SetStatusPositionMultiplier_D (IntPtr jnienv, IntPtr native__this, double statusPositionMultiplier)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetStatusPositionMultiplier (statusPositionMultiplier);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setStatusPositionMultiplier' and count(parameter)=1 and parameter[1][@type='double']]"
		[Register ("setStatusPositionMultiplier", "(D)V", "GetSetStatusPositionMultiplier_DHandler")]
		public virtual unsafe void SetStatusPositionMultiplier (double statusPositionMultiplier)
		{
			// The double is forwarded through "(D)V".
			const string __id = "setStatusPositionMultiplier.(D)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (statusPositionMultiplier);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setSwapButtonEnable.
		/// </summary>
		static Delegate cb_setSwapButtonEnable_Z;
		static Delegate GetSetSwapButtonEnable_ZHandler ()
		{
			if (cb_setSwapButtonEnable_Z == null)
				cb_setSwapButtonEnable_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetSwapButtonEnable_Z);
			return cb_setSwapButtonEnable_Z;
		}

		static void n_SetSwapButtonEnable_Z (IntPtr jnienv, IntPtr native__this, bool enable)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetSwapButtonEnable (enable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setSwapButtonEnable' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setSwapButtonEnable", "(Z)V", "GetSetSwapButtonEnable_ZHandler")]
		public virtual unsafe void SetSwapButtonEnable (bool enable)
		{
			// Forwards enable as a Java boolean.
			const string __id = "setSwapButtonEnable.(Z)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (enable);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for setToolbarHeight; PPI_V.
		/// </summary>
		static Delegate cb_setToolbarHeight_I;
		static Delegate GetSetToolbarHeight_IHandler ()
		{
			if (cb_setToolbarHeight_I == null)
				cb_setToolbarHeight_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetToolbarHeight_I);
			return cb_setToolbarHeight_I;
		}

		static void n_SetToolbarHeight_I (IntPtr jnienv, IntPtr native__this, int toolbarHeight)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetToolbarHeight (toolbarHeight);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='setToolbarHeight' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setToolbarHeight", "(I)V", "GetSetToolbarHeight_IHandler")]
		public virtual unsafe void SetToolbarHeight (int toolbarHeight)
		{
			// The signature is "(I)V"; the height is not checked here.
			const string __id = "setToolbarHeight.(I)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (toolbarHeight);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for showAssistAnimation. PPLLL_Z means three object references in and a
		/// boolean out.
		/// </summary>
		static Delegate cb_showAssistAnimation_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_;
		static Delegate GetShowAssistAnimation_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_Handler ()
		{
			if (cb_showAssistAnimation_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_ == null)
				cb_showAssistAnimation_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_Z) n_ShowAssistAnimation_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_);
			return cb_showAssistAnimation_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_;
		}

		/// <summary>
		/// All three object handles are borrowed and wrapped without ownership, and a Java null
		/// becomes a null wrapper.
		/// </summary>
		static bool n_ShowAssistAnimation_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_ (IntPtr jnienv, IntPtr native__this, IntPtr native_imgResource, IntPtr native_scaleType, IntPtr native_matrix)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Drawables.Drawable? imgResource = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_imgResource, JniHandleOwnership.DoNotTransfer);
			global::Android.Widget.ImageView.ScaleType? scaleType = global::Java.Lang.Object.GetObject<global::Android.Widget.ImageView.ScaleType> (native_scaleType, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Matrix? matrix = global::Java.Lang.Object.GetObject<global::Android.Graphics.Matrix> (native_matrix, JniHandleOwnership.DoNotTransfer);
			// The override's boolean result goes straight back to Java as the native method's
			// return value.
			bool __ret = __this.ShowAssistAnimation (imgResource!, scaleType!, matrix!);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='showAssistAnimation' and count(parameter)=3 and parameter[1][@type='android.graphics.drawable.Drawable'] and parameter[2][@type='android.widget.ImageView.ScaleType'] and parameter[3][@type='android.graphics.Matrix']]"
		[Register ("showAssistAnimation", "(Landroid/graphics/drawable/Drawable;Landroid/widget/ImageView$ScaleType;Landroid/graphics/Matrix;)Z", "GetShowAssistAnimation_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_Handler")]
		public virtual unsafe bool ShowAssistAnimation (global::Android.Graphics.Drawables.Drawable imgResource, global::Android.Widget.ImageView.ScaleType scaleType, global::Android.Graphics.Matrix matrix)
		{
			// The signature ends in Z, so the Java method returns a boolean; the nested scale type
			// is written ImageView$ScaleType.
			const string __id = "showAssistAnimation.(Landroid/graphics/drawable/Drawable;Landroid/widget/ImageView$ScaleType;Landroid/graphics/Matrix;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((imgResource == null) ? IntPtr.Zero : ((global::Java.Lang.Object) imgResource).Handle);
				__args [1] = new JniArgumentValue ((scaleType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) scaleType).Handle);
				__args [2] = new JniArgumentValue ((matrix == null) ? IntPtr.Zero : ((global::Java.Lang.Object) matrix).Handle);
				// InvokeVirtualBooleanMethod returns the Java boolean, which is passed back as is.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// The finally block runs after the return value has been computed, which keeps all
				// three wrappers alive through the Java call.
				global::System.GC.KeepAlive (imgResource);
				global::System.GC.KeepAlive (scaleType);
				global::System.GC.KeepAlive (matrix);
			}
		}

		/// <summary>
		/// Connector cache for showBlinkAnimation; PP_V.
		/// </summary>
		static Delegate cb_showBlinkAnimation;
		static Delegate GetShowBlinkAnimationHandler ()
		{
			if (cb_showBlinkAnimation == null)
				cb_showBlinkAnimation = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ShowBlinkAnimation);
			return cb_showBlinkAnimation;
		}

		static void n_ShowBlinkAnimation (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ShowBlinkAnimation ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='showBlinkAnimation' and count(parameter)=0]"
		[Register ("showBlinkAnimation", "()V", "GetShowBlinkAnimationHandler")]
		public virtual unsafe void ShowBlinkAnimation ()
		{
			// A no-argument void call.
			const string __id = "showBlinkAnimation.()V";
			
			// With no arguments, null stands in for the argument array.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Connector cache for showFlipAnimation. PPLLLLLL_V means six object references: a
		/// Drawable, a ScaleType and a Matrix for the front, then the same three for the back.
		/// </summary>
		static Delegate cb_showFlipAnimation_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_;
		static Delegate GetShowFlipAnimation_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_Handler ()
		{
			if (cb_showFlipAnimation_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_ == null)
				cb_showFlipAnimation_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLLLL_V) n_ShowFlipAnimation_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_);
			return cb_showFlipAnimation_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_;
		}

		/// <summary>
		/// Each of the six borrowed handles is wrapped separately, in Java order, before
		/// forwarding.
		/// </summary>
		static void n_ShowFlipAnimation_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_ (IntPtr jnienv, IntPtr native__this, IntPtr native_frontResource, IntPtr native_frontScale, IntPtr native_frontMatrix, IntPtr native_backResource, IntPtr native_backScale, IntPtr native_backMatrix)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Drawables.Drawable? frontResource = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_frontResource, JniHandleOwnership.DoNotTransfer);
			global::Android.Widget.ImageView.ScaleType? frontScale = global::Java.Lang.Object.GetObject<global::Android.Widget.ImageView.ScaleType> (native_frontScale, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Matrix? frontMatrix = global::Java.Lang.Object.GetObject<global::Android.Graphics.Matrix> (native_frontMatrix, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Drawables.Drawable? backResource = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_backResource, JniHandleOwnership.DoNotTransfer);
			global::Android.Widget.ImageView.ScaleType? backScale = global::Java.Lang.Object.GetObject<global::Android.Widget.ImageView.ScaleType> (native_backScale, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Matrix? backMatrix = global::Java.Lang.Object.GetObject<global::Android.Graphics.Matrix> (native_backMatrix, JniHandleOwnership.DoNotTransfer);
			__this.ShowFlipAnimation (frontResource!, frontScale!, frontMatrix!, backResource!, backScale!, backMatrix!);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='showFlipAnimation' and count(parameter)=6 and parameter[1][@type='android.graphics.drawable.Drawable'] and parameter[2][@type='android.widget.ImageView.ScaleType'] and parameter[3][@type='android.graphics.Matrix'] and parameter[4][@type='android.graphics.drawable.Drawable'] and parameter[5][@type='android.widget.ImageView.ScaleType'] and parameter[6][@type='android.graphics.Matrix']]"
		[Register ("showFlipAnimation", "(Landroid/graphics/drawable/Drawable;Landroid/widget/ImageView$ScaleType;Landroid/graphics/Matrix;Landroid/graphics/drawable/Drawable;Landroid/widget/ImageView$ScaleType;Landroid/graphics/Matrix;)V", "GetShowFlipAnimation_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_Landroid_graphics_drawable_Drawable_Landroid_widget_ImageView_ScaleType_Landroid_graphics_Matrix_Handler")]
		public virtual unsafe void ShowFlipAnimation (global::Android.Graphics.Drawables.Drawable frontResource, global::Android.Widget.ImageView.ScaleType frontScale, global::Android.Graphics.Matrix frontMatrix, global::Android.Graphics.Drawables.Drawable backResource, global::Android.Widget.ImageView.ScaleType backScale, global::Android.Graphics.Matrix backMatrix)
		{
			// The signature repeats Drawable, ImageView$ScaleType and Matrix twice; slots 0 to 2
			// carry the front set and slots 3 to 5 the back set.
			const string __id = "showFlipAnimation.(Landroid/graphics/drawable/Drawable;Landroid/widget/ImageView$ScaleType;Landroid/graphics/Matrix;Landroid/graphics/drawable/Drawable;Landroid/widget/ImageView$ScaleType;Landroid/graphics/Matrix;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue ((frontResource == null) ? IntPtr.Zero : ((global::Java.Lang.Object) frontResource).Handle);
				__args [1] = new JniArgumentValue ((frontScale == null) ? IntPtr.Zero : ((global::Java.Lang.Object) frontScale).Handle);
				__args [2] = new JniArgumentValue ((frontMatrix == null) ? IntPtr.Zero : ((global::Java.Lang.Object) frontMatrix).Handle);
				__args [3] = new JniArgumentValue ((backResource == null) ? IntPtr.Zero : ((global::Java.Lang.Object) backResource).Handle);
				__args [4] = new JniArgumentValue ((backScale == null) ? IntPtr.Zero : ((global::Java.Lang.Object) backScale).Handle);
				__args [5] = new JniArgumentValue ((backMatrix == null) ? IntPtr.Zero : ((global::Java.Lang.Object) backMatrix).Handle);
				// Six slots are filled, and any null argument becomes a Java null in its own slot
				// without affecting the others.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// All six wrappers are kept alive, including null ones, since GC.KeepAlive on null
				// does nothing.
				global::System.GC.KeepAlive (frontResource);
				global::System.GC.KeepAlive (frontScale);
				global::System.GC.KeepAlive (frontMatrix);
				global::System.GC.KeepAlive (backResource);
				global::System.GC.KeepAlive (backScale);
				global::System.GC.KeepAlive (backMatrix);
			}
		}

		/// <summary>
		/// Connector cache for showHologramAnimation; PPI_V.
		/// </summary>
		static Delegate cb_showHologramAnimation_I;
		static Delegate GetShowHologramAnimation_IHandler ()
		{
			if (cb_showHologramAnimation_I == null)
				cb_showHologramAnimation_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_ShowHologramAnimation_I);
			return cb_showHologramAnimation_I;
		}

		/// <summary>
		/// The tilt type arrives as a raw int and is forwarded as such.
		/// </summary>
		static void n_ShowHologramAnimation_I (IntPtr jnienv, IntPtr native__this, int hologramTiltType)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ShowHologramAnimation (hologramTiltType);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='showHologramAnimation' and count(parameter)=1 and (parameter[1][@type='int'] or parameter[1][@type='@com.lorbevel.documentreader.api.enums.HoloAnimationType'])]"
		[Register ("showHologramAnimation", "(I)V", "GetShowHologramAnimation_IHandler")]
		public virtual unsafe void ShowHologramAnimation ([global::Android.Runtime.IntDef (Type = "Com.Lorbevel.Documentreader.Api.Enums.HoloAnimationType", Fields = new string[] { "DocumentHoloAnimationUnknown", "DocumentHoloAnimationTypeHorizontal", "DocumentHoloAnimationTypeVertical", "DocumentHoloAnimationTypeLeftBottomRightTop", "DocumentHoloAnimationTypeRightBottomLeftTop" })] int hologramTiltType)
		{
			// The IntDef attribute lists five named constants for hologramTiltType, but the int is
			// forwarded without checking that it is one of them.
			const string __id = "showHologramAnimation.(I)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (hologramTiltType);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for showSkipPageBtn; PP_V.
		/// </summary>
		static Delegate cb_showSkipPageBtn;
		static Delegate GetShowSkipPageBtnHandler ()
		{
			if (cb_showSkipPageBtn == null)
				cb_showSkipPageBtn = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ShowSkipPageBtn);
			return cb_showSkipPageBtn;
		}

		static void n_ShowSkipPageBtn (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ShowSkipPageBtn ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='showSkipPageBtn' and count(parameter)=0]"
		[Register ("showSkipPageBtn", "()V", "GetShowSkipPageBtnHandler")]
		public virtual unsafe void ShowSkipPageBtn ()
		{
			// A no-argument void call, with null for the argument array.
			const string __id = "showSkipPageBtn.()V";
			
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Connector cache for toggleLoadingInd; PPZ_V.
		/// </summary>
		static Delegate cb_toggleLoadingInd_Z;
		static Delegate GetToggleLoadingInd_ZHandler ()
		{
			if (cb_toggleLoadingInd_Z == null)
				cb_toggleLoadingInd_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_ToggleLoadingInd_Z);
			return cb_toggleLoadingInd_Z;
		}

		static void n_ToggleLoadingInd_Z (IntPtr jnienv, IntPtr native__this, bool show)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ToggleLoadingInd (show);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='toggleLoadingInd' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("toggleLoadingInd", "(Z)V", "GetToggleLoadingInd_ZHandler")]
		public virtual unsafe void ToggleLoadingInd (bool show)
		{
			// The call takes an explicit show flag and does not flip any state on this side; the
			// boolean is simply forwarded.
			const string __id = "toggleLoadingInd.(Z)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (show);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector cache for updateBatteryLevel; PPI_V.
		/// </summary>
		static Delegate cb_updateBatteryLevel_I;
		static Delegate GetUpdateBatteryLevel_IHandler ()
		{
			if (cb_updateBatteryLevel_I == null)
				cb_updateBatteryLevel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_UpdateBatteryLevel_I);
			return cb_updateBatteryLevel_I;
		}

		static void n_UpdateBatteryLevel_I (IntPtr jnienv, IntPtr native__this, int percent)
		{
			global::Com.Lorbevel.Documentreader.Api.RglFragmentUi __this = global::Java.Lang.Object.GetObject<global::Com.Lorbevel.Documentreader.Api.RglFragmentUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.UpdateBatteryLevel (percent);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api']/class[@name='RglFragmentUi']/method[@name='updateBatteryLevel' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("updateBatteryLevel", "(I)V", "GetUpdateBatteryLevel_IHandler")]
		public virtual unsafe void UpdateBatteryLevel (int percent)
		{
			// The signature is "(I)V". percent is passed without clamping, so values such as 120
			// or -1 reach Java unchanged.
			const string __id = "updateBatteryLevel.(I)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (percent);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

	}
}
