/*
 * Holds the outcome of an account check: verified flag, account title, messages to show, a
 * service-error flag, a partner reference and an optional decision.
 */
namespace ValdaVex.Models
{
    public class AccountValidation
    {
        public bool is_verified { get; set; }
        public string account_title { get; set; }
        public string message_title { get; set; }
        public string message_description { get; set; }
        public string warning_message { get; set; }
        public bool service_error { get; set; }
        public string partner_reference_code { get; set; }
        public bool? proceed_decision { get; set; }
    }
}
