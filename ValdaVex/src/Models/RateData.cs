/*
 * Inputs for a rate lookup: an amount, a single-character calculation mode, the receiving country
 * and method, and payer, city, station and utility ids.
 */
namespace ValdaVex.Models
{
    public class RateData
    {
        public char CalcMode { get; set; }
        public string Amount { get; set; }
        public string RecCountry { get; set; }
        public string PayerId { get; set; }
        public string CityId { get; set; }
        public string StationId { get; set; }
        public string UtilityId { get; set; }
        public string RecMethod { get; set; }
    }
}
