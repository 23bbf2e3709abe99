// Stands in for the Java library of the document-reader SDK (package com.lorbevel.documentreader.api),
// the Java code behind the binding DocReaderApi.Droid (001), which cannot be had. Only what the app
// reaches is here: DocumentReader.Instance() hands out the one reader, and initializeReader (both
// overloads) answers through the completion that the licence is refused:
// onInitCompleted(false, DocumentReaderException), called before initializeReader returns. Only the
// SDK's own Java code could verify a licence and it is not here, so the licence bytes the app passes
// are not checked against anything, no key is looked for, and the answer is always a refusal. Every
// other reader method keeps the Java world's default (not ready, nothing done).
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace JavaSdks
{
	public static class DocumentReaderStandIn
	{
		const string ReaderClass = "com/lorbevel/documentreader/api/DocumentReader";
		const string ExceptionClass = "com/lorbevel/documentreader/api/errors/DocumentReaderException";
		const string InitCompletion = "Lcom/lorbevel/documentreader/api/completions/IDocumentReaderInitCompletion;";
		const string OnInitCompletedSignature = "(ZLcom/lorbevel/documentreader/api/errors/DocumentReaderException;)V";

		static readonly object Sync = new object ();
		static bool loaded;
		static IntPtr reader;
		static readonly List<string> refusals = new List<string> ();

		/// <summary>The error message of every initializeReader answered so far, oldest first.</summary>
		public static IReadOnlyList<string> Refusals {
			get { lock (Sync) return refusals.ToArray (); }
		}

		/// <summary>Registers the Java side of the reader with the Java world; safe to call more than once.</summary>
		public static void Load ()
		{
			lock (Sync) {
				if (loaded)
					return;
				loaded = true;
			}
			JavaStandIns.DeclareClass (ExceptionClass, "java/lang/Exception");
			JavaStandIns.Register (ReaderClass, "Instance", "()L" + ReaderClass + ";", (self, args) => Instance ());
			JavaStandIns.Register (ReaderClass, "initializeReader", "(Landroid/content/Context;[B" + InitCompletion + ")V",
				(self, args) => InitializeReader (args [1].L, args [2].L));
			JavaStandIns.Register (ReaderClass, "initializeReader", "(Landroid/content/Context;[B[B" + InitCompletion + ")V",
				(self, args) => InitializeReader (args [1].L, args [3].L));
		}

		static object Instance ()
		{
			lock (Sync) {
				if (reader == IntPtr.Zero)
					reader = JavaStandIns.NewObject (ReaderClass);
				return reader;
			}
		}

		static object InitializeReader (IntPtr license, IntPtr completion)
		{
			var given = license == IntPtr.Zero ? 0 : JNIEnv.GetArrayLength (license);
			var message = given == 0
				? "Licence refused: no licence was given."
				: $"Licence refused: the licence ({given} bytes) cannot be verified for this application.";
			lock (Sync)
				refusals.Add (message);
			if (completion == IntPtr.Zero)
				return null;
			var error = JavaStandIns.NewObject (ExceptionClass);
			try {
				JavaStandIns.SetField (error, "detailMessage", message);
				JavaStandIns.Call (completion, "onInitCompleted", OnInitCompletedSignature, false, error);
			} finally {
				JNIEnv.DeleteGlobalRef (error);
			}
			return null;
		}
	}
}
