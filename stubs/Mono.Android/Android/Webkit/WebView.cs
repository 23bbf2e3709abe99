// Stands in for android.webkit.WebView / WebViewClient / WebSettings: the web view "loads" an
// address with HttpClient, following redirects itself, keeps the page (the user can tap its links
// and submit its form), and tells its WebViewClient as a browser does: OnPageStarted for the address loaded, ShouldOverrideUrlLoading for each address it is
// redirected to (true stops the load there), OnReceivedError when the address cannot be reached,
// and OnPageFinished for the address the load ended on. Callbacks run on the main thread queue.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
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

		/// <summary>The page shown, as its server sent it, or null.</summary>
		public string Content { get; private set; }

		/// <summary>The user taps the first link of the page shown whose text contains
		/// <paramref name="text"/>: the view goes to its address as a browser does. False when the
		/// page has no such link.</summary>
		public bool TapLink (string text)
		{
			var link = Regex.Matches (Content ?? "", "<a\\s[^>]*href=\"([^\"]*)\"[^>]*>(.*?)</a>", RegexOptions.Singleline | RegexOptions.IgnoreCase)
				.FirstOrDefault (m => WebUtility.HtmlDecode (Regex.Replace (m.Groups [2].Value, "<[^>]*>", "")).Contains (text));
			if (link == null)
				return false;
			Open (WebUtility.HtmlDecode (link.Groups [1].Value));
			return true;
		}

		/// <summary>The user types <paramref name="values"/> (field name, text) into the first form of
		/// the page shown and submits it; its other fields keep their values. A GET form: the view
		/// goes to its action with the fields as the query. False when the page has no form.</summary>
		public bool SubmitForm (IDictionary<string, string> values)
		{
			var form = Regex.Match (Content ?? "", "<form[^>]*>(.*?)</form>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			if (!form.Success)
				return false;
			string Attribute (string tag, string name) {
				var m = Regex.Match (tag, "\\s" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
				return m.Success ? WebUtility.HtmlDecode (m.Groups [1].Value) : null;
			}
			var fields = Regex.Matches (form.Groups [1].Value, "<input[^>]*>", RegexOptions.IgnoreCase)
				.Select (m => (name: Attribute (m.Value, "name"), value: Attribute (m.Value, "value") ?? ""))
				.Where (f => f.name != null)
				.Select (f => f.name + "=" + Uri.EscapeDataString (values != null && values.TryGetValue (f.name, out var typed) ? typed : f.value));
			var action = Attribute (Regex.Match (form.Value, "<form[^>]*>").Value, "action") ?? Url;
			Open (action.Split ('?') [0] + "?" + string.Join ("&", fields));
			return true;
		}

		// A link or form address, relative to the page shown: asked of the client first, as a tap on
		// a link is, then loaded.
		void Open (string address)
		{
			var next = new Uri (new Uri (Url), address).ToString ();
			Looper.MainLooper.RunOrPost (() => {
				if (!client.ShouldOverrideUrlLoading (this, next))
					LoadUrl (next);
			});
		}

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
			Content = null;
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
					Content = await response.Content.ReadAsStringAsync ();
					if (gen != generation)
						return;
				}
				break;
			}
			Url = current;
			client.OnPageFinished (this, current);
		}
	}
}
