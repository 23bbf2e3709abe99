/*
 * A pair of strings, from and to, bounding a range in a request.
 */
namespace ValdaVex.Models
{
    public class RangeRequest
    {
        public string from { get; set; }
        public string to { get; set; }
    }
} 
