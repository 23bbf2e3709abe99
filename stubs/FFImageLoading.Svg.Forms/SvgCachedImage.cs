// Stand-in for FFImageLoading.Svg.Forms.SvgCachedImage: a CachedImage for SVG files with the
// colour map the app swaps into the SVG text (ReplaceStringMap). Nothing is loaded or drawn here,
// so the map is only kept.
using System.Collections.Generic;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : CachedImage
    {
        public static readonly BindableProperty ReplaceStringMapProperty =
            BindableProperty.Create(nameof(ReplaceStringMap), typeof(Dictionary<string, string>), typeof(SvgCachedImage), null);

        public Dictionary<string, string> ReplaceStringMap
        {
            get { return (Dictionary<string, string>)GetValue(ReplaceStringMapProperty); }
            set { SetValue(ReplaceStringMapProperty, value); }
        }
    }
}
