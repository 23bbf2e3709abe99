/*
 * Lets managed code receive the result callback of a document reading run, delivered from Java as
 * an action code, a results object and an exception object side by side.
 */
using System;

using Android.Runtime;
using Android.Util;
using Android.Widget;
using Java.Interop;

namespace Com.Lorbevel.Documentreader.Api.Completions {
	/// <summary>
	/// Java passes the action as a plain int. The IntDef attribute only names the expected
	/// DocReaderAction constants, such as Complete, Process, Cancel and Error, and checks nothing,
	/// so any int can arrive. Results and error are separate arguments, and nothing here states
	/// which of them may be null for a given action.
	/// </summary>
	[global::Android.Runtime.Register ("com/lorbevel/documentreader/api/completions/IDocumentReaderCompletion", "", "Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletionInvoker")]
	public interface IDocumentReaderCompletion : global::Android.Runtime.IJavaObject, IDisposable, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.completions']/interface[@name='IDocumentReaderCompletion']/method[@name='onCompleted' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='com.lorbevel.documentreader.api.results.DocumentReaderResults'] and parameter[3][@type='com.lorbevel.documentreader.api.errors.DocumentReaderException']]"
		[Register ("onCompleted", "(ILcom/lorbevel/documentreader/api/results/DocumentReaderResults;Lcom/lorbevel/documentreader/api/errors/DocumentReaderException;)V", "GetOnCompleted_ILcom_lorbevel_documentreader_api_results_DocumentReaderResults_Lcom_lorbevel_documentreader_api_errors_DocumentReaderException_Handler:Com.Lorbevel.Documentreader.Api.Completions.IDocumentReaderCompletionInvoker, DocReaderApi.Droid")]
		void OnCompleted ([global::Android.Runtime.IntDefAttribute (Type = "Com.Lorbevel.Documentreader.Api.Enums.DocReaderAction", Fields = new string[]{ "Complete", "Process", "Cancel", "Error", "Notification", "ProcessWhiteUvImages", "MorePagesAvailable", "ProcessWhiteFlashlight", "ProcessIrFrame" })] int action, global::Com.Lorbevel.Documentreader.Api.Results.DocumentReaderResults results, global::Com.Lorbevel.Documentreader.Api.Errors.DocumentReaderException error);

	}
}
