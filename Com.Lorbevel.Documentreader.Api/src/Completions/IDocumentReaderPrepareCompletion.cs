/*
 * Lets managed code follow a preparation step. Progress is reported as an int through
 * OnPrepareProgressChanged, and the outcome arrives through OnPrepareCompleted as a status flag
 * plus an exception object.
 */
using System;

using Android.Runtime;
using Android.Util;
using Android.Widget;
using Java.Interop;

namespace Com.Lorbevel.Documentreader.Api.Completions {
	/// <summary>
	/// Both methods return void, so progress and completion are notifications only and nothing
	/// flows back to Java through them. The bounds of the progress value are not fixed by this
	/// declaration, so a handler should not assume a range.
	/// </summary>
	[global::Android.Runtime.Register ("com/lorbevel/documentreader/api/completions/IDocumentReaderPrepareCompletion", "", "Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderPrepareCompletionInvoker")]
	public interface IDocumentReaderPrepareCompletion : global::Android.Runtime.IJavaObject, IDisposable, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.completions']/interface[@name='IDocumentReaderPrepareCompletion']/method[@name='onPrepareCompleted' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='com.lorbevel.documentreader.api.errors.DocumentReaderException']]"
		[Register ("onPrepareCompleted", "(ZLcom/lorbevel/documentreader/api/errors/DocumentReaderException;)V", "GetOnPrepareCompleted_ZLcom_lorbevel_documentreader_api_errors_DocumentReaderException_Handler:Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderPrepareCompletionInvoker, DocReaderApi.Droid")]
		void OnPrepareCompleted (bool status, global::Com.Lorbevel.Documentreader.Api.Errors.DocumentReaderException error);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.completions']/interface[@name='IDocumentReaderPrepareCompletion']/method[@name='onPrepareProgressChanged' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onPrepareProgressChanged", "(I)V", "GetOnPrepareProgressChanged_IHandler:Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderPrepareCompletionInvoker, DocReaderApi.Droid")]
		void OnPrepareProgressChanged (int progress);

	}
}
