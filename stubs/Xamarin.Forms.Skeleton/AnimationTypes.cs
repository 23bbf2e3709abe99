// Stand-in for the Skeleton library's animation kinds: the value type of Skeleton.Animation.
// None is the default (no animation); Fade is the one the app's XAML names.
namespace Xamarin.Forms.Skeleton
{
    public enum AnimationTypes
    {
        None,
        Fade
    }
}
