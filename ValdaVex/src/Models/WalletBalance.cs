namespace ValdaVex.Models
{
    /// <summary>
    /// Wallet credit of the user; nullable so a missing value stays distinct from zero or false.
    /// </summary>
    public class WalletBalance
    {
        public double? total_balance { get; set; }
        public string description { get; set; }
        public bool? wallet_promotion { get; set; }
    }
}
