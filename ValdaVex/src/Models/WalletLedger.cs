using System.Collections.Generic;

namespace ValdaVex.Models
{
    /// <summary>
    /// Wallet history for a date range.
    /// </summary>
    public class WalletLedger
    {
        public List<WalletEntry> walletLedger { get; set; }
    }

    /// <summary>
    /// One wallet movement as shown in the rewards list; AmountColor is a hex colour.
    /// </summary>
    public class WalletEntry
    {
        public string Amount { get; set; }
        public string Currency { get; set; }
        public string narration { get; set; }
        public string ValueDate { get; set; }
        public string WalletText { get; set; }
        public string AmountColor { get; set; }
    }
}
