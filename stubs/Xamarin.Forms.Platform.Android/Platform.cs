// Stands in for Xamarin.Forms.Platform.Android.Platform: every element of the pages on screen gets
// its renderer (the one registered for its type, e.g. through [assembly: ExportRenderer], else the
// default one), which makes its stand-in native view and attaches the element's effects; renderers
// of elements that leave the screen are disposed.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	public static class Platform
	{
		public static readonly BindableProperty RendererProperty = BindableProperty.CreateAttached ("Renderer", typeof (IVisualElementRenderer), typeof (Platform), null);

		public static IVisualElementRenderer GetRenderer (VisualElement bindable)
		{
			return (IVisualElementRenderer) bindable?.GetValue (RendererProperty);
		}

		public static void SetRenderer (VisualElement bindable, IVisualElementRenderer value)
		{
			bindable.SetValue (RendererProperty, value);
		}

		internal static void RegisterDefaultRenderers ()
		{
			Registrar.Registered.Register (typeof (Entry), typeof (EntryRenderer));
			Registrar.Registered.Register (typeof (Editor), typeof (EditorRenderer));
			Registrar.Registered.Register (typeof (WebView), typeof (WebViewRenderer));
		}

		/// <summary>Creates (but does not keep) the renderer of <paramref name="element"/>.</summary>
		public static IVisualElementRenderer CreateRendererWithContext (VisualElement element, Context context)
		{
			if (element == null)
				throw new ArgumentNullException (nameof (element));
			var type = Registrar.Registered.GetHandlerTypeForObject (element);
			IVisualElementRenderer renderer;
			if (type != null && typeof (IVisualElementRenderer).IsAssignableFrom (type))
				renderer = (IVisualElementRenderer) Activator.CreateInstance (type, context);
			else if (element is Page)
				renderer = new PageRenderer (context);
			else
				renderer = new DefaultRenderer (context);
			renderer.SetElement (element);
			return renderer;
		}

		/// <summary>Gives <paramref name="root"/> and its descendants their renderers (those that have none).</summary>
		internal static void Attach (Element root, Context context)
		{
			if (root == null)
				return;
			foreach (var e in new [] { root }.Concat (root.Descendants ()).OfType<VisualElement> ().ToList ())
				if (GetRenderer (e) == null)
					CreateRendererWithContext (e, context);
		}

		/// <summary>Disposes the renderers of <paramref name="root"/> and its descendants.</summary>
		internal static void Detach (Element root)
		{
			if (root == null)
				return;
			foreach (var e in new [] { root }.Concat (root.Descendants ()).OfType<VisualElement> ().ToList ()) {
				var r = GetRenderer (e);
				if (r != null) {
					r.Dispose ();
					if (GetRenderer (e) == r)
						SetRenderer (e, null);
				}
			}
		}
	}
}
