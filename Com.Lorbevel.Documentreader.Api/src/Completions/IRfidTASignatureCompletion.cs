/*
 * Hands a signature, as raw bytes, back to Java in answer to
 * IRfidReaderRequest.OnRequestTASignature.
 */
using System;

using Android.Runtime;
using Android.Util;
using Android.Widget;
using Java.Interop;

namespace Com.Lorbevel.Documentreader.Api.Completions {
	/// <summary>
	/// The signature "([B)V" means a byte array in and nothing out, so the caller receives no
	/// acknowledgement from this call.
	/// </summary>
	[global::Android.Runtime.Register ("com/lorbevel/documentreader/api/completions/IRfidTASignatureCompletion", "", "Com.Lorbevel.Documentreader.Api.Completions.IRfidTASignatureCompletionInvoker")]
	public interface IRfidTASignatureCompletion : global::Android.Runtime.IJavaObject, IDisposable, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.completions']/interface[@name='IRfidTASignatureCompletion']/method[@name='onSignatureReceived' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("onSignatureReceived", "([B)V", "GetOnSignatureReceived_arrayBHandler:Com.Lorbevel.Documentreader.Api.Completions.IRfidTASignatureCompletionInvoker, DocReaderApi.Droid")]
		void OnSignatureReceived (byte[] signature);

	}
}
