// Stand-in for the Skeleton library's DefaultAnimation markup extension
// ({sk:DefaultAnimation Source=Fade}): gives Skeleton.Animation the animation kind named by Source.
using System;
using Xamarin.Forms.Xaml;

namespace Xamarin.Forms.Skeleton
{
    public class DefaultAnimation : IMarkupExtension<AnimationTypes>
    {
        public AnimationTypes Source { get; set; }

        public AnimationTypes ProvideValue(IServiceProvider serviceProvider) => Source;

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
