/*
 * Describes one beneficiary bank account with string fields defaulting to empty, plus a display
 * label joining the bank name with the account number or, failing that, the IBAN.
 */
namespace ValdaVex.Models
{
    public class Bank
    {
        public string name { get; set; } = "";
        public string branch { get; set; } = "";
        public string branch_code { get; set; } = "";
        public string account { get; set; } = "";
        public string account_type { get; set; } = "";
        public string iban { get; set; } = "";
        public string beneficiary_bank_id { get; set; } = "";
        public string disabled_message { get; set; } = "";
        public bool? account_verification { get; set; }
        public bool disabled { get; set; }
        public string BankWithAccount
        {
            get
            {
                // The account number wins when both are filled. For example, name "X" with a blank
                // account and iban "AB12" gives "X - AB12". With both blank the label is just the
                // name.
                string bankDetail = name;

                try
                {
                    if (!string.IsNullOrWhiteSpace(account))
                    {
                        bankDetail += " - " + account;

                    }
                    else if (!string.IsNullOrWhiteSpace(iban))
                    {
                        bankDetail += " - " + iban;
                    }
                }
                catch
                {

                }

                return bankDetail;
            }
        }
    }
}
