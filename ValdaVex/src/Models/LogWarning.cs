/*
 * Groups the raw response, the posted data and the identifiers that describe one warning to log.
 */
namespace ValdaVex.Models
{
    public class LogWarning
    {
        public string response { get; set; }
        public object post_data { get; set; }
        public string action_code { get; set; }
        public string beneficiary_id { get; set; }
        public string sender_name { get; set; }
    }
}
