using System;
using ValdaVex.Effects;
using Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;


[assembly: ExportEffect(typeof(ValdaVex.Droid.Effects.StatusBarTextColorEffect), "StatusBarTextColorEffect")]

namespace ValdaVex.Droid.Effects
{
    /// <summary>Xamarin.Forms - native Effects - change the text color of the status bar</summary>
    public class StatusBarTextColorEffect : PlatformEffect
    {
        
        // OnAttached method should add the effect to the platform control
        protected override void OnAttached()
        {
            // Mirrors the status bar colour rule, so light text sits on blue and dark text on
            // white or transparent.
            SetColor();                       
        }

        // OnDetached method should remove the effect from the platform control
        protected override void OnDetached()
        {

        }

        
        // OnElementPropertyChanged allows us to add any extra properties, such as a control property we want to set
        protected override void OnElementPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            // Only background changes matter here, unlike the colour effect, which also listens
            // for "UseSafeArea".
            if(args.PropertyName == nameof(Page.BackgroundColor))
            {
                SetColor();
                return;
            }
            
        }

        public void SetColor()
        {
            // Zero clears every system UI visibility flag, including LightStatusBar, giving light
            // icons on the coloured bar.
            if(Element is Page p && (p.BackgroundColor).ToHex() !=  Color.Transparent.ToHex() && (p.BackgroundColor).ToHex() != Color.White.ToHex())
            {

#pragma warning disable CS0618 // Type or member is obsolete
                (Control.Context as Activity).Window.DecorView.SystemUiVisibility = 0;
#pragma warning restore CS0618 // Type or member is obsolete
                return;
            }

            // Navigation pages get the blue bar, so their icons stay light as well.
            if(Element is NavigationPage np)
            {
#pragma warning disable CS0618 // Type or member is obsolete
                (Control.Context as Activity).Window.DecorView.SystemUiVisibility = 0;
#pragma warning restore CS0618 // Type or member is obsolete
                return;
            }


#pragma warning disable CS0618 // Type or member is obsolete
            (Control.Context as Activity).Window.DecorView.SystemUiVisibility = (Android.Views.StatusBarVisibility)Android.Views.SystemUiFlags.LightStatusBar;
#pragma warning restore CS0618 // Type or member is obsolete
        }
    }
}
