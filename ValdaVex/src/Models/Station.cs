/*
 * A payout station's id, name and address, the same three fields that Payer holds.
 */
namespace ValdaVex.Models
{
    public class Station
    {
        public string station_id { get; set; }
        public string station_name { get; set; }
        public string station_address { get; set; }
    }
} 
