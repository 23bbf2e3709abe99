// Stands in for Xamarin.Forms' Android renderer bases: IVisualElementRenderer, VisualElementRenderer<T>
// (an Android ViewGroup standing for an element), ViewRenderer<TView, TNativeView> (with its native
// Control), ElementChangedEventArgs<T>, PlatformEffect (effects get the renderer as container and
// the native control as control) and the default renderers of pages and other elements.
using System;
using System.ComponentModel;
using Android.Content;
using Android.Views.InputMethods;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

namespace Xamarin.Forms.Platform.Android
{
	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
	{
		public ElementChangedEventArgs (TElement oldElement, TElement newElement)
		{
			OldElement = oldElement;
			NewElement = newElement;
		}

		public TElement OldElement { get; }

		public TElement NewElement { get; }
	}

	public class VisualElementChangedEventArgs : ElementChangedEventArgs<VisualElement>
	{
		public VisualElementChangedEventArgs (VisualElement oldElement, VisualElement newElement)
			: base (oldElement, newElement)
		{
		}
	}

	public interface IVisualElementRenderer : IRegisterable, IDisposable
	{
		VisualElement Element { get; }

		AView View { get; }

		event EventHandler<VisualElementChangedEventArgs> ElementChanged;

		void SetElement (VisualElement element);
	}

	public abstract class PlatformEffect : PlatformEffect<AViewGroup, AView>
	{
	}

	public abstract class VisualElementRenderer<TElement> : AViewGroup, IVisualElementRenderer, IEffectControlProvider where TElement : VisualElement
	{
		EventHandler<VisualElementChangedEventArgs> elementChanged;

		protected VisualElementRenderer (Context context)
			: base (context)
		{
		}

		public TElement Element { get; private set; }

		VisualElement IVisualElementRenderer.Element => Element;

		public AView View => this;

		event EventHandler<VisualElementChangedEventArgs> IVisualElementRenderer.ElementChanged {
			add => elementChanged += value;
			remove => elementChanged -= value;
		}

		public event EventHandler<ElementChangedEventArgs<TElement>> ElementChanged;

		void IVisualElementRenderer.SetElement (VisualElement element)
		{
			if (element != null && !(element is TElement))
				throw new ArgumentException ($"{GetType ().Name} renders {typeof (TElement).Name}, not {element.GetType ().Name}.", nameof (element));
			SetElement ((TElement) element);
		}

		/// <summary>
		/// A null element detaches the renderer in this stub, and Dispose relies on that;
		/// Xamarin.Forms throws ArgumentNullException instead, and it also builds the renderers of
		/// child elements here, which this stub leaves to Platform.Attach.
		/// </summary>
		public void SetElement (TElement element)
		{
			var old = Element;
			if (old != null) {
				old.PropertyChanged -= OnElementPropertyChanged;
				if (old.EffectControlProvider == this)
					old.EffectControlProvider = null;
				if (Platform.GetRenderer (old) == this)
					Platform.SetRenderer (old, null);
			}
			Element = element;
			if (element != null) {
				element.PropertyChanged += OnElementPropertyChanged;
				Platform.SetRenderer (element, this);
			}
			OnElementChanged (new ElementChangedEventArgs<TElement> (old, element));
			// effects attach once the native view exists
			if (element != null)
				element.EffectControlProvider = this;
		}

		protected virtual void OnElementChanged (ElementChangedEventArgs<TElement> e)
		{
			ElementChanged?.Invoke (this, e);
			elementChanged?.Invoke (this, new VisualElementChangedEventArgs (e.OldElement, e.NewElement));
		}

		protected virtual void OnElementPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
		}

		void IEffectControlProvider.RegisterEffect (Effect effect)
		{
			if (effect is PlatformEffect platformEffect)
				OnRegisterEffect (platformEffect);
		}

		protected virtual void OnRegisterEffect (PlatformEffect effect)
		{
			effect.SetContainer (this);
			effect.SetControl (this);
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing && Element != null)
				SetElement (null);
			base.Dispose (disposing);
		}
	}

	public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : Xamarin.Forms.View where TNativeView : AView
	{
		protected ViewRenderer (Context context)
			: base (context)
		{
		}

		public TNativeView Control { get; private set; }

		protected void SetNativeControl (TNativeView control)
		{
			if (Control != null)
				RemoveView (Control);
			Control = control;
			if (control != null)
				AddView (control);
		}

		protected override void OnElementChanged (ElementChangedEventArgs<TView> e)
		{
			if (e.OldElement != null)
				e.OldElement.FocusChangeRequested -= OnFocusChangeRequested;
			if (e.NewElement != null)
				e.NewElement.FocusChangeRequested += OnFocusChangeRequested;
			base.OnElementChanged (e);
		}

		protected override void OnRegisterEffect (PlatformEffect effect)
		{
			effect.SetContainer (this);
			effect.SetControl ((AView) Control ?? this);
		}

		void OnFocusChangeRequested (object sender, VisualElement.FocusRequestArgs e)
		{
			if (Control == null)
				return;
			var controller = (IElementController) Element;
			if (e.Focus) {
				e.Result = Control.RequestFocus ();
				if (e.Result) {
					controller.SetValueFromRenderer (VisualElement.IsFocusedPropertyKey, true);
					if (Control is global::Android.Widget.EditText)
						((InputMethodManager) Context.GetSystemService (Context.InputMethodService))?.ShowSoftInput (Control, ShowFlags.Implicit);
				}
			} else {
				Control.ClearFocus ();
				controller.SetValueFromRenderer (VisualElement.IsFocusedPropertyKey, false);
				e.Result = true;
			}
		}
	}

	/// <summary>The renderer of a page: the page's native container.</summary>
	public class PageRenderer : VisualElementRenderer<Page>
	{
		public PageRenderer (Context context)
			: base (context)
		{
		}

		protected override void OnElementChanged (ElementChangedEventArgs<Page> e)
		{
			if (e.NewElement != null)
				e.NewElement.IsPlatformEnabled = true;
			base.OnElementChanged (e);
		}

		protected override void OnElementPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged (sender, e);
			if (e.PropertyName == nameof (NavigationPage.CurrentPage) || e.PropertyName == nameof (FlyoutPage.Detail) || e.PropertyName == nameof (Shell.CurrentItem))
				Screen.Refresh ();
		}
	}

	/// <summary>The renderer of an element with no renderer of its own: a plain native container.</summary>
	public class DefaultRenderer : VisualElementRenderer<VisualElement>
	{
		public DefaultRenderer (Context context)
			: base (context)
		{
		}
	}
}
