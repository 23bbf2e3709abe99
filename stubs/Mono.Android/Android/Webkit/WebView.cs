// Stands in for android.webkit.WebView / WebViewClient / WebSettings: the web view "loads" an
// address with HttpClient, following redirects itself, and tells its WebViewClient as a browser
// does: OnPageStarted for the address loaded, ShouldOverrideUrlLoading for each address it is
// redirected to (true stops the load there), OnReceivedError when the address cannot be reached,
// and OnPageFinished for the address the load ended on. Callbacks run on the main thread queue.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Webkit
{
	public enum ClientError
	{
		Unknown = -1,
		HostLookup = -2,
		Connect = -6,
		Timeout = -8,
		UnsupportedScheme = -10,
		BadUrl = -12,
	}

	[Register ("android/webkit/WebSettings", DoNotGenerateAcw = true)]
	public class WebSettings : Java.Lang.Object
	{
		internal WebSettings ()
		{
		}

		protected WebSettings (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		public bool JavaScriptEnabled { get; set; }
		public bool DomStorageEnabled { get; set; }
	}

	[Register ("android/webkit/WebViewClient", DoNotGenerateAcw = true)]
	public class WebViewClient : Java.Lang.Object
	{
		public WebViewClient ()
		{
		}

		protected WebViewClient (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>Asked before the view goes to an address it was redirected or sent to; true keeps it from loading.</summary>
		public virtual bool ShouldOverrideUrlLoading (WebView view, string url) => false;

		public virtual void OnPageStarted (WebView view, string url, Bitmap favicon)
		{
		}

		public virtual void OnPageFinished (WebView view, string url)
		{
		}

		public virtual void OnReceivedError (WebView view, ClientError errorCode, string description, string failingUrl)
		{
		}
	}

	[Register ("android/webkit/WebView", DoNotGenerateAcw = true)]
	public class WebView : ViewGroup
	{
		const int MaxRedirects = 20;
		static readonly HttpClient Http = new HttpClient (new HttpClientHandler {
			AllowAutoRedirect = false,
			UseCookies = true,
			CookieContainer = new CookieContainer (),
		}) { Timeout = TimeSpan.FromSeconds (60) };

		WebViewClient client = new WebViewClient ();
		int generation;

		public WebView (Context context)
			: base (context)
		{
		}

		protected WebView (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		public WebSettings Settings { get; } = new WebSettings ();

		/// <summary>The address of the page shown (or being loaded).</summary>
		public string Url { get; private set; }

		public void SetWebViewClient (WebViewClient client)
		{
			this.client = client ?? new WebViewClient ();
		}

		public void LoadUrl (string url)
		{
			if (url == null)
				throw new ArgumentNullException (nameof (url));
			var gen = ++generation;
			Looper.MainLooper.RunOrPost (() => _ = LoadAsync (url, gen));
		}

		public void LoadDataWithBaseURL (string baseUrl, string data, string mimeType, string encoding, string historyUrl)
		{
			var gen = ++generation;
			Looper.MainLooper.RunOrPost (() => {
				if (gen != generation)
					return;
				var url = baseUrl ?? "about:blank";
				Url = url;
				client.OnPageStarted (this, url, null);
				if (gen == generation)
					client.OnPageFinished (this, url);
			});
		}

		public void StopLoading ()
		{
			generation++;
		}

		public void Reload ()
		{
			if (Url != null)
				LoadUrl (Url);
		}

		async Task LoadAsync (string url, int gen)
		{
			Url = url;
			client.OnPageStarted (this, url, null);
			if (gen != generation)
				return;
			var current = url;
			for (int hop = 0; hop <= MaxRedirects; hop++) {
				if (!Uri.TryCreate (current, UriKind.Absolute, out var uri)) {
					client.OnReceivedError (this, ClientError.BadUrl, "net::ERR_INVALID_URL", current);
					break;
				}
				if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) {
					// not a web address (about:, app links): nothing to fetch
					break;
				}
				HttpResponseMessage response;
				try {
					response = await Http.GetAsync (uri);
				} catch (HttpRequestException e) {
					if (gen != generation)
						return;
					client.OnReceivedError (this, ClientError.Connect, "net::ERR_CONNECTION_REFUSED: " + e.Message, current);
					break;
				} catch (TaskCanceledException) {
					if (gen != generation)
						return;
					client.OnReceivedError (this, ClientError.Timeout, "net::ERR_TIMED_OUT", current);
					break;
				}
				if (gen != generation)
					return;
				using (response) {
					var code = (int) response.StatusCode;
					if (code >= 300 && code < 400 && response.Headers.Location != null) {
						var next = new Uri (uri, response.Headers.Location).ToString ();
						if (client.ShouldOverrideUrlLoading (this, next) || gen != generation)
							return;
						current = next;
						Url = next;
						continue;
					}
				}
				break;
			}
			Url = current;
			client.OnPageFinished (this, current);
		}
	}
}
