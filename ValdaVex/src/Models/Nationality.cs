/*
 * One nationality entry with its country's name and codes, as listed by RecentNationalitiesRes.
 */
namespace ValdaVex.Models
{
    public class Nationality
    {
        public int id { get; set; }
        public string nationality { get; set; }
        public string country_code { get; set; }
        public string country_name { get; set; }
        public string iso_numeric_code { get; set; }
    }
}
