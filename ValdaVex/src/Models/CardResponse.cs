/*
 * Holds a single redirect_url string, a property bag with no logic.
 */
namespace ValdaVex.Models
{
    public class CardResponse
    {
        public string redirect_url { get; set; }
    }
}
