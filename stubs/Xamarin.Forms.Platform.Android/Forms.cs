// Stands in for Xamarin.Forms.Forms (Android): Init installs the stand-in platform services
// (main-thread queue, timers, named sizes, HTTP streams, URI opening), the device description, the
// default renderers and the system resources Forms asks for, and registers the renderers, effects
// and dependencies that the app's assemblies export.
using System;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
	public static class Forms
	{
		static readonly object Sync = new object ();
		static bool registered;

		public static bool IsInitialized { get; private set; }

		/// <summary>The activity Forms was initialized with.</summary>
		public static Context Context { get; private set; }

		public static void Init (Context activity, Bundle bundle)
		{
			if (activity == null)
				throw new ArgumentNullException (nameof (activity));
			if (Looper.MainLooper.Thread == null)
				Looper.MainLooper.Prepare ();
			Context = activity;
			Device.PlatformServices = new Xamarin.Forms.Platform.Android.AndroidPlatformServices ();
			Device.Info = new Xamarin.Forms.Platform.Android.AndroidDeviceInfo ();
			Device.SetIdiom (TargetIdiom.Phone);
			Device.SetFlowDirection (FlowDirection.LeftToRight);
			lock (Sync) {
				if (!registered) {
					registered = true;
					Xamarin.Forms.Platform.Android.Platform.RegisterDefaultRenderers ();
					Registrar.RegisterAll (new [] { typeof (ExportRendererAttribute) });
					DependencyService.Register<ISystemResourcesProvider, Xamarin.Forms.Platform.Android.ResourcesProvider> ();
				}
			}
			IsInitialized = true;
		}
	}

	/// <summary>Registers a renderer (second type) for an element type (first type).</summary>
	[AttributeUsage (AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ExportRendererAttribute : HandlerAttribute
	{
		public ExportRendererAttribute (Type handler, Type target)
			: base (handler, target)
		{
		}

		public ExportRendererAttribute (Type handler, Type target, Type [] supportedVisuals)
			: base (handler, target, supportedVisuals)
		{
		}
	}
}
