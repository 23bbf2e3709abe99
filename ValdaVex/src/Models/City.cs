namespace ValdaVex.Models
{
    /// <summary>
    /// A city of a country, as listed for addresses and payout.
    /// </summary>
    public class City
    {
        public string id { get; set; }
        public string name { get; set; }
    }
}
