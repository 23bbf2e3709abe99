// Stands in for Xamarin.Forms' Android platform services (IPlatformServices), the device description
// (DeviceInfo), the animation ticker, the application's isolated storage and the system resources
// (Device.Styles) that Forms asks the platform for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	sealed class AndroidPlatformServices : IPlatformServices
	{
		static readonly HttpClient Http = new HttpClient ();

		public bool IsInvokeRequired => !Looper.MainLooper.IsCurrentThread;

		public string RuntimePlatform => Device.Android;

		/// <summary>
		/// The theme is fixed at Light in this stub, while Xamarin.Forms on Android reads the
		/// device's night mode and can report Dark.
		/// </summary>
		public OSAppTheme RequestedTheme => OSAppTheme.Light;

		public void BeginInvokeOnMainThread (Action action) => Looper.MainLooper.Post (action);

		public Ticker CreateTicker () => new AndroidTicker ();

		public Assembly [] GetAssemblies () => AppDomain.CurrentDomain.GetAssemblies ();

		public string GetHash (string input) => GetMD5Hash (input);

		public string GetMD5Hash (string input)
		{
			using (var md5 = MD5.Create ()) {
				var bytes = md5.ComputeHash (Encoding.UTF8.GetBytes (input));
				var sb = new StringBuilder ();
				foreach (var b in bytes)
					sb.Append (b.ToString ("x2"));
				return sb.ToString ();
			}
		}

		/// <summary>Text sizes (in scaled pixels) of the Android text appearances.</summary>
		public double GetNamedSize (NamedSize size, Type targetElementType, bool useOldSizes)
		{
			switch (size) {
			case NamedSize.Default:
				if (typeof (Entry).IsAssignableFrom (targetElementType) || typeof (Editor).IsAssignableFrom (targetElementType)
						|| typeof (SearchBar).IsAssignableFrom (targetElementType))
					return 18;
				return 14;
			case NamedSize.Micro:
				return 10;
			case NamedSize.Small:
				return 14;
			case NamedSize.Medium:
				return 18;
			case NamedSize.Large:
				return 22;
			case NamedSize.Body:
				return 16;
			case NamedSize.Caption:
				return 12;
			case NamedSize.Header:
				return 96;
			case NamedSize.Subtitle:
				return 16;
			case NamedSize.Title:
				return 24;
			default:
				throw new ArgumentOutOfRangeException (nameof (size));
			}
		}

		/// <summary>
		/// Every name gives Color.Default in this stub, while Xamarin.Forms on Android looks the
		/// name up among the platform's colors.
		/// </summary>
		public Color GetNamedColor (string name) => Color.Default;

		public async Task<Stream> GetStreamAsync (Uri uri, CancellationToken cancellationToken)
		{
			var response = await Http.GetAsync (uri, cancellationToken);
			if (!response.IsSuccessStatusCode) {
				Console.Error.WriteLine ($"W/HTTP Request: Could not retrieve {uri}, status code {response.StatusCode}");
				return null;
			}
			return await response.Content.ReadAsStreamAsync ();
		}

		public IIsolatedStorageFile GetUserStoreForApplication () => new AppStorage ();

		/// <summary>Another app (the browser) opens the address: printed and recorded on the screen.</summary>
		public void OpenUriAction (Uri uri) => Screen.OpenExternally (uri);

		public void StartTimer (TimeSpan interval, Func<bool> callback)
		{
			if (callback == null)
				throw new ArgumentNullException (nameof (callback));
			void Tick ()
			{
				if (callback ())
					Looper.MainLooper.PostDelayed (Tick, interval);
			}
			Looper.MainLooper.PostDelayed (Tick, interval);
		}

		public void QuitApplication ()
		{
			(Forms.Context as Activity)?.Finish ();
		}

		/// <summary>The stand-in screen does not measure native views; a view asks for what it is offered,
		/// up to a line of text.</summary>
		public SizeRequest GetNativeSize (VisualElement view, double widthConstraint, double heightConstraint)
		{
			var w = double.IsPositiveInfinity (widthConstraint) ? 0 : widthConstraint;
			var h = double.IsPositiveInfinity (heightConstraint) ? 40 : Math.Min (heightConstraint, 40);
			return new SizeRequest (new Size (w, h));
		}
	}

	/// <summary>A 1080x1920 phone at 420 dpi.</summary>
	sealed class AndroidDeviceInfo : DeviceInfo
	{
		const double Density = 2.625;

		public AndroidDeviceInfo ()
		{
			// The orientation stays Portrait here because nothing in this stub updates it, while
			// on a phone Xamarin.Forms changes it when the device rotates.
			CurrentOrientation = DeviceOrientation.Portrait;
		}

		public override Size PixelScreenSize => new Size (1080, 1920);

		public override Size ScaledScreenSize => new Size (1080 / Density, 1920 / Density);

		public override double ScalingFactor => Density;
	}

	/// <summary>Animation frames (about 60 a second) on the main thread queue while animations run.</summary>
	sealed class AndroidTicker : Ticker
	{
		bool enabled;

		protected override void EnableTimer ()
		{
			if (enabled)
				return;
			enabled = true;
			Schedule ();
		}

		protected override void DisableTimer ()
		{
			enabled = false;
		}

		void Schedule ()
		{
			Looper.MainLooper.PostDelayed (() => {
				if (!enabled)
					return;
				SendSignals ();
				if (enabled)
					Schedule ();
			}, TimeSpan.FromMilliseconds (16));
		}
	}

	/// <summary>The app's private files (Forms keeps its image cache there).</summary>
	sealed class AppStorage : IIsolatedStorageFile
	{
		static string Root {
			get {
				var dir = Path.Combine (Path.GetTempPath (), "forms-app-storage", ActivityThread.PackageName);
				Directory.CreateDirectory (dir);
				return dir;
			}
		}

		static string Full (string path) => Path.Combine (Root, path.TrimStart ('/', '\\'));

		public Task CreateDirectoryAsync (string path)
		{
			Directory.CreateDirectory (Full (path));
			return Task.CompletedTask;
		}

		public Task<bool> GetDirectoryExistsAsync (string path) => Task.FromResult (Directory.Exists (Full (path)));

		public Task<bool> GetFileExistsAsync (string path) => Task.FromResult (File.Exists (Full (path)));

		public Task<DateTimeOffset> GetLastWriteTimeAsync (string path) => Task.FromResult (new DateTimeOffset (File.GetLastWriteTimeUtc (Full (path))));

		public Task<Stream> OpenFileAsync (string path, FileMode mode, FileAccess access) =>
			Task.FromResult<Stream> (new FileStream (Full (path), mode, access));

		public Task<Stream> OpenFileAsync (string path, FileMode mode, FileAccess access, FileShare share) =>
			Task.FromResult<Stream> (new FileStream (Full (path), mode, access, share));
	}

	/// <summary>The system styles (Device.Styles) of the Android text appearances.</summary>
	sealed class ResourcesProvider : ISystemResourcesProvider
	{
		ResourceDictionary dictionary;

		public IResourceDictionary GetSystemResources ()
		{
			return dictionary ?? (dictionary = Build ());
		}

		static ResourceDictionary Build ()
		{
			Style LabelStyle (double size) => new Style (typeof (Label)) {
				Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } },
			};
			return new ResourceDictionary {
				{ Device.Styles.TitleStyleKey, LabelStyle (24) },
				{ Device.Styles.SubtitleStyleKey, LabelStyle (16) },
				{ Device.Styles.BodyStyleKey, LabelStyle (16) },
				{ Device.Styles.CaptionStyleKey, LabelStyle (12) },
				{ Device.Styles.ListItemTextStyleKey, LabelStyle (16) },
				{ Device.Styles.ListItemDetailTextStyleKey, LabelStyle (14) },
			};
		}
	}
}
