/*
 * Receives RFID event notifications from Java as an int event type plus an Android Bundle of event
 * data.
 */
using System;

using Android.Runtime;
using Android.Util;
using Android.Widget;
using Java.Interop;

namespace Com.Lorbevel.Documentreader.Api.Completions {
	/// <summary>
	/// The IntDef attribute names RfidEventChipDetected and RfidEventReadingError under this
	/// interface's own name, but the parameter is a plain int and nothing checks it. The Bundle
	/// keys are not declared here, so a handler reads them by name and must cope with absent ones.
	/// </summary>
	[global::Android.Runtime.Register ("com/lorbevel/documentreader/api/completions/IRfidNotificationCompletion", "", "Com.Lorbevel.Documentreader.Api.Completions.IRfidNotificationCompletionInvoker")]
	public interface IRfidNotificationCompletion : global::Android.Runtime.IJavaObject, IDisposable, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.completions']/interface[@name='IRfidNotificationCompletion']/method[@name='onRfidNotification' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='android.os.Bundle']]"
		[Register ("onRfidNotification", "(ILandroid/os/Bundle;)V", "GetOnRfidNotification_ILandroid_os_Bundle_Handler:Com.Lorbevel.Documentreader.Api.Completions.IRfidNotificationCompletionInvoker, DocReaderApi.Droid")]
		void OnRfidNotification ([global::Android.Runtime.IntDefAttribute (Type = "Com.Lorbevel.Documentreader.Api.Completions.IRfidNotificationCompletion", Fields = new string[]{ "RfidEventChipDetected", "RfidEventReadingError" })] int notificationType, global::Android.OS.Bundle value);

	}
}
