// Stand-in for FFImageLoading.Transformations.RoundedTransformation: rounds an image's corners
// (Radius) and crops it to a height ratio (CropHeightRatio). No image is loaded here, so it only
// carries these settings.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class RoundedTransformation : ITransformation
    {
        public double Radius { get; set; }

        public double CropHeightRatio { get; set; } = 1d;
    }
}
