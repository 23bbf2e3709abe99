/*
 * Values from an earlier transaction that can fill a new one: beneficiary, station, reason,
 * amounts, methods, country, city, payer, bank and utility ids, and the calculation mode, with a
 * reuse flag.
 */
namespace ValdaVex.Models
{
    public class ReuseData
    {
        public string beneficiary_id { get; set; }
        public string station_id { get; set; }
       public string sending_reason { get; set; }
        public string send_amount { get; set; }
        public string receive_amount { get; set; }
        public string receiving_method { get; set; }
        public string sending_method { get; set; }
        public string receiving_country { get; set; }
        public string city_id { get; set; }
        public string payer_id { get; set; }
        public string bank_id { get; set; }
        public string utility_id { get; set; }
        public char calculation_mode { get; set; }
        public bool reuse_flag { get; set; }
    }
}
