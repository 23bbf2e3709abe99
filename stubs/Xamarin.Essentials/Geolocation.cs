// Stands in for Xamarin.Essentials.Geolocation (the phone's GPS). The position the phone finds is the one in the
// environment variable VALDAVEX_LOCATION ("latitude,longitude", invariant decimals); when it is unset the phone gets
// no fix and the result is null.
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum GeolocationAccuracy
    {
        High
    }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
            DesiredAccuracy = accuracy;
            Timeout = timeout;
        }

        public GeolocationAccuracy DesiredAccuracy { get; }
        public TimeSpan Timeout { get; }
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public static class Geolocation
    {
        public static Task<Location> GetLocationAsync(GeolocationRequest request)
        {
            var value = Environment.GetEnvironmentVariable("VALDAVEX_LOCATION");
            var parts = string.IsNullOrWhiteSpace(value) ? new string[0] : value.Split(',');
            if (parts.Length == 2
                && double.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var latitude)
                && double.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var longitude))
            {
                return Task.FromResult(new Location(latitude, longitude));
            }
            return Task.FromResult<Location>(null);
        }
    }
}
