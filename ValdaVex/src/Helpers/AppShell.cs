using Xamarin.Forms;

namespace ValdaVex.Helpers
{
    /// <summary>
    /// The shell the pages sit in; hideStatusBar tells the Android status bar effect to make the
    /// window fullscreen.
    /// </summary>
    public class AppShell : Shell
    {
        public bool hideStatusBar { get; set; }
    }
}
