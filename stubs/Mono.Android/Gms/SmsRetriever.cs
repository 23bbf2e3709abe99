// Stands in for Google Play services' SMS Retriever API on the stand-in phone
// (com.google.android.gms.auth.api.phone): StartSmsRetriever() listens for one SMS for five minutes;
// an SMS delivered to the phone meanwhile (SmsRetriever.DeliverSms, the stand-in's side door for
// what the network would bring) is broadcast to the app's receivers declared for SMS_RETRIEVED with
// status Success and the message; when the five minutes pass, the broadcast carries Timeout.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Gms.Common.Apis
{
	public static class CommonStatusCodes
	{
		public const int Success = 0;
		public const int Timeout = 15;
	}

	[Register ("com/google/android/gms/common/api/Status", DoNotGenerateAcw = true)]
	public sealed class Statuses : Java.Lang.Object, IParcelable
	{
		public Statuses (int statusCode)
		{
			StatusCode = statusCode;
		}

		Statuses (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		public int StatusCode { get; }
	}
}

namespace Android.Gms.Tasks
{
	[Register ("com/google/android/gms/tasks/Task", DoNotGenerateAcw = true)]
	public class Task : Java.Lang.Object
	{
		internal Task (bool successful)
		{
			IsComplete = true;
			IsSuccessful = successful;
		}

		protected Task (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		public bool IsComplete { get; }
		public bool IsSuccessful { get; }
	}
}

namespace Android.Gms.Auth.Api.Phone
{
	public static class SmsRetriever
	{
		public const string SmsRetrievedAction = "com.google.android.gms.auth.api.phone.SMS_RETRIEVED";
		public const string ExtraStatus = "com.google.android.gms.auth.api.phone.EXTRA_STATUS";
		public const string ExtraSmsMessage = "com.google.android.gms.auth.api.phone.EXTRA_SMS_MESSAGE";

		static readonly object Sync = new object ();
		static int session;
		static bool listening;

		internal static readonly TimeSpan ListenTime = TimeSpan.FromMinutes (5);

		public static SmsRetrieverClient GetClient (Context context) => new SmsRetrieverClient (context);

		/// <summary>True while a retriever started by the app waits for an SMS.</summary>
		public static bool IsListening {
			get { lock (Sync) return listening; }
		}

		internal static void Start (Context context)
		{
			int mine;
			lock (Sync) {
				listening = true;
				mine = ++session;
			}
			Looper.MainLooper.PostDelayed (() => {
				lock (Sync) {
					if (!listening || session != mine)
						return;
					listening = false;
				}
				Broadcast (context, new Android.Gms.Common.Apis.Statuses (Android.Gms.Common.Apis.CommonStatusCodes.Timeout), null);
			}, ListenTime);
		}

		/// <summary>An SMS arrives on the stand-in phone: if the app listens for one, it is broadcast to it.
		/// Returns false when no retriever is listening.</summary>
		public static bool DeliverSms (string message)
		{
			lock (Sync) {
				if (!listening)
					return false;
				listening = false;
			}
			Looper.MainLooper.Post (() => Broadcast (Android.App.Application.Context, new Android.Gms.Common.Apis.Statuses (Android.Gms.Common.Apis.CommonStatusCodes.Success), message));
			return true;
		}

		static void Broadcast (Context context, Android.Gms.Common.Apis.Statuses status, string message)
		{
			var intent = new Intent (SmsRetrievedAction);
			var extras = new Bundle ();
			extras.PutParcelable (ExtraStatus, status);
			if (message != null)
				extras.PutString (ExtraSmsMessage, message);
			intent.PutExtras (extras);
			foreach (var type in AppDomain.CurrentDomain.GetAssemblies ()
					.Where (a => !a.IsDynamic && a.GetReferencedAssemblies ().Any (r => r.Name == "Mono.Android"))
					.SelectMany (SafeTypes)
					.Where (t => typeof (BroadcastReceiver).IsAssignableFrom (t) && !t.IsAbstract)
					.Where (t => t.GetCustomAttributes<IntentFilterAttribute> ().Any (f => f.Actions.Contains (SmsRetrievedAction)))) {
				var receiver = (BroadcastReceiver) Activator.CreateInstance (type);
				receiver.OnReceive (context, intent);
			}
		}

		static Type [] SafeTypes (Assembly a)
		{
			try {
				return a.GetTypes ();
			} catch (ReflectionTypeLoadException e) {
				return e.Types.Where (t => t != null).ToArray ();
			}
		}
	}

	[Register ("com/google/android/gms/auth/api/phone/SmsRetrieverClient", DoNotGenerateAcw = true)]
	public class SmsRetrieverClient : Java.Lang.Object
	{
		readonly Context context;

		internal SmsRetrieverClient (Context context)
		{
			this.context = context;
		}

		protected SmsRetrieverClient (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		public Android.Gms.Tasks.Task StartSmsRetriever ()
		{
			SmsRetriever.Start (context);
			return new Android.Gms.Tasks.Task (true);
		}
	}
}
