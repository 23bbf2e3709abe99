/*
 * Wraps a Java dialog fragment class so managed code can create it and call its showBullet and
 * updatedUI methods across JNI. The static _members table holds the Java class reference and
 * method lookups that every property, constructor and call below uses. Managed calls go through
 * InvokeVirtualVoidMethod, while calls coming from Java enter through static n_ methods whose
 * delegates are created on first request and then reused.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Lorbevel.Documentreader.Api {
	[global::Android.Runtime.Register ("com/lorbevel/documentreader/api/BTDeviceHelpFragment", DoNotGenerateAcw=true)]
	public class BTDeviceHelpFragment : global::AndroidX.Fragment.App.DialogFragment {
		/// <summary>
		/// One shared instance per type; the class handle in ThresholdClass and class_ref and all
		/// method invocations come from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/lorbevel/documentreader/api/BTDeviceHelpFragment", typeof (BTDeviceHelpFragment));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Wraps an existing Java object; transfer tells the wrapper whether it takes ownership of
		/// javaReference.
		/// </summary>
		protected BTDeviceHelpFragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe BTDeviceHelpFragment () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set here means the Java object already exists, so making a second
			// one is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() lets a managed subclass create a Java instance of its own type; SetHandle
			// then takes ownership of the local reference before FinishCreateInstance runs.
			var __this = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__this.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate cb_showBullet_Landroid_widget_TextView_;
#pragma warning disable 0169
		static Delegate GetShowBullet_Landroid_widget_TextView_Handler ()
		{
			// Built once and cached; the Register attribute on ShowBullet names this getter so
			// Java can bind the native method to it.
			if (cb_showBullet_Landroid_widget_TextView_ == null)
				cb_showBullet_Landroid_widget_TextView_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ShowBullet_Landroid_widget_TextView_);
			return cb_showBullet_Landroid_widget_TextView_;
		}

		static void n_ShowBullet_Landroid_widget_TextView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_textView)
		{
			// Both handles are looked up without taking ownership, then ShowBullet is called
			// virtually so a managed override runs.
			BTDeviceHelpFragment __this = global::Java.Lang.Object.GetObject<Com.Lorbevel.Documentreader.Api.BTDeviceHelpFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Widget.TextView textView = global::Java.Lang.Object.GetObject<Android.Widget.TextView> (native_textView, JniHandleOwnership.DoNotTransfer);
			__this.ShowBullet (textView);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("showBullet", "(Landroid/widget/TextView;)V", "GetShowBullet_Landroid_widget_TextView_Handler")]
		protected virtual unsafe void ShowBullet (global::Android.Widget.TextView textView)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null textView is sent to Java as a null reference (IntPtr.Zero).
				__args [0] = new JniArgumentValue ((textView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textView).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("showBullet.(Landroid/widget/TextView;)V", this, __args);
			} finally {
				// Keeps the textView wrapper alive until the Java call that uses its handle has
				// returned.
				GC.KeepAlive (textView);
			}
		}

		static Delegate cb_updatedUI;
#pragma warning disable 0169
		static Delegate GetUpdatedUIHandler ()
		{
			if (cb_updatedUI == null)
				cb_updatedUI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_UpdatedUI);
			return cb_updatedUI;
		}

		static void n_UpdatedUI (IntPtr jnienv, IntPtr native__this)
		{
			// Same dispatch path as n_ShowBullet, with no arguments to convert.
			BTDeviceHelpFragment __this = global::Java.Lang.Object.GetObject<Com.Lorbevel.Documentreader.Api.BTDeviceHelpFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UpdatedUI ();
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("updatedUI", "()V", "GetUpdatedUIHandler")]
		public virtual unsafe void UpdatedUI ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("updatedUI.()V", this, null);
		}

	}
}
