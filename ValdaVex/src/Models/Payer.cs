/*
 * Describes a payer: its name, method, currency and rate, and the station where payout happens.
 * Guideline holds the default and allowed payout choices, and AccountVerification says whether the
 * beneficiary's account needs checking.
 */
namespace ValdaVex.Models
{
    public class Guideline
    {
        public string payout_option_default { get; set; }
        public string payout_option { get; set; }
        public string payout_location_default { get; set; }
        public string payout_location { get; set; }
    }
    public class Payer
    {
        public string payer_name { get; set; }
        public string payer_id { get; set; }
        public string beneficiary_id { get; set; }
        public string payer_method { get; set; }
        public string method_masking { get; set; }
        public string payer_currency { get; set; }
        public double rate { get; set; }
        public string station_id { get; set; }
        public string station_name { get; set; }
        public string station_address { get; set; }
        /// <summary>
        /// Holds the default and allowed payout option and payout location, all as strings.
        /// </summary>
        public Guideline guideline { get; set; }
        public AccountVerification account_verification { get; set; }
        public string group { get; set; }
        public string bill_url { get; set; }
        public string bill_sample_url { get; set; }
        public string bill_caption { get; set; }
        public string company_code { get; set; }
        public string country_id { get; set; }
    }

    /// <summary>
    /// Pairs a flag with an endpoint for verifying the beneficiary's account.
    /// </summary>
    public class AccountVerification
    {
        public bool verification { get; set; }
        public string verification_endpoint { get; set; }
    }
}
