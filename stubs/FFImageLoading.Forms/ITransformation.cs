// Stand-in for FFImageLoading's ITransformation (namespace FFImageLoading.Work): the type of the
// entries of CachedImage.Transformations. No image is loaded here, so a transformation only
// carries its settings.
namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}
