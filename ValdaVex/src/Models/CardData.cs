/*
 * Holds a stored card and maps its type to an icon file by exact, case-sensitive match; any other
 * type, null included, gets the default icon.
 */
namespace ValdaVex.Models
{
    public class CardData
    {
        public int reference_id { get; set; }
        public string card_type { get; set; }
        public string card_no { get; set; }
        public string expiry_date { get; set; }
        public string CardType => card_type == "Visa" ? "visa_card.svg" : card_type == "Mastercard" ? "master_card.svg" : "default_card.svg";
    }
}
