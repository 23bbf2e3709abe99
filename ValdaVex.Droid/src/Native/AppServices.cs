/*
 * Implements the app's native service interface on Android and registers it with the Xamarin.Forms
 * DependencyService so shared code can resolve it. Most members act on the current activity taken
 * from CrossCurrentActivity, and several swallow every exception so a failed platform call never
 * reaches the caller. OpenGatewayPage pairs a one-shot ActivityResultListener with
 * StartActivityForResult, so the awaiting caller resumes when MainActivity raises its
 * ActivityResult event. StartSmsReciever arms the SMS retriever whose broadcast
 * SMSBroadcastReceiver handles.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using ValdaVex.Interfaces;
using ValdaVex.Droid.Native;
using ValdaVex.Models;
using Newtonsoft.Json.Linq;
using Plugin.CurrentActivity;
using Com.Dorrazo.FraudEngine;
using Com.Dorrazo.FraudEngine.Interfaces;
using Com.Dorrazo.FraudEngine.Results;
using Java.Lang;
using Android.Views;
using Android.Views.InputMethods;
using DocReaderApi;
using System.IO;
using Android.Graphics;
using Android.Gms.Auth.Api.Phone;

[assembly: Xamarin.Forms.Dependency(typeof(AppServices))]

namespace ValdaVex.Droid.Native
{
    public class AppServices : IAppServices
    {
        // for results
        class ActivityResultListener
        {
            /// <summary>
            /// Awaited by OpenGatewayPage; it completes on the first ActivityResult event after
            /// construction.
            /// </summary>
            public Task<string> Task => Complete.Task;

            /// <summary>
            /// TrySetResult is used on it, so later events after the first leave the finished task
            /// unchanged instead of throwing.
            /// </summary>
            private TaskCompletionSource<string> Complete = new TaskCompletionSource<string>();


            public ActivityResultListener(MainActivity activity)
            {
                // Subscribing here, before the activity is started, means a result cannot arrive
                // before anyone is listening.
                activity.ActivityResult += OnActivityResult;
            }


            /// <summary>
            /// Any request code completes the task, not just the gateway's; a null intent completes
            /// it with null.
            /// </summary>
            void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
            {
                try
                {
                    // A missing "url" extra also yields null, so the caller cannot tell a
                    // cancelled page from one that returned nothing.
                    var j = data?.GetStringExtra("url");
                    Complete.TrySetResult(j);
                }
                catch
                {
                }
            }
        }


        public void OpenMail()
        {
            try
            {
                // Opens the main screen of the default email app as a new task; if no app can
                // handle it, the exception is swallowed.
                var intent = new Intent(Intent.ActionMain);
                intent.AddCategory(Intent.CategoryAppEmail);
                intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
                CrossCurrentActivity.Current.Activity.StartActivity(intent);
            }
            catch
            {
            }
        }


        public void ExitApp()
        {
            CrossCurrentActivity.Current.Activity.Finish();
        }


        public void HideKeyboard()
        {
            try
            {
                // Only a focused view has a window token to hide the keyboard from, so nothing
                // focused means nothing to do.
                View view = CrossCurrentActivity.Current.Activity.CurrentFocus;
                if (view != null)
                {
                    InputMethodManager inputMethodManager = (InputMethodManager)CrossCurrentActivity.Current.Activity.GetSystemService(Context.InputMethodService);
                    inputMethodManager.HideSoftInputFromWindow(view.WindowToken, 0);
                }
            }
            catch
            {

            }
        }


        public bool RequestReview()
        {
            return true;
        }


        public byte[] CompressImage(byte[] data, string path)
        {
            try
            {
                // The check is case-sensitive: ".pdf" passes through unchanged, while any other
                // name, ".PDF" included, is decoded and re-encoded as JPEG at quality 75.
                if (!path.EndsWith(".pdf"))
                {
                    var bitmap = BitmapFactory.DecodeByteArray(data, 0, data.Length);
                    using (var stream = new MemoryStream())
                    {
                        bitmap.Compress(Bitmap.CompressFormat.Jpeg, 75, stream);
                        return stream.ToArray();
                    }
                }
            }
            catch
            {
            }

            // Reached for PDFs and after any failure, such as data that cannot be decoded as a
            // bitmap, so the caller always gets usable bytes.
            return data;
        }


        public async Task<DocumentData> ScanDocument()
        {
            // The cast requires the current activity to be MainActivity; any other activity throws
            // InvalidCastException to the caller.
            return await ((MainActivity)CrossCurrentActivity.Current.Activity).ScanDocument();
        }


        public void PerformFraudCheck(string userId, string transactionNo)
        {
            try
            {
                // Both custom variables are set before the check so it carries the user and
                // transaction identifiers.
                MobileTracker.AddCustomVariable("userID", userId);
                MobileTracker.AddCustomVariable("transactionID", transactionNo);
                MobileTracker.PerformFraudCheck(new MobileTrackerResultClass());
            }
            catch
            {
            }
        }



        public async Task<string> OpenGatewayPage(string url)
        {
            var activity = (MainActivity)CrossCurrentActivity.Current.Activity;
            var listener = new ActivityResultListener(activity);
            // The target activity receives the gateway address through the same "url" extra key
            // that the listener later reads back.
            var intent = new Intent(CrossCurrentActivity.Current.Activity, typeof(PayTransferActivity));
            intent.PutExtra("url", url);
            // Request code 2 is sent, but the listener completes on any result, whatever its
            // request code.
            activity.StartActivityForResult(intent, 2);
            return await listener.Task;
        }


        public void StartSmsReciever()
        {
            try
            {
                var smsIntent = new Intent(CrossCurrentActivity.Current.Activity, typeof(SMSBroadcastReceiver));
                CrossCurrentActivity.Current.Activity.StartService(smsIntent);
                // The retriever waits for a matching SMS and delivers it as an SmsRetrievedAction
                // broadcast, which SMSBroadcastReceiver handles.
                SmsRetriever.GetClient(Android.App.Application.Context).StartSmsRetriever();
            }
            catch
            {

            }
        }

    }

    /// <summary>
    /// Java.Lang.Object is the base so the Java side can call back into it; OnResult discards
    /// whatever result the check produces.
    /// </summary>
    public class MobileTrackerResultClass : Java.Lang.Object, IOnMobileTrackerResult
    {

        public void OnResult(MobileTrackerResult result)
        {
        }
    }
}
