/*
 * A promotion image with an optional link and a flag saying whether it has one.
 */
namespace ValdaVex.Models
{
    public class PromoLinks
    {
        public string image { get; set; }
        public string link { get; set; }
        public bool has_link { get; set; }
    }
}
