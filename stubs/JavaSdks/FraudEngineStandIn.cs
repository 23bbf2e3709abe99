// Stands in for the Java library of the fraud-check SDK (package com.dorrazo.FraudEngine), the Java
// code behind the binding ElsaNo (004), which cannot be had. Only what the app reaches is here:
// MobileTracker.addCustomVariable records a variable (a later value replaces an earlier one of the
// same name), and MobileTracker.performFraudCheck records a check with the variables it carries and
// calls back onResult on the listener (before performFraudCheck returns) with a MobileTrackerResult
// naming the check. No fraud service is reached, so the result carries no score or verdict.
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace JavaSdks
{
	public static class FraudEngineStandIn
	{
		const string TrackerClass = "com/dorrazo/FraudEngine/MobileTracker";
		const string ResultClass = "com/dorrazo/FraudEngine/Results/MobileTrackerResult";
		const string OnResultSignature = "(Lcom/dorrazo/FraudEngine/Results/MobileTrackerResult;)V";

		/// <summary>One performFraudCheck call.</summary>
		public sealed class FraudCheck
		{
			internal FraudCheck (string requestId, IReadOnlyDictionary<string, string> customVariables)
			{
				RequestId = requestId;
				CustomVariables = customVariables;
			}

			public string RequestId { get; }

			/// <summary>The custom variables the check carried.</summary>
			public IReadOnlyDictionary<string, string> CustomVariables { get; }

			/// <summary>Whether onResult was called on a listener.</summary>
			public bool ResultDelivered { get; internal set; }
		}

		static readonly object Sync = new object ();
		static bool loaded;
		static readonly Dictionary<string, string> customVariables = new Dictionary<string, string> ();
		static readonly List<FraudCheck> checks = new List<FraudCheck> ();

		/// <summary>The custom variables added so far (name → value).</summary>
		public static IReadOnlyDictionary<string, string> CustomVariables {
			get { lock (Sync) return new Dictionary<string, string> (customVariables); }
		}

		/// <summary>The fraud checks performed so far, oldest first.</summary>
		public static IReadOnlyList<FraudCheck> Checks {
			get { lock (Sync) return checks.ToArray (); }
		}

		/// <summary>Registers the Java side of the fraud check with the Java world; safe to call more than once.</summary>
		public static void Load ()
		{
			lock (Sync) {
				if (loaded)
					return;
				loaded = true;
			}
			JavaStandIns.Register (TrackerClass, "addCustomVariable", "(Ljava/lang/String;Ljava/lang/String;)V",
				(self, args) => AddCustomVariable (JavaStandIns.GetString (args [0].L), JavaStandIns.GetString (args [1].L)));
			JavaStandIns.Register (TrackerClass, "performFraudCheck", "(Lcom/dorrazo/FraudEngine/Interfaces/iOnMobileTrackerResult;)V",
				(self, args) => PerformFraudCheck (args [0].L));
		}

		static object AddCustomVariable (string name, string value)
		{
			if (name == null)
				return null;
			lock (Sync)
				customVariables [name] = value;
			return null;
		}

		static object PerformFraudCheck (IntPtr listener)
		{
			FraudCheck check;
			lock (Sync) {
				check = new FraudCheck (Guid.NewGuid ().ToString ("N"), new Dictionary<string, string> (customVariables));
				checks.Add (check);
			}
			if (listener == IntPtr.Zero)
				return null;
			var result = JavaStandIns.NewObject (ResultClass);
			try {
				JavaStandIns.SetField (result, "requestID", check.RequestId);
				JavaStandIns.SetField (result, "message", $"Check recorded with {check.CustomVariables.Count} custom variables; no fraud service was reached.");
				JavaStandIns.Call (listener, "onResult", OnResultSignature, result);
				check.ResultDelivered = true;
			} finally {
				JNIEnv.DeleteGlobalRef (result);
			}
			return null;
		}
	}
}
