/*
 * Bank account details for deposits, all plain strings; no format checks are made on iban or
 * swift_code here.
 */
namespace ValdaVex.Models
{
    public class DepositBank
    {
        public string account_title { get; set; }
        public string account_number { get; set; }
        public string iban { get; set; }
        public string swift_code { get; set; }
        public string bank_name { get; set; }
        public string currency { get; set; }

    }
}
