// Stand-in for the Skeleton library's attached properties (Xamarin.Forms.Skeleton.Skeleton):
// IsBusy, BackgroundColor and Animation as plain attached bindable properties that views carry.
namespace Xamarin.Forms.Skeleton
{
    public static class Skeleton
    {
        /// <summary>
        /// No change callback: setting IsBusy here only stores the value, whereas the Skeleton
        /// library restyles the view and starts its animation.
        /// </summary>
        public static readonly BindableProperty IsBusyProperty =
            BindableProperty.CreateAttached("IsBusy", typeof(bool), typeof(Skeleton), false);

        public static readonly BindableProperty BackgroundColorProperty =
            BindableProperty.CreateAttached("BackgroundColor", typeof(Color), typeof(Skeleton), Color.Default);

        public static readonly BindableProperty AnimationProperty =
            BindableProperty.CreateAttached("Animation", typeof(AnimationTypes), typeof(Skeleton), AnimationTypes.None);

        public static bool GetIsBusy(BindableObject b) => (bool)b.GetValue(IsBusyProperty);

        public static void SetIsBusy(BindableObject b, bool value) => b.SetValue(IsBusyProperty, value);

        public static Color GetBackgroundColor(BindableObject b) => (Color)b.GetValue(BackgroundColorProperty);

        public static void SetBackgroundColor(BindableObject b, Color value) => b.SetValue(BackgroundColorProperty, value);

        public static AnimationTypes GetAnimation(BindableObject b) => (AnimationTypes)b.GetValue(AnimationProperty);

        public static void SetAnimation(BindableObject b, AnimationTypes value) => b.SetValue(AnimationProperty, value);
    }
}
