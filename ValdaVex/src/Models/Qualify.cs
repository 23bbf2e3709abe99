/*
 * Flags for whether a user's phone, profile, address and document are valid, and whether
 * transactions are allowed.
 */
namespace ValdaVex.Models
{
    public class Qualify
    {
        public bool valid_phone;
        public bool valid_profile { get; set; }
        public bool valid_address { get; set; }
        public bool valid_document { get; set; }
        public bool phone_verification_decision { get; set; }
        public bool transaction_allowed { get; set; }
    }
}
