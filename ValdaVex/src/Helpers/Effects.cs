using Xamarin.Forms;

namespace ValdaVex.Effects
{
    /// <summary>
    /// Colours the status bar after the page: the brand blue, or white on a white or transparent
    /// page (on Android also fullscreen when the shell hides the status bar).
    /// </summary>
    public class StatusBarColor : RoutingEffect
    {
        public StatusBarColor() : base("Status_bar_color_android.ChangeStatusBar")
        {
        }
    }

    /// <summary>
    /// Light status bar icons on the blue bar, dark ones on a white or transparent page.
    /// </summary>
    public class StatusBarTextColor : RoutingEffect
    {
        public StatusBarTextColor() : base("Status_bar_color_android.StatusBarTextColorEffect")
        {
        }
    }
}
