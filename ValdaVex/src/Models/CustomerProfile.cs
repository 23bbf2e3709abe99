/*
 * Flat customer profile record whose snake_case property names match the keys a default JSON
 * serializer reads and writes, plus a nested RegexData.
 */
namespace ValdaVex.Models
{
    public class CustomerProfile
    {
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string date_of_birth { get; set; }
        public string phone { get; set; }
        public string email { get; set; }
        public string nationality { get; set; }
        public string occupation { get; set; }
        public string gender { get; set; }
        public string birth_place { get; set; }
        public string country { get; set; }
        public string street { get; set; }
        public string house { get; set; }
        public string city { get; set; }
        public string postal_code { get; set; }
        public string birth_city { get; set; }
        public string fiscal_code { get; set; }

        /// <summary>
        /// Nullable, so an absent value stays null rather than becoming zero.
        /// </summary>
        public int? google_check { get; set; }
        public string google_address { get; set; }
        /// <summary>
        /// Carries a fiscal_code pattern as a plain string; nothing in these types applies it to
        /// the profile's fiscal_code.
        /// </summary>
        public RegexData regex { get; set; }
    }

    public class RegexData
    {
        public string fiscal_code { get; set; }
    }
}
