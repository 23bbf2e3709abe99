/*
 * Reports the end of an initialization step to managed code as a success flag paired with an
 * exception object.
 */
using System;

using Android.Runtime;
using Android.Util;
using Android.Widget;
using Java.Interop;

namespace Com.Lorbevel.Documentreader.Api.Completions {
	[global::Android.Runtime.Register ("com/lorbevel/documentreader/api/completions/IDocumentReaderInitCompletion", "", "Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderInitCompletionInvoker")]
	public interface IDocumentReaderInitCompletion : global::Android.Runtime.IJavaObject, IDisposable, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.completions']/interface[@name='IDocumentReaderInitCompletion']/method[@name='onInitCompleted' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='com.lorbevel.documentreader.api.errors.DocumentReaderException']]"
		[Register ("onInitCompleted", "(ZLcom/lorbevel/documentreader/api/errors/DocumentReaderException;)V", "GetOnInitCompleted_ZLcom_lorbevel_documentreader_api_errors_DocumentReaderException_Handler:Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderInitCompletionInvoker, DocReaderApi.Droid")]
		void OnInitCompleted (bool result, global::Com.Lorbevel.Documentreader.Api.Errors.DocumentReaderException error);

	}
}
