// Stand-in for FFImageLoading.Forms.ImageSourceConverter: turns the text the app writes for an
// image ("info.svg", an http(s) address) into a Xamarin.Forms ImageSource.
using System;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class ImageSourceConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;

            var text = value.Trim();
            if (Uri.TryCreate(text, UriKind.Absolute, out var uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                return ImageSource.FromUri(uri);

            return ImageSource.FromFile(text);
        }
    }
}
