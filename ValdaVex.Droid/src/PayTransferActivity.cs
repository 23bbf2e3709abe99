using Android.App;
using Android.Content;
using Android.OS;
using Android.Webkit;

namespace ValdaVex.Droid
{
    /// <summary>
    /// Shows the payment gateway at the address given in the extra "url" and returns, in the
    /// result's extra "url", the address the gateway ended on; backing out returns "close".
    /// </summary>
    [Activity(Label = "PayTransferActivity")]
    public class PayTransferActivity : Activity
    {
        WebView browser;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            browser = new WebView(this);
            browser.Settings.JavaScriptEnabled = true;
            browser.Settings.DomStorageEnabled = true;
            browser.SetWebViewClient(new GatewayClient(this));
            SetContentView(browser);

            browser.LoadUrl(Intent.GetStringExtra("url"));
        }

        public override void OnBackPressed()
        {
            Close(Result.Canceled, "close");
        }

        void Close(Result result, string url)
        {
            if (IsFinishing)
            {
                return;
            }

            var data = new Intent();
            data.PutExtra("url", url);
            SetResult(result, data);
            Finish();
        }

        class GatewayClient : WebViewClient
        {
            readonly PayTransferActivity activity;

            public GatewayClient(PayTransferActivity activity)
            {
                this.activity = activity;
            }

            // The gateway redirects on its own; the page it ends on is handed back to the app.
            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);
                activity.Close(Result.Ok, url);
            }
        }
    }
}
