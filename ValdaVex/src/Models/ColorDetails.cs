/*
 * Holds three color strings for background, text and border, without any validation.
 */
namespace ValdaVex.Models
{
    public class ColorDetails
    {
        public string bg_color { get; set; }
        public string color { get; set; }
        public string border_color { get; set; }
    }
}
