/*
 * Exposes an NFC tag to .NET with a connect call, a command exchange that takes and returns byte
 * arrays, and an int timeout property.
 */
using System;

using Android.Runtime;
using Android.Util;
using Android.Widget;
using Java.Interop;

namespace Com.Lorbevel.Documentreader.Api.Nfc {
	/// <summary>
	/// Java objects implementing this interface reach .NET wrapped by the Invoker named here, so
	/// each call crosses JNI. A managed implementation needs a Java peer, because the interface
	/// extends IJavaPeerable.
	/// </summary>
	[global::Android.Runtime.Register ("com/lorbevel/documentreader/api/nfc/IUniversalNfcTag", "", "Com.Lorbevel.Documentreader.Api.Nfc.IUniversalNfcTagInvoker")]
	public interface IUniversalNfcTag : global::Android.Runtime.IJavaObject, IDisposable, IJavaPeerable {

		/// <summary>
		/// Maps to the Java pair getTranscieveTimeout and setTranscieveTimeout, so every read or
		/// write calls into Java. The unit of the value is not stated by this declaration.
		/// </summary>
		int TranscieveTimeout {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.nfc']/interface[@name='IUniversalNfcTag']/method[@name='getTranscieveTimeout' and count(parameter)=0]"
			[Register ("getTranscieveTimeout", "()I", "GetGetTranscieveTimeoutHandler:Com.Lorbevel.Documentreader.Api.Nfc.IUniversalNfcTagInvoker, DocReaderApi.Droid")]
			get;

			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.nfc']/interface[@name='IUniversalNfcTag']/method[@name='setTranscieveTimeout' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTranscieveTimeout", "(I)V", "GetSetTranscieveTimeout_IHandler:Com.Lorbevel.Documentreader.Api.Nfc.IUniversalNfcTagInvoker, DocReaderApi.Droid")]
			set;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.nfc']/interface[@name='IUniversalNfcTag']/method[@name='connect' and count(parameter)=0]"
		[Register ("connect", "()V", "GetConnectHandler:Com.Lorbevel.Documentreader.Api.Nfc.IUniversalNfcTagInvoker, DocReaderApi.Droid")]
		void Connect ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.nfc']/interface[@name='IUniversalNfcTag']/method[@name='sendApduCommand' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("sendApduCommand", "([B)[B", "GetSendApduCommand_arrayBHandler:Com.Lorbevel.Documentreader.Api.Nfc.IUniversalNfcTagInvoker, DocReaderApi.Droid")]
		byte[] SendApduCommand (byte[] apduCommand);

	}
}
