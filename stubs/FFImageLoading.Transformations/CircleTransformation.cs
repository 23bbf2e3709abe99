// Stand-in for FFImageLoading.Transformations.CircleTransformation: crops an image to a circle.
// It has no settings; no image is loaded here.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
    }
}
