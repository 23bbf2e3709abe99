/*
 * Display strings that summarise a reusable transaction: beneficiary, pay-in method, bank account
 * or wallet details, and consumer id.
 */
namespace ValdaVex.Models
{
    public class ReuseInfo
    {
        public string BeneName { get; set; }
        public string PayinMethod { get; set; }
        public string BankName { get; set; }
        public string AccountNumber { get; set; }
        public string WalletMNO { get; set; }
        public string WalletNumber { get; set; }
        public string ConsumerId { get; set; }
    } 
}
