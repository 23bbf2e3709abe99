using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Com.Lorbevel.Documentreader.Api;
using Com.Lorbevel.Documentreader.Api.Completions;
using Com.Lorbevel.Documentreader.Api.Errors;
using Com.Lorbevel.Documentreader.Api.Results;
using Newtonsoft.Json;
using Plugin.CurrentActivity;
using ValdaVex.Droid.Renderers;
using ValdaVex.Helpers;
using ValdaVex.Interfaces;
using ValdaVex.Models;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace ValdaVex.Droid
{
    [Activity(Label = "ValdaVex", MainLauncher = true, LaunchMode = LaunchMode.SingleTask)]
    // The e-mailed links (activation, password reset) and the payment and history links on the API's
    // host open the app, which hands them to App.OnAppLinkRequestReceived.
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "https", DataHost = "api.remitportal.example",
        DataPathPrefixes = new[] { "/api/user/activate/", "/password/reset/", "/transfer-", "/my-transactions" })]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Raised for every result an activity started from here returns, whatever its request
        /// code; the data intent may be null.
        /// </summary>
        public event Action<int, Result, Intent> ActivityResult;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Forms.Init(this, savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            CrossCurrentActivity.Current.Activity = this;

            SYBEFENEntryRenderer.Init();
            BorderlessEditorRenderer.Init();

            // The shared AppServices asks for the SMS retriever by message; the native service
            // starts it.
            MessagingCenter.Subscribe<object, object>(this, "StartSmsReciever", (sender, args) =>
            {
                DependencyService.Get<IAppServices>().StartSmsReciever();
            });

            LoadApplication(new App());
        }

        protected override void OnDestroy()
        {
            MessagingCenter.Unsubscribe<object, object>(this, "StartSmsReciever");
            base.OnDestroy();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            ActivityResult?.Invoke(requestCode, resultCode, data);
        }

        /// <summary>
        /// Scans an identity document with the document reader; null when the reader cannot start
        /// (its licence is refused), the user cancels or the scan fails, so the caller falls back to
        /// the camera.
        /// </summary>
        public async Task<DocumentData> ScanDocument()
        {
            var ready = new ReaderCompletion();
            try
            {
                // The app ships no licence file of its own, so the reader gets none to check.
                DocumentReader.Instance().InitializeReader(this, null, ready);
                if (!await ready.Initialized.Task)
                    return null;
                var scan = new ReaderCompletion();
                DocumentReader.Instance().ShowScanner(this, scan);
                var raw = await scan.Scanned.Task;
                if (raw == null)
                    return null;
                var container = JsonConvert.DeserializeObject<RegulaResultContainer>(raw);
                var verified = container?.ContainerList?.List?.FirstOrDefault(r => r.ListVerifiedFields != null);
                return new DocumentData { Fields = RegulaUtils.GetFields(verified) };
            }
            catch (Exception ex)
            {
                Console.WriteLine("DocumentReader: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Receives the reader's answers; the activity keeps it until the reader has answered.
        /// </summary>
        class ReaderCompletion : Java.Lang.Object, IDocumentReaderInitCompletion, IDocumentReaderCompletion
        {
            // The first of the DocReaderAction names the completion lists: the scan is finished.
            const int ActionComplete = 0;
            const int ActionCancel = 2;
            const int ActionError = 3;

            public TaskCompletionSource<bool> Initialized { get; } = new TaskCompletionSource<bool>();
            public TaskCompletionSource<string> Scanned { get; } = new TaskCompletionSource<string>();

            public void OnInitCompleted(bool result, DocumentReaderException error)
            {
                if (!result)
                    Console.WriteLine("DocumentReader: " + error?.Message);
                Initialized.TrySetResult(result);
            }

            public void OnCompleted(int action, DocumentReaderResults results, DocumentReaderException error)
            {
                if (action == ActionComplete)
                    Scanned.TrySetResult(results?.RawResult);
                else if (action == ActionCancel || action == ActionError)
                    Scanned.TrySetResult(null);
            }
        }
    }
}
