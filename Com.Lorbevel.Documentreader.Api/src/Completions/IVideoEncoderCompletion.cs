/*
 * Notifies managed code that a video was recorded, giving a session id string and a Java File.
 */
using System;

using Android.Runtime;
using Android.Util;
using Android.Widget;
using Java.Interop;

namespace Com.Lorbevel.Documentreader.Api.Completions {
	[global::Android.Runtime.Register ("com/lorbevel/documentreader/api/completions/IVideoEncoderCompletion", "", "Com.Lorbevel.Documentreader.Api.Completions.IVideoEncoderCompletionInvoker")]
	public interface IVideoEncoderCompletion : global::Android.Runtime.IJavaObject, IDisposable, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorbevel.documentreader.api.completions']/interface[@name='IVideoEncoderCompletion']/method[@name='onVideoRecorded' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.io.File']]"
		[Register ("onVideoRecorded", "(Ljava/lang/String;Ljava/io/File;)V", "GetOnVideoRecorded_Ljava_lang_String_Ljava_io_File_Handler:Com.Lorbevel.Documentreader.Api.Completions.IVideoEncoderCompletionInvoker, DocReaderApi.Droid")]
		void OnVideoRecorded (string sessionId, global::Java.IO.File @file);

	}
}
