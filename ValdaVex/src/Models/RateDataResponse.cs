/*
 * A rate quote made of amounts, fee, total and currencies as strings. It also lists every payer
 * offered with its rates and spreads, the payer with the high rate, and any promotion that changed
 * the figures.
 */
using System.Collections.Generic;

namespace ValdaVex.Models
{
    public class RateDataResponse
    {
        public string dest_amount { get; set; }
        public string exchange_rate { get; set; }
        public string transfer_fee { get; set; }
        public string src_amount { get; set; }
        public string total_due { get; set; }
        public string src_currency { get; set; }
        public string dest_currency { get; set; }
        /// <summary>
        /// One entry per payer offered. Every rate and spread is a string, so each must be parsed
        /// before any arithmetic.
        /// </summary>
        public List<AllPayer> all_payer { get; set; }
        /// <summary>
        /// Gives a payer id with its rate, both as strings.
        /// </summary>
        public HighRates high_rates { get; set; }
        public bool promotion_applied { get; set; }
        /// <summary>
        /// Uses the Promos type from RateResponse.cs; promotion_applied tells whether these
        /// adjusted figures apply.
        /// </summary>
        public Promos promotions { get; set; }

    }
    public class AllPayer
    {
        public string company_name { get; set; }
        public string company_id { get; set; }
        public string buyer_id { get; set; }
        public string company_method { get; set; }
        public string method_masking { get; set; }
        public string company_currency { get; set; }
        public string company_country { get; set; }
        public string station_id { get; set; }
        public string station_name { get; set; }
        public string station_address { get; set; }
        public string company_rate { get; set; }
        public string rate_after_network_spread { get; set; }
        public string network_rate { get; set; }
        public string partner_spread { get; set; }
        public string network_spread { get; set; }
    }

    public class HighRates
    {
        public string payer_id { get; set; }
        public string rate { get; set; }
    }
}
