/*
 * Three nullable preference flags; each one may be left null.
 */
namespace ValdaVex.Models
{
    public class PreferenceRequest
    {
        public int? promotion_flag { get; set; }

        public int? privacy_flag { get; set; }

        public int? rate_flag { get; set; }
    }
}
