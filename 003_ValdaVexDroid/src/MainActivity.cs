using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Plugin.CurrentActivity;
using ValdaVex.Droid.Renderers;
using ValdaVex.Interfaces;
using ValdaVex.Models;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace ValdaVex.Droid
{
    [Activity(Label = "ValdaVex", MainLauncher = true)]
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
            DormeRexRenderer.Init();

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
        /// Scans an identity document; null when no scan can be had, so the caller falls back to
        /// the camera.
        /// </summary>
        public Task<DocumentData> ScanDocument()
        {
            // The document reader is reached through its binding; without it no scan can be made.
            return Task.FromResult<DocumentData>(null);
        }
    }
}
