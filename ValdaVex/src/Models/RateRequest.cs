/*
 * Request for a rate on an amount, with the calculation mode, payer, wallet or coupon credit, and
 * an optional location.
 */
using Newtonsoft.Json;

namespace ValdaVex.Models
{
    public class RateRequest
    {
        public string buyer_currency { get; set; }
        public string payer_id { get; set; }
        public string wallet_amount { get; set; }
        public string coupon_code { get; set; }
        public string sending_method { get; set; }
        public string src_amount { get; set; }
        public string dest_amount { get; set; }
        /// <summary>
        /// A single character selects the mode, while both amounts travel as strings.
        /// </summary>
        public char calculation_mode { get; set; }
        public string mobile_topup_exchange_rate { get; set; }
        /// <summary>
        /// The coordinates are nullable, so the location can be left out.
        /// </summary>
        public double? latitude { get; set; }
        public double? longitude { get; set; }
    }
}
