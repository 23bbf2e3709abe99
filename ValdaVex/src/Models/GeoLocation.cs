/*
 * Carries only an iso2_code string, the single location value kept.
 */
namespace ValdaVex.Models
{
    public class GeoLocation
    {
        public string iso2_code { get; set; }
    }
}
