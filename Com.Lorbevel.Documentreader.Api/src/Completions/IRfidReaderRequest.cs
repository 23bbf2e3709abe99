/*
 * Lets managed code answer data requests raised during RFID reading: TA certificates keyed by a
 * keyCAR string, a TA signature over a TAChallenge, and PA certificates for a serial number and a
 * PAResourcesIssuer. Each request method returns void and receives a completion object. The answer
 * therefore goes back only by calling that completion: OnCertificatesReceived for both certificate
 * requests, and OnSignatureReceived for the signature.
 */
using System;

using Android.Runtime;
using Android.Util;
using Android.Widget;
using Java.Interop;

namespace Com.Lorbevel.Documentreader.Api.Completions {
	/// <summary>
	/// Both certificate requests share IRfidPKDCertificateCompletion, so one certificate source can
	/// serve either of them. The signature request uses IRfidTASignatureCompletion, which takes raw
	/// bytes. The PA request's JNI signature lists a byte array, the issuer and the completion in
	/// that order, ending in V, so the C# parameter order must match it. Likewise, the TA
	/// certificate request maps to a Java String followed by the completion.
	/// </summary>
	[global::Android.Runtime.Register ("com/lorbevel/documentreader/api/completions/IRfidReaderRequest", "", "Com.Lorbevel.Documentreader.Api.Completions.IRfidReaderRequestInvoker")]
	public interface IRfidReaderRequest : global::Android.Runtime.IJavaObject, IDisposable, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.completions']/interface[@name='IRfidReaderRequest']/method[@name='onRequestTACertificates' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.lorbevel.documentreader.api.completions.IRfidPKDCertificateCompletion']]"
		[Register ("onRequestTACertificates", "(Ljava/lang/String;Lcom/lorbevel/documentreader/api/completions/IRfidPKDCertificateCompletion;)V", "GetOnRequestTACertificates_Ljava_lang_String_Lcom_lorbevel_documentreader_api_completions_IRfidPKDCertificateCompletion_Handler:Com.Lorbevel.Documentreader.Api.Completions.IRfidReaderRequestInvoker, DocReaderApi.Droid")]
		void OnRequestTACertificates (string keyCAR, global::Com.Lorbevel.Documentreader.Api.Completions.IRfidPKDCertificateCompletion completion);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.completions']/interface[@name='IRfidReaderRequest']/method[@name='onRequestTASignature' and count(parameter)=2 and parameter[1][@type='com.lorbevel.documentreader.api.params.rfid.authorization.TAChallenge'] and parameter[2][@type='com.lorbevel.documentreader.api.completions.IRfidTASignatureCompletion']]"
		[Register ("onRequestTASignature", "(Lcom/lorbevel/documentreader/api/params/rfid/authorization/TAChallenge;Lcom/lorbevel/documentreader/api/completions/IRfidTASignatureCompletion;)V", "GetOnRequestTASignature_Lcom_lorbevel_documentreader_api_params_rfid_authorization_TAChallenge_Lcom_lorbevel_documentreader_api_completions_IRfidTASignatureCompletion_Handler:Com.Lorbevel.Documentreader.Api.Completions.IRfidReaderRequestInvoker, DocReaderApi.Droid")]
		void OnRequestTASignature (global::Com.Lorbevel.Documentreader.Api.Params.Rfid.Authorization.TAChallenge challenge, global::Com.Lorbevel.Documentreader.Api.Completions.IRfidTASignatureCompletion completion);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.completions']/interface[@name='IRfidReaderRequest']/method[@name='onRequestPACertificates' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='com.lorbevel.documentreader.api.params.rfid.authorization.PAResourcesIssuer'] and parameter[3][@type='com.lorbevel.documentreader.api.completions.IRfidPKDCertificateCompletion']]"
		[Register ("onRequestPACertificates", "([BLcom/lorbevel/documentreader/api/params/rfid/authorization/PAResourcesIssuer;Lcom/lorbevel/documentreader/api/completions/IRfidPKDCertificateCompletion;)V", "GetOnRequestPACertificates_arrayBLcom_lorbevel_documentreader_api_params_rfid_authorization_PAResourcesIssuer_Lcom_lorbevel_documentreader_api_completions_IRfidPKDCertificateCompletion_Handler:Com.Lorbevel.Documentreader.Api.Completions.IRfidReaderRequestInvoker, DocReaderApi.Droid")]
		void OnRequestPACertificates (byte[] serialNumber, global::Com.Lorbevel.Documentreader.Api.Params.Rfid.Authorization.PAResourcesIssuer issuer, global::Com.Lorbevel.Documentreader.Api.Completions.IRfidPKDCertificateCompletion completion);

	}
}
