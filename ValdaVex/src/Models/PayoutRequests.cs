namespace ValdaVex.Models
{
    /// <summary>
    /// Request for the payers of a payout country.
    /// </summary>
    public class CountryCode
    {
        public string country_code { get; set; }

        public CountryCode(string country_code)
        {
            this.country_code = country_code;
        }
    }

    /// <summary>
    /// Request for the payout cities of a payer.
    /// </summary>
    public class PayerId
    {
        public string payer_id { get; set; }

        public PayerId(string payer_id)
        {
            this.payer_id = payer_id;
        }
    }

    /// <summary>
    /// Request for the payout stations of a payer in a city.
    /// </summary>
    public class PayerStation
    {
        public string payer_id { get; set; }
        public string city_id { get; set; }

        public PayerStation(string payer_id, string city_id)
        {
            this.payer_id = payer_id;
            this.city_id = city_id;
        }
    }
}
