/*
 * A month name and id with the transaction total for that month.
 */
namespace ValdaVex.Models
{
    public class TransActivity
    {
        public string month { get; set; }

        public string month_id { get; set; }

        public int total { get; set; }
    }
}
