/*
 * Describes a saved bill or top-up entry and builds two-line labels: the nickname on top, then
 * payer and consumer id for bills, or the consumer id alone for top-ups.
 */
namespace ValdaVex.Models
{
    public class BillData
    {
        public string id { get; set; }
        public string nick { get; set; }
        public string payer_id { get; set; }
        public string payer_name { get; set; }
        public string consumer_id { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string BillName => $"{nick}\n{payer_name} - {consumer_id}";
        public string TopupName => $"{nick}\n{consumer_id}";
    }
}
