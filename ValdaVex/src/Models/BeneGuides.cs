/*
 * Holds a name and phone pair, both defaulting to empty.
 */
namespace ValdaVex.Models
{
    public class BeneGuides
    {
        public string name { get; set; } = "";
        public string phone { get; set; } = "";
    }
}
