// Stands in for Xamarin.Forms' Android WebView renderer: the element's source is loaded in a native
// web view stand-in (Android.Webkit.WebView, which fetches with HttpClient and follows redirects);
// the element is told Navigating for the address loaded and for each address it is redirected to
// (cancelling stops the load) and Navigated for the address the load ended on.
using System;
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Webkit;
using AWebView = Android.Webkit.WebView;

namespace Xamarin.Forms.Platform.Android
{
	public class WebViewRenderer : ViewRenderer<Xamarin.Forms.WebView, AWebView>, IWebViewDelegate
	{
		public WebViewRenderer (Context context)
			: base (context)
		{
		}

		IWebViewController ElementController => Element;

		protected override void OnElementChanged (ElementChangedEventArgs<Xamarin.Forms.WebView> e)
		{
			base.OnElementChanged (e);
			if (e.OldElement != null)
				e.OldElement.ReloadRequested -= OnReloadRequested;
			if (e.NewElement == null)
				return;
			if (Control == null) {
				var web = new AWebView (Context);
				web.Settings.JavaScriptEnabled = true;
				web.Settings.DomStorageEnabled = true;
				web.SetWebViewClient (new FormsWebViewClient (this));
				SetNativeControl (web);
			}
			// Only ReloadRequested is handled here; the Xamarin.Forms renderer also answers the
			// element's GoBack, GoForward and EvaluateJavaScript requests.
			e.NewElement.ReloadRequested += OnReloadRequested;
			Load ();
		}

		protected override void OnElementPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged (sender, e);
			if (e.PropertyName == Xamarin.Forms.WebView.SourceProperty.PropertyName)
				Load ();
		}

		void OnReloadRequested (object sender, EventArgs e) => Control?.Reload ();

		void Load ()
		{
			Element?.Source?.Load (this);
		}

		public void LoadUrl (string url)
		{
			if (url == null || Control == null)
				return;
			Control.LoadUrl (url);
		}

		public void LoadHtml (string html, string baseUrl)
		{
			Control?.LoadDataWithBaseURL (baseUrl ?? "file:///android_asset/", html, "text/html", "UTF-8", null);
		}

		internal bool SendNavigating (string url)
		{
			if (Element == null)
				return false;
			var args = new WebNavigatingEventArgs (WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url);
			ElementController.SendNavigating (args);
			return args.Cancel;
		}

		internal void SendNavigated (string url, WebNavigationResult result)
		{
			if (Element == null)
				return;
			ElementController.SendNavigated (new WebNavigatedEventArgs (WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url, result));
			// This stub always sets both flags to false; the Xamarin.Forms renderer copies them
			// from the native view's history after each navigation.
			ElementController.CanGoBack = false;
			ElementController.CanGoForward = false;
		}

		sealed class FormsWebViewClient : WebViewClient
		{
			readonly WebViewRenderer renderer;
			WebNavigationResult result = WebNavigationResult.Success;

			public FormsWebViewClient (WebViewRenderer renderer)
			{
				this.renderer = renderer;
			}

			public override void OnPageStarted (AWebView view, string url, Bitmap favicon)
			{
				result = WebNavigationResult.Success;
				if (renderer.SendNavigating (url)) {
					result = WebNavigationResult.Cancel;
					view.StopLoading ();
				}
			}

			public override bool ShouldOverrideUrlLoading (AWebView view, string url)
			{
				if (!renderer.SendNavigating (url))
					return false;
				result = WebNavigationResult.Cancel;
				return true;
			}

			public override void OnReceivedError (AWebView view, ClientError errorCode, string description, string failingUrl)
			{
				result = errorCode == ClientError.Timeout ? WebNavigationResult.Timeout : WebNavigationResult.Failure;
			}

			public override void OnPageFinished (AWebView view, string url)
			{
				if (result == WebNavigationResult.Cancel)
					return;
				renderer.SendNavigated (url, result);
			}
		}
	}
}
