using ValdaVex.Effects;
using ValdaVex.Helpers;
using Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;


[assembly: ResolutionGroupName("Status_bar_color_android")]
[assembly: ExportEffect(typeof(ValdaVex.Droid.Effects.ChangeStatusBar), "ChangeStatusBar")]

namespace ValdaVex.Droid.Effects
{
    /// <summary>Xamarin.Forms - native Effects - change the color of the status bar</summary>
    public class ChangeStatusBar : PlatformEffect
    {
        // OnAttached method should add the effect to the platform control
        protected override void OnAttached()
        {
            // Colour is applied before the fullscreen flag; both act on the activity window that
            // hosts the platform control.
            SetColor();
            SetFlag();            
        }

        // OnDetached method should remove the effect from the platform control
        protected override void OnDetached()
        {

        }

        
        // OnElementPropertyChanged allows us to add any extra properties, such as a control property we want to set
        protected override void OnElementPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            // A change of background recolours the bar; "UseSafeArea" changes recolour it too,
            // although the fullscreen flag is only set on attach.
            if(args.PropertyName == nameof(Page.BackgroundColor) || args.PropertyName == "UseSafeArea")
            {
                SetColor();
                return;
            }
            
        }

        public void SetColor()
        {
            // Colours are compared by hex string, so any page background other than transparent or
            // white gets the brand blue bar.
            if(Element is Page p && (p.BackgroundColor).ToHex() !=  Xamarin.Forms.Color.Transparent.ToHex() && (p.BackgroundColor).ToHex() !=  Xamarin.Forms.Color.White.ToHex())
            {
                (Control.Context as Activity).Window.SetStatusBarColor(new Color(Xamarin.Essentials.Platform.CurrentActivity.GetColor(Resource.Color.primaryBlue)));
                return;
            }

            // A navigation page always gets the brand blue bar, whatever its own background.
            if(Element is NavigationPage np)
            {
                (Control.Context as Activity).Window.SetStatusBarColor(new Color(Xamarin.Essentials.Platform.CurrentActivity.GetColor(Resource.Color.primaryBlue)));
                return;
            }

            (Control.Context as Activity).Window.SetStatusBarColor(Color.White);
        }

        public void SetFlag()
        {
            // Does nothing unless the element is a navigation page whose root is a content page sitting
            // three parents below an AppShell.
            var page = ((Element as NavigationPage)?.RootPage as ContentPage)?.Parent?.Parent?.Parent as AppShell;
            if(page == null)
            {
                return;
            }
            // Setting NotFullscreen under the Fullscreen mask clears fullscreen, so the flag
            // follows hideStatusBar on every attach.
            if(page.hideStatusBar)
            {
                (Control.Context as Activity).Window.SetFlags(Android.Views.WindowManagerFlags.Fullscreen, Android.Views.WindowManagerFlags.Fullscreen);                
            }else
            {
                (Control.Context as Activity).Window.SetFlags(Android.Views.WindowManagerFlags.NotFullscreen, Android.Views.WindowManagerFlags.Fullscreen);
            }
        }
    }
}
