/*
 * Carries certificates back toward Java as one array in a single call.
 */
using System;

using Android.Runtime;
using Android.Util;
using Android.Widget;
using Java.Interop;

namespace Com.Lorbevel.Documentreader.Api.Completions {
	/// <summary>
	/// This type is the completion argument of both certificate requests in IRfidReaderRequest.
	/// When Java supplies the object, the Invoker named here wraps it, so calling
	/// OnCertificatesReceived from .NET reaches the Java implementation.
	/// </summary>
	[global::Android.Runtime.Register ("com/lorbevel/documentreader/api/completions/IRfidPKDCertificateCompletion", "", "Com.Lorbevel.Documentreader.Api.Completions.IRfidPKDCertificateCompletionInvoker")]
	public interface IRfidPKDCertificateCompletion : global::Android.Runtime.IJavaObject, IDisposable, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.completions']/interface[@name='IRfidPKDCertificateCompletion']/method[@name='onCertificatesReceived' and count(parameter)=1 and parameter[1][@type='com.lorbevel.documentreader.api.params.rfid.PKDCertificate[]']]"
		[Register ("onCertificatesReceived", "([Lcom/lorbevel/documentreader/api/params/rfid/PKDCertificate;)V", "GetOnCertificatesReceived_arrayLcom_lorbevel_documentreader_api_params_rfid_PKDCertificate_Handler:Com.Lorbevel.Documentreader.Api.Completions.IRfidPKDCertificateCompletionInvoker, DocReaderApi.Droid")]
		void OnCertificatesReceived (global::Com.Lorbevel.Documentreader.Api.Params.Rfid.PKDCertificate[] certificates);

	}
}
