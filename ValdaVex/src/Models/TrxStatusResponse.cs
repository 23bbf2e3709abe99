/*
 * A transaction status's name, description and colour details.
 */
namespace ValdaVex.Models
{
    public class TrxStatusResponse
    {
        public string name { get; set; }
        public string description { get; set; }
        public ColorDetails color_details { get; set; }
    }
}
